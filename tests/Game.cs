using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one global world, so the tests take turns.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>The game booted through the Player, on a PlayerPrefs file of its own.</summary>
public sealed class Game : IDisposable
{
	public readonly StringWriter Out = new StringWriter();
	public readonly Player P;

	public Game( string culture = "en-US", Action<string> prefs = null )
	{
		CultureInfo.CurrentUICulture = new CultureInfo( culture );
		PlayerPrefs.path = Path.Combine( Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json" );
		prefs?.Invoke( PlayerPrefs.path );
		P = new Player( Out );
		P.Boot();
		P.Wait( 1f );
	}

	/// <summary>Into a stage the way Yes in the preview goes, with ranks of that area saved first; by default until the crane can move.</summary>
	public static Game Stage( int area, int stage, int[] ranks = null, bool toControl = true )
	{
		Game g = new Game( prefs: _ =>
		{
			Main3DObjectManger.SetSelectAreaNo( area );
			Main3DObjectManger.SetSelectMapNo( stage );
			for( int i = 0; ranks != null && i < ranks.Length; i++ ) { GameSaveData.SaveMapData( area, i, ranks[i] ); }
		} );
		Get<SceneManager>().NextScene( SceneManager.SCENE_TYPE.MAIN );
		g.P.Wait( 1.2f );
		if( toControl ) { g.Until( () => MainCraneManager.Instance.GetMoveFlg(), 8f ); }
		return g;
	}

	public void Until( Func<bool> done, float seconds )
	{
		for( float t = 0f; t < seconds && !done(); t += Player.FRAME ) { P.Step(); }
		Assert.True( done() );
	}

	public void Dispose() { File.Delete( PlayerPrefs.path ); }

	public void Run( params string[] lines ) { foreach( string l in lines ) { P.Run( l ); } }
	public GameObject Find( string name ) { return P.Find( name ); }
	public bool Shown( string name )
	{
		try { P.Find( name ); return true; }
		catch( ArgumentException ) { return false; }
	}
	public static T Get<T>() where T : Object { return Object.FindObjectOfType<T>(); }
	public string Sprite( string name ) { return Find( name ).GetComponent<tk2dBaseSprite>().GetTextureName(); }
	/// <summary>The rank marks lit on a stage button.</summary>
	public int Stars( int stageButton )
	{
		int n = 0;
		foreach( tk2dSprite s in Find( "StageButton" + stageButton ).GetComponentsInChildren<tk2dSprite>() ) { if( s.GetTextureName() == "star" ) { n++; } }
		return n;
	}
	public bool Played( string clip ) { return AudioSource.sPlayLog.Contains( clip ); }
}

public static class GameObjectExtensions
{
	/// <summary>The digits a NumberSpriteManager shows.</summary>
	public static string Digits( this GameObject number )
	{
		string s = "";
		foreach( Transform t in number.transform ) { if( t.gameObject.activeSelf ) { s += t.GetComponent<tk2dBaseSprite>().GetTextureName(); } }
		return s;
	}
}
