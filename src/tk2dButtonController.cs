/*
 * Turns a press and release on this object's collider into a message. Each frame Update asks
 * TouchManager for input. On a press frame it records whether the ray hit this object first. On a
 * release frame it sends mMessageName to mTarget only when both the press and the release hit it.
 * Nothing here reads time, so it works while timeScale is 0.
 */
using UnityEngine;

/// <summary>
/// ボタン。自分のコライダーの上で押して離すと、mTarget に mMessageName を SendMessage する。
/// ポーズ中(Time.timeScale = 0)も動く(ポーズメニューのボタンのため)。有効な間だけ反応する。
/// </summary>
public class tk2dButtonController : tk2dSpriteController
{
	public GameObject	mTarget;			// メッセージの送信先
	public string		mMessageName;		// 送信するメッセージ名
	public TextMesh		mText;				// ボタンの文字

	private bool		mPressFlg;			// 自分の上で押されたか

	public void SetTartget( GameObject _target )
	{
		mTarget = _target;
	}

	public void SetMessageName( string _messageName )
	{
		mMessageName = _messageName;
	}

	/*----------------------------------------------
		Update
		押した時と離した時の両方が自分の上ならタップ
	----------------------------------------------*/
	private void Update()
	{
		TouchManager touch = Singleton<TouchManager>.Instance;
		if( touch == null )
		{
			return;
		}

		// Each new press overwrites the flag, so pressing elsewhere cancels a press that began
		// here.
		if( touch.CheckTouchFlg( TouchManager.TOUCH_TYPE.DOWN, 0 ) )
		{
			mPressFlg = touch.CheckHitObject( gameObject, 0 );
		}
		if( touch.CheckTouchFlg( TouchManager.TOUCH_TYPE.UP, 0 ) )
		{
			// The flag is cleared on every release, hit or not, so one press sends at most one
			// message.
			bool tapFlg = mPressFlg && touch.CheckHitObject( gameObject, 0 );
			mPressFlg = false;
			// A missing target or an empty message name drops the tap without a message.
			if( tapFlg && mTarget != null && !string.IsNullOrEmpty( mMessageName ) )
			{
				// With Unity's default options, SendMessage logs an error when no component on the
				// target has a method of that name.
				mTarget.SendMessage( mMessageName );
			}
		}
	}

	private void OnDisable()
	{
		// 押したまま消えたら取り消す
		mPressFlg = false;
	}
}
