/*
 * Shows a frames-per-second readout only when mDebugTool is set, hiding itself and the text
 * otherwise. Every half second of real time, Update writes the frames counted divided by the
 * seconds elapsed.
 */
using UnityEngine;

public class DebugTool : MonoBehaviour {
	
	private const float INTERVAL = 0.5f;
	public bool mDebugTool = false;

	private float mOldTime = 0.0f;
	private int mFrame = 0;
	public tk2dTextMesh mFPS;

	/*----------------------------------------------
		Start
	----------------------------------------------*/
	void Start ()
	{
		this.gameObject.SetActive( mDebugTool );
		mFPS.gameObject.SetActive( mDebugTool );
		mOldTime = Time.realtimeSinceStartup;
	}

	/*----------------------------------------------
		Update
	----------------------------------------------*/
	void Update()
	{
		if( mDebugTool == false )
		{
			return;
		}
		mFrame++;
		var interval = Time.realtimeSinceStartup - mOldTime;
		if( interval >= INTERVAL )
		{
			// Example: 31 frames counted over 0.52 s shows about 59.6.
			mFPS.text = "FPS : " + (mFrame / interval).ToString();
			mOldTime = Time.realtimeSinceStartup;
			mFrame = 0;
		}
	}
}
