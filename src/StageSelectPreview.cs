/*
 * Places a clone of the selected map prefab under this object, scaled, tilted and positioned for
 * the preview, and sets the background material for its area. DeleteMap destroys that clone. Each
 * CreateMap should be paired with a DeleteMap, because a second CreateMap overwrites mNowMapData.
 */
using UnityEngine;

public class StageSelectPreview : MonoBehaviour {


    //メインシーンで扱う地形データクラスのプレハブを配列で受ける
    public MainMapData[] mMapDataPref;


    //選んだマップのデータを持つクラス
    private MainMapData mNowMapData;
    //選んだエリアと選んだマップ番号を受け取る
    private int mSelectMapNo;
    private int mSelectAreaNo;

    public MeshRenderer mPreviewBackGround;
    public Material[] mBackGroundMaterial;


    //選択マップのCloneを作る
    public void CreateMap(int _areano = -1, int _mapno = -1)
    {
        //０以上の値が入っていたら（プレビューボタンで選んだマップNOが、マップを作りなおさないといけない場合はその値で作る）
        if (_areano == -1)
        {
            // An argument of -1 means the area, and below the map, is taken from
            // Main3DObjectManger's current selection.
            mSelectAreaNo = Main3DObjectManger.GetSelectAreaNo();
        }
        else
        {
            mSelectAreaNo = _areano;
        }


        if (_mapno == -1)
        {
            mSelectMapNo = Main3DObjectManger.GetSelectMapNo();
        }
        else
        {
            mSelectMapNo = _mapno;
        }


        // Prefabs use the same flat layout as the stage buttons, index = area * MAP_NUM + map.
        mNowMapData = (MainMapData)Instantiate(mMapDataPref[(mSelectAreaNo * Define.MAP_NUM) + mSelectMapNo], transform.position, Quaternion.identity);
        mNowMapData.transform.parent = transform;


        CalcManager.mCalcVector3.x = 50.0f;
        CalcManager.mCalcVector3.y = 50.0f;
        CalcManager.mCalcVector3.z = 50.0f;
        mNowMapData.transform.localScale = CalcManager.mCalcVector3;
        //縮小した地形サイズを元に戻す
        mNowMapData.transform.localScale = mNowMapData.transform.localScale / mNowMapData.GetMapPercentage();
        //１段目が見えてしまうので、回転させ隠れるようにする
        CalcManager.mCalcVector3.x = -15.0f;
        CalcManager.mCalcVector3.y = 0.0f;
        CalcManager.mCalcVector3.z = 0.0f;
        mNowMapData.transform.rotation = Quaternion.Euler(CalcManager.mCalcVector3);

        //地形をプレビューの位置に合わせる
        CalcManager.mCalcVector3.x = 0.0f;
        // The clone is raised by the map height times (1 - percentage); a height of 10 at 0.5
        // gives y = 5.
        CalcManager.mCalcVector3.y = mNowMapData.GetMapHight() * (1.0f - mNowMapData.GetMapPercentage());
        CalcManager.mCalcVector3.z = 0.0f;
        mNowMapData.transform.localPosition = CalcManager.mCalcVector3;

        mNowMapData.transform.parent = transform;

        mPreviewBackGround.material = mBackGroundMaterial[mSelectAreaNo];
    }

    //選択マップのCloneを削除する
    public void DeleteMap()
    {
        // Assumes CreateMap ran first, and clears the reference afterwards.
        Destroy(mNowMapData.gameObject);
        mNowMapData = null;
    }
}
