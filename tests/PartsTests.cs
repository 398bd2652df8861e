/*
 * Builds game components by hand on top of a booted game and checks their own behaviour: dialog
 * requests and buttons, the saved data, stage select's locks and ranks, the area button row, the
 * debug FPS readout, camera letterboxing, sprite wrappers and digit layout.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PartsTests
{
	/// <summary>
	/// The receiving method is private, which other classes cannot call directly, so the area
	/// number can only reach it through a by-name call on the target object.
	/// </summary>
	private class Receiver : MonoBehaviour
	{
		public int mArea;
		private void ClickAreaButton( int _no ) { mArea = _no; }
	}

	[Serializable]
	private class Record { public int mScore; public string mName; }

	// Made inactive so its fields are set before Awake, as a scene would have them.
	private static T Make<T>( string name, Action<T> setUp ) where T : Component
	{
		GameObject go = new GameObject( name );
		go.SetActive( false );
		T c = go.AddComponent<T>();
		setUp( c );
		go.SetActive( true );
		return c;
	}

	[Fact]
	public void ADialogShowsItsTextAndButtonsOneAtATime()
	{
		using Game g = new Game();
		SceneManager sm = Game.Get<SceneManager>();
		GameObject title = Game.Get<Scene_Title>().gameObject;
		// A null target paired with CloseDialog closes the dialog, as the later tap on
		// DialogButton1 shows; the second request, made without the final flag while Quit? is
		// open, must leave Quit? on screen.
		sm.CreateDialog( "Quit?", new GameObject[] { null, title }, new[] { "CloseDialog", "ClickHelpButton" }, new[] { "No", "Help" }, true );
		sm.CreateDialog( "Again?", new GameObject[] { null }, new[] { "CloseDialog" }, new[] { "OK" } );
		g.P.Step();
		Assert.Equal( "Quit?", g.Find( "DialogText" ).GetComponent<TextMesh>().text );
		Assert.Equal( "Help", g.Find( "DialogButton2" ).GetComponent<DialogButton>().mText.text );
		Assert.Equal( -120f, g.Find( "DialogButton1" ).transform.position.x, 3 );
		Assert.Equal( 120f, g.Find( "DialogButton2" ).transform.position.x, 3 );
		g.Run( "tap DialogButton2" );
		Assert.True( g.Shown( "Help" ) );
		g.Run( "tap CloseHelp", "tap DialogButton1" );
		Assert.False( g.Shown( "Dialog" ) );
		Assert.False( sm.mDialogCreateFlg );
		// With the order swapped, plain first and flagged second, one DialogManager remains and
		// shows Two, so a flagged request replaces the open dialog instead of adding another.
		sm.CreateDialog( "One", new GameObject[] { null }, new[] { "CloseDialog" }, new[] { "OK" } );
		sm.CreateDialog( "Two", new GameObject[] { null }, new[] { "CloseDialog" }, new[] { "OK" }, true );
		g.P.Step();
		Assert.Single( Object.FindObjectsOfType( typeof( DialogManager ) ) );
		Assert.Equal( "Two", g.Find( "DialogText" ).GetComponent<TextMesh>().text );
	}

	[Fact]
	public void SaveDataKeepsRanksEncryptedTheCraneSpeedAndSerializedObjects()
	{
		using Game g = new Game();
		GameSaveData.SaveMapData( 1, 4, 3 );
		// The rank reads back as 3 while the raw string under its key is not plain "3"; a stage
		// never saved reads 0 and the crane speed starts at its minimum.
		Assert.Equal( 3, GameSaveData.LoadStageData( 1, 4 ) );
		Assert.NotEqual( "3", PlayerPrefs.GetString( "PREF_MAP_CLEAR_DATA_1_4" ) );
		Assert.Equal( 0, GameSaveData.LoadStageData( 2, 9 ) );
		Assert.Equal( Define.CRANE_SPEED_MIN, GameSaveData.LoadCraneSpeed() );
		GameSaveData.SaveCraneSpeed( 3.5f );
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal( 3.5f, GameSaveData.LoadCraneSpeed() );
		Serializable.SaveData( "record", new Record { mScore = 12, mName = "a" } );
		Record back = null;
		Serializable.Loaddata( "record", ref back );
		Assert.Equal( 12, back.mScore );
		Assert.Equal( "a", back.mName );
	}

	[Fact]
	public void StageSelectManagerLocksAreasUntilTheOneBeforeIsAllRankThree()
	{
		using Game g = new Game( prefs: _ => { for( int i = 0; i < 10; i++ ) { GameSaveData.SaveMapData( 0, i, 3 ); } GameSaveData.SaveMapData( 1, 0, 2 ); } );
		g.Run( "tap StartButton", "wait 1.5" );
		StageButton pref = Game.Get<Scene_StageSelect>().mStageButtonPref;
		// Thirty copies of the prefab, read as ten per area, so index 14 is area 1's fifth stage
		// and shows 5.
		StageButton[] buttons = new StageButton[30];
		for( int i = 0; i < buttons.Length; i++ ) { buttons[i] = (StageButton)Object.Instantiate( pref ); }
		Make<StageSelectManager>( "StageSelectManager", m => m.mStageButton = buttons );
		Assert.Equal( "5", buttons[14].mMapNumber.gameObject.Digits() );
		// Area 0 is all rank 3, so its first button lights the third rank sprite; area 1's first
		// stage holds rank 2, so index 10 is open with only the second lit, and index 20 stays
		// locked because area 1 is not all rank 3.
		Assert.True( buttons[0].mRankSprite[2].gameObject.activeSelf );
		Assert.False( buttons[10].mLockSprite.activeSelf );
		Assert.True( buttons[10].mRankSprite[1].gameObject.activeSelf );
		Assert.False( buttons[10].mRankSprite[2].gameObject.activeSelf );
		Assert.True( buttons[20].mLockSprite.activeSelf );

		Receiver target = new GameObject( "Target" ).AddComponent<Receiver>();
		GameObject root = new GameObject( "AreaRoot" );
		SelectAreaManager sa = Make<SelectAreaManager>( "SelectAreaManager", m =>
		{
			m.mSelectAreaButtonRoot = root;
			m.mSelectAreaButton = Game.Get<Scene_StageSelect>().mAreaButtonPref;
			m.mSendTarget = target.gameObject;
		} );
		g.P.Wait( 0.1f );
		Assert.Equal( 3, root.transform.childCount );
		Assert.True( root.transform.localScale.x < 0.5f );
		Assert.Equal( "btn_area2", root.transform.GetChild( 2 ).GetComponent<tk2dSprite>().GetTextureName() );
		root.transform.GetChild( 1 ).GetComponent<AreaButton>().ClickAreaButton();
		Assert.Equal( 2, target.mArea );
		g.P.Wait( 0.6f );
		Assert.Equal( 1f, root.transform.localScale.x, 3 );
	}

	[Fact]
	public void DebugAndCameraAndSpriteHelpersDoTheirJobs()
	{
		using Game g = new Game( "ja-JP" );
		Assert.False( g.Shown( "DebugTool" ) );
		// The debug tool is absent by default; with mDebugTool set, its text reads "FPS : " and a
		// rate, parsed after those six characters, expected between 55 and 65.
		DebugTool debug = Make<DebugTool>( "Debug", d => { d.mDebugTool = true; d.mFPS = new GameObject( "FPS" ).AddComponent<tk2dTextMesh>(); } );
		g.P.Wait( 0.6f );
		Assert.StartsWith( "FPS : ", debug.mFPS.text );
		Assert.InRange( float.Parse( debug.mFPS.text.Substring( 6 ), System.Globalization.CultureInfo.InvariantCulture ), 55f, 65f );

		Screen.SetResolution( 1136, 640, false );
		GlobalCameraManager gc = Make<GlobalCameraManager>( "Camera", c =>
		{
			c.mLeftBottomAnchor = g.Find( "LeftBottomAnchor" ).transform;
			c.mRightTopAnchor = g.Find( "RightTopAnchor" ).transform;
			c.SHOW_WINDOW_SIZE = true;
			c.mWindowWidthText = new GameObject( "W" ).AddComponent<tk2dTextMesh>();
			c.mWindowHeightText = new GameObject( "H" ).AddComponent<tk2dTextMesh>();
		} );
		// Built at 1136 by 640 and then narrowed to 960 by 640, the rect shrinks to 960/1136 ≈
		// 0.845 of the width, centred at x = (1 − 0.845) / 2 ≈ 0.077, and the width text follows.
		Screen.SetResolution( 960, 640, false );
		Assert.Equal( 960f / 1136f, gc.GetGlobalRect().width, 4 );
		Assert.Equal( ( 1f - 960f / 1136f ) / 2f, gc.GetGlobalRect().x, 4 );
		Assert.Equal( "Width   : 960", gc.mWindowWidthText.text );

		Assert.Equal( "title_logo", g.Sprite( "TitleLogo" ) );
		tk2dSpriteController logo = g.Find( "TitleLogo" ).GetComponent<tk2dSpriteController>();
		logo.SetScale( 2f );
		logo.ColorA = 0.5f;
		logo.SetPositionX( 10f );
		Assert.Equal( new Vector2( 1200f, 400f ), (Vector2)logo.Size );
		Assert.Equal( 0.5f, logo.Sprite.color.a );
		Assert.Equal( 10f, logo.transform.position.x );
		tk2dSlicedController sliced = Make<tk2dSlicedController>( "Sliced", s => s.gameObject.AddComponent<tk2dSlicedSprite>() );
		sliced.DimensionsX = 30f;
		sliced.DimensionsY = 20f;
		Assert.Equal( new Vector2( 30f, 20f ), sliced.Sliced.dimensions );


		GameObject digit = new GameObject( "Digit" );
		digit.AddComponent<tk2dSprite>().SetSprite( "0" );
		// With SIZE 1 the digits sit 24 apart: LEFT puts the first centre at 12, RIGHT mirrors it
		// to end at −12, and CENTER gives −24, 0, 24 for three digits and −12, 12 for two; the
		// shared controller is removed after each case.
		foreach( var (anchor, num, xs) in new[] {
			( NumberSpriteManager.ANCHOR_TYPE.LEFT, "123", new[] { 12f, 36f, 60f } ),
			( NumberSpriteManager.ANCHOR_TYPE.RIGHT, "123", new[] { -60f, -36f, -12f } ),
			( NumberSpriteManager.ANCHOR_TYPE.CENTER, "123", new[] { -24f, 0f, 24f } ),
			( NumberSpriteManager.ANCHOR_TYPE.CENTER, "12", new[] { -12f, 12f } ) } )
		{
			NumberSpriteManager n = Make<NumberSpriteManager>( "Number", m => { m.mSpritePref = digit.AddComponent<tk2dSpriteController>(); m.mAnchorType = anchor; m.SIZE = 1f; } );
			n.SetNumber( num );
			for( int i = 0; i < xs.Length; i++ ) { Assert.Equal( xs[i], n.transform.GetChild( i ).position.x, 3 ); }
			Assert.Equal( num, n.gameObject.Digits() );
			Object.DestroyImmediate( digit.GetComponent<tk2dSpriteController>() );
		}

		Transform sin = new GameObject( "Sin" ).AddComponent<SinMovement_QR2>().transform;
		g.P.Wait( 0.5f );
		Assert.Equal( Mathf.Sin( Time.time * 0.5f ) * 5f, sin.position.x, 4 );
		Assert.NotEqual( 0f, sin.position.x );
	}
}
