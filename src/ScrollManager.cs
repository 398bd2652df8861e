/*
 * Drags an object along up to three configured axes while a touch that began on mHitCheckObj is
 * held, then settles it onto a target point after release. StateScrollCheck turns each frame's
 * pointer delta into a damped velocity mAccele, moves the object, and clamps it between its start
 * position and mEndAnchor plus an overscroll margin. Once the touch is gone and velocity is small,
 * it picks a target and switches to StateAutoScroll, which eases there and returns to checking.
 * The target is the nearest snap anchor if auto-scroll was armed on release, or else the clamped
 * position. TouchManager.mCalcVector3 serves as shared scratch space.
 */
using UnityEngine;

public class ScrollManager : StateBaseClass
{

	/// <summary>
	/// Static, so SetAllDisableFlg halts scrolling on every instance, whereas mDisableFlg affects
	/// only this one.
	/// </summary>
	private static bool mAllDisableFlg = false;

	#region public
	public enum SCROLL_TYPE
	{
		NONE,
		UP,
		DOWN,
		LEFT,
		RIGHT,
		NEAR,
		FAR,

	}

	/// <summary>
	/// Axes left at NONE are not moved. The vertical axis reads UP/DOWN, the horizontal LEFT/RIGHT
	/// and the depth FAR/NEAR; any other value on an axis is ignored.
	/// </summary>
	public SCROLL_TYPE mScrollTypeVertical;		// スクロール方向 垂直軸
	public SCROLL_TYPE mScrollTypeHorizon;		// スクロール方向 水平軸
	public SCROLL_TYPE mScrollTypeDepth;		// スクロール方向 奥行き軸
	public GameObject mScrollObj;				// 座標計算するオブジェクト

	private Vector3 mScrollObjPosBuf;			// タッチ位置での座標保持用

	public GameObject mEndAnchor;				// 加速判定用 終点座標を反映する為のオブジェクト

	private Vector3 mStartPos;					// スクロールの原点
	private Vector3 mEndPos;					// スクロールの終端
	private Vector3[] CalcPos;

	public bool AUTO_SCROLL_FLG = false;		// 指を離した際に自動スクロールを行うかどうか
	public float AUTO_SCROLL_SPEED = 5.0f;		// 自動スクロール時の速度
	public float AUTO_SCROLL_NEED_LENGTH = 0.1f;	// 慣性で停止するまでの距離がこれ以下であれば、現在地だけを補正する

	// スクロール終了時に、もっとも近いアンカータイプのオブジェクトに吸着してスクロールを終了させる
	private bool mAutoScrollFlg;				// 自動スクロールさせるかどうか フリック時にもっとも近いアンカー位置に移動させる
	/// <summary>
	/// Must be non-null before Start, which sizes mAutoScrollAnchorBuf from it; every
	/// SetAutoScrollAnchor overload replaces both arrays together.
	/// </summary>
	public Vector3[] mAutoScrollAnchor;			// 吸着させる位置を格納する
	private Vector3[] mAutoScrollAnchorBuf;		// 整列させる為にソートするので、計算用の退避バッファ
	private Vector3 mAutoScrollPos;				// どの位置に吸着させるかを決める
	private Vector3 mAutoScrollDir;				// 移動方向

	/// <summary>
	/// Each component is the overscroll margin for that axis, applied only while dragging; settling
	/// clamps with zero margin.
	/// </summary>
	public Vector3 SCROLL_OVER_LENGTH;			// 画面のスクロール可能範囲を超えてどこまでスクロールするか
	private Vector3 mScrollOverLength;			// 計算に使用するスクロールオーバー距離
	// ヒットテスト用オブジェクト
	public GameObject mHitCheckObj;				// スクロール対象のヒットテストのチェックを行うオブジェクト入れ物
	private bool mTouchFlg;						// オブジェクトをタッチしているかどうかを判定する

	/// <summary>
	/// Per-frame displacement: overwritten by the drag delta while touching, multiplied by 0.9
	/// every check frame, and zeroed on release when auto-scroll is on and again after settling.
	/// </summary>
	private Vector3 mAccele;					// 加速度を加算していくように
	private bool mDisableFlg;					// 自身のスクロールを停止させるかどうか
	#endregion

	#region private
	private bool mScrollFlg;					// スクロールさせるのかどうか、スクロール中かどうか判定用

