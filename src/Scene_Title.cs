/*
 * Title-screen handlers for start, help, sound toggle, the app-list button and sharing. Every
 * click handler returns early while SceneManager reports a fade, so taps during a transition are
 * ignored. Start stores the current Android activity, which ClickShareButton later uses to send
 * the share text. Resume sets the sound button icon from the audio flags and places the ad banner.
 */
using UnityEngine;
using System.Diagnostics;


public class Scene_Title : StateBaseClass
{
    AndroidJavaClass unityPlayer;
    public AndroidJavaObject activity;

    public tk2dButtonController mSoundButton;

    // Use this for initialization
    public void Start () {

        // ↲ Unityのアクティビティクラスを扱えるようにする
        this.unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // ↲ Unityのアクティビティクラスのインスタンス化
        this.activity = this.unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    }
	
    //シーン再開時
    public override void Resume()
    {
        // The icon follows the SE flag; BGM is stopped in both branches and restarted only when
        // sound is on.
        if (!Singleton<AudioManager>.Instance.GetSeFlg())
        {
            mSoundButton.TextureName = "btn_sound_off";
            Singleton<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
        }
        else
        {
            mSoundButton.TextureName = "btn_sound_on";
            Singleton<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
            Singleton<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE, true, 0.0f, 1.0f);
        }
        AdManager.instance.SetBannerPos(AdManager.Pos_X.CENTER, AdManager.Pos_Y.BOTTOM);
        AdManager.instance.ShowAdBanner(true);
        AdManager.instance.SetDirectTap(true, 50, 4, "'vertical'", "'bottom-left'");
    }

    public void ClickStartButton()
    {
        if (Singleton<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }
        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
        Singleton<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.STAGE_SELECT);
    }
    public void ClickHelpButton()
    {
        if (Singleton<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }
        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
        Singleton<Scene_Help>.Instance.ShowHelp();
    }
    public void ClickSoundButton()
    {
        if (Singleton<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }
        // Both flags are flipped together, so the SE flag alone can stand for the whole sound
        // state when it is checked just below.
        Singleton<AudioManager>.Instance.ReverseBgmFlg();
        Singleton<AudioManager>.Instance.ReverseSeFlg();
        
        if (!Singleton<AudioManager>.Instance.GetSeFlg())
        {
            mSoundButton.TextureName = "btn_sound_off";
            Singleton<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
        }
        else
        {
            mSoundButton.TextureName = "btn_sound_on";
            Singleton<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE, true, 0.0f, 1.0f);
        }

        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
    }
	
    /// <summary>
    /// The using declarations dispose of the Java class and activity references when the method
    /// ends; the current activity is passed to the static show call.
    /// </summary>
    public void ClickAppButton()
    {
        if (Singleton<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }
        using AndroidJavaClass classFeatAppContoller = new AndroidJavaClass("jp.basicinc.gamefeat.android.sdk.controller.GameFeatAppController");
        using AndroidJavaClass classPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject currentActivity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        // ↲ GameFeatAppContollerのshow関数に呼び出し元のアクティビティクラス情報を渡して実行
        classFeatAppContoller.CallStatic("show", currentActivity);
        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
    }
    public void ClickShareButton()
    {
        if (Singleton<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }

        // The total counts only stars earned before the first uncleared stage; see CalcRank.
        int totalcearRank = CalcRank();

        UnityEngine.Debug.Log("totalcearRank = " + totalcearRank);

        string shareText;
        // The share text is picked by language, and activity.Call sends it to the activity's
        // CallSocialIntent method.
        if(Define.IsEnglishLanguage())
        {
            shareText = "[Hamster Crane]" + totalcearRank + " Total acquisition star " + System.Environment.NewLine + System.Environment.NewLine + "The answer is infinite！？" + System.Environment.NewLine + "Let's make the road by operating the crane！" + System.Environment.NewLine + "market://details?id=com.example.hamster_crane";
        }
        else
        {
            shareText = "[ハムスタークレーン]総獲得スター" + totalcearRank + "個" + System.Environment.NewLine + System.Environment.NewLine + "答えは無限大！？" + System.Environment.NewLine + "クレーンを操作して自分だけの道を見つけ出せ！" + System.Environment.NewLine + "market://details?id=com.example.hamster_crane";
        }
        activity.Call("CallSocialIntent", shareText);
        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
    }

    /// <summary>
    /// Walks the stages area by area and sums their stars, but stops at the first stage with zero
    /// or fewer; saved stars of 3, 2, 0, 3 give 5.
    /// </summary>
    public int CalcRank()
    {
        int cearRank = 0;
        int totalRank = 0;
        for (int i = 0; i < Define.AREA_NUM; i++)
        {
            for (int j = 0; j < Define.MAP_NUM; j++)
            {
                cearRank = GameSaveData.LoadStageData(i, j);
                UnityEngine.Debug.Log("cearRank = " + cearRank);
                if (cearRank <= 0)
                    return totalRank;
                totalRank += cearRank;
            }
        }
        return totalRank;
    }
}
