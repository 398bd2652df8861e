/*
 * Backs the failure result panel. Each time it is enabled, it places and shows the banner ad. Its
 * two buttons lead back to stage select or restart the main scene, and both do nothing while a
 * scene fade is running.
 */
using UnityEngine;

public class ResultFailedManager : MonoBehaviour
{
	public tk2dSpriteController mChipsTex;
	void OnEnable(){
	AdManager.instance.SetBannerPos(AdManager.Pos_X.CENTER, AdManager.Pos_Y.BOTTOM);
		AdManager.instance.ShowAdBanner(true);
AdManager.instance.SetDirectTap(true,50,6,"'horizontal'", "'top'");
Debug.Log("ResultFailedManager");
	}
	public void ClickSteseleButton(){
		if(Singleton<SceneManager>.Instance.GetFadeFlg()){return;}

		Singleton<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.STAGE_SELECT);
	}

	public void ClickRetryButton(){
		if(Singleton<SceneManager>.Instance.GetFadeFlg()){return;}

		Singleton<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN);
	}
}
