/*
 * Fades a full-screen sprite's alpha in or out over FADE_TIME real seconds, and can place a scene
 * change between a fade-out and a fade-in. STATE_FADE sets up a fade and installs StateFade as the
 * state that StateBaseClass's Update calls each frame. StateFade measures progress with
 * Time.realtimeSinceStartup, so it keeps running while timeScale is 0. A fade-out with a scene
 * change ends by having SceneManager replace the scene, lifting the pause and starting a fade-in
 * itself.
 */
using UnityEngine;

/// <summary>
/// シーン切り替えのフェード。
/// フェード用スプライトのアルファを実時間(Time.realtimeSinceStartup)で動かす。
/// NextScene はポーズしてからフェードアウトするので、Time.deltaTime は使えない。
/// フェード用スプライトは別オブジェクトにして、フェード中か画面を覆っている間だけ表示する。
/// </summary>
public class LoadingManager : StateBaseClass
{
	public enum FADE_TYPE
	{
		IN,			// 覆っている状態から見える状態へ (アルファ 1→0)
		OUT,		// 見える状態から覆う状態へ (アルファ 0→1)
	}

	public tk2dSprite	mFadeSprite;			// 画面を覆うスプライト
	/// <summary>
	/// At zero or less, StateFade takes rate 1 on its first call and finishes at once.
	/// </summary>
	public float		FADE_TIME = 0.5f;		// フェードにかける時間(実時間の秒)

	private FADE_TYPE	mFadeType;				// 今のフェードの種類
	private bool		mFadeFlg;				// フェード中か
	private bool		mSceneChangeFlg;		// フェードアウトの後にシーンを切り替えるか
	private float		mFadeStartTime;			// フェードを始めた実時間

	/*----------------------------------------------
		Init
	----------------------------------------------*/
	public override void Init()
	{
		mFadeFlg = false;
		mSceneChangeFlg = false;
	}

	/*----------------------------------------------
		STATE_FADE
		_sceneChange : フェードアウトが終わったら今のシーンを消して次のシーンを読み込み、フェードインする
	----------------------------------------------*/
	public void STATE_FADE( FADE_TYPE _type, bool _sceneChange = false )
	{
		mFadeType = _type;
		mSceneChangeFlg = _sceneChange;
		mFadeFlg = true;
		mFadeStartTime = Time.realtimeSinceStartup;

		mFadeSprite.gameObject.SetActive( true );
		// The start alpha is set at once, so the sprite that was just made active already shows
		// the first value of the fade.
		SetAlpha( ( _type == FADE_TYPE.IN ) ? 1f : 0f );
		// Without the now flag, StateFade first runs on the next Update.
		SetState( StateFade );
	}

	public void StateFade()
	{
		float rate = 1f;
		if( FADE_TIME > 0f )
		{
			// For example, FADE_TIME 0.5 and 0.2 s elapsed give rate 0.4, so a fade-in shows alpha
			// 0.6 and a fade-out shows 0.4. The clamp holds rate at 1 after the end.
			rate = Mathf.Clamp01( ( Time.realtimeSinceStartup - mFadeStartTime ) / FADE_TIME );
		}
		SetAlpha( ( mFadeType == FADE_TYPE.IN ) ? 1f - rate : rate );

		if( rate < 1f )
		{
			return;
		}

		if( mFadeType == FADE_TYPE.IN )
		{
			// 見えるようになったのでスプライトを消す
			mFadeFlg = false;
			mFadeSprite.gameObject.SetActive( false );
			ResetState();
		}
		else if( mSceneChangeFlg )
		{
			// 覆っている間にシーンを切り替えてポーズを解き、フェードインへ
			mSceneChangeFlg = false;
			// The old scene is destroyed before the next one loads, and timeScale returns to 1
			// before STATE_FADE restarts the clock and installs the fade-in.
			Singleton<SceneManager>.Instance.DestroyScene();
			Singleton<SceneManager>.Instance.LoadScene();
			SetPauseFlg( PAUSE_LEVEL.NONE );
			STATE_FADE( FADE_TYPE.IN );
		}
		else
		{
			// 覆ったまま止まる
			mFadeFlg = false;
			// The sprite stays active at alpha 1 while mFadeFlg becomes false, so GetFadeFlg
			// reports false even though the screen is still covered.
			ResetState();
		}
	}

	/// <summary>
	/// フェード中なら true
	/// </summary>
	public bool GetFadeFlg()
	{
		return mFadeFlg;
	}

	private void SetAlpha( float _alpha )
	{
		// Color is a struct, so it is copied, changed and assigned back through the property.
		Color color = mFadeSprite.color;
		color.a = _alpha;
		mFadeSprite.color = color;
	}
}
