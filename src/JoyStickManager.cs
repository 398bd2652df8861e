/*
 * Turns touch 0 into a virtual stick. A touch that starts on the stick object drags it around its
 * rest point within mStickSize, and any release snaps it back. MoveLength and MoveDir report the
 * tilt as a fraction of the radius and a direction for other code. Update does nothing while the
 * stick is disabled or a game-level pause is set, and it writes into TouchManager's shared scratch
 * vectors.
 */
using UnityEngine;

public class JoyStickManager : Singleton<JoyStickManager> {

	public GameObject mStickObj;
	private tk2dSpriteController mStickBack;
	public Vector3 mDefaultPnt;
	public float mStickSize;
	public bool mStickTouchFlg;
	public bool mAvailabilityFlg;

	void Awake(){
		mDefaultPnt = mStickObj.transform.position;
		mStickBack = GetComponent<tk2dSpriteController>();
		// The radius is 80% of half the back sprite's width. For example, a back 200 units wide
		// gives 200 × 0.8 × 0.5 = 80.
		mStickSize = mStickBack.GetSize().x * 0.8f * 0.5f;
		mStickTouchFlg = false;
		mAvailabilityFlg = true;
	}

	void Update () {
		if( !mAvailabilityFlg ){
			return;
		}
		//ポーズ中の取得は無視
		if( StateBaseClass.CheckPauseFlg( StateBaseClass.PAUSE_LEVEL.GAME ) ){
			return;
		}
		// Dragging is handled before the DOWN check, so the frame in which the stick is grabbed
		// does not move it yet.
		if( mStickTouchFlg ){
			if( TouchManager.Instance.Length( TouchManager.Instance.GetTouchPnt( TouchManager.TOUCH_TYPE.MOVE, 0 ),
			                                 TouchManager.Instance.GetTouchPnt( TouchManager.TOUCH_TYPE.DOWN, 0 ) ) <= mStickSize ){
				// The offset is measured from where the touch went down, not from the knob, so the
				// knob does not jump on grab.
				TouchManager.Instance.mCalcVector3 = TouchManager.Instance.GetTouchPnt( TouchManager.TOUCH_TYPE.MOVE, 0 ) -
					TouchManager.Instance.GetTouchPnt( TouchManager.TOUCH_TYPE.DOWN, 0 );
				TouchManager.Instance.mCalcVector3.z = 0f;
				mStickObj.transform.position = mDefaultPnt + TouchManager.Instance.mCalcVector3;
			}
			else{
				// Past the radius, the offset comes from DirVec2 of the down-to-current direction
				// scaled by mStickSize, rather than from the raw drag.
				TouchManager.Instance.mCalcVector2 = TouchManager.Instance.DirVec2( TouchManager.Instance.GetTouchPnt( TouchManager.TOUCH_TYPE.DOWN, 0 ),
				                                                                   TouchManager.Instance.GetTouchPnt( TouchManager.TOUCH_TYPE.MOVE, 0 ) ) * mStickSize;
				TouchManager.Instance.mCalcVector3.x = TouchManager.Instance.mCalcVector2.x;
				TouchManager.Instance.mCalcVector3.y = TouchManager.Instance.mCalcVector2.y;
				TouchManager.Instance.mCalcVector3.z = 0f;
				mStickObj.transform.position = mDefaultPnt + TouchManager.Instance.mCalcVector3;
			}
		}
		if( TouchManager.Instance.CheckTouchFlg( TouchManager.TOUCH_TYPE.DOWN, 0 ) &&
		   TouchManager.Instance.CheckHitObject( mStickObj, 0 ) ){
			mStickTouchFlg = true;
		}
		// Any release of touch 0 resets the stick, even one that began elsewhere.
		if( TouchManager.Instance.CheckTouchFlg( TouchManager.TOUCH_TYPE.UP, 0 ) ){
			mStickTouchFlg = false;
			mStickObj.transform.position = mDefaultPnt;
		}
	}

	public float MoveLength(){
		// Dividing by mStickSize gives 0 at rest and 1 when the knob sits mStickSize away.
		return TouchManager.Instance.Length( mDefaultPnt, mStickObj.transform.position ) / mStickSize;
	}
	public Vector2 MoveDir(){
		return TouchManager.Instance.DirVec2( mDefaultPnt, mStickObj.transform.position );
	}
	public void SetAvailabilityFlg( bool _flg ){
		mAvailabilityFlg = _flg;
	}
}
