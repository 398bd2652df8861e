/*
 * Drives the title screen: Start fades to stage select while taps and Escape during the fade do
 * nothing, help pages follow the system language, the sound button flips icon and music across
 * scenes, and App and Share make their Android calls.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void StartFadesToStageSelectAndTapsDuringTheFadeDoNothing()
	{
		using Game g = new Game();
		// Escape on the title counts one exchanger opening; during the fade neither Escape nor
		// Help acts, and Escape on stage select counts a second.
		g.Run( "key Escape" );
		Assert.Equal( 1, AdManager.instance.exchangerCount );
		g.Run( "tap StartButton", "wait 0.1", "tap HelpButton", "key Escape" );
		Assert.True( Game.Get<SceneManager>().GetFadeFlg() );
		Assert.False( g.Shown( "Help" ) );
		Assert.Equal( 1, AdManager.instance.exchangerCount );
		g.Run( "wait 1.2" );
		Assert.False( g.Shown( "StartButton" ) );
		Assert.True( g.Shown( "StageButton1" ) );
		Assert.False( Game.Get<SceneManager>().GetFadeFlg() );
		g.Run( "key Escape" );
		Assert.Equal( 2, AdManager.instance.exchangerCount );
	}

	[Theory]
	[InlineData( "en-US", "help_en_" )]
	[InlineData( "ja-JP", "help_ja_" )]
	public void HelpPagesFollowTheSystemLanguageAndClose( string culture, string page )
	{
		using Game g = new Game( culture );
		g.Run( "tap HelpButton" );
		// Each tap on the help page advances it from 1 to 2, and a tap on the last page closes
		// help and hides the banner.
		Assert.Equal( page + "1", g.Sprite( "Help" ) );
		Assert.True( AdManager.instance.bannerShown );
		g.Run( "tap Help" );
		Assert.Equal( page + "2", g.Sprite( "Help" ) );
		g.Run( "tap Help" );
		Assert.False( g.Shown( "Help" ) );
		Assert.False( g.Shown( "CloseHelp" ) );
		Assert.False( AdManager.instance.bannerShown );
		g.Run( "tap HelpButton", "tap CloseHelp" );
		Assert.False( g.Shown( "Help" ) );
	}

	[Fact]
	public void SoundButtonFlipsTheIconAndTheMusic()
	{
		using Game g = new Game();
		g.Run( "tap SoundButton" );
		Assert.Equal( "btn_sound_off", g.Sprite( "SoundButton" ) );
		Assert.False( AudioManager.Instance.GetSeFlg() );
		Assert.DoesNotContain( "TITLE", AudioManager.Instance.GetPlayingText() );
		g.Run( "tap StartButton", "wait 1.5", "tap ReturnTitle", "wait 1.5" );
		Assert.Equal( "btn_sound_off", g.Sprite( "SoundButton" ) );
		g.Run( "tap SoundButton" );
		Assert.Equal( "btn_sound_on", g.Sprite( "SoundButton" ) );
		Assert.Contains( "TITLE(loop)", AudioManager.Instance.GetPlayingText() );
	}

	[Fact]
	public void AppOpensTheOfferWallAndShareSendsStarsUpToTheFirstUnplayedStage()
	{
		using Game g = new Game( prefs: _ =>
		{
			int[] ranks = { 3, 2, 0, 3 };
			for( int i = 0; i < ranks.Length; i++ ) { GameSaveData.SaveMapData( 0, i, ranks[i] ); }
		} );
		g.Run( "tap AppButton" );
		Assert.Contains( "jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController.show(com.unity3d.player.UnityPlayer.currentActivity)", AndroidJavaObject.Calls );
		// Ranks 3, 2, 0, 3 give CalcRank 5: counting stops at the unplayed third stage, so the
		// later 3 is left out, and the share text carries that 5.
		Assert.Equal( 5, Game.Get<Scene_Title>().CalcRank() );
		g.Run( "tap ShareButton" );
		string share = AndroidJavaObject.Calls[AndroidJavaObject.Calls.Count - 1];
		Assert.StartsWith( "com.unity3d.player.UnityPlayer.currentActivity.CallSocialIntent(", share );
		Assert.Contains( "]5 Total acquisition star", share );
	}
}
