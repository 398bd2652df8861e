/*
 * Computes a letterboxed camera viewport that keeps a 960×640 aspect centred inside the real
 * screen, and measures the visible window between two anchor transforms. Awake passes the screen
 * size to SetInit, which computes the rect once. Cameras then take that rect through
 * SetCameraGlobalRect, and SetGlobalRect can replace it. When SHOW_WINDOW_SIZE is set, the
 * anchor-based width and height are shown in two text meshes.
 */
using UnityEngine;

public class GlobalCameraManager : Singleton<GlobalCameraManager> {

	private int mScreenWidth;
	private int mScreenHeight;
	private Vector2 STANDARD_RESOLUTION = new Vector2( 960f, 640f );

	private bool mSreenInitFlg;
	private Rect mGlobalRect;

	public Transform mLeftBottomAnchor;
	public Transform mRightTopAnchor;
	public bool SHOW_WINDOW_SIZE;

	public tk2dTextMesh mWindowWidthText;
	public tk2dTextMesh mWindowHeightText;

	public void Awake(){
		SetInit( Screen.width, Screen.height );
		if( SHOW_WINDOW_SIZE ){
			mWindowWidthText.gameObject.SetActive( true );
			mWindowHeightText.gameObject.SetActive( true );
			mWindowWidthText.text = "Width   : " + GetWindowWidth();
			mWindowHeightText.text =  "Height : " + GetWindowHeight();
		}
	}
	

	public void SetInit( int _width, int _heiht ){
		// Only the first call takes effect, so a later SetInit with other sizes is ignored.
		if( mSreenInitFlg ){
			return;
		}
		mScreenWidth = _width;
		mScreenHeight = _heiht;
		mSreenInitFlg = true;
		ViewSetting();
	}

	private void ViewSetting(){
		mGlobalRect = new Rect( 0f, 0f, 1f, 1f );

		float _ratioWidth = mScreenWidth / STANDARD_RESOLUTION.x;
		float _ratioHeight = mScreenHeight / STANDARD_RESOLUTION.y;
		// The smaller ratio is used so the 3:2 area fits on both axes. For a 1136×640 screen the
		// ratios are 1.183 and 1.0. The ratio becomes 1.0 and the fixed size 960×640, which gives
		// the rect (0.0775, 0, 0.845, 1) with bars on the sides.
		float _rasio = ( _ratioWidth <= _ratioHeight )? _ratioWidth : _ratioHeight;

		float _fixedWidth  = STANDARD_RESOLUTION.x * _rasio;
		float _fixedHeight = STANDARD_RESOLUTION.y * _rasio;

		float _x = _fixedWidth / mScreenWidth;
		float _y = _fixedHeight / mScreenHeight;
		mGlobalRect = new Rect( ( 1f - _x ) / 2f, ( 1f - _y ) / 2f, _x, _y );
	}

	public void SetCameraGlobalRect( Camera _camera ){
		_camera.rect = mGlobalRect;
	}

	public void SetGlobalRect( Rect _rect ){
		mGlobalRect = _rect;
	}

	public Rect GetGlobalRect(){
		return mGlobalRect;
	}

	public Vector3 GetWindowSize(){
		// Sizes come from anchor world positions, so they are in world units, not pixels.
		return mRightTopAnchor.position - mLeftBottomAnchor.position;
	}

	public float GetWindowWidth(){
		return mRightTopAnchor.position.x - mLeftBottomAnchor.position.x;
	}

	public float GetWindowHeight(){
		return mRightTopAnchor.position.y - mLeftBottomAnchor.position.y;
	}
}
