/*
 * Builds the play field. CreateMap instantiates one map prefab for the chosen area and map, scales
 * the background to fit it and makes its cheese object collidable. CreateCharacter and CreateCrane
 * then place the character and the crane at points that map supplies, so CreateMap must run first.
 * Every spawned object is parented under this transform. The chosen area and map numbers live in
 * PlayerPrefs through the static setters, so another scene can pick them before this one builds,
 * and the remaining getters forward to the current map data.
 */
using UnityEngine;

public class Main3DObjectManger : MonoBehaviour
{
	//------------------------------------------------------------------------------
	// * MapPrefab
	//------------------------------------------------------------------------------
	public 	MainMapData[] 			mMapDataPref;
	/// <summary>
	/// Assigned only in CreateMap; every getter and creator below reads it, so they need CreateMap
	/// to have run.
	/// </summary>
	private MainMapData 			mNowMapData;
	private int						mSelectAreaNo;
	private int						mSelectMapNo;
	
	
	private static readonly string PREF_SELECT_MAP_NO			= "PREF_SELECT_MAP_NO";
	private static readonly string PREF_SELECT_AREA_NO			= "PREF_SELECT_AREA_NO";

	
	//------------------------------------------------------------------------------
	// * Characrter
	//------------------------------------------------------------------------------
	public  MainCharacterManager[] 	mCharacterPref;
	private MainCharacterManager 	mCharacter;
	
	
	//------------------------------------------------------------------------------
	// * Build Manager
	//------------------------------------------------------------------------------
    public MainCraneManager			mMainCraneManagerPref;

	
	//------------------------------------------------------------------------------
	// * Camera 3D
	//------------------------------------------------------------------------------
	public Transform				m3DCameraLeftAnchor;
	public Transform				m3DCameraRightAnchor;


	//------------------------------------------------------------------------------
	// *  背景の3Dオブジェクト
	//------------------------------------------------------------------------------
	public MeshRenderer				mBackGround;
	public Material[]				mBackGroundMaterial;

	public GameObject				mForbiddenRegion;
	
	
	public FireworksEffect			mFireworksEffectPref;
	
	
	//------------------------------------------------------------------------------
	// * マップを作成
	//------------------------------------------------------------------------------
	public void CreateMap( int _areano = -1, int _mapno = -1 )
	{
		// -1 means take the number stored in PlayerPrefs, which is 0 when nothing was saved.
		if( _areano == -1 )
		{
			mSelectAreaNo = GetSelectAreaNo();
		}
		else
		{
			mSelectAreaNo = _areano;
		}
		if( _mapno == -1 )
		{
			mSelectMapNo = GetSelectMapNo();
		}
		else
		{
			mSelectMapNo = _mapno;
		}
		
        // Map prefabs are laid out area by area, Define.MAP_NUM per area, so area 1, map 2 picks
        // index MAP_NUM + 2.
        mNowMapData = (MainMapData)Instantiate( mMapDataPref[mSelectAreaNo * Define.MAP_NUM + mSelectMapNo], transform.position, Quaternion.identity );
        mNowMapData.transform.parent = transform;
	
		// Background materials are indexed by area only, not by map.
		mBackGround.material = mBackGroundMaterial[mSelectAreaNo];
		// This raises the background by half the height it is about to gain, and it must use the
		// old scale, so it comes before the multiply. For example, scale y 10 with map size 1.5
		// moves it up (15 - 10) * 0.5 = 2.5.
		mBackGround.transform.Translate( 0, ((mBackGround.transform.localScale.y * GetMapSize()) - mBackGround.transform.localScale.y) * 0.5f, 0 );
		mBackGround.transform.localScale *= GetMapSize();
		
		// The MeshCollider is added at runtime, and the object is moved to the cheese layer so
		// that physics and layer checks can hit it.
		mNowMapData.GetCheeseObj().AddComponent<MeshCollider>();
		
		mNowMapData.GetCheeseObj().layer = Define.LAYER_CHEESE;
		
	}


