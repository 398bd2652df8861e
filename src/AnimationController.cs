/*
 * Plays the clip whose name is passed to Play on an Animation component, or stops that component
 * when the name is "None". If no component is assigned, it is looked up on this object or its
 * children at the first call that needs it. A missing component or a clip that fails to play only
 * logs a warning.
 */
using UnityEngine;

/// <summary>
/// キャラクターのアニメーションの切り替え。
/// Play に渡した名前のクリップを Animation で再生する。"None" なら止める。
/// </summary>
public class AnimationController : MonoBehaviour
{
	public Animation	mAnimation;				// 再生する Animation(未設定なら自分か子から探す)

	private const string STOP_NAME = "None";	// 止める時の名前

	public void Play( string _name )
	{
		if( mAnimation == null )
		{
			mAnimation = GetComponentInChildren<Animation>();
			if( mAnimation == null )
			{
				Debug.LogWarning( "AnimationController: no Animation for " + _name );
				return;
			}
		}

		if( _name == STOP_NAME )
		{
			mAnimation.Stop();
			return;
		}
		if( !mAnimation.Play( _name ) )
		{
			Debug.LogWarning( "AnimationController: no clip " + _name );
		}
	}
}
