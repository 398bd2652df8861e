/*
 * On Init, walks every stage button area by area, points each one at this object, numbers it, and
 * either shows its saved rank or locks it. Area 0 is always open. Areas 1 to 3 open only when the
 * save data's all-rank-3 flag for the area before is set. It then shows the banner ad and enters
 * an empty StateMain.
 */
using UnityEngine;

public class StageSelectManager : StateBaseClass
{
	//マップのボタンを格納しておくAR
	public	StageButton[]	mStageButton;
	public	GameObject[] 	mStageButtonRoot;
	public	GameObject		mSelectAreaButtonRoot;//親オブジェクト


//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝	
	public override void Init(){

		for(int area=0;area<Define.AREA_NUM;area++){
		// Buttons per area is the array length divided by AREA_NUM; the array lists areas in
		// order, e.g. 30 buttons over 3 areas gives index area*10+stage.
		for(int stage=0;stage<mStageButton.Length/Define.AREA_NUM;stage++){
			mStageButton[area * (mStageButton.Length/Define.AREA_NUM) + stage].SetSendTarget(gameObject);
			mStageButton[area * (mStageButton.Length/Define.AREA_NUM) + stage].SetButtonNo(area * (mStageButton.Length/Define.AREA_NUM) + stage);
			// An area number without a case here leaves its buttons as they are, neither ranked
			// nor locked.
			switch(area){
				case 0:
					// The saved rank is cast to int; a rank of 0 unlocks the button without
					// showing rank sprites.
					mStageButton[area * (mStageButton.Length/Define.AREA_NUM) + stage].SetClearRank((int)SaveManager.instance.GetAreaRank(area,stage));
				break;
				case 1:
					// Area 1 buttons are unlocked only when GetArea0AllRank3Flag is true, and
					// locked otherwise.
					if(SaveManager.instance.GetArea0AllRank3Flag()){
						mStageButton[area * (mStageButton.Length/Define.AREA_NUM) + stage].SetClearRank((int)SaveManager.instance.GetAreaRank(area,stage));
					}
					else{
						mStageButton[area * (mStageButton.Length/Define.AREA_NUM) + stage].SetLock(true);
					}
				break;
				case 2:
					// The same rule applies to area 2, using the area 1 flag.
					if(SaveManager.instance.GetArea1AllRank3Flag()){
						mStageButton[area * (mStageButton.Length/Define.AREA_NUM) + stage].SetClearRank((int)SaveManager.instance.GetAreaRank(area,stage));
					}
					else{
						mStageButton[area * (mStageButton.Length/Define.AREA_NUM) + stage].SetLock(true);
					}
				break;
				case 3:
					if(SaveManager.instance.GetArea2AllRank3Flag()){
						mStageButton[area * (mStageButton.Length/Define.AREA_NUM) + stage].SetClearRank((int)SaveManager.instance.GetAreaRank(area,stage));
					}
					else{
						mStageButton[area * (mStageButton.Length/Define.AREA_NUM) + stage].SetLock(true);
					}
				break;
			}
		}
		}
		
		// Stage select shows the banner ad at the bottom centre, while LoadScene hides it on each
		// scene change.
		AdManager.instance.SetFelloState(true);
		AdManager.instance.SetBannerPos(AdManager.Pos_X.CENTER, AdManager.Pos_Y.BOTTOM);
		AdManager.instance.ShowAdBanner(true);
		SetState(StateMain);
	}
	
//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	public void StateMain(){
	
	}

}
