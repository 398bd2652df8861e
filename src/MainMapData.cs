/*
 * Holds a stage's layout markers from the scene and derives values from them. These include the
 * start point, the goal and cheese object, the map width, height and maximum width taken from
 * anchor transforms, and target times scaled by OBJECT_NUM. Other code reads these through
 * getters, and SmallCheeseObj is the only member that changes anything.
 */
using UnityEngine;

public class MainMapData : MonoBehaviour
{
    //おおよそのスタート位置
    public Transform mStartPnt;

    //ゴール地点
    public Transform mGoalObj;

    //左端
    public Transform mLeftAnchor;

    //右端
    public Transform mRightAnchor;

    //上端
    public Transform mTopAnchor;

    //下端
    public Transform mBottomAnchor;

    //中心
    public Transform mCenterAnchor;

    //左端
    public Transform mMaxLeftAnchor;

    //右端
    public Transform mMaxRightAnchor;

    //ゴールのチーズ
    public GameObject mCheeseObj;

    //オブジェクトの数
    public float OBJECT_NUM;

    //スタート座標を返す
    public Vector3 GetStartPnt()
    {
        return mStartPnt.position;
    }

    //マップの横幅返す
    public float GetMapDistance()
    {
        return mRightAnchor.position.x - mLeftAnchor.position.x;
    }

    //マップの高さを返す
    public float GetMapHight()
    {
        return mTopAnchor.position.y - mBottomAnchor.position.y;
    }

    //マップの横幅返す
    public float GetMapMaxDistance()
    {
        return mMaxRightAnchor.position.x - mMaxLeftAnchor.position.x;
    }

    //マップのパーセンテージを返す
    public float GetMapPercentage()
    {
        // Ratio of the current width to the maximum width; for example, 20 / 40 = 0.5. If the
        // maximum anchors share the same x, the float division gives infinity or NaN instead of
        // throwing.
        return (mRightAnchor.position.x - mLeftAnchor.position.x) / (mMaxRightAnchor.position.x - mMaxLeftAnchor.position.x);
    }

    //規定時間返す
    public float GetNeedTime()
    {
        return Define.NEED_TIME * OBJECT_NUM;
    }

    //ランク３規定時間返す
    public int GetNeedRank3Time()
    {
        // The int cast truncates. For example, a base of 30 with a factor of 0.75 gives 22.5,
        // which is returned as 22.
        return (int)(Define.NEED_TIME * OBJECT_NUM * Define.NEED_RANK3_TIME);
    }

    //ランク２規定時間返す
    public int GetNeedRank2Time()
    {
        return (int)(Define.NEED_TIME * OBJECT_NUM * Define.NEED_RANK2_TIME);
    }

    //左端のアンカーの座標を返す
    public Transform GetLeftAnchor()
    {
        return mLeftAnchor;
    }

    //右端のアンカーの座標を返す
    public Transform GetRightAnchor()
    {
        return mRightAnchor;
    }

    //上端のアンカーの座標を返す
    public Transform GetTopAnchor()
    {
        return mTopAnchor;
    }

    //下端のアンカーの座標を返す
    public Transform GetBottomAnchor()
    {
        return mBottomAnchor;
    }

    //中心のアンカーの座標を返す
    public Vector3 GetCenterPnt()
    {
        return mCenterAnchor.position;
    }

    //ゴールまでの距離
    public Vector3 GetGoalDistance()
    {
        // Returns the vector from this object's position to the goal, not a scalar distance.
        return mGoalObj.position - transform.position;
    }

    //ゴールが返す
    public Transform GetGoal()
    {
        return mGoalObj;
    }

    //ゴールのチーズ返す
    public GameObject GetCheeseObj()
    {
        return mCheeseObj;
    }

    //チーズを縮小させる
    public void SmallCheeseObj()
    {
        // Tweens the cheese to 0.4 scale on every axis over one second, easing out.
        iTween.ScaleTo(mCheeseObj, iTween.Hash(iTween.PARAM_LIST.X, 0.4f, iTween.PARAM_LIST.Y, 0.4f, iTween.PARAM_LIST.Z, 0.4f, iTween.PARAM_LIST.TIME, 1.0f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutQuad));
    }
}
