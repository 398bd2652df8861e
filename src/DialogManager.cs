/*
 * Builds a dialog box. SetButton spawns one prefab button per target in a row centered on
 * mButtonAnchor and wires each to a message name and a receiver, while SetDialogText sets the body
 * text. Init parks the state machine in an empty pause state, and CloseDialog clears the scene
 * manager's dialog flag and destroys the dialog.
 */
using UnityEngine;

/********************************************************
	NAME : DialogManager
	MEMO : ダイアログを表示する際の制御を行う
********************************************************/

public class DialogManager : StateBaseClass {

	private tk2dSprite mDialogSprite;

	public float BUTTON_SPACE = 0.5f;
	public GameObject mButtonPref;
	private DialogButton[] mButton;
	public TextMesh mDialogText;
	public Transform mButtonAnchor;

	public bool BUTTON_TEX_FLG = false;

	/*----------------------------------------------
		Init		継承したメソッド
	----------------------------------------------*/
	public override void Init()
	{
		mDialogSprite = transform.GetComponent<tk2dSprite>();
		STATE_PAUSE();
	}
	/*----------------------------------------------
		SetButton
		ボタンの数や分散値を調整する
	----------------------------------------------*/
	public void SetButton( GameObject[] _target, string[] _message, string[] _buttonText )
	{
		// The three arrays are read in parallel by index, so _message and _buttonText must be at
		// least as long as _target.
		mButton = new DialogButton[_target.Length];

		Vector3 calcPos;
		for( int i = 0; i < mButton.Length; i++ )
		{
			calcPos = mButtonAnchor.position;
			mButton[i] = ((GameObject)Instantiate( mButtonPref, calcPos, Quaternion.identity) ).GetComponent<DialogButton>();

			// Buttons are spaced by width w plus w*BUTTON_SPACE, and the row is centered on the
			// anchor. With w=2, space 0.5 and three buttons, the offset starts at -(4+2)*0.5=-3,
			// so x lands at -3, 0 and +3 from the anchor.
			calcPos.x = mButtonAnchor.position.x
						-
							(
								( mButton[i].GetSize().x * (mButton.Length-1) + mButton[i].GetSize().x * BUTTON_SPACE * (mButton.Length - 1) ) * 0.5f
							)
						+
							(
								( mButton[i].GetSize().x * i ) + (mButton[i].GetSize().x * BUTTON_SPACE * i)
							);

			mButton[i].transform.position = calcPos;
			mButton[i].transform.parent = transform;
			mButton[i].SetMessageName( _message[i] );

			if( BUTTON_TEX_FLG )
			{
				mButton[i].SetTexture( _buttonText[i] );
			}
			else
			{
				mButton[i].SetText( _buttonText[i] );
			}

			// ターゲットが未設定なら自分自身をターゲットとして設定する
			if( _target[i] == null )
			{
				// A null entry makes the dialog itself receive that button's message.
				mButton[i].SetTartget( this.gameObject );
			}
			else
			{
				mButton[i].SetTartget( _target[i] );
			}
		}
	}
	/*----------------------------------------------
		SetDialogText
	----------------------------------------------*/
	public void SetDialogText( string _dialogText )
	{
		mDialogText.text = _dialogText;
	}
	/*----------------------------------------------
		STATE_PAUSE
	----------------------------------------------*/
	public void STATE_PAUSE()
	{
		SetState( StatePauseInit, StatePause, false );
	}

	public void StatePauseInit()
	{
	}	

	public void StatePause()
	{
	}
	/*----------------------------------------------
		CloseDialog
		制御対象から削除する
	----------------------------------------------*/
	public void CloseDialog()
	{
		Singleton<SceneManager>.Instance.mDialogCreateFlg = false;
		Destroy( this.gameObject );
	}
}
