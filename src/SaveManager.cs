/*
 * Reads a stage's stored rank by casting GameSaveData.LoadStageData to RANK (0 means not cleared,
 * then 1 to 3). It can also tell whether every stage from 0 to Define.MAP_NUM - 1 of area 0, 1 or
 * 2 holds RANK_3. A single stage below that gives false.
 */
using UnityEngine;

/// <summary>
/// セーブデータ(GameSaveData)からステージのランクを読む。
/// </summary>
public class SaveManager
{
	public enum RANK
	{
		NONE,		// 未クリア
		RANK_1,
		RANK_2,
		RANK_3,
	}

	public static readonly SaveManager instance = new SaveManager();

	/// <summary>
	/// そのステージのクリアランク
	/// </summary>
	public RANK GetAreaRank( int _area, int _stage )
	{
		return (RANK)GameSaveData.LoadStageData( _area, _stage );
	}

	public bool GetArea0AllRank3Flag()
	{
		return CheckAllRank3( 0 );
	}

	public bool GetArea1AllRank3Flag()
	{
		return CheckAllRank3( 1 );
	}

	public bool GetArea2AllRank3Flag()
	{
		return CheckAllRank3( 2 );
	}

	// エリアの全ステージがランク3か
	private bool CheckAllRank3( int _area )
	{
		for( int stage = 0; stage < Define.MAP_NUM; stage++ )
		{
			if( GetAreaRank( _area, stage ) < RANK.RANK_3 )
			{
				return false;
			}
		}
		return true;
	}
}
