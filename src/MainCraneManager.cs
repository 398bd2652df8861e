/*
 * Controls the player's crane and is reached through Singleton by the catch, check and pause code.
 * FixedUpdate turns joystick input into rigidbody velocities: the anchor moves only horizontally,
 * and the arm moves both ways within two height anchors. Update keeps the arm under the anchor,
 * moves the poles and resizes the anchor's colliders. mArmType holds the catch cycle shared with
 * MainCraneCatchManager: NONE, then CATCH on closing, DO_CATCH once an object is held, PART on
 * opening, and NONE again on release.
 */
using UnityEngine;

public class MainCraneManager : Singleton<MainCraneManager>
{
    //アームの状態
    public enum ARM_TYPE
    {
        NONE,

        CATCH,

        DO_CATCH,

        PART,
    }
    /// <summary>
    /// Written both here and by MainCraneCatchManager, which grabs only in CATCH and releases on
    /// PART.
    /// </summary>
    public ARM_TYPE mArmType;

    //クレーンが移動できる速さ
    private Vector2 CRANE_MOVE_SPEED = new Vector2(4, 4);

    //捕まえれる時間
    private float CAN_CHATCH_TIME = 0.5f;

    //捕まるフラグ
    private bool mCatchFlg;

    //自動操作フラグ
    private bool mMoveFlg;

    //クレーンアンカー
    public GameObject mCraneAnchor;

    //クレーンの初期位置
    private Vector3 mCraneDefPos;

    //クレーンの直前の座標
    private Vector3 mCraneBufPos;

    //クレーンの移動速度
    private Vector3 mMoveSpeed;

    //タイトル演出用変数
    private bool mGoAwayFlg;

    //アーム関係
    public MainCraneArmManager mCraneArmManager;

    //アームの初期位置
    private Vector3 mArmDefLocalPos;

    //アームの初期位置
    private Vector3 mArmDefPos;

    //アームが閉じるまでの時間
    private float mArmCloseTime;

    //クレーンの棒部分
    public GameObject[] mCranePole;

    //クレーンの棒の初期ローカル座標
    private Vector3[] mCranePoleDefLocalPos;

    //クレーンの棒の初期座標
    private Vector3[] mCranePoleDefPos;

    //クレーンの棒伸ばしてる数
    private int mCranePoleExtendNum;

    //棒の移動の目標地点
    public Transform[] mPoleMoveAnchor;

    //棒の表置位置用
    public Transform mPoleUnderAnchor;

    private float mCraneLength;

    private float mMoveCollisionFlg;
    private BoxCollider[] mCraneCollider;

    //持つくクレーンの目標地点
    public Transform[] mCraneArmAnchor;

    //クレーンの色
    public Material[] mCraneMaterial;

    public void Awake()
    {
        mCatchFlg = false;
        mMoveFlg = false;
        mGoAwayFlg = false;

        mCraneAnchor.SetActive(true);
        mArmType = ARM_TYPE.NONE;

        mCraneDefPos = mCraneAnchor.transform.position;
        mArmCloseTime = 0;

        // Vertical distance between the anchor and the arm at start. GetCraneLength returns this
        // fixed value.
        mCraneLength = Mathf.Abs(mCraneAnchor.transform.position.y - mCraneArmManager.transform.position.y);

        mCranePoleDefLocalPos = new Vector3[mCranePole.Length];
        for (int i = 0; i < mCranePole.Length; i++)
        {
            mCranePoleDefLocalPos[i] = mCranePole[i].transform.localPosition;
        }
        mCranePoleDefPos = new Vector3[mCranePole.Length];
        for (int i = 0; i < mCranePole.Length; i++)
        {
            mCranePoleDefPos[i] = mCranePole[i].transform.position;
        }
        mCranePoleExtendNum = 0;


        mArmDefLocalPos = mCraneArmManager.transform.localPosition;
        mArmDefPos = mCraneArmManager.transform.position;

        mMoveCollisionFlg = 1;

        mCraneBufPos = mCraneAnchor.transform.position;

        mCraneCollider = mCraneAnchor.GetComponents<BoxCollider>();

        for (int i = 0; i < mCranePole.Length; i++)
        {
            // The selected area number indexes mCraneMaterial directly, so there must be one
            // material per area.
            mCranePole[i].gameObject.renderer.material = mCraneMaterial[Main3DObjectManger.GetSelectAreaNo()];
        }
        mCraneArmManager.gameObject.renderer.material = mCraneMaterial[Main3DObjectManger.GetSelectAreaNo()];
    }

