/*
 * Exercises shared base classes and managers directly rather than through whole play-throughs: the
 * state machine's interval and run-once init, the pause levels and the time scale they set, the
 * scene fade, touch tracking against colliders, and the sound flags. The first test drives a bare
 * object with Frame steps; the rest boot a Game and reach the managers through their singletons or
 * a scene search.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OwnClassesTests
{
	private class Probe : StateBaseClass
	{
		public readonly List<string> mLog = new List<string>();
		public override void Init() { mIntervalTime = 0.05f; SetState( () => mLog.Add( "init" ), () => mLog.Add( "state" ) ); }
		public void Next() { ResetStateInitFlg(); SetState( () => mLog.Add( "init2" ), () => mLog.Add( "state2" ) ); }
	}

	[Fact]
	public void StateWaitsItsIntervalRunsInitOnceAndPauseStopsTime()
	{
		Frame.Reset();
		Probe p = new GameObject( "probe" ).AddComponent<Probe>();
		Frame.Step( 0.02f );
		Frame.Step( 0.02f );
		Assert.Empty( p.mLog );
		// With a 0.05 interval and 0.02 steps, two steps (0.04) run nothing; the third (0.06) runs
		// init then the state, and the fourth runs the state alone, giving init, state, state.
		Frame.Step( 0.02f );
		Frame.Step( 0.02f );
		Assert.Equal( new[] { "init", "state", "state" }, p.mLog );
		p.Next();
		Frame.Step( 0.02f );
		Assert.Equal( new[] { "init2", "state2" }, p.mLog.GetRange( 3, 2 ) );

		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.GAME );
		Assert.Equal( 0f, Time.timeScale );
		Assert.True( StateBaseClass.CheckPauseFlg( StateBaseClass.PAUSE_LEVEL.GAME ) );
		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.NONE );
		Assert.Equal( 1f, Time.timeScale );
		Assert.False( StateBaseClass.CheckPauseFlg( StateBaseClass.PAUSE_LEVEL.GAME ) );
	}

	[Fact]
	public void FadeOutWithTheFlagSwapsTheSceneThenFadesIn()
	{
		using Game g = new Game();
		SceneManager sm = Game.Get<SceneManager>();
		// Starting a scene change raises the fade flag and stops time at once; at 0.3 seconds the
		// title is still up, by 0.6 stage select has replaced it and time runs again while the
		// flag stays up through the fade-in, and by 1.2 the flag and the Fade object are gone.
		sm.NextScene( SceneManager.SCENE_TYPE.STAGE_SELECT );
		Assert.True( sm.GetFadeFlg() );
		Assert.Equal( 0f, Time.timeScale );
		g.P.Wait( 0.3f );
		Assert.True( g.Shown( "StartButton" ) );
		g.P.Wait( 0.3f );
		Assert.False( g.Shown( "StartButton" ) );
		Assert.True( g.Shown( "ReturnTitle" ) );
		Assert.True( sm.GetFadeFlg() );
		Assert.Equal( 1f, Time.timeScale );
		g.P.Wait( 0.6f );
		Assert.False( sm.GetFadeFlg() );
		Assert.False( g.Shown( "Fade" ) );
	}

	[Fact]
	public void TouchHitsOnlyTheFrontColliderAndTracksDownMoveUp()
	{
		using Game g = new Game();
		TouchManager t = TouchManager.Instance;
		Vector3 start = Camera.main.WorldToScreenPoint( g.Find( "StartButton" ).transform.position );
		Input.SetMouse( start, true );
		g.P.Step();
		Assert.True( t.CheckTouchFlg( TouchManager.TOUCH_TYPE.DOWN, 0 ) );
		// Only the button in front at the touch point counts as hit, not the other title button
		// nor TitleBack.
		Assert.True( t.CheckHitObject( g.Find( "StartButton" ) ) );
		Assert.False( t.CheckHitObject( g.Find( "HelpButton" ) ) );
		Assert.False( t.CheckHitObject( g.Find( "TitleBack" ) ) );
		Input.SetMouse( start + new Vector3( 30f, 40f, 0f ), true );
		g.P.Step();
		Assert.True( t.CheckTouchFlg() );
		Assert.False( t.CheckTouchFlg( TouchManager.TOUCH_TYPE.DOWN, 0 ) );
		// A move of (30, 40) from the down point gives a length of 50, the 3-4-5 hypotenuse, and
		// the same vector as the mouse delta.
		Assert.Equal( 50f, t.MoveLength(), 3 );
		Assert.Equal( new Vector3( 30f, 40f, 0f ), t.GetMouseDeltaPnt() );
		Input.SetMouse( start + new Vector3( 30f, 40f, 0f ), false );
		g.P.Step();
		Assert.True( t.CheckTouchUp() );
		Assert.Equal( t.GetTouchPnt( TouchManager.TOUCH_TYPE.UP, 0 ), t.GetTouchPnt( TouchManager.TOUCH_TYPE.MOVE, 0 ) );
	}

	[Fact]
	public void NothingPlaysWhileTheSoundFlagsAreOff()
	{
		using Game g = new Game();
		AudioManager a = AudioManager.Instance;
		// Each Reverse call flips its flag, so this pair silences both channels and the later pair
		// turns them back on.
		a.ReverseBgmFlg();
		a.ReverseSeFlg();
		a.BgmPlay( AudioManager.BGM_INDEX.MAIN_00, LOOP: true );
		a.SePlay( AudioManager.SE_INDEX.STAR_GET );
		Assert.DoesNotContain( "MAIN_00", a.GetPlayingText() );
		Assert.False( g.Played( "se_star_get" ) );
		a.ReverseBgmFlg();
		a.ReverseSeFlg();
		a.SePlay( AudioManager.SE_INDEX.STAR_GET );
		Assert.True( g.Played( "se_star_get" ) );
	}
}
