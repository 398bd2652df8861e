/*
 * Drives the character with a small state machine. It idles in NONE with random neutral animations
 * until CharacterStart enables physics and enters START. From START, a stall moves it to FAILED,
 * CharacterTumble moves it to TUMBLE and CharacterGoal moves it to GOAL, while CharacterFallCheck
 * can set FAILED from any state. Forward motion is not applied in Update; instead it comes from
 * CharacterMove, which a trigger script calls while the character touches a non-Player collider.
 */
using UnityEngine;

public class MainCharacterManager :Singleton<MainCharacterManager>
{
	//------------------------------------------------------------------------------
	// * キャラの状態
	//------------------------------------------------------------------------------
	public enum CHAR_STATE
	{
		NONE,
		START,
		TUMBLE,
		FAILED,
		GOAL,
		HAPPY,
	}
	
	private Rigidbody		mRigidbody;
	private bool			mStartFlg;
	private CHAR_STATE		mCharacterState;
	
	public AnimationController mAnimationController;
	
	/// <summary>
	/// This is the local +z distance per CharacterMove call. Since that call comes from
	/// OnTriggerStay, the speed follows the physics step rate, not the frame rate.
	/// </summary>
	private float			MOVE_SPEED = 0.022f;
	
	
	/// <summary>
	/// Seconds since the last stall sample, compared against 2 in the START case of Update.
	/// </summary>
	private float			mStopCheckTime;
	private Vector3			mOldPos;
	private float			mAnimationInterval;

	private bool			mDontClearFlg;

	public void Awake()
	{
		mRigidbody				= transform.GetComponent<Rigidbody>();
		mStartFlg				= false;
		mCharacterState			= CHAR_STATE.NONE;
		mStopCheckTime			= 0f;
		mAnimationInterval		= 0f;
		mDontClearFlg			= false;
	}

	public void CharacterStart()
	{
		mStartFlg 								= true;
		// Turning gravity on and kinematic off hands the body to the physics engine. mOldPos is
		// seeded here so the first stall check measures from the start point.
		mRigidbody.useGravity					= true;
		mRigidbody.isKinematic					= false;
		mCharacterState							= CHAR_STATE.START;
		mOldPos 								= transform.position;
		
		gameObject.transform.rotation 			= Quaternion.Euler( 0f,90f,0f );
		
		// Tweens the character to unit scale over one second, whatever scale it spawned with.
		iTween.ScaleTo(
			gameObject,
			iTween.Hash
			(
				iTween.PARAM_LIST.X, 1f,
				iTween.PARAM_LIST.Y, 1f,
				iTween.PARAM_LIST.Z, 1f,
				iTween.PARAM_LIST.TIME, 1.0f,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.EASE_IN_OUT 
			)
		);
		
		
	}
	
	public void Update()
	{
		switch( mCharacterState )
		{
		//----------------------------------------------------
		// * スタート
		//----------------------------------------------------
		case CHAR_STATE.START:
			// Every 2 seconds the position is compared with the last sample, and moving 0.5 units
			// or less in that window fails the run. For example, 0.3 units in 2 s fails while 0.6
			// passes, and the sample and timer are reset either way.
			if( mStopCheckTime >= 2f)
			{
				if( CalcManager.Length( transform.position, mOldPos) <= 0.5f )
				{
					mCharacterState = CHAR_STATE.FAILED;
				}
				mOldPos 	= transform.position;
				mStopCheckTime = 0f;
			}
			else
			{
				mStopCheckTime += Time.deltaTime;
			}
			break;

		//----------------------------------------------------
		// * ニュートラル
		//----------------------------------------------------
		case CHAR_STATE.NONE:
			// mAnimationInterval starts at 0, so the first NONE frame plays Neutral at once, and
			// after that it plays again every 3 to 6 random seconds.
			mAnimationInterval -= Time.deltaTime;
			if( mAnimationInterval <= 0f )
			{
				mAnimationController.Play( "Neutral" );
				mAnimationInterval = Random.Range( 3f,6f );
			}
			break;

		//----------------------------------------------------
		// * ゴール
		//----------------------------------------------------
		case CHAR_STATE.GOAL:

			break;
			
			
		//----------------------------------------------------
		// * 転んだ
		//----------------------------------------------------
		case CHAR_STATE.TUMBLE:
		break;

		//----------------------------------------------------
		// * 失敗
		//----------------------------------------------------
		case CHAR_STATE.FAILED:
			// Play is called again every frame while FAILED, and no transition leaves this state
			// here.
			mAnimationController.Play( "WakeUp" );
			break;

		//----------------------------------------------------
		// * 喜ぶ
		//----------------------------------------------------
		case CHAR_STATE.HAPPY:

			break;
		}
	}
	