	/// <summary>
	/// Settling starts only once mAccele's length drops to this or below. STOP_SCROLL_CHECK_LENGTH
	/// is how close StateAutoScroll must get before snapping exactly.
	/// </summary>
	private float AUTO_SCROLL_CHECK_LENGTH = 30.0f;
	private float STOP_SCROLL_CHECK_LENGTH = 1.0f;		// 移動停止位置とみなすのに間隔を開ける
	#endregion

	/*----------------------------------------------
		Start
	----------------------------------------------*/
	public void Start()
	{
		// Without an explicit target the component scrolls its own object.
		if( mScrollObj == null )
		{
			mScrollObj = this.gameObject;
		}

		mStartPos = mScrollObj.transform.position;
		// mEndAnchor is still read directly in CheckScrollArea for every axis not set to NONE, so
		// it must be assigned whenever any axis scrolls.
		if( mEndAnchor != null )
		{
			mEndPos = mEndAnchor.transform.position;
		}
		mTouchFlg = false;
		mAutoScrollFlg = false;
		mDisableFlg = false;
		mScrollFlg = false;

		SetState( StateScrollCheck, true );

		mAutoScrollAnchorBuf = new Vector3[mAutoScrollAnchor.Length];
	}

	/*----------------------------------------------
		StateScrollCheck
		スクロールを監視する
	----------------------------------------------*/
	public void StateScrollCheck()
	{
		// Returns before moving or damping, so a disabled scroller freezes in place and keeps its
		// velocity.
		if( mDisableFlg || mAllDisableFlg )
		{
			return;
		}
		if( Singleton<TouchManager>.Instance.CheckTouchFlg() )
		{
			// A scroll starts only on a fresh hit while not already scrolling; mScrollObjPosBuf
			// records where the drag began for CheckClosestObj.
			if( Singleton<TouchManager>.Instance.CheckHitObject( mHitCheckObj ) && mScrollFlg == false )
			{
				mTouchFlg = true;

				mScrollFlg = true;
				mScrollObjPosBuf = mScrollObj.transform.position;
			}
		}
		else
		{
			// mTouchFlg clears whenever no touch is reported, which is what lets the settle branch
			// below run.
			mTouchFlg = false;
		}
		if( Singleton<TouchManager>.Instance.CheckTouchUp() )
		{
			// With AUTO_SCROLL_FLG, releasing drops the remaining velocity and marks the next
			// settle to target the nearest anchor.
			if( AUTO_SCROLL_FLG )
			{
				mAutoScrollFlg = true;

				mAccele *= 0.0f;
			}
		}

		// 囲まれる範囲スクロールした際のスクロールの終了判定

		if( mTouchFlg == false )
		{
			if( mScrollFlg == true )
			{
				// Settles once the drag has ended while still flagged as scrolling and
				// TouchManager.Length from zero to mAccele is at most AUTO_SCROLL_CHECK_LENGTH.
				// Without the zeroing on release, a fast flick coasts until the 0.9 damping brings
				// it under that threshold.
				if( Singleton<TouchManager>.Instance.Length( Vector3.zero, mAccele ) <= AUTO_SCROLL_CHECK_LENGTH )
				{
					if( mAutoScrollFlg )
					{
						mAutoScrollPos = CheckClosestObj();
					}
					else
					{
						mAutoScrollPos = CheckScrollArea();
					}

					SetState( StateAutoScroll, true );
				}
			}
		}

		// Each axis copies the frame's pointer delta with a sign set by its direction; the depth
		// axis is driven by the pointer's vertical delta.
		if( mTouchFlg )
		{
			// スクロールティック単位以下はスクロール出来ないので蓄積しておく
			if( mScrollTypeVertical == SCROLL_TYPE.UP )
			{
				mAccele.y = -Singleton<TouchManager>.Instance.GetMouseDeltaPnt().y;		
			}
			else if( mScrollTypeVertical == SCROLL_TYPE.DOWN )
			{
				mAccele.y =  Singleton<TouchManager>.Instance.GetMouseDeltaPnt().y;
			}

			if( mScrollTypeHorizon == SCROLL_TYPE.LEFT )
			{
				mAccele.x =  Singleton<TouchManager>.Instance.GetMouseDeltaPnt().x;
			}
			else if( mScrollTypeHorizon == SCROLL_TYPE.RIGHT )
			{
				mAccele.x = -Singleton<TouchManager>.Instance.GetMouseDeltaPnt().x;
			}

			if( mScrollTypeDepth == SCROLL_TYPE.FAR )
			{
				mAccele.z =  Singleton<TouchManager>.Instance.GetMouseDeltaPnt().y;
			}
			else if( mScrollTypeDepth == SCROLL_TYPE.NEAR )
			{
				mAccele.z = -Singleton<TouchManager>.Instance.GetMouseDeltaPnt().y;
			}

		}

		// While touching, the object moves 0.9 of the delta. After release the velocity decays
		// geometrically: 10 becomes 9, then 8.1, then 7.29.
		mAccele *= 0.90f;
		// Translate defaults to the object's local space. The result is then clamped with the
		// overscroll margin allowed.
		mScrollObj.transform.Translate( mAccele );

		mScrollObj.transform.position = CheckScrollArea( true );
	}
	/*----------------------------------------------
		StateAutoScroll

		離したら自動スクロールする
	----------------------------------------------*/
	public void StateAutoScroll()
	{
		// Lerpで振動感が出てきてしまうので、移動分を規定
		mScrollObj.transform.position += (mAutoScrollPos - mScrollObj.transform.position) * AUTO_SCROLL_SPEED * DELTA_TIME;
		
		// The easing line above closes AUTO_SCROLL_SPEED*DELTA_TIME of the remaining gap each
		// frame (5*0.02 gives 10%), so the approach keeps slowing. This check snaps to the target
		// once within STOP_SCROLL_CHECK_LENGTH.
		if( Singleton<TouchManager>.Instance.Length( mScrollObj.transform.position, mAutoScrollPos ) <= STOP_SCROLL_CHECK_LENGTH )
		{
			mScrollObj.transform.position = mAutoScrollPos;
			mAutoScrollFlg = false;
			// Resetting mScrollFlg and the velocity here lets the next touch on mHitCheckObj start
			// a new drag.
			SetState( StateScrollCheck, true );
			mScrollFlg = false;

			mAccele *= 0.0f;
		}
	}
	/*----------------------------------------------
		CheckScrollArea
		スクロール可能領域を越えていった際に値を補正する
	----------------------------------------------*/
	public Vector3 CheckScrollArea( bool _overFlg = false )
	{
		

		// With _overFlg the range widens by SCROLL_OVER_LENGTH per axis. Without it the clamp is
		// exact, which is how a settle after overscroll pulls the object back inside.
		if( _overFlg )
		{
			mScrollOverLength = SCROLL_OVER_LENGTH;
		}
		else
		{
			mScrollOverLength.x = 0.0f;
			mScrollOverLength.y = 0.0f;
			mScrollOverLength.z = 0.0f; 
		}
		
		// The result is built in the shared TouchManager.mCalcVector3, so callers must use the
		// returned value before anything else writes that field.
		Singleton<TouchManager>.Instance.mCalcVector3 = mScrollObj.transform.position;

		// For UP the end anchor is the upper bound and the start the lower: with start y 0, end y
		// 10 and margin 1, y 12 returns 11 and y -3 returns -1. DOWN, LEFT and NEAR mirror this
		// with the end below the start, while RIGHT and FAR match UP.
		if( mScrollTypeVertical == SCROLL_TYPE.UP )
		{
			if( mScrollObj.transform.position.y > mEndAnchor.transform.position.y + mScrollOverLength.y )
			{
				Singleton<TouchManager>.Instance.mCalcVector3.y = mEndAnchor.transform.position.y + mScrollOverLength.y;
			}
			else if( mScrollObj.transform.position.y < mStartPos.y - mScrollOverLength.y )
			{
				Singleton<TouchManager>.Instance.mCalcVector3.y = mStartPos.y - mScrollOverLength.y;
			}
		}
		else if( mScrollTypeVertical == SCROLL_TYPE.DOWN )
		{
			if( mScrollObj.transform.position.y < mEndAnchor.transform.position.y - mScrollOverLength.y )
			{
				Singleton<TouchManager>.Instance.mCalcVector3.y = mEndAnchor.transform.position.y - mScrollOverLength.y;
			}
			else if( mScrollObj.transform.position.y > mStartPos.y + mScrollOverLength.y )
			{
				Singleton<TouchManager>.Instance.mCalcVector3.y = mStartPos.y + mScrollOverLength.y;
			}
		}

		if( mScrollTypeHorizon == SCROLL_TYPE.LEFT )
		{
			if( mScrollObj.transform.position.x < mEndAnchor.transform.position.x - mScrollOverLength.x )
			{
				Singleton<TouchManager>.Instance.mCalcVector3.x = mEndAnchor.transform.position.x - mScrollOverLength.x;
			}
			else if( mScrollObj.transform.position.x > mStartPos.x + mScrollOverLength.x )
			{
				Singleton<TouchManager>.Instance.mCalcVector3.x = mStartPos.x + mScrollOverLength.x;
			}
		}
		else if( mScrollTypeHorizon == SCROLL_TYPE.RIGHT )
		{
			if( mScrollObj.transform.position.x > mEndAnchor.transform.position.x + mScrollOverLength.x )
			{
				Singleton<TouchManager>.Instance.mCalcVector3.x = mEndAnchor.transform.position.x + mScrollOverLength.x;
			}
			else if( mScrollObj.transform.position.x < mStartPos.x - mScrollOverLength.x )
			{
				Singleton<TouchManager>.Instance.mCalcVector3.x = mStartPos.x - mScrollOverLength.x;
			}
		}

		if( mScrollTypeDepth == SCROLL_TYPE.FAR )
		{
			if( mScrollObj.transform.position.z > mEndAnchor.transform.position.z + mScrollOverLength.z )
			{
				Singleton<TouchManager>.Instance.mCalcVector3.z = mEndAnchor.transform.position.z + mScrollOverLength.z;
			}
			else if( mScrollObj.transform.position.z < mStartPos.z - mScrollOverLength.z )
			{
				Singleton<TouchManager>.Instance.mCalcVector3.z = mStartPos.z - mScrollOverLength.z;
			}
		}
		else if( mScrollTypeDepth == SCROLL_TYPE.NEAR )
		{
			if( mScrollObj.transform.position.z < mEndAnchor.transform.position.z - mScrollOverLength.z )
			{
				Singleton<TouchManager>.Instance.mCalcVector3.z = mEndAnchor.transform.position.z - mScrollOverLength.z;
			}
			else if( mScrollObj.transform.position.z > mStartPos.z + mScrollOverLength.z )
			{
				Singleton<TouchManager>.Instance.mCalcVector3.z = mStartPos.z + mScrollOverLength.z;
			}
		}

		return Singleton<TouchManager>.Instance.mCalcVector3;
	}
	/*----------------------------------------------
		SetAutoScrollAnchor
	----------------------------------------------*/
	public void SetAutoScrollAnchor( Transform[] _checkObj )
	{
		// Positions are copied once, so later movement of those transforms is not followed. The
		// buffer is resized alongside because CheckClosestObj indexes both arrays with the same
		// index.
		mAutoScrollAnchor = new Vector3[_checkObj.Length];
		mAutoScrollAnchorBuf = new Vector3[mAutoScrollAnchor.Length];

		for( int i = 0; i < mAutoScrollAnchor.Length; i++ )
		{
			mAutoScrollAnchor[i] = _checkObj[i].transform.position;
		}
	}
	/*----------------------------------------------
		SetAutoScrollAnchor
	----------------------------------------------*/
	public void SetAutoScrollAnchor( Vector3[] _checkPos )
	{
		mAutoScrollAnchor = new Vector3[_checkPos.Length];
		mAutoScrollAnchorBuf = new Vector3[mAutoScrollAnchor.Length];

		for( int i = 0; i < mAutoScrollAnchor.Length; i++ )
		{
			mAutoScrollAnchor[i] = _checkPos[i];
		}
	}
	/*----------------------------------------------
		SetAutoScrollAnchor
	----------------------------------------------*/
	public void SetAutoScrollAnchor( Vector3[] _checkPos, int _num )
	{
		// _num sets the anchor count and may be smaller than _checkPos to take only a prefix; it
		// must not exceed _checkPos.Length.
		mAutoScrollAnchor = new Vector3[_num];
		mAutoScrollAnchorBuf = new Vector3[_num];

		for( int i = 0; i < mAutoScrollAnchor.Length; i++ )
		{
			mAutoScrollAnchor[i] = _checkPos[i];
		}
	}
	/*----------------------------------------------
		CheckClosestObj
		スクロールが停止した際にスクロールを吸着させる為の最も近いオブジェクトを返す
	----------------------------------------------*/
	public Vector3 CheckClosestObj()
	{
		// Needs at least one anchor, since the result is read at index 0 or later. It returns a
		// copy from mAutoScrollAnchorBuf in which axes set to NONE take the object's current
		// coordinate, so snapping never moves along a fixed axis.
		int closest = 0;

		// 舐め回して距離判定
		for( int i = 0; i < mAutoScrollAnchor.Length; i++ )
		{
			// Uses >=, so on equal distances the later anchor wins; this pass compares the
			// original anchor positions, not the masked copies.
			if( Singleton<TouchManager>.Instance.Length( mAutoScrollAnchor[closest], mScrollObj.transform.position ) >= Singleton<TouchManager>.Instance.Length( mAutoScrollAnchor[i], mScrollObj.transform.position ) )
			{
				closest = i;
			}

			mAutoScrollAnchorBuf[i] = mAutoScrollAnchor[i];

			// 範囲外を計算から除外
			if( mScrollTypeVertical == SCROLL_TYPE.NONE )
			{
				mAutoScrollAnchorBuf[i].y = mScrollObj.transform.position.y;
			}
			if( mScrollTypeHorizon == SCROLL_TYPE.NONE )
			{
				mAutoScrollAnchorBuf[i].x = mScrollObj.transform.position.x;
			}
			if( mScrollTypeDepth == SCROLL_TYPE.NONE )
			{
				mAutoScrollAnchorBuf[i].z = mScrollObj.transform.position.z;
			}
		}

		// 距離が一定以上移動していて、もっとも近い距離が一定値以下なら移動量から現在地を解析する
		if( Singleton<TouchManager>.Instance.Length( mScrollObjPosBuf, mScrollObj.transform.position ) >= Singleton<TouchManager>.Instance.Length( Singleton<TouchManager>.Instance.MoveDir() ) && Singleton<TouchManager>.Instance.MoveLength() >= AUTO_SCROLL_NEED_LENGTH )
		{
			// 指定方向に沿って移動させる為に方向を与えて現在地を取得する
			for( int i = 0; i < mAutoScrollAnchorBuf.Length; i++ )
			{
				// This re-pick runs only when the drag covered at least the length of
				// TouchManager.MoveDir() and MoveLength() reaches AUTO_SCROLL_NEED_LENGTH. Each
				// pass swaps a nearer entry behind a farther one, leaving the buffer ordered
				// farthest first.
				for( int j = 0; j < mAutoScrollAnchorBuf.Length - 1; j++ )
				{
					if( Singleton<TouchManager>.Instance.Length( mAutoScrollAnchorBuf[j], mScrollObj.transform.position ) < Singleton<TouchManager>.Instance.Length( mAutoScrollAnchorBuf[j+1], mScrollObj.transform.position ) )
					{
						Singleton<TouchManager>.Instance.mCalcVector3 = mAutoScrollAnchorBuf[j];
						mAutoScrollAnchorBuf[j] = mAutoScrollAnchorBuf[j+1];
						mAutoScrollAnchorBuf[j+1] = Singleton<TouchManager>.Instance.mCalcVector3;
					}
				}
			}

			// The reverse of the last move direction is the reference. Each anchor's
			// TouchManager.DirVec3 value against the object's position is measured against it, and
			// the smallest difference wins, with ties going to the later index because of <=.
			Singleton<TouchManager>.Instance.mCalcVector3 = -Singleton<TouchManager>.Instance.MoveDir();
			
			for( int i = 0; i < mAutoScrollAnchorBuf.Length; i++ )
			{
				if( Singleton<TouchManager>.Instance.Length( Singleton<TouchManager>.Instance.mCalcVector3, Singleton<TouchManager>.Instance.DirVec3( mAutoScrollAnchorBuf[i], mScrollObj.transform.position ) ) <= Singleton<TouchManager>.Instance.Length( Singleton<TouchManager>.Instance.mCalcVector3, Singleton<TouchManager>.Instance.DirVec3( mAutoScrollAnchorBuf[closest], mScrollObj.transform.position ) ) )
				{
					closest = i;
				}
			}
		}

		// Returned from the masked copy, so axes set to NONE keep the current coordinate.
		return mAutoScrollAnchorBuf[closest];
	}
	/*----------------------------------------------
		ForcingMove

		ドラッグ中でも強制的にスクロールを開始させたい時に使用する
	----------------------------------------------*/
	public void ForcingMove( Vector3 _pos )
	{
		// Skips the velocity and release checks, so the object eases to _pos even while a drag is
		// held; StateAutoScroll resets the scroll flags on arrival.
		mAutoScrollPos = _pos;
		SetState( StateAutoScroll, true );
	}
	/*----------------------------------------------
		SetDisableFlg

		対象オブジェクトのスクロールを停止させる
	----------------------------------------------*/
	public void SetDisableFlg( bool _flg )
	{
		mDisableFlg = _flg;
	}

	public static void SetAllDisableFlg( bool _flg )
	{
		mAllDisableFlg = _flg;
	}

	/// <summary>
	/// True from the start of a drag until StateAutoScroll reaches its target.
	/// </summary>
	public bool GetScrollFlg()
	{
		return mScrollFlg;
	}
}
