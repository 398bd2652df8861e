/*
 * Boots the game in English and expects the settled title: no fade, all five buttons shown, the
 * English logo sprite, looping title music and a camera rect covering the whole screen.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootReachesTheTitleWithItsMusic()
	{
		using Game g = new Game();
		Assert.False( Game.Get<SceneManager>().GetFadeFlg() );
		foreach( string b in new[] { "StartButton", "HelpButton", "SoundButton", "AppButton", "ShareButton" } ) { Assert.True( g.Shown( b ) ); }
		Assert.Equal( "title_logo_english", g.Sprite( "TitleLogo" ) );
		Assert.Contains( "TITLE(loop)", AudioManager.Instance.GetPlayingText() );
		Assert.Equal( new Rect( 0f, 0f, 1f, 1f ), GlobalCameraManager.Instance.GetGlobalRect() );
	}
}