    public void Update()
    {
        // Reset to zero only when MoveArm closes the arm, so CanArmCatch holds just for the first
        // 0.5 s of each closing.
        mArmCloseTime += Time.deltaTime;

        for (int i = 0; i < mCranePole.Length; i++)
        {
            // Each pole is shifted vertically by the current y gap between mPoleUnderAnchor and
            // the arm, and the gap is recomputed for every pole.
            CalcManager.mCalcVector3 = mPoleUnderAnchor.position - mCraneArmManager.transform.position;
            CalcManager.mCalcVector3.x = 0;
            CalcManager.mCalcVector3.z = 0;
            mCranePole[i].transform.position -= CalcManager.mCalcVector3;

            // A pole whose local z leaves the range between its move anchor and its starting z
            // snaps to that limit, whole local position included, and the loop moves on to the
            // next pole. The first pole already inside the range ends the loop, leaving later
            // poles untouched this frame.
            if (mCranePole[i].transform.localPosition.z < mPoleMoveAnchor[i].localPosition.z)
            {
                mCranePole[i].transform.localPosition = mPoleMoveAnchor[i].localPosition;
            }
            else if (mCranePole[i].transform.localPosition.z > mCranePoleDefLocalPos[i].z)
            {
                mCranePole[i].transform.localPosition = mCranePoleDefLocalPos[i];
            }
            else
            {
                break;
            }
        }

        //横軸だけ移動
        CalcManager.mCalcVector3 = mCraneAnchor.transform.position;
        // Only x is copied from the anchor, so the arm stays directly under it while keeping its
        // own height and depth.
        CalcManager.mCalcVector3.y = mCraneArmManager.transform.position.y;
        CalcManager.mCalcVector3.z = mCraneArmManager.transform.position.z;
        mCraneArmManager.transform.position = CalcManager.mCalcVector3;

        //コライダ調整
        CalcManager.mCalcVector3 = mCraneArmManager.transform.position - mCraneAnchor.transform.position;
        CalcManager.mCalcVector3.x = 0;
        CalcManager.mCalcVector3.z = CalcManager.mCalcVector3.y;
        CalcManager.mCalcVector3.y = 0;
        mCraneCollider[0].center = CalcManager.mCalcVector3;

        CalcManager.mCalcVector3 = mCraneArmManager.transform.position - mCraneAnchor.transform.position;
        CalcManager.mCalcVector3.x = 0;
        CalcManager.mCalcVector3.z = CalcManager.mCalcVector3.y + mCraneCollider[1].size.z * 0.5f;
        CalcManager.mCalcVector3.y = 0;
        mCraneCollider[1].center = CalcManager.mCalcVector3;
    }

    public void FixedUpdate()
    {
        //クレーンの移動
        if (mMoveFlg)
        {
            // For example, a stick direction of (0.6, -0.8) at length 0.5 gives (0.6×4×0.5,
            // -0.8×4×0.5), which is (1.2, -1.6, 0).
            CalcManager.mCalcVector3.x = Singleton<JoyStickManager>.Instance.MoveDir().x * CRANE_MOVE_SPEED.x;
            CalcManager.mCalcVector3.y = Singleton<JoyStickManager>.Instance.MoveDir().y * CRANE_MOVE_SPEED.y;
            CalcManager.mCalcVector3.z = 0;
            CalcManager.mCalcVector3 *= Singleton<JoyStickManager>.Instance.MoveLength();

            // Upward motion stops at or above mCraneArmAnchor[0], and downward motion stops at or
            // below mCraneArmAnchor[1]. Horizontal motion is unaffected.
            if (CalcManager.mCalcVector3.y > 0)
            {
                if (mCraneArmManager.transform.position.y >= mCraneArmAnchor[0].position.y)
                {
                    CalcManager.mCalcVector3.y = 0;
                }
            }
            else if (CalcManager.mCalcVector3.y < 0)
            {
                if (mCraneArmManager.transform.position.y <= mCraneArmAnchor[1].position.y)
                {
                    CalcManager.mCalcVector3.y = 0;
                }
            }

            mCraneArmManager.gameObject.rigidbody.velocity = CalcManager.mCalcVector3;
            // The anchor receives only the horizontal part, so input never moves it vertically.
            CalcManager.mCalcVector3.y = 0;
            mCraneAnchor.rigidbody.velocity = CalcManager.mCalcVector3;
        }

        // This runs after the input branch, so its arm velocity replaces the input velocity when
        // both flags are set. The arm climbs at 12 units per second until it reaches
        // mCraneArmAnchor[0].
        if (mGoAwayFlg)
        {
            CalcManager.mCalcVector3.x = 0;
            CalcManager.mCalcVector3.y = CRANE_MOVE_SPEED.y * 3;
            CalcManager.mCalcVector3.z = 0;

            if (mCraneArmManager.transform.position.y >= mCraneArmAnchor[0].position.y)
            {
                CalcManager.mCalcVector3.y = 0;
            }

            mCraneArmManager.rigidbody.velocity = CalcManager.mCalcVector3;
        }
    }

