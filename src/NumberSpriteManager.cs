/*
 * Shows a string of characters as a row of sprites cloned from mSpritePref, one per character,
 * each named after its character. The row is laid out left to right from this object's position
 * according to mAnchorType. Sprites are reused between calls. The array is rebuilt only when a
 * longer string arrives, and for a shorter one the spare sprites stay hidden. With CREATE_FLG set,
 * Awake draws NUM at SIZE.
 */
using UnityEngine;

public class NumberSpriteManager : MonoBehaviour {

	public enum ANCHOR_TYPE{
	LEFT,
	RIGHT,
	CENTER,
}

public tk2dSpriteController mSpritePref;
private tk2dSpriteController mSpritePrev;
private tk2dSpriteController[] mSprite;
private string mNumber;

public ANCHOR_TYPE mAnchorType;
private Vector3 mCalcVector3;

public float SIZE;
public string NUM;
public bool CREATE_FLG;

private void Awake(){
	if( CREATE_FLG ){
		SetNumber( "null", -1f );
	}
}

/// <summary>
/// The literal "null" means use NUM, and any negative scale means use SIZE.
/// </summary>
public void SetNumber( string _num = "null", float _scale = -1f ){
	if( _scale < 0f ){
		_scale = SIZE;
	}
	if( _num == "null" ){
		_num = NUM;
	}
	mCalcVector3 = transform.position;
	if( mSprite == null ){
		mSprite = new tk2dSpriteController[ _num.Length ];
	}
	else if( mSprite.Length < _num.Length ){
		for( int j = 0;j < mSprite.Length;j++ ){
			if( mSprite[j] != null ){
					Destroy( mSprite[j].gameObject );
				}
			}
		mSprite = new tk2dSpriteController[ _num.Length ];
	}
	else{
			for( int j = 0;j < mSprite.Length;j++ ){
			if( mSprite[j] != null ){
						mSprite[j].gameObject.SetActive( false );
						// Dividing by Scale.x brings the sprite back to unit scale before it is
						// multiplied by _scale again, so repeated calls don't compound the scale.
						mSprite[j].Scale /= mSprite[j].Scale.x;
					}
				}
		}
    switch( mAnchorType ){
			case ANCHOR_TYPE.LEFT: mCalcVector3.x += mSpritePref.GetSize().x * _scale * 0.5f; break;
			// For example, with width 1, scale 1 and 3 digits, x drops by 3 - 0.5 = 2.5. The
			// centres land at -2.5, -1.5 and -0.5, so the last digit's right edge meets the
			// object's x.
			case ANCHOR_TYPE.RIGHT: mCalcVector3.x -= mSpritePref.GetSize().x * _scale * _num.Length - mSpritePref.GetSize().x * _scale * 0.5f; break;
			case ANCHOR_TYPE.CENTER:
		// With width 1 and 4 digits, x drops by 2 - 0.5 = 1.5, giving centres -1.5 to 1.5. With 3
		// digits, 3/2 is 1 by integer division, giving centres -1, 0 and 1.
		if( _num.Length % 2 == 0 ){
					mCalcVector3.x -= mSpritePref.GetSize().x * _scale * ( _num.Length / 2 ) - mSpritePref.GetSize().x * _scale * 0.5f;
				}
		else{
					mCalcVector3.x -= mSpritePref.GetSize().x * _scale * ( _num.Length / 2 );
				}
		break;
    }
    for( int j = 0;j < _num.Length;j++ ){
			if( mSprite[j] != null ){
                mSprite[j].transform.position = mCalcVector3;
						mSprite[j].gameObject.SetActive( true );
				}
		else{
				mSprite[j] = (tk2dSpriteController)Instantiate( mSpritePref, mCalcVector3, Quaternion.identity );
			}
				mSprite[j].transform.parent = transform;
		// Each character picks the sprite of the same name, e.g. '7' selects sprite "7".
		mSprite[j].TextureName = _num[j].ToString();
		mSprite[j].Scale *= _scale;
				// The next position advances by this sprite's bounds width after scaling.
				mCalcVector3.x += mSprite[j].Size.x;
		}
	}
}