	//----------------------------------------------------
	// * 移動
	//----------------------------------------------------
	public void CharacterMove()
	{
		// A paused or slowed game (timeScale below 1) stops forward motion, as does any state
		// other than START.
		if( mCharacterState == CHAR_STATE.START && Time.timeScale >= 1f )
		{
			CalcManager.mCalcVector3.x 	= 0f;
			CalcManager.mCalcVector3.y 	= 0f;
			CalcManager.mCalcVector3.z 	= MOVE_SPEED;

			transform.Translate ( CalcManager.mCalcVector3 );
			mAnimationController.Play( "Run" );
		}
	}
	
	//----------------------------------------------------
	// * 落ちたか
	//----------------------------------------------------
	public void CharacterFallCheck( Vector3 _pos )
	{
		// Dropping more than one unit below the given y sets FAILED whatever the current state is.
		if( transform.position.y < _pos.y - 1f )
		{
			mCharacterState = CHAR_STATE.FAILED;
		}
	}
	
	//----------------------------------------------------
	// * ゴール
	//----------------------------------------------------
	public void CharacterGoal()
	{
		// Ignored unless running, so reaching the goal after a stall or a tumble does not count.
		if( mCharacterState != CHAR_STATE.START )
		{
			return;
		}
		
		mCharacterState = CHAR_STATE.GOAL;
		
		gameObject.layer = Define.LAYER_CLEAR_CHARACTER;
	}
	
	//----------------------------------------------------
	// * 転んだ
	//----------------------------------------------------
	public void CharacterTumble()
	{
		if( mCharacterState != CHAR_STATE.START )
		{
			return;
		}
		
		// Update does nothing in TUMBLE, and CharacterMove requires START, so the character stops
		// being pushed forward.
		mCharacterState = CHAR_STATE.TUMBLE;
		mAnimationController.Play( "WakeUp" );
		
	}

	
	//----------------------------------------------------
	// * よろこびアニメ再生
	//----------------------------------------------------
	public void StartHappyAnimation()
	{
		mAnimationController.Play( "Happy" );
	}
	//----------------------------------------------------
	// * あるきアニメ再生
	//----------------------------------------------------
	public void StartRunAnimation()
	{
		mAnimationController.Play( "Run" );
	}
	//----------------------------------------------------
	// * アニメ停止
	//----------------------------------------------------
	public void AnimationStop()
	{
		mAnimationController.Play( "None" );
	}
	//----------------------------------------------------
	// * 動きないアニメ再生
	//----------------------------------------------------
	public void StartNeutralAnimation()
	{
		mAnimationController.Play( "Neutral" );
	}
	public void StartClearStandAnimation()
	{
		mAnimationController.Play( "ClearStand" );
	}
	
	
	//----------------------------------------------------
	// * 向きかえ
	//----------------------------------------------------
	public void CharacterTurn()
	{
		// These are absolute rotations: 270 faces opposite to the 90 set at start and at the goal,
		// and 240 sits 30 degrees from 270.
		gameObject.transform.rotation 			= Quaternion.Euler( 0f,270f,0f );
	}
	public void CharacterTurnThisSide()
	{
		gameObject.transform.rotation 			= Quaternion.Euler( 0f,240f,0f );
	}

	

	void OnCollisionEnter( Collision collision )
	{
	}
	
	void OnCollisionStay( Collision collision )
	{
		
	}
	
	void OnCollisionExit( Collision collision )
	{
	} 	
	
	//----------------------------------------------------
	// * キャラクターの状態を返す
	//----------------------------------------------------
	public CHAR_STATE GetState()
	{
		return mCharacterState;
	}
	
	
	
	public void SetDontClearFlg( bool _flg )
	{
		mDontClearFlg = _flg;
		
		
	}

}
