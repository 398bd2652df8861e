/*
 * Plays stages to the clear or failed result and checks what follows: the clear time sets the
 * rank, only a better rank is saved, Next picks the following stage, area or stage select, and
 * Retry and the stage select button leave either result.
 */
using UnityEngine;
using Xunit;

public class ResultTests
{
	// Sends the character from just before the goal, to spare the walk.
	private static void Clear( Game g )
	{
		g.Run( "tap CharacterStart" );
		g.Find( "Character" ).transform.position = new Vector3( 4.4f, 0.5f, 1000f );
		g.Until( () => g.Shown( "ResultClear" ), 12f );
		g.P.Wait( 2f );
	}

	/// <summary>
	/// Saved rank is 2 before each run: 0 seconds earns rank 3 and saves it, 8 earns 2 and keeps 2,
	/// 16 earns only 1 so the saved 2 stays; stars light by alpha and the star sound plays once per
	/// rank earned.
	/// </summary>
	[Theory]
	[InlineData( 0f, 3, 3 )]
	[InlineData( 8f, 2, 2 )]
	[InlineData( 16f, 1, 2 )]
	public void TheClearTimeGivesTheRankAndOnlyABetterRankIsSaved( float wait, int rank, int saved )
	{
		using Game g = Game.Stage( 0, 0, new[] { 2 } );
		g.P.Wait( wait );
		Clear( g );
		Assert.Equal( ( (int)wait ).ToString(), g.Find( "ClearTime" ).Digits() );
		tk2dSprite[] stars = Game.Get<ResultClearManager>().mRankSprite;
		for( int i = 0; i < 3; i++ ) { Assert.Equal( i < rank ? 1f : 0f, stars[i].color.a ); }
		Assert.Equal( rank, AudioSource.sPlayLog.FindAll( c => c == "se_star_get" ).Count );
		Assert.Equal( saved, GameSaveData.LoadStageData( 0, 0 ) );
		g.Run( "tap SteseleButton", "wait 1.5" );
		Assert.Equal( saved, g.Stars( 1 ) );
	}

	/// <summary>
	/// Stage 5 of area 0 goes on to Map1_6; area 0's last stage goes to Map2_1 when all six saved
	/// ranks are 3 but back to stage select on area 1 when one is 1; area 2's last stage returns to
	/// stage select on area 0.
	/// </summary>
	[Theory]
	[InlineData( 0, 4, new[] { 3 }, 0, 5 )]
	[InlineData( 0, 9, new[] { 3, 3, 3, 3, 3, 3 }, 1, 0 )]
	[InlineData( 0, 9, new[] { 3, 3, 3, 3, 3, 1 }, -1, 1 )]
	[InlineData( 2, 9, new[] { 3 }, -1, 0 )]
	public void NextGoesOnToTheNextStageOrAreaOrBackToStageSelect( int area, int stage, int[] ranks, int nextArea, int next )
	{
		using Game g = Game.Stage( area, stage, ranks );
		Clear( g );
		g.Run( "tap NextButton", "tap NextButton", "wait 1.2" );
		if( nextArea >= 0 )
		{
			Assert.True( g.Shown( "Map" + ( nextArea + 1 ) + "_" + ( next + 1 ) ) );
		}
		else
		{
			Assert.True( g.Shown( "ReturnTitle" ) );
			Assert.Equal( next, Main3DObjectManger.GetSelectAreaNo() );
		}
	}

	[Fact]
	public void RetryAndStageSelectLeaveBothResults()
	{
		using Game g = Game.Stage( 0, 0 );
		Clear( g );
		g.Run( "tap RetryButton", "wait 1.2" );
		Assert.False( g.Shown( "ResultClear" ) );
		Assert.Equal( new Vector3( -5f, 0.5f, 1000f ), g.Find( "Character" ).transform.position );
		g.Until( () => MainCraneManager.Instance.GetMoveFlg(), 8f );
		g.Find( "Character" ).transform.position = new Vector3( -4f, -3.1f, 1000f );
		g.Run( "tap CharacterStart" );
		g.Until( () => g.Shown( "ResultFailed" ), 4f );
		g.Run( "tap RetryButton", "wait 1.2" );
		Assert.False( g.Shown( "ResultFailed" ) );
		Assert.True( g.Shown( "Map1_1" ) );
		g.Until( () => MainCraneManager.Instance.GetMoveFlg(), 8f );
		g.Run( "tap CharacterStart" );
		g.Find( "Character" ).transform.position = new Vector3( -4f, -3.1f, 1000f );
		g.Until( () => g.Shown( "ResultFailed" ), 4f );
		g.Run( "tap SteseleButton", "wait 1.2" );
		Assert.True( g.Shown( "ReturnTitle" ) );
	}
}