	//------------------------------------------------------------------------------
	// * キャラクターを作成
	//------------------------------------------------------------------------------
	public void CreateCharacter()
	{
        // The character spawns at the map's start point, and only the first entry of
        // mCharacterPref is used. Its parent and the forbidden region's position are then taken
        // from Singleton<MainCharacterManager>.Instance rather than from the returned mCharacter.
        mCharacter = (MainCharacterManager)Instantiate( mCharacterPref[0], mNowMapData.GetStartPnt(), mCharacterPref[0].transform.rotation );
        Singleton<MainCharacterManager>.Instance.gameObject.transform.parent = transform;
	
		((GameObject)Instantiate( mForbiddenRegion, Singleton<MainCharacterManager>.Instance.gameObject.transform.position, mForbiddenRegion.transform.rotation )).transform.parent = transform;
	}

	
	//------------------------------------------------------------------------------
	// * クレーン作成
	//------------------------------------------------------------------------------
	public void CreateCrane()
	{
        // The crane spawns at the map's top anchor. The returned object is not kept; it is reached
        // afterwards through Singleton<MainCraneManager>.Instance.
        Instantiate( mMainCraneManagerPref, mNowMapData.GetTopAnchor().position, mMainCraneManagerPref.transform.rotation );
        Singleton<MainCraneManager>.Instance.gameObject.transform.parent = transform;
	}
	
	
	//------------------------------------------------------------------------------
	// * 選んだマップ情報を保存
	//------------------------------------------------------------------------------
	public static void SetSelectMapNo( int _no )
	{
		// Save runs immediately, so the choice survives a scene load.
		PlayerPrefs.SetInt( PREF_SELECT_MAP_NO, _no );
		PlayerPrefs.Save();
	}
	
	
	//------------------------------------------------------------------------------
	// * 選んだマップ情報を取得
	//------------------------------------------------------------------------------
	public static int GetSelectMapNo()
	{
		return ( PlayerPrefs.GetInt( PREF_SELECT_MAP_NO, 0 ) );
	}
	
	//------------------------------------------------------------------------------
	// * 選んだエリア情報を保存
	//------------------------------------------------------------------------------
	public static void  SetSelectAreaNo( int _no )
	{
		PlayerPrefs.SetInt( PREF_SELECT_AREA_NO, _no );
		PlayerPrefs.Save();
	}
	
	
	//------------------------------------------------------------------------------
	// * 選んだエリア情報を取得
	//------------------------------------------------------------------------------
	public static int GetSelectAreaNo()
	{
		return ( PlayerPrefs.GetInt( PREF_SELECT_AREA_NO, 0 ) );
	}
	


	public float GetMapDistance()
	{
		return (mNowMapData.GetMapDistance());
	}


	public float GetMapSize()
	{
		// This is the ratio of the map's distance to the width between the left and right camera
		// anchors; for example, distance 30 over a width of 20 gives 1.5, which CreateMap uses to
		// scale the background. Anchors at the same x give a zero divisor and an infinite result.
		return( mNowMapData.GetMapDistance() / ( m3DCameraRightAnchor.position.x - m3DCameraLeftAnchor.position.x ) );
	}

	public float GetMapHight()
	{
		return (mNowMapData.GetMapHight());
	}

	public Vector3 GetGoalDistance()
	{
		return mNowMapData.GetGoalDistance();
	}

	public Vector3 GetGoalPos()
	{
		return mNowMapData.GetGoal().position;
	}
	
	//------------------------------------------------------------------------------
	// * 花火エフェクト
	//------------------------------------------------------------------------------
	public void CreateFireworksEffect()
	{
		// CalcManager.mCalcVector3 is a shared scratch vector, so it is filled right before use.
		// The offset (0, -0.2, 1) puts the fireworks slightly below the goal and along +z.
		CalcManager.mCalcVector3.x = 0f;
		CalcManager.mCalcVector3.y = -0.2f;
		CalcManager.mCalcVector3.z = 1f;
		((FireworksEffect)Instantiate( mFireworksEffectPref, mNowMapData.GetGoal().position + CalcManager.mCalcVector3, mFireworksEffectPref.transform.rotation )).transform.parent = transform;
	}






	
	/// <summary>
	/// These anchors return world positions taken from the current map's transforms at the moment
	/// of the call.
	/// </summary>
	public Vector3 GetTopAnchor()
	{
		return (mNowMapData.GetTopAnchor().position);
	}
	public Vector3 GetBottomAnchor()
	{
		return (mNowMapData.GetBottomAnchor().position);
	}
	public Vector3 GetLeftAnchor()
	{
		return (mNowMapData.GetLeftAnchor().position);
	}
	public Vector3 GetRightAnchor()
	{
		return (mNowMapData.GetRightAnchor().position);
	}
	
	
	public MainCharacterManager GetCharacter()
	{
		return (mCharacter);
	}
	
	public MainMapData GetNowMapData()
	{
		return mNowMapData;
	}
	
	public void SmallCheeseObj()
	{
		mNowMapData.SmallCheeseObj();
	}
	
}
