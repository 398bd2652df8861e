/*
 * Swings the object along x by a sine of time, between -5 and 5, with a period of 4π (about 12.6)
 * seconds. The y and z coordinates are pinned to 0 every frame.
 */
using UnityEngine;

//------------------------------------------------------------------------------
// * コードリーディング用：サンプルコード
//------------------------------------------------------------------------------
public class SinMovement_QR2 : MonoBehaviour
{
	//------------------------------------------------------------------------------
	// *  更新中
	//------------------------------------------------------------------------------
	private void Update()
	{
		transform.position = new Vector3(Mathf.Sin(Time.time * 0.5f) * 5f, 0f, 0f);
	}

}
