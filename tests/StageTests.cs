/*
 * Plays stages through the crane and the character: entry builds the chosen map with the area's
 * materials, zooms the camera out and starts the clock; the stick moves the arm between anchors
 * and the button catches and drops blocks; Start sends the UI away and the character meets a goal,
 * a gap, a floating block or a fall.
 */
using UnityEngine;
using Xunit;

public class StageTests
{
	private static MainCharacterManager.CHAR_STATE State() { return MainCharacterManager.Instance.GetState(); }

	[Fact]
	public void EnteringBuildsTheStageZoomsOutAndStartsTheClock()
	{
		using Game g = Game.Stage( 1, 3, toControl: false );
		Camera cam = Game.Get<Scene_Main>().m3DCamera;
		// Area 1, stage 3 builds Map2_4, since map names count both from one.
		Assert.True( g.Shown( "Map2_4" ) );
		Assert.Equal( "bg_area1", g.Find( "BackGround" ).GetComponent<MeshRenderer>().material.name );
		Assert.Equal( "crane_area1", g.Find( "Pole" ).GetComponent<MeshRenderer>().material.name );
		Assert.Equal( new Vector3( -5f, 0.5f, 1000f ), g.Find( "Character" ).transform.position );
		// The camera enters at orthographic size 0.55 and reaches 5 once the crane can move.
		Assert.Equal( 0.55f, cam.orthographicSize, 3 );
		Assert.Contains( "MAIN_01(loop)", AudioManager.Instance.GetPlayingText() );
		g.Until( () => MainCraneManager.Instance.GetMoveFlg(), 8f );
		Assert.Equal( 5f, cam.orthographicSize, 3 );
		Assert.True( g.Find( "StartText" ).transform.position.x < -480f );
		g.P.Wait( 2.2f );
		// After 2.2 seconds the clock shows 2 whole seconds beside a rank-3 target of 5, and the
		// target text is gone 5 seconds later.
		Assert.Equal( "Time : 2", g.Find( "TimeText" ).GetComponent<TextMesh>().text );
		Assert.Equal( "3Rank Time : 5", g.Find( "RankTimeText" ).GetComponent<TextMesh>().text );
		g.P.Wait( 5f );
		Assert.False( g.Shown( "RankTimeText" ) );
	}

	[Fact]
	public void TheCraneMovesWithinItsAnchorsAndCarriesABlockIntoTheGap()
	{
		using Game g = Game.Stage( 0, 1 );
		GameObject arm = g.Find( "Arm" ), block = g.Find( "Block" );
		// Half deflection for a second takes the arm from 0 to −half; full deflection for a second
		// then carries it 2·half to +half, so (x + half) / half = 2 and speed scales with
		// deflection.
		g.Run( "drag Stick -32 0 1" );
		float half = -arm.transform.position.x;
		g.Run( "drag Stick 64 0 1" );
		Assert.Equal( 2f, ( arm.transform.position.x + half ) / half, 1 );
		g.Run( "drag Stick -64 0 4", "drag Stick 0 -64 3" );
		// Long drags left and down stop the arm at its limits, x −7.5 and y between 1.2 and 1.3.
		Assert.Equal( -7.5f, arm.transform.position.x, 3 );
		Assert.InRange( arm.transform.position.y, 1.2f, 1.3f );
		g.Run( "drag Stick 64 0 0.25", "tap CraneBtn", "wait 0.3" );
		Assert.True( g.Played( "se_crane_catch" ) );
		// Catching moves the block under the arm on the carried layer with no rigidbody; releasing
		// over the gap returns it to the map clone on the moving layer with a rigidbody, at x
		// between −0.8 and −0.2.
		Assert.Equal( arm.transform, block.transform.parent );
		Assert.Equal( Define.LAYER_CATHC_OBJECT, block.layer );
		Assert.Null( block.GetComponent<Rigidbody>() );
		g.Run( "drag Stick 64 0 1.5", "tap CraneBtn", "wait 0.3" );
		Assert.Equal( "Map1_2(Clone)", block.transform.parent.name );
		Assert.Equal( Define.LAYER_MOVE_OBJECT, block.layer );
		Assert.NotNull( block.GetComponent<Rigidbody>() );
		Assert.InRange( block.transform.position.x, -0.8f, -0.2f );
		g.Run( "tap CharacterStart" );
		g.Until( () => State() == MainCharacterManager.CHAR_STATE.GOAL, 15f );
		// After a Retry, a carry on which the arm lets the block go a step higher than it took it.
		g.Until( () => g.Shown( "ResultClear" ), 8f );
		g.Run( "tap RetryButton", "wait 8.03" );
		arm = g.Find( "Arm" );
		block = g.Find( "Block" );
		g.Run( "drag Stick -64 0 4", "drag Stick 0 -64 3" );
		float taken = arm.transform.position.y;
		g.Run( "drag Stick 64 0 0.25", "tap CraneBtn", "wait 0.3", "drag Stick 0 64 1", "drag Stick 64 0 1.5", "drag Stick 0 -64 3" );
		Assert.True( arm.transform.position.y > taken + 0.05f );
		g.Run( "tap CraneBtn", "wait 0.3" );
		// Let go higher than it was taken, the block still settles with its top below
		// TumbleCheck's bottom, and the character reaches the goal.
		Assert.True( block.GetComponent<Collider>().bounds.max.y < g.Find( "TumbleCheck" ).GetComponent<Collider>().bounds.min.y );
		g.Run( "tap CharacterStart" );
		g.Until( () => State() == MainCharacterManager.CHAR_STATE.GOAL, 15f );
	}

