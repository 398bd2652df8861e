/*
 * Keeps each stage's clear rank and the crane speed in PlayerPrefs. A rank is stored as an
 * encrypted string under a key built from the area and stage numbers; the crane speed is stored as
 * a plain float. Every save calls PlayerPrefs.Save at once, so the value is written straight away
 * rather than left pending.
 */
using UnityEngine;

public class GameSaveData : MonoBehaviour
{
	//保存するキーの名称
	private static readonly string PREF_MAP_CLEAR_DATA			= "PREF_MAP_CLEAR_DATA_";
	private static readonly string PREF_MAP_CLEAR_DATA_DEF		= "uAbur/H/dFk8Do6bkAsjeg==";
	private static readonly string PREF_MAP_CLEAR_DATA_SEED		= "T5QBQBRMLAWKEPE2";
	
	private static readonly string PREF_CRANE_MOVE_SPEED		= "PREF_CRANE_MOVE_SPEED";


	
	/// <summary>
	/// マップのクリアランク保存
	/// </summary>
	/// <param name="_area"></param>
	/// <param name="_stage"></param>
	public static void SaveMapData( int _area, int _stage, int _rank )
	{
		//セーブ
		PlayerPrefs.SetString( PREF_MAP_CLEAR_DATA + _area + "_" + _stage, EncDec.EncryptString( _rank.ToString(),  PREF_MAP_CLEAR_DATA_SEED ) );
		PlayerPrefs.Save();
	}

	/// <summary>
	/// マップクリアランク読み込み
	/// </summary>
	/// <param name="_area"></param>
	/// <param name="_stage"></param>
	/// <returns></returns>
	public static int LoadStageData( int _area, int _stage )
	{
		// The key has the form prefix + area + "_" + stage, the same one SaveMapData builds; for
		// example area 1, stage 3 reads PREF_MAP_CLEAR_DATA_1_3. When no entry exists, the fixed
		// default string goes through the same decryption, and int.Parse throws if the decrypted
		// text is not an integer.
		return (int.Parse(EncDec.DecryptString( PlayerPrefs.GetString( PREF_MAP_CLEAR_DATA + _area + "_" + _stage, PREF_MAP_CLEAR_DATA_DEF ), PREF_MAP_CLEAR_DATA_SEED )));
	}

	
	//------------------------------------------------------------------------------
	// * CRANE START　おもしろモードの移動量保存/ロード
	//------------------------------------------------------------------------------
	public static void SaveCraneSpeed(float _speed)
	{
		PlayerPrefs.SetFloat( PREF_CRANE_MOVE_SPEED, _speed );
		PlayerPrefs.Save();
	}
	
	public static float LoadCraneSpeed()
	{
		// Until SaveCraneSpeed has been called, this returns Define.CRANE_SPEED_MIN.
		return (PlayerPrefs.GetFloat( PREF_CRANE_MOVE_SPEED, Define.CRANE_SPEED_MIN ));
	}

}
