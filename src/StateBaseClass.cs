using UnityEngine;

/// <summary>
/// ステートで動くクラスの基底。
/// 作られた時に Init、有効になる度に Resume(Init の後)。
/// Update で待ち時間(mIntervalTime)を減らし、0 以下になったら初期化メソッドを一度、ステートを毎フレーム呼ぶ。
/// ポーズの状態(Time.timeScale)もここで持つ。
/// </summary>
public class StateBaseClass : MonoBehaviour
{
	public enum PAUSE_LEVEL
	{
		NONE,		// ポーズしていない
		GAME,		// ゲームのポーズ(Time.timeScale = 0)
	}

	/// <summary>
	/// This is static: one pause level is shared by every instance of every subclass.
	/// </summary>
	private static PAUSE_LEVEL	mPauseLevel = PAUSE_LEVEL.NONE;	// 現在のポーズレベル

	protected float			mIntervalTime;		// 次にステートを呼ぶまでの待ち時間(秒、ポーズ中は減らない)

	private System.Action	mStateInit;			// ステートの初期化メソッド
	private System.Action	mState;				// 毎フレーム呼ぶステート
	private bool			mStateInitFlg;		// 初期化メソッドを呼び終えたか(ResetStateInitFlg で戻す)
	private bool			mUpdateFlg;			// Update でステートを実行中か
	private bool			mNowFlg;			// 切り替えたステートをこのフレームの内に続けて呼ぶか

	private const int		STATE_CHAIN_MAX = 8;	// 1フレームで続けて呼ぶステートの上限(切り替えの往復で止まらないように)

	/// <summary>
	/// 1フレームの経過時間 (60fps で約 0.016、ポーズ中は 0)
	/// </summary>
	protected static float DELTA_TIME
	{
		get { return Time.deltaTime; }
	}

	/*----------------------------------------------
		Awake / OnEnable
	----------------------------------------------*/
	protected void Awake()
	{
		Init();
	}

	protected void OnEnable()
	{
		Resume();
	}

	/// <summary>
	/// オブジェクト生成時に一度だけ呼ばれる
	/// </summary>
	public virtual void Init()
	{
	}

	/// <summary>
	/// 有効になる度に呼ばれる(最初は Init の後)
	/// </summary>
	public virtual void Resume()
	{
	}

	/*----------------------------------------------
		Update
	----------------------------------------------*/
	public void Update()
	{
		// 待ち時間が残っている間はステートを呼ばない
		if( mIntervalTime > 0f )
		{
			// DELTA_TIME is 0 while paused, so waits do not run down. A wait of 0.5 lasts about 30
			// frames at 60fps.
			mIntervalTime -= DELTA_TIME;
			if( mIntervalTime > 0f )
			{
				return;
			}
		}

		mUpdateFlg = true;
		// The loop is capped at STATE_CHAIN_MAX so that states that keep switching with _nowFlg
		// cannot hang the frame. The next state then runs on the next Update.
		for( int count = 0; count < STATE_CHAIN_MAX; count++ )
		{
			mNowFlg = false;

			// SetState does not clear this flag, so a newly set init runs only if
			// ResetStateInitFlg was called after the last init ran.
			if( mStateInit != null && !mStateInitFlg )
			{
				mStateInitFlg = true;
				mStateInit();
			}
			if( mState != null )
			{
				mState();
			}

			// SetState( ..., true ) で切り替えられ、待ち時間も無ければ新しいステートを続けて呼ぶ
			if( !mNowFlg || mIntervalTime > 0f )
			{
				break;
			}
		}
		mUpdateFlg = false;
	}

	/*----------------------------------------------
		SetState
		_nowFlg : true ならステートの中で切り替えた時、次のフレームを待たずにこの Update の内に新しいステートを呼ぶ(ステートの外からなら次の Update から)
		初期化メソッドは ResetStateInitFlg するまで一度しか呼ばれない
	----------------------------------------------*/
	public void SetState( System.Action _state )
	{
		SetState( null, _state, false );
	}

	public void SetState( System.Action _state, bool _nowFlg )
	{
		SetState( null, _state, _nowFlg );
	}

	public void SetState( System.Action _init, System.Action _state )
	{
		SetState( _init, _state, false );
	}

	public void SetState( System.Action _init, System.Action _state, bool _nowFlg )
	{
		mStateInit	= _init;
		mState		= _state;
		// Outside Update the chain loop is not running, so _nowFlg is dropped and the new state
		// starts on the next Update.
		mNowFlg		= _nowFlg && mUpdateFlg;
	}

	/// <summary>
	/// ステートを止める(何も呼ばなくなる)
	/// </summary>
	public void ResetState()
	{
		mStateInit	= null;
		mState		= null;
		mNowFlg		= false;
	}

	/// <summary>
	/// 次に SetState した初期化メソッドがもう一度呼ばれるようにする
	/// </summary>
	public void ResetStateInitFlg()
	{
		mStateInitFlg = false;
	}

	/*----------------------------------------------
		ポーズ
	----------------------------------------------*/
	public static void SetPauseFlg( PAUSE_LEVEL _level )
	{
		// Time.timeScale is global, so this stops physics and Time.deltaTime for every script, not
		// only these classes.
		mPauseLevel = _level;
		// ポーズ中は時間を止める(DELTA_TIME も 0 になる)
		Time.timeScale = ( _level == PAUSE_LEVEL.NONE ) ? 1f : 0f;
	}

	/// <summary>
	/// 今そのレベルでポーズしているか
	/// </summary>
	public static bool CheckPauseFlg( PAUSE_LEVEL _level )
	{
		return mPauseLevel == _level;
	}
}
