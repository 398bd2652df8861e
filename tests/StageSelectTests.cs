/*
 * Boots to stage select from saved ranks of area 0 and checks area star totals and locks,
 * per-stage stars and locks, scrolling between areas with the highlight following, the preview
 * that opens only for an unlocked stage once scrolling stops, and the stored area to reopen on.
 */
using UnityEngine;
using Xunit;

public class StageSelectTests
{
	// Ranks of area 0 from stage 1 on; a missing entry is an unplayed stage.
	private static Game At( params int[] ranks )
	{
		Game g = new Game( prefs: _ => { for( int i = 0; i < ranks.Length; i++ ) { GameSaveData.SaveMapData( 0, i, ranks[i] ); } } );
		g.Run( "tap StartButton", "wait 1.5" );
		return g;
	}

	/// <summary>
	/// Ranks 3, 3, 3, 3, 3, total − 18, 0, 3 sum to total: 19 puts a 1 in the sixth stage and the
	/// first area lock shows, 20 puts a 2 there and the lock clears.
	/// </summary>
	[Theory]
	[InlineData( 19, true )]
	[InlineData( 20, false )]
	public void EntryShowsStarTotalsLocksAndRanksUpToTheFirstUnplayedStage( int total, bool locked )
	{
		using Game g = At( 3, 3, 3, 3, 3, total - 18, 0, 3 );
		Assert.Equal( total.ToString(), g.Find( "AreaStarNum1" ).Digits() );
		Assert.Equal( "0", g.Find( "AreaStarNum2" ).Digits() );
		Assert.Equal( locked, Object.FindObjectOfType<Scene_StageSelect>().mAreaLock[0].activeSelf );
		Assert.True( Object.FindObjectOfType<Scene_StageSelect>().mAreaLock[1].activeSelf );
		Assert.Equal( 3, g.Stars( 1 ) );
		Assert.Equal( total - 18, g.Stars( 6 ) );
		Assert.False( g.Find( "StageButton7" ).GetComponent<StageButton>().mLockSprite.activeSelf );
		// The unplayed seventh stage is open, while the eighth stays locked and shows no stars,
		// though its saved 3 counts in the area total.
		Assert.True( g.Find( "StageButton8" ).GetComponent<StageButton>().mLockSprite.activeSelf );
		Assert.Equal( 0, g.Stars( 8 ) );
		Assert.Equal( "10", g.Find( "StageButton10" ).GetComponent<StageButton>().mMapNumber.gameObject.Digits() );
	}

	[Fact]
	public void DragAndAreaButtonsScrollBetweenAreasAndMoveTheHighlight()
	{
		using Game g = At();
		g.Run( "drag ScrollArea -300 0 0.5", "wait 2" );
		Assert.Equal( 1, Main3DObjectManger.GetSelectAreaNo() );
		// One −300 drag scrolls a whole area, settling at −480 with both arrows shown; the
		// selected area's button is 1.2 times the other's scale, with red 1 against 0.3.
		Assert.Equal( -480f, g.Find( "ScrollObject" ).transform.position.x, 1 );
		Assert.True( g.Shown( "AreaPrevArrow" ) && g.Shown( "AreaNextArrow" ) );
		tk2dButtonController a1 = g.Find( "AreaButton1" ).GetComponent<tk2dButtonController>(), a2 = g.Find( "AreaButton2" ).GetComponent<tk2dButtonController>();
		Assert.Equal( a1.Scale.x * 1.2f, a2.Scale.x, 3 );
		Assert.Equal( 1f, a2.ColorR );
		Assert.Equal( 0.3f, a1.ColorR, 3 );
		g.Run( "tap AreaButton3", "wait 2" );
		Assert.Equal( 2, Main3DObjectManger.GetSelectAreaNo() );
		Assert.True( g.Shown( "AreaPrevArrow" ) );
		Assert.False( g.Shown( "AreaNextArrow" ) );
		g.Run( "drag ScrollArea 300 0 0.5", "wait 2" );
		Assert.Equal( 1, Main3DObjectManger.GetSelectAreaNo() );
	}

	[Fact]
	public void OnlyAnUnlockedStageOpensThePreviewWhenStillWhichStopsScrollingUntilNo()
	{
		using Game g = At( 3, 2 );
		// Stage 4 is locked behind the unplayed third, and StageButton1 tapped straight after a
		// drag opens nothing; once scrolling settles, StageButton3 opens the preview, and drags
		// change no area until No closes it.
		g.Run( "tap StageButton4", "drag ScrollArea 100 0 0.3", "tap StageButton1" );
		Assert.False( g.Shown( "PreviewYes" ) );
		g.Run( "wait 1.5" );
		g.Run( "tap StageButton3" );
		Assert.True( g.Shown( "PreviewYes" ) );
		Assert.True( g.Shown( "Map1_3" ) );
		g.Run( "drag ScrollArea -300 0 0.5", "wait 2" );
		Assert.Equal( 0, Main3DObjectManger.GetSelectAreaNo() );
		g.Run( "tap PreviewNo", "wait 0.1" );
		Assert.False( g.Shown( "Map1_3" ) );
		g.Run( "drag ScrollArea -300 0 0.5", "wait 2" );
		Assert.Equal( 1, Main3DObjectManger.GetSelectAreaNo() );
	}

	[Fact]
	public void YesPlaysThatStageAndReturnTitleResumesTheTitle()
	{
		using Game g = At( 3 );
		g.Run( "tap ReturnTitle", "wait 1.5" );
		Assert.True( g.Shown( "StartButton" ) );
		Assert.Contains( "TITLE(loop)", AudioManager.Instance.GetPlayingText() );
		g.Run( "tap StartButton", "wait 1.5", "tap StageButton2", "tap PreviewYes", "wait 1.5" );
		Assert.Equal( 1, Main3DObjectManger.GetSelectMapNo() );
		Assert.True( g.Shown( "Map1_2" ) );
		Assert.False( g.Shown( "StageButton1" ) );
	}

	[Fact]
	public void AReturnForWantOfStarsOpensTheNextAreaOnce()
	{
		using Game g = new Game( prefs: _ => PlayerPrefs.SetInt( Scene_StageSelect.PREF_PLAY_AREA_NO, 1 ) );
		g.Run( "tap StartButton", "wait 1.5" );
		// A stored play area of 1 opens stage select on area 1 and is reset to −1; going through
		// the title and back still reopens area 1.
		Assert.Equal( 1, Main3DObjectManger.GetSelectAreaNo() );
		Assert.Equal( -1, PlayerPrefs.GetInt( Scene_StageSelect.PREF_PLAY_AREA_NO ) );
		g.Run( "tap ReturnTitle", "wait 1.5", "tap StartButton", "wait 1.5" );
		Assert.Equal( 1, Main3DObjectManger.GetSelectAreaNo() );
		Assert.Equal( -480f, g.Find( "ScrollObject" ).transform.position.x, 1 );
	}
}
