/*
 * A trigger on the character that finishes the run. While it overlaps a "Goal" collider and is no
 * more than 0.25 units left of the goal's x, it reports the goal, turns the character to 90
 * degrees and sets it halfway to the goal's x and 0.5 above it. It then deactivates itself, so
 * this runs only once.
 */
using UnityEngine;

public class MainCharacterClear : MonoBehaviour
{
	public MainCharacterManager			mCharacterManager;
	
	void OnTriggerEnter( Collider other )
	{
		
	}
	
	void OnTriggerStay( Collider other )
	{
		if( other.tag == "Goal" )
		{
			if( transform.position.x >= other.transform.position.x - 0.25f )
			{
				mCharacterManager.CharacterGoal();
				CalcManager.mCalcVector3.x = 0f;
				CalcManager.mCalcVector3.y = 90f;
				CalcManager.mCalcVector3.z = 0f;
				mCharacterManager.transform.rotation = Quaternion.Euler( CalcManager.mCalcVector3 );
				
				CalcManager.mCalcVector3 = mCharacterManager.transform.position;
				// Halfway in x, for example: character x 4 and goal x 5 give 4 - (4 - 5) * 0.5 =
				// 4.5.
				CalcManager.mCalcVector3.x = mCharacterManager.transform.position.x - ( mCharacterManager.transform.position.x - other.transform.position.x ) * 0.5f;
				CalcManager.mCalcVector3.y = other.transform.position.y + 0.5f;
				mCharacterManager.transform.position = CalcManager.mCalcVector3;
				gameObject.SetActive(false);
			}
		}
	}

	void OnTriggerExit( Collider other )
	{
		
	}
}
