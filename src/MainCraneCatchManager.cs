/*
 * Grabs and carries a "MoveObject" that touches the crane arm. The grab happens only while
 * MainCraneManager reports the arm freshly closed. The object then loses its rigidbody and is
 * placed each frame at a fixed offset from this trigger, while an invisible clone under the crane
 * anchor acts as its collider. When the manager's arm type turns to PART, the stored rigidbody
 * settings are rebuilt, the clone is destroyed and the arm type returns to NONE.
 */
using UnityEngine;

public class MainCraneCatchManager : MonoBehaviour
{
    //オブジェクト格納アークラス
    public struct RIGIDBODY_PARAM
    {
        //質量
        public float mMass;
        //ドラッグ（抗力
        public float mDrag;
        //角ドラッグ（抗力
        public float mAngularDrag;
        //制約
        public RigidbodyConstraints mConstraints;
    };

    public QuickRope2 mCraneRope;

    //アームと捕まえてるオブジェクト用
    private Quaternion mArmObjRot;

    //アームと捕まえてるオブジェクト用
    private Vector3 mArmObjPos;

    //捕まえてるオブジェクト
    private Transform mCatchObj;

    //捕まえてるオブジェクトの親
    private Transform mCatchObjParent;

    //捕まったオブジェクトの情報
    public RIGIDBODY_PARAM mCatchObjRigidbody;

    //捕まえたオブジェクトの判定
    public GameObject mCatchObjHitCollider;

    private void OnTriggerEnter(Collider other)
    {
    }

    private void OnTriggerStay(Collider other)
    {
        //アームに捕まえてるオブジェクト保管
        if (other.tag == "MoveObject")
        {
            // Only CATCH allows a grab, so the switch to DO_CATCH below stops later trigger frames
            // from taking a second object.
            if (Singleton<MainCraneManager>.Instance.mArmType == MainCraneManager.ARM_TYPE.CATCH
                && Singleton<MainCraneManager>.Instance.CanArmCatch())
            {
                mCatchObj = other.transform;

                mCatchObj.gameObject.layer = Define.LAYER_CATHC_OBJECT;

                mCatchObjParent = mCatchObj.transform.parent;
                mCatchObj.parent = transform.parent;
                mCatchObj.rigidbody.useGravity = false;

                // The rigidbody is destroyed below, so its settings are kept here to rebuild an
                // equal one on release.
                mCatchObjRigidbody.mMass = mCatchObj.rigidbody.mass;
                mCatchObjRigidbody.mDrag = mCatchObj.rigidbody.drag;
                mCatchObjRigidbody.mAngularDrag = mCatchObj.rigidbody.angularDrag;
                mCatchObjRigidbody.mConstraints = mCatchObj.rigidbody.constraints;

                Destroy(mCatchObj.rigidbody);


                // Destroy takes effect at the end of the frame, so this clone still carries the
                // rigidbody and renderer. Both are removed from the clone below, leaving a
                // collider-only copy.
                mCatchObjHitCollider = (GameObject)Instantiate(mCatchObj.gameObject);
                // The clone is first parented beside the original so the copied local scale,
                // position and rotation match it exactly. Reassigning the parent to the crane
                // anchor then keeps that world placement.
                mCatchObjHitCollider.transform.parent = mCatchObj.parent;
                CalcManager.mCalcVector3 = mCatchObj.localScale;
                mCatchObjHitCollider.transform.localScale = CalcManager.mCalcVector3;
                mCatchObjHitCollider.transform.localPosition = mCatchObj.localPosition;
                mCatchObjHitCollider.transform.localRotation = mCatchObj.localRotation;
                mCatchObjHitCollider.transform.parent = Singleton<MainCraneManager>.Instance.GetCraneAnchor();
                Destroy(mCatchObjHitCollider.GetComponent<MeshRenderer>());
                Destroy(mCatchObjHitCollider.rigidbody);

                Singleton<MainCraneManager>.Instance.mArmType = MainCraneManager.ARM_TYPE.DO_CATCH;

                mArmObjRot = mCatchObj.localRotation;
                // This is a world-space offset from this trigger, reused every frame in Update.
                mArmObjPos = mCatchObj.transform.position - transform.position;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
    }

    void OnCollisionStay(Collision collision)
    {
    }

    void OnCollisionEnter(Collision collision)
    {
    }

    void OnCollisionExit(Collision collision)
    {
    }

    public void Update()
    {
        //捕まえたオブジェクトの移動
        if (mCatchObj != null)
        {
            // The held object keeps the world offset recorded at grab time, and the clone is
            // snapped onto it.
            mCatchObj.position = transform.position + mArmObjPos;

            mCatchObjHitCollider.transform.position = mCatchObj.position;

            if (Singleton<MainCraneManager>.Instance.mArmType == MainCraneManager.ARM_TYPE.PART)
            {

                mCatchObj.transform.parent = mCatchObjParent;
                // A newly added Rigidbody has gravity on by default, so the gravity switched off
                // at grab time needs no separate restore.
                mCatchObj.gameObject.AddComponent<Rigidbody>();
                mCatchObj.rigidbody.mass = mCatchObjRigidbody.mMass;
                mCatchObj.rigidbody.drag = mCatchObjRigidbody.mDrag;
                mCatchObj.rigidbody.angularDrag = mCatchObjRigidbody.mAngularDrag;
                mCatchObj.rigidbody.constraints = mCatchObjRigidbody.mConstraints;

                Destroy(mCatchObjHitCollider);

                mCatchObj.gameObject.layer = Define.LAYER_MOVE_OBJECT;

                mCatchObj = null;
                Singleton<MainCraneManager>.Instance.mArmType = MainCraneManager.ARM_TYPE.NONE;
            }
        }
    }

    //捕まえたオブジェクトがあるかどうか
    public bool IsChatchObj()
    {
        return mCatchObj != null;
    }
}
