/*
 * Opens the pause menu in a running stage, by Escape or the menu button, and checks that the
 * character, clock and crane stop with the time scale at zero, a banner shows, help and sound work
 * over it, and Escape does nothing once the stage has failed.
 */
using UnityEngine;
using Xunit;

public class PauseTests
{
	[Fact]
	public void TheMenuPausesTheRunUntilResume()
	{
		using Game g = Game.Stage( 0, 0 );
		// Escape inside a stage opens the menu, not the exchanger, so the exchanger count stays 0.
		g.Run( "tap CharacterStart", "wait 1", "key Escape" );
		Transform ch = g.Find( "Character" ).transform;
		float x = ch.position.x;
		string clock = g.Find( "TimeText" ).GetComponent<TextMesh>().text;
		g.Run( "wait 2" );
		Assert.True( g.Shown( "PauseMenu" ) );
		Assert.Equal( 0f, Time.timeScale );
		Assert.Equal( x, ch.position.x );
		Assert.Equal( clock, g.Find( "TimeText" ).GetComponent<TextMesh>().text );
		Assert.True( AdManager.instance.bannerShown );
		Assert.Equal( 0, AdManager.instance.exchangerCount );
		g.Run( "tap ResumeButton", "wait 1" );
		Assert.False( g.Shown( "PauseMenu" ) );
		Assert.True( ch.position.x > x + 0.5f );
		Assert.False( AdManager.instance.bannerShown );
	}

	[Fact]
	public void TheMenuStopsTheCraneAndEscapeOpensItOnlyWhileTheStageGoesOn()
	{
		using Game g = Game.Stage( 0, 0 );
		g.Run( "drag Stick -64 0 0.5", "tap MenuButton" );
		Assert.True( g.Shown( "PauseMenu" ) );
		float x = g.Find( "Arm" ).transform.position.x;
		// A full drag for a second leaves the arm where it was while the menu is up.
		g.Run( "drag Stick 64 0 1" );
		Assert.Equal( x, g.Find( "Arm" ).transform.position.x );
		g.Run( "tap ResumeButton", "tap CharacterStart" );
		// Placing the character at y −3.1 ends the run in failure, after which Escape must no
		// longer open the menu.
		g.Find( "Character" ).transform.position = new Vector3( -4f, -3.1f, 1000f );
		g.Until( () => g.Shown( "ResultFailed" ), 4f );
		g.Run( "key Escape" );
		Assert.False( g.Shown( "PauseMenu" ) );
	}

	[Fact]
	public void HelpOpensOverTheMenuAndSoundFlipsTheAreaMusic()
	{
		using Game g = Game.Stage( 1, 0 );
		g.Run( "tap MenuButton", "tap HelpButton" );
		Assert.True( g.Shown( "Help" ) );
		Assert.True( g.Shown( "PauseMenu" ) );
		g.Run( "tap CloseHelp", "tap SoundButton" );
		Assert.Equal( "btn_sound_off", g.Sprite( "SoundButton" ) );
		Assert.DoesNotContain( "MAIN_01", AudioManager.Instance.GetPlayingText() );
		g.Run( "tap SoundButton" );
		Assert.Equal( "btn_sound_on", g.Sprite( "SoundButton" ) );
		Assert.Contains( "MAIN_01", AudioManager.Instance.GetPlayingText() );
		g.Run( "tap SteseleButton", "wait 1.2" );
		Assert.True( g.Shown( "ReturnTitle" ) );
	}
}
