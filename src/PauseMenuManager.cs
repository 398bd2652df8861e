/*
 * Drives the pause menu. Resume shows the bottom banner ad and syncs the sound button with the
 * audio state. The buttons leave for stage select, retry the main scene, open help, close the menu
 * or toggle sound. Each button handler returns at once while SceneManager reports a fade, so
 * clicks during a scene change do nothing.
 */
using UnityEngine;

public class PauseMenuManager : StateBaseClass
{
    public tk2dButtonController mSoundButton;

    /// <summary>
    /// Runs on the inherited state Resume. The sound icon follows the SE flag, and background music
    /// is stopped whenever that flag is off.
    /// </summary>
    public override void Resume()
    {
        AdManager.instance.SetBannerPos(AdManager.Pos_X.CENTER, AdManager.Pos_Y.BOTTOM);
        //バナー広告表示
        AdManager.instance.ShowAdBanner(true);

        AdManager.instance.SetDirectTap(true, 50, 6, "'horizontal'", "'top'");

        if (!Singleton<AudioManager>.Instance.GetSeFlg())
        {
            mSoundButton.TextureName = "btn_sound_off";
            Singleton<AudioManager>.Instance.BgmStop();
        }
        else
        {
            mSoundButton.TextureName = "btn_sound_on";
        }
    }

    public void ClickSteseleButton()
    {
        if (Singleton<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }

        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
        Singleton<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.STAGE_SELECT);
    }

    public void ClickResumeButton()
    {
        if (Singleton<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }

        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
        // Hides this menu, clears the pause level and hides the ads that Resume showed.
        gameObject.SetActive(false);
        SetPauseFlg(PAUSE_LEVEL.NONE);
        AdManager.instance.MakeVisible(false);
        AdManager.instance.ShowAdBanner(false);
    }

    public void ClickRetryButton()
    {
        if (Singleton<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }

        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
        Singleton<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN);
    }

    public void ClickHelpButton()
    {
        if (Singleton<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }

        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
        Singleton<Scene_Help>.Instance.ShowHelp();
    }

    public void ClickSoundButton()
    {
        if (Singleton<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }

        // The BGM and SE flags are flipped separately, so the icon and the music below follow the
        // SE flag alone.
        Singleton<AudioManager>.Instance.ReverseBgmFlg();
        Singleton<AudioManager>.Instance.ReverseSeFlg();

        if (!Singleton<AudioManager>.Instance.GetSeFlg())
        {
            mSoundButton.TextureName = "btn_sound_off";
            Singleton<AudioManager>.Instance.BgmStop();
        }
        else
        {
            mSoundButton.TextureName = "btn_sound_on";

            // Restarts the music that matches the selected area. Area numbers other than 0 to 2
            // play no music.
            switch (Main3DObjectManger.GetSelectAreaNo())
            {
                case 0:
                    Singleton<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN_00);
                    break;
                case 1:
                    Singleton<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN_01);
                    break;
                case 2:
                    Singleton<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN_02);
                    break;
            }
        }

        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
    }
}
