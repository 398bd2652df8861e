/*
 * Wraps tk2dButtonController so callers can set the button's label text or texture name and read
 * its size through the base class.
 */
using UnityEngine;

public class DialogButton : tk2dButtonController
{
	/*----------------------------------------------
		SetText
	----------------------------------------------*/
	public void SetText( string _text )
	{
		mText.text = _text;
	}

	/*----------------------------------------------
		SetTexture
	----------------------------------------------*/
	public void SetTexture( string _textrue )
	{
		TextureName = _textrue;
	}

	/*----------------------------------------------
		GetSize
	----------------------------------------------*/
	public new Vector2 GetSize()
	{
		return base.GetSize();
	}
}