	[Fact]
	public void AnArmClosedOverNothingOpensAgainAndCatchesNothingLater()
	{
		using Game g = Game.Stage( 0, 1 );
		// Closing over nothing leaves the arm type NONE after it reopens, the block in the map,
		// and the arm unable to catch.
		g.Run( "drag Stick -64 0 1.6", "tap CraneBtn", "wait 0.3", "drag Stick 0 -64 1.2", "wait 0.5" );
		Assert.Equal( MainCraneManager.ARM_TYPE.NONE, MainCraneManager.Instance.mArmType );
		Assert.Equal( "Map1_2(Clone)", g.Find( "Block" ).transform.parent.name );
		Assert.False( MainCraneManager.Instance.CanArmCatch() );
	}

	[Fact]
	public void StartSendsTheCharacterTheCraneAndTheUiAway()
	{
		using Game g = Game.Stage( 0, 0 );
		Transform menu = g.Find( "MenuButton" ).transform, stick = g.Find( "JoyStick" ).transform;
		float menuX = menu.position.x, stickX = stick.position.x;
		// Start shifts the menu button right and the joystick left by 288, raises the arm to
		// 5–5.3, turns the character to 90 degrees and disables the joystick.
		g.Run( "drag Stick 0 -64 0.5", "tap CharacterStart", "wait 1.2" );
		Assert.Equal( menuX + 288f, menu.position.x, 1 );
		Assert.Equal( stickX - 288f, stick.position.x, 1 );
		Assert.InRange( g.Find( "Arm" ).transform.position.y, 5f, 5.3f );
		Assert.Equal( MainCharacterManager.CHAR_STATE.START, State() );
		Assert.Equal( 90f, g.Find( "Character" ).transform.eulerAngles.y, 1 );
		Assert.True( g.Find( "Character" ).transform.position.x > -4f );
		Assert.False( JoyStickManager.Instance.mAvailabilityFlg );
	}

	[Fact]
	public void OnThePlainRoadTheCharacterReachesTheGoalAndCelebrates()
	{
		using Game g = Game.Stage( 0, 0 );
		g.Run( "tap CharacterStart" );
		g.Until( () => State() == MainCharacterManager.CHAR_STATE.GOAL, 12f );
		Assert.Equal( Define.LAYER_CLEAR_CHARACTER, g.Find( "Character" ).layer );
		g.P.Wait( 1.6f );
		Assert.Equal( 0.55f, Game.Get<Scene_Main>().m3DCamera.orthographicSize, 3 );
		Assert.NotNull( Game.Get<FireworksEffect>() );
		Assert.True( g.Played( "se_fireworks_display_0" ) || g.Played( "se_fireworks_display_1" ) || g.Played( "se_fireworks_display_2" ) );
		g.Until( () => g.Shown( "ResultClear" ), 8f );
		Assert.True( g.Played( "se_game_clear" ) );
		Assert.Equal( "ClearStand", g.Find( "Character" ).GetComponent<Animation>().playingClip );
	}

	[Fact]
	public void StallingAtTheGapFails()
	{
		using Game g = Game.Stage( 0, 1 );
		g.Run( "tap CharacterStart" );
		// With nothing bridging the gap, the character stops at x between −1.5 and −0.5 and fails,
		// leaving the game paused at GAME level.
		g.Until( () => State() == MainCharacterManager.CHAR_STATE.FAILED, 8f );
		Assert.InRange( g.Find( "Character" ).transform.position.x, -1.5f, -0.5f );
		g.Until( () => g.Shown( "ResultFailed" ), 3f );
		Assert.True( g.Played( "se_game_over" ) );
		Assert.True( StateBaseClass.CheckPauseFlg( StateBaseClass.PAUSE_LEVEL.GAME ) );
	}

	[Fact]
	public void AFloatingBlockTumblesTheCharacterAfterThreeSeconds()
	{
		using Game g = Game.Stage( 0, 2 );
		g.Run( "tap CharacterStart" );
		// On stage 0, 2 the character tumbles with WakeUp playing, then the failed result follows.
		g.Until( () => State() == MainCharacterManager.CHAR_STATE.TUMBLE, 8f );
		Assert.Equal( "WakeUp", g.Find( "Character" ).GetComponent<Animation>().playingClip );
		g.Until( () => g.Shown( "ResultFailed" ), 3f );
	}

	[Fact]
	public void TheGoalCountsFromAQuarterBeforeItAndAFallFails()
	{
		using Game g = Game.Stage( 0, 0 );
		g.Run( "tap CharacterStart" );
		Transform ch = g.Find( "Character" ).transform;
		Collider goal = g.Find( "Goal" ).GetComponent<Collider>();
		GameObject clear = g.Find( "ClearCheck" );
		// With the trigger sent by hand, the goal ignores x 4.7, counts at 4.8 and snaps the
		// character to 4.9.
		ch.position = new Vector3( 4.7f, 0.5f, 1000f );
		clear.SendMessage( "OnTriggerStay", goal );
		Assert.Equal( MainCharacterManager.CHAR_STATE.START, State() );
		ch.position = new Vector3( 4.8f, 0.5f, 1000f );
		clear.SendMessage( "OnTriggerStay", goal );
		Assert.Equal( MainCharacterManager.CHAR_STATE.GOAL, State() );
		Assert.Equal( new Vector3( 4.9f, 0.5f, 1000f ), ch.position );

		using Game f = Game.Stage( 0, 0 );
		// A second game on the same stage drops the character to y −3.1, and one step turns the
		// state to FAILED.
		f.Run( "tap CharacterStart" );
		f.Find( "Character" ).transform.position = new Vector3( -4f, -3.1f, 1000f );
		f.P.Step();
		Assert.Equal( MainCharacterManager.CHAR_STATE.FAILED, State() );
	}
}
