/*
 * Animates the crane's arms as states on StateBaseClass. STATE_ARM_CLOSE swings each arm from its
 * recorded angle to CLOSE_ROT over ROT_TIME, and STATE_ARM_OPEN swings it back. When closing
 * finishes it asks mCatchManager whether something is caught: if so the state ends, otherwise
 * MainCraneManager is told to move the arm. Init must run first to record the start rotations and
 * colliders.
 */
using UnityEngine;

public class MainCraneArmManager : StateBaseClass
{
	private float	ROT_TIME	= 0.1f;
	public GameObject[]	mArm;
	private MeshCollider[]	mArmCollider;
	
	
	private float			mRotTime;

	private Vector3[]		mArmDefRotasion;
	/// <summary>
	/// This holds one rotation axis per arm, with opposite signs so the two arms close toward each
	/// other. mArm is indexed against this two-entry array, so it can hold at most two arms.
	/// </summary>
	private Vector3[]		mArmRotasion	= new Vector3[]{ new Vector3( 0,1,0 ), new Vector3( 0,-1,0 ) };
	private float			CLOSE_ROT		= 72f;

	public float			SUPPRESSOR_POWER = 0.005f;
	private Rigidbody		mRigidbody;

	public MainCraneCatchManager mCatchManager;


	public override void Init()
	{
		mArmDefRotasion = new Vector3[mArm.Length];
		mArmCollider = new MeshCollider[mArm.Length];
		
		for( int i = 0; i < mArm.Length; i++ )
		{
			mArmDefRotasion[i] = mArm[i].transform.localRotation.eulerAngles;
			mArmCollider[i] = mArm[i].GetComponent<MeshCollider>();
		}
		
		mRotTime = 0f;
		mRigidbody = transform.GetComponent<Rigidbody>();
	}
	
	public void STATE_ARM_OPEN()
	{
		SetState( StateOpen, true );
	}
	public void StateOpen()
	{
		if( mRotTime > 0f )
		{
			mRotTime 					-= DELTA_TIME;

			if( mRotTime <= 0f )
			{
				mRotTime = 0f;
				ResetState();
			}

			for( int i = 0; i < mArm.Length; i++ )
			{
				// The angle is mRotTime / ROT_TIME * CLOSE_ROT; for example, 0.05 s gives 36
				// degrees. Because mRotTime is clamped first, the last frame lands exactly on 0 or
				// 72.
				CalcManager.mCalcQuaternion = Quaternion.Euler( mArmDefRotasion[i] + mArmRotasion[i] * ( mRotTime / ROT_TIME * CLOSE_ROT ) );
				mArm[i].transform.localRotation = CalcManager.mCalcQuaternion;
			}
		}
	}
	
	public void STATE_ARM_CLOSE()
	{
		// Velocity is zeroed before the arms shut, so the crane stops moving while it grabs.
		gameObject.rigidbody.velocity = Vector3.zero;
		SetState( StateClose, true );
	}
	public void StateClose()
	{
		if( mRotTime < ROT_TIME )
		{
			mRotTime 					+= DELTA_TIME;

			if( mRotTime >= ROT_TIME )
			{
				mRotTime = ROT_TIME;
				if( mCatchManager.IsChatchObj() )
				{
					// ショベルクリアなので、CraneManagerで上がる処理はしない
					ResetState();
				}
				else
				{
					Singleton<MainCraneManager>.Instance.MoveArm();
				}
			}

			for( int i = 0; i < mArm.Length; i++ )
			{
				CalcManager.mCalcQuaternion = Quaternion.Euler( mArmDefRotasion[i] + mArmRotasion[i] * ( mRotTime / ROT_TIME * CLOSE_ROT ) );
				mArm[i].transform.localRotation = CalcManager.mCalcQuaternion;
			}
		}
	}
	
	public Rigidbody GetRigidbody()
	{
		return mRigidbody;
	}
}
