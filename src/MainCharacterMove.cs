/*
 * A trigger relay: while it overlaps anything not tagged Player, it asks the manager for one
 * movement step, which acts only in START.
 */
using UnityEngine;

public class MainCharacterMove : MonoBehaviour
{
	public MainCharacterManager	mCharacterManager;
	
	void OnTriggerEnter( Collider other )
	{
		
	}
	
	void OnTriggerStay( Collider other )
	{
		if( other.tag != "Player" )
		{
			mCharacterManager.CharacterMove();
		}
	}

	void OnTriggerExit( Collider other )
	{
		
	}
}
