/*
 * Runs the clear result screen. It shows a banner ad when enabled, displays the rounded clear
 * time, and reveals one star per rank with staggered animations. It also saves the rank if it
 * beats the stored one and routes the next, retry and stage select buttons. Button handlers do
 * nothing while SceneManager reports a fade.
 */
using UnityEngine;
using System.Collections;

public class ResultClearManager : MonoBehaviour
{
    //クリアタイム
    public TextMesh mClearTimeText;

    //星のスプライト
    public tk2dSprite[] mRankSprite;

    //ランクのエフェクト
    public ParticleSystem[] mRankEffect;

    //クリアタイム用
    public NumberSpriteManager mClearTime;

    public void OnEnable()
    {
        AdManager.instance.SetBannerPos(AdManager.Pos_X.CENTER, AdManager.Pos_Y.BOTTOM);
        //バナー広告表示
        AdManager.instance.ShowAdBanner(true);
        AdManager.instance.SetDirectTap(true, 50, 6, "'horizontal'", "'top'");

        Debug.Log("ResultClearManager");
    }

    public void SetClearTime(float _time)
    {
        // "F0" rounds to a whole number, so 12.6 seconds shows as 13.
        mClearTime.SetNumber(_time.ToString("F0"));
    }

    public void SetClearRank(int _rank)
    {
        // Stars 0 to _rank - 1 are revealed, capped at the sprite count, after 0.5, 1.0, 1.5
        // seconds and so on. A rank of 0 or less shows no stars.
        for (int i = 0; i < mRankSprite.Length; i++)
        {
            if (i > _rank - 1)
            {
                break;
            }

            StartCoroutine(_ShowStar(i, 0.5f + i * 0.5f));
        }

        //ゲット星よりクリアランクが高くなったとき
        if (_rank > GameSaveData.LoadStageData(Main3DObjectManger.GetSelectAreaNo(), Main3DObjectManger.GetSelectMapNo()))
        {
            GameSaveData.SaveMapData(Main3DObjectManger.GetSelectAreaNo(), Main3DObjectManger.GetSelectMapNo(), _rank);
        }
    }

    //Star表示
    public IEnumerator _ShowStar(int _no, float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);

        mRankSprite[_no].color = new Color(1, 1, 1, 1);
        // Grows the star to 1.5 over half a second. A second tween, delayed by that same half
        // second, then shrinks it back to 1.
        iTween.ScaleTo(mRankSprite[_no].gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 0.5f));
        iTween.ScaleTo(mRankSprite[_no].gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.5f, iTween.PARAM_LIST.DELAY, 0.5f));
        mRankEffect[_no].Play();

        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.STAR_GET);
    }

    public void ClickSteseleButton()
    {
        if (Singleton<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }

        Singleton<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.STAGE_SELECT);
    }

    public void ClickNextButton()
    {
        if (Singleton<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }

        //最終エリア最終マップの時
        if (Main3DObjectManger.GetSelectAreaNo() >= Define.AREA_NUM - 1 && Main3DObjectManger.GetSelectMapNo() >= Define.MAP_NUM - 1)
        {
            Singleton<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.STAGE_SELECT);

            return;
        }

        //選択中エリア最終マップの時
        if (Main3DObjectManger.GetSelectMapNo() >= Define.MAP_NUM - 1)
        {
            // Stars from every map in the current area are summed to decide whether the next area
            // opens.
            int _getStarNum = 0;
            for (int i = 0; i < Define.MAP_NUM; i++)
            {
                _getStarNum += GameSaveData.LoadStageData(Main3DObjectManger.GetSelectAreaNo(), i);
            }

            //次のエリアに進める時
            if (_getStarNum >= Define.NEXT_OPEN_NEED_STAR)
            {
                Main3DObjectManger.SetSelectAreaNo(Main3DObjectManger.GetSelectAreaNo() + 1);
                Main3DObjectManger.SetSelectMapNo(0);
            }
            else
            {
                //星が足りない時
                PlayerPrefs.SetInt(Scene_StageSelect.PREF_PLAY_AREA_NO, Main3DObjectManger.GetSelectAreaNo() + 1);
                // With too few stars, the next area number is written to disk at once, and stage
                // select opens instead of the next stage.
                PlayerPrefs.Save();

                Singleton<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.STAGE_SELECT);
                return;
            }
        }
        else
        {
            // Within an area, the next stage is the following map index in the same area.
            Main3DObjectManger.SetSelectMapNo(Main3DObjectManger.GetSelectMapNo() + 1);
        }

        //ゲームシーンへ移行
        Singleton<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN);
    }

    public void ClickRetryButton()
    {
        if (Singleton<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }

        Singleton<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN);
    }
}
