// Stand-in for the Unity player: boots the game from its first level, runs frames (60 to a second
// of game time) and plays typed commands through the engine stand-in's Input, so that the game's
// own TouchManager and buttons do the work. The tests drive this same class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

public class Player
{
	public const float FRAME = 1f / 60f;
	private const float DRAG_MOVE_TIME = 0.1f;
	private readonly TextWriter mOut;

	public Player( TextWriter output ) { mOut = output; }

	public static void Main()
	{
		Player player = new Player( Console.Out );
		player.Boot();
		string line;
		while( ( line = Console.ReadLine() ) != null && line.Trim() != "quit" )
		{
			if( line.Trim().Length > 0 && !line.TrimStart().StartsWith( "#" ) ) { player.Run( line ); }
		}
	}

	/// <summary>Starts as a new process would: a clean engine, then the first level of the build.</summary>
	public void Boot()
	{
		Frame.Reset();
		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.NONE );
		ScrollManager.SetAllDisableFlg( false );
		AdManager.instance = new AdManager();
		AndroidJavaObject.Calls.Clear();
		AudioSource.sPlayLog.Clear();
		Scenes.Register();
		Application.LoadLevel( "Scene_Loading" );
		Step();
	}

	/// <summary>One typed command: tap NAME, drag NAME DX DY SECONDS, key KEY, wait SECONDS, show.</summary>
	public void Run( string line )
	{
		string[] a = line.Trim().Split( ' ', StringSplitOptions.RemoveEmptyEntries );
		mOut.WriteLine( "> " + string.Join( " ", a ) );
		try
		{
			switch( a[0] )
			{
				case "tap": Tap( a[1] ); break;
				case "drag": Drag( a[1], Num( a[2] ), Num( a[3] ), Num( a[4] ) ); break;
				case "key": Key( Enum.Parse<KeyCode>( a[1], true ) ); break;
				case "wait": Wait( Num( a[1] ) ); break;
				case "show": mOut.Write( Show() ); break;
				default: mOut.WriteLine( "unknown command: " + a[0] + " (tap, drag, key, wait, show, quit)" ); break;
			}
		}
		catch( Exception e ) when( e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidOperationException )
		{
			mOut.WriteLine( e.Message );
		}
	}

	private static float Num( string s ) { return float.Parse( s, CultureInfo.InvariantCulture ); }

	public void Step() { Frame.Step( FRAME ); }

	public void Wait( float seconds )
	{
		for( int i = Mathf.RoundToInt( seconds / FRAME ); i > 0; i-- ) { Step(); }
	}

	public void Key( KeyCode key )
	{
		Input.PressKey( key );
		Step();
	}

	/// <summary>Press and release on the object's screen point, one frame each.</summary>
	public void Tap( string name )
	{
		Vector3 p = ScreenPoint( name );
		Input.SetMouse( p, true );
		Step();
		Input.SetMouse( p, false );
		Step();
	}

	/// <summary>Press on the object, move by (dx, dy) pixels over 0.1 s, hold until SECONDS have passed, release.</summary>
	public void Drag( string name, float dx, float dy, float seconds )
	{
		Vector3 p = ScreenPoint( name ), d = new Vector3( dx, dy, 0f );
		int moveFrames = Mathf.RoundToInt( DRAG_MOVE_TIME / FRAME ), frames = Mathf.RoundToInt( seconds / FRAME );
		Input.SetMouse( p, true );
		Step();
		for( int i = 1; i < Math.Max( frames, moveFrames + 1 ); i++ )
		{
			Input.SetMouse( p + d * Math.Min( 1f, (float)i / moveFrames ), true );
			Step();
		}
		Input.SetMouse( p + d, false );
		Step();
	}

	/// <summary>
	/// An active object by name (a clone answers to its prefab's name); NAME plus a number N is the
	/// Nth active object of that name in the order the game made them, e.g. StageButton12.
	/// </summary>
	public GameObject Find( string name )
	{
		List<GameObject> all = Object.FindObjectsOfType( typeof( Transform ) ).Select( t => ( (Transform)t ).gameObject ).ToList();
		GameObject found = all.FirstOrDefault( g => g.name == name || g.name == name + "(Clone)" );
		Match m = Regex.Match( name, @"^(.*?)(\d+)$" );
		if( found == null && m.Success )
		{
			List<GameObject> same = all.Where( g => g.name == m.Groups[1].Value || g.name == m.Groups[1].Value + "(Clone)" ).ToList();
			int n = int.Parse( m.Groups[2].Value );
			if( n >= 1 && n <= same.Count ) { found = same[n - 1]; }
		}
		if( found == null ) { throw new ArgumentException( "no active object named " + name ); }
		return found;
	}

	private Vector3 ScreenPoint( string name )
	{
		GameObject go = Find( name );
		if( OffScreen( go ) ) { throw new InvalidOperationException( name + " is off screen" ); }
		Vector3 p = Camera.main.WorldToScreenPoint( go.transform.position );
		return new Vector3( p.x, p.y, 0f );
	}

	private static bool OffScreen( GameObject go )
	{
		Vector3 p = Camera.main.WorldToScreenPoint( go.transform.position );
		return p.x < 0f || p.x > Screen.width || p.y < 0f || p.y > Screen.height;
	}

	/// <summary>What the screen holds: active objects with their sprite, alpha, text, place or animation; the audio; the ads.</summary>
	public string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat( CultureInfo.InvariantCulture, "frame {0}, time {1:F2} s{2}\n", Time.frameCount, Time.time,
		                 StateBaseClass.CheckPauseFlg( StateBaseClass.PAUSE_LEVEL.GAME ) ? ", paused" : "" );
		int offScreen = 0;
		foreach( Object o in Object.FindObjectsOfType( typeof( Transform ) ) )
		{
			GameObject go = ( (Transform)o ).gameObject;
			string what = Describe( go );
			if( what == null ) { continue; }
			if( what.Length == 0 ) { offScreen++; continue; }
			int depth = 0;
			for( Transform t = go.transform.parent; t != null; t = t.parent ) { depth++; }
			sb.Append( ' ', 2 + depth * 2 ).Append( go.name.Replace( "(Clone)", "" ) ).Append( what ).Append( '\n' );
		}
		if( offScreen > 0 ) { sb.AppendFormat( "  ({0} more off screen)\n", offScreen ); }
		AudioManager audio = Object.FindObjectOfType<AudioManager>();
		sb.Append( "audio: " ).Append( audio != null ? audio.GetPlayingText() : "none" ).Append( '\n' );
		sb.Append( "ads: " ).Append( AdManager.instance.Describe() ).Append( '\n' );
		return sb.ToString();
	}

	// null: nothing to show; "": a sprite off the screen.
	private static string Describe( GameObject go )
	{
		StringBuilder sb = new StringBuilder();
		// A number is shown as one value, not as its digit sprites.
		if( go.transform.parent != null && go.transform.parent.GetComponent<NumberSpriteManager>() != null ) { return null; }
		if( go.GetComponent<NumberSpriteManager>() != null )
		{
			if( OffScreen( go ) ) { return ""; }
			string digits = "";
			foreach( Transform t in go.transform ) { if( t.gameObject.activeSelf ) { digits += t.GetComponent<tk2dBaseSprite>().GetTextureName(); } }
			return digits.Length > 0 ? " number=" + digits : null;
		}
		tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
		TextMesh text = go.GetComponent<TextMesh>();
		tk2dTextMesh tkText = go.GetComponent<tk2dTextMesh>();
		MeshRenderer mesh = go.GetComponent<MeshRenderer>();
		Animation anim = go.GetComponent<Animation>();
		if( sprite != null )
		{
			if( OffScreen( go ) ) { return ""; }
			sb.AppendFormat( CultureInfo.InvariantCulture, " sprite={0} alpha={1:F2}", sprite.GetTextureName(), sprite.color.a );
		}
		if( text != null ) { sb.Append( " text=\"" ).Append( text.text ).Append( '"' ); }
		if( tkText != null ) { sb.Append( " text=\"" ).Append( tkText.text ).Append( '"' ); }
		if( mesh != null )
		{
			Vector3 p = go.transform.position;
			sb.AppendFormat( CultureInfo.InvariantCulture, " mesh={0} at ({1:F2}, {2:F2})", mesh.material != null ? mesh.material.name : "-", p.x, p.y );
		}
		Camera cam = go.GetComponent<Camera>();
		if( cam != null ) { sb.AppendFormat( CultureInfo.InvariantCulture, " camera size={0:F2} at ({1:F2}, {2:F2})", cam.orthographicSize, go.transform.position.x, go.transform.position.y ); }
		if( anim != null && anim.playingClip != null ) { sb.Append( " animation=" ).Append( anim.playingClip ); }
		return sb.Length > 0 ? sb.ToString() : null;
	}
}
