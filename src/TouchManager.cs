/*
 * Reads mouse button 0 as one touch, at most once per frame. Every query and Update call
 * ReadInput, which returns early when Time.frameCount matches the frame already read, so all
 * callers in a frame see the same flags and points. Points are stored per TOUCH_TYPE as world
 * positions through the UI camera, along with the last screen point, which is used for ray hits.
 * CheckHitObject answers true only when the nearest collider the ray hits belongs to the given
 * object. A touch number other than 0 gives false, a zero length or the zero vector.
 */
using UnityEngine;

/// <summary>
/// タッチ(マウス)の入力をまとめる。
/// 入力は1フレームに一度だけ読む。読むのはそのフレームで最初に問い合わせがあった時か、この Update の時
/// (Time.frameCount で判定)なので、どのスクリプトが先に動いても同じフレームの値が返る。
/// 座標は UI カメラでワールド座標にしたもの。マウスなのでタッチ番号は 0 だけ。
/// </summary>
public class TouchManager : Singleton<TouchManager>
{
	public enum TOUCH_TYPE
	{
		DOWN,		// 押した
		MOVE,		// 押している
		UP,			// 離した
	}

	/// <summary>
	/// GetCamera reads this at every use, so a null here falls back to whatever Camera.main is at
	/// that moment.
	/// </summary>
	public Camera		mCamera;				// UI カメラ(未設定なら Camera.main)

	// 計算用
	public Vector3		mCalcVector3;
	public Vector2		mCalcVector2;

	private const float	RAY_LENGTH = 100000f;	// ヒット判定のレイの長さ

	/// <summary>
	/// Starts at -1 so that the first ReadInput always reads, since Time.frameCount is never
	/// negative.
	/// </summary>
	private int			mReadFrame = -1;		// 入力を読んだフレーム
	private bool		mDownFlg;				// このフレームで押した
	private bool		mHoldFlg;				// 押している
	private bool		mUpFlg;					// このフレームで離した
	private Vector3		mScreenPnt;				// 最後に触れていたスクリーン座標
	/// <summary>
	/// Indexed by the cast TOUCH_TYPE: 0 is the press point, 1 the current point and 2 the release
	/// point.
	/// </summary>
	private Vector3[]	mTouchPnt = new Vector3[3];	// TOUCH_TYPE 毎のワールド座標(押した所/今/離した所)
	private Vector3		mDeltaPnt;				// 前のフレームからの移動量(ワールド)

	/*----------------------------------------------
		Update
		問い合わせが無いフレームも読んでおく(移動量を1フレーム分にするため)
	----------------------------------------------*/
	private void Update()
	{
		ReadInput();
	}

	private void ReadInput()
	{
		if( mReadFrame == Time.frameCount )
		{
			return;
		}
		mReadFrame = Time.frameCount;

		mDownFlg = Input.GetMouseButtonDown( 0 );
		mHoldFlg = Input.GetMouseButton( 0 );
		mUpFlg = Input.GetMouseButtonUp( 0 );
		// Cleared on every read, so the delta is nonzero only on a frame that moved while the
		// button was held.
		mDeltaPnt = Vector3.zero;

		// 触れていない間は最後に触れていた所を保つ
		if( !mDownFlg && !mHoldFlg && !mUpFlg )
		{
			return;
		}

		// Updated only on touched frames, so CheckHitObject's ray uses the latest touched
		// position.
		mScreenPnt = Input.mousePosition;
		Vector3 pnt = GetCamera().ScreenToWorldPoint( mScreenPnt );
		// On a press frame the delta stays zero rather than jumping from where the last touch
		// ended. On later frames, a previous point of (10, 0) and a new point of (14, 3) give a
		// delta of (4, 3).
		if( mDownFlg )
		{
			mTouchPnt[(int)TOUCH_TYPE.DOWN] = pnt;
		}
		else
		{
			mDeltaPnt = pnt - mTouchPnt[(int)TOUCH_TYPE.MOVE];
		}
		mTouchPnt[(int)TOUCH_TYPE.MOVE] = pnt;
		// On the release frame GetMouseButtonUp keeps the check above from returning early, so UP
		// holds the point where the button came up.
		if( mUpFlg )
		{
			mTouchPnt[(int)TOUCH_TYPE.UP] = pnt;
		}
	}

	private Camera GetCamera()
	{
		return ( mCamera != null ) ? mCamera : Camera.main;
	}

