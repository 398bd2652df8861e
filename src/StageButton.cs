/*
 * Backs a stage-select button. SetButtonNo shows a number counted within the area, and
 * SetClearRank removes the lock and lights rank sprites. A click reports the one-based button
 * number to mSendTarget, unless the lock sprite is showing.
 */
using UnityEngine;

public class StageButton : MonoBehaviour
{
	private	GameObject		mSendTarget;//送信するオブジェクト
	private	int				mButtonNo;//ボタンナンバー
	private tk2dButtonController mButton;//ボタンコンポーネント
	public	tk2dSprite[]	mRankSprite;
	public	tk2dSprite[]	mRankBackSprite;
	public	GameObject		mLockSprite;
	public	NumberSpriteManager mMapNumber;
	public 	tk2dSprite		mBackSprite;

	public void SetClearRank(int _rank){
		mLockSprite.SetActive(false);
		mBackSprite.color = new Color(1.0f,1.0f,1.0f,1.0f);
		// Rank 0 still unlocks and brightens the button, but shows no rank slots.
		if(_rank == 0){return;}	
		for(int count=0;count<mRankSprite.Length;count++){
			mRankBackSprite[count].gameObject.SetActive(true);
			// With rank 2 and three slots, all back sprites are shown and rank sprites 0 and 1 are
			// turned on.
			if(count <= _rank-1){
				mRankSprite[count].gameObject.SetActive(true);

			}
		}
		
	}

	public void SetLock(bool _flg){
		mLockSprite.SetActive(_flg);
	}


	private void Awake(){
		mButton = GetComponent<tk2dButtonController>();
		mButtonNo = 0;
	}
	
	public void SetSendTarget(GameObject _target) {mSendTarget = _target;}
	public void SetButtonNo(int _no){
		mButtonNo = _no;
		// The number wraps per area; with a MAP_NUM of 10, button 13 shows "4".
		mMapNumber.SetNumber(((_no % Define.MAP_NUM) + 1).ToString());
	}
	
	public tk2dButtonController GetButton(){return mButton;}

	public void ClickStageSelectButton(){
		// The lock sprite's visibility is the only gate on selection.
		if(!mLockSprite.activeSelf){
			mSendTarget.SendMessage("ClickStageSelectButton",mButtonNo + 1);
		}
	}

}