    /// <summary>
    /// Sends the arm up and out of play. If the arm is closed, it is opened, and a held object goes
    /// to PART so MainCraneCatchManager releases it. Unlike MoveArm, this leaves mCatchFlg as it
    /// is.
    /// </summary>
    public void CraneGoAway()
    {
        mGoAwayFlg = true;
        mCraneArmManager.gameObject.layer = Define.LAYER_NONINTERVENTION;

        if (mCatchFlg)
        {
            mCraneArmManager.STATE_ARM_OPEN();
            if (mArmType == ARM_TYPE.DO_CATCH)
            {
                mArmType = ARM_TYPE.PART;
            }
            else
            {
                mArmType = ARM_TYPE.NONE;
            }
        }
    }

    /// <summary>
    /// Clamps only the anchor's x into the range from _left to _right, keeping its y and z.
    /// </summary>
    public void AdjustCranePnt(float _bottom, float _left, float _right)
    {
        //クレーンの左の座標調整
        if (mCraneAnchor.transform.position.x < _left)
        {
            CalcManager.mCalcVector3.x = _left;
            CalcManager.mCalcVector3.y = mCraneAnchor.transform.position.y;
            CalcManager.mCalcVector3.z = mCraneAnchor.transform.position.z;
            mCraneAnchor.transform.position = CalcManager.mCalcVector3;
        }

        //クレーンの右の座標調整
        if (mCraneAnchor.transform.position.x > _right)
        {
            CalcManager.mCalcVector3.x = _right;
            CalcManager.mCalcVector3.y = mCraneAnchor.transform.position.y;
            CalcManager.mCalcVector3.z = mCraneAnchor.transform.position.z;
            mCraneAnchor.transform.position = CalcManager.mCalcVector3;
        }
    }

    public void SetMoveFlg(bool _flg)
    {
        mMoveFlg = _flg;
    }

    public bool GetMoveFlg()
    {
        return mMoveFlg;
    }

    /// <summary>
    /// Does nothing unless input movement is enabled. Opening sends DO_CATCH to PART for release
    /// and any other type to NONE. Closing sets CATCH and restarts the catch window.
    /// </summary>
    public void MoveArm()
    {
        if (mMoveFlg)
        {
            if (mCatchFlg)
            {
                mCraneArmManager.STATE_ARM_OPEN();
                if (mArmType == ARM_TYPE.DO_CATCH)
                {
                    mArmType = ARM_TYPE.PART;
                }
                else
                {
                    mArmType = ARM_TYPE.NONE;
                }
            }
            else
            {
                mCraneArmManager.STATE_ARM_CLOSE();
                mArmType = ARM_TYPE.CATCH;

                mArmCloseTime = 0;
            }
            Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CRANE_CATCH);

            mCatchFlg = !mCatchFlg;
        }
    }

    public Transform GetCraneAnchor()
    {
        return mCraneAnchor.transform;
    }

    public MainCraneArmManager GetCraneArmManager()
    {
        return mCraneArmManager;
    }

    public float GetArmCloseTime()
    {
        return mArmCloseTime;
    }

    public bool CanArmCatch()
    {
        return mArmCloseTime <= CAN_CHATCH_TIME;
    }

    public float GetCraneLength()
    {
        return mCraneLength;
    }

    void OnCollisionStay(Collision collision)
    {
        Debug.Log("OnCollisionStay");
    }

    void OnCollisionEnter(Collision collision)
    {
    }

    void OnCollisionExit(Collision collision)
    {
    }

    /// <summary>
    /// Passing true, the default, sets mMoveCollisionFlg to 0, and passing false sets it to 1.
    /// </summary>
    public void HitObject(bool _flg = true )
    {
        if (_flg)
        {
            mMoveCollisionFlg = 0;
        }
        else
        {
            mMoveCollisionFlg = 1;
        }
    }
}
