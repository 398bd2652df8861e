/*
 * Wraps a tk2d button that stands for one area. It stores the number it is given, picks its
 * texture from that number, and on click sends "ClickAreaButton" to a target object. Its scale and
 * colour helpers act on the same button, and all scaling is measured against the size read in
 * Awake.
 */
using UnityEngine;

public class AreaButton : MonoBehaviour
{
	private	GameObject		mSendTarget;//送信するオブジェクト
	private	int				mButtonNo;//ボタンナンバー
	private tk2dButtonController mButton;//ボタンコンポーネント
	private	Vector2			mDefScale;

	private void Awake(){
		mButton = GetComponent<tk2dButtonController>();
		mButtonNo = 0;
		// The size is read once here, so ButtonExpansion always scales from the original size; two
		// calls with 1.2 still give 1.2 times, not 1.44.
		mDefScale = mButton.Scale;
	}

	public void SetSendTarget(GameObject _target) {mSendTarget = _target;}
	public void SetButtonNo(int _no){
		mButtonNo = _no;
		// The texture name is built from the number, e.g. 2 selects "btn_area2".
		mButton.TextureName = "btn_area" + _no.ToString();
	}

	public tk2dButtonController GetButton(){return mButton;}

	public void ClickAreaButton(){
		// The number is sent one-based, so button 0 reports 1. SetSendTarget must be called first,
		// because mSendTarget stays null until then.
		mSendTarget.SendMessage("ClickAreaButton",mButtonNo + 1);
	}

	//選んでいる状態ならズームさせる処理
	public void ButtonExpansion(float _mag){
		mButton.Scale = mDefScale * _mag;
	}

	//デフォルトに大きさに戻す
	public void ResetScale(){mButton.Scale = mDefScale;}

	public void SetColor(Color _color){
		mButton.ColorA = _color.a;
		mButton.ColorR = _color.r;
		mButton.ColorG = _color.g;
		mButton.ColorB = _color.b;

	}
	public void SetColor(float _r, float _g, float _b, float _a){
		mButton.ColorR = _r;
		mButton.ColorG = _g;
		mButton.ColorB = _b;
		mButton.ColorA = _a;

	}


}