	/*----------------------------------------------
		タッチ状態
	----------------------------------------------*/
	/// <summary>
	/// 押しているか
	/// </summary>
	public bool CheckTouchFlg()
	{
		ReadInput();
		return mHoldFlg;
	}

	/// <summary>
	/// DOWN:このフレームで押した MOVE:押している UP:このフレームで離した
	/// </summary>
	public bool CheckTouchFlg( TOUCH_TYPE _type, int _no )
	{
		ReadInput();
		if( _no != 0 )
		{
			return false;
		}
		switch( _type )
		{
			case TOUCH_TYPE.DOWN:	return mDownFlg;
			case TOUCH_TYPE.MOVE:	return mHoldFlg;
			case TOUCH_TYPE.UP:		return mUpFlg;
		}
		// Reached only for a value outside the three defined ones.
		return false;
	}

	/// <summary>
	/// このフレームで離したか
	/// </summary>
	public bool CheckTouchUp()
	{
		ReadInput();
		return mUpFlg;
	}

	/*----------------------------------------------
		座標
	----------------------------------------------*/
	/// <summary>
	/// DOWN:押した所 MOVE:今の所 UP:離した所 (ワールド座標)
	/// </summary>
	public Vector3 GetTouchPnt( TOUCH_TYPE _type, int _no )
	{
		ReadInput();
		if( _no != 0 )
		{
			return Vector3.zero;
		}
		return mTouchPnt[(int)_type];
	}

	/// <summary>
	/// 前のフレームからの移動量(押している間だけ)
	/// </summary>
	public Vector3 GetMouseDeltaPnt()
	{
		ReadInput();
		return mDeltaPnt;
	}

	/// <summary>
	/// タッチの位置からのレイが最初にそのオブジェクトのコライダーに当たるか
	/// </summary>
	public bool CheckHitObject( GameObject _obj, int _no = 0 )
	{
		ReadInput();
		// A null or inactive object, or any touch number but 0, never hits.
		if( _no != 0 || _obj == null || !_obj.activeInHierarchy )
		{
			return false;
		}
		// 触れていないフレームは当たらない
		if( !mDownFlg && !mHoldFlg && !mUpFlg )
		{
			return false;
		}
		// A missing or disabled collider gives false without casting a ray.
		Collider collider = _obj.collider;
		if( collider == null || !collider.enabled )
		{
			return false;
		}
		// 一番手前のコライダーだけが当たる(重なったボタンの奥や、ボタンの下のスクロール領域は反応しない)
		RaycastHit hit;
		// Physics.Raycast reports the nearest hit within RAY_LENGTH. No hit, or a different
		// collider hit first, gives false.
		return Physics.Raycast( GetCamera().ScreenPointToRay( mScreenPnt ), out hit, RAY_LENGTH ) && hit.collider == collider;
	}

	/// <summary>
	/// 押した所から今の所への向き(単位ベクトル)
	/// </summary>
	public Vector3 MoveDir()
	{
		ReadInput();
		// On the press frame both points are equal, so the result is the zero vector, as Unity's
		// normalized gives for a zero-length vector.
		return DirVec3( mTouchPnt[(int)TOUCH_TYPE.DOWN], mTouchPnt[(int)TOUCH_TYPE.MOVE] );
	}

	/// <summary>
	/// 押した所から今の所までの距離
	/// </summary>
	public float MoveLength()
	{
		return MoveLength( 0 );
	}

	public float MoveLength( int _no )
	{
		// For touch 0 this measures from the press point to the current point. Any other number
		// compares two zero vectors and gives 0.
		return Length( GetTouchPnt( TOUCH_TYPE.DOWN, _no ), GetTouchPnt( TOUCH_TYPE.MOVE, _no ) );
	}

	/*----------------------------------------------
		計算
	----------------------------------------------*/
	public float Length( Vector3 _a, Vector3 _b )
	{
		return ( _b - _a ).magnitude;
	}

	public float Length( Vector3 _vec )
	{
		return _vec.magnitude;
	}

	/// <summary>
	/// _from から _to への向き(単位ベクトル、同じ点なら 0)
	/// </summary>
	public Vector2 DirVec2( Vector2 _from, Vector2 _to )
	{
		return ( _to - _from ).normalized;
	}

	public Vector3 DirVec3( Vector3 _from, Vector3 _to )
	{
		return ( _to - _from ).normalized;
	}
}
