/*
 * Times how long the character has been in START and makes it tumble on contact with a non-Player
 * object. Trigger overlaps need 3 seconds of that time and collisions need 10. Each tumble resets
 * the timer, and CharacterTumble ignores calls outside START.
 */
using UnityEngine;

public class MainCharacterTumble : MonoBehaviour
{
	public MainCharacterManager	mCharacterManager;
	private float				mTime;
	
	public void Start()
	{
		mTime = 0f;
	}
	
	public void Update()
	{
		if( mCharacterManager.GetState() == MainCharacterManager.CHAR_STATE.START )
		{
			mTime += Time.deltaTime;
		}
		
	}
	
	
	void OnTriggerEnter( Collider other )
	{
		
	}
	
	void OnTriggerStay( Collider other )
	{
		if( other.tag != "Player" && mTime >= 3f  )
		{
			Debug.Log( "mTime = " + mTime );
			mTime = 0f;
			mCharacterManager.CharacterTumble();
		}
	}

	void OnTriggerExit( Collider other )
	{
		
	}
	
	void OnCollisionEnter( Collision collision )
	{
	}
	
	void OnCollisionStay( Collision collision )
	{
		if( collision.gameObject.tag != "Player" && mTime >= 10f )
		{
			mTime = 0f;
			mCharacterManager.CharacterTumble();
		}
		
	}
	
	void OnCollisionExit( Collision collision )
	{
	} 		
}
