/*
 * On Init, builds one AreaButton per area under a root object, numbering each one and pointing it
 * at mSendTarget. It then scales the root up from zero over 0.5 s and settles in an empty
 * StateMain. Button clicks reach mSendTarget directly through AreaButton, not through this class.
 */
using UnityEngine;

public class SelectAreaManager : StateBaseClass
{

//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	public 	GameObject mSelectAreaButtonRoot;//親オブジェクト
	public 	AreaButton mSelectAreaButton;//ボタンのプレハブ
	public	GameObject mSendTarget;//ボタンの情報を送信する先
	
	private	AreaButton[] mAreaButtons;//生成したボタンを格納しておく配列
	private tk2dSpriteController mSpriteController;	

//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	public override void Init(){
		SetState(StateButtonCreate,true);
	}

	
	private void StateButtonCreate(){
		//AREAの数だけボタンを生成
		mAreaButtons = new AreaButton[Define.AREA_NUM];
		// Counts 0 to AREA_NUM - 1 give textures btn_area0 upward and click values 1 to AREA_NUM.
		for(int count=0;count<mAreaButtons.Length;count++){
			//自オブジェクトの子にしていく
			mAreaButtons[count] = ((GameObject)Instantiate(mSelectAreaButton.gameObject, mSelectAreaButtonRoot.transform.position , Quaternion.identity)).GetComponent<AreaButton>();
			mAreaButtons[count].transform.parent = mSelectAreaButtonRoot.transform;
			//表示するエリア番号を決定
			mAreaButtons[count].SetButtonNo(count);

			//ボタン情報の送り先を決める
			mAreaButtons[count].SetSendTarget(mSendTarget);
			
			//自オブジェクトの子にしていく
			mAreaButtons[count].transform.parent = mSelectAreaButtonRoot.transform;
		}		

		mSpriteController = mSelectAreaButtonRoot.GetComponent<tk2dSpriteController>();
		// ScaleFrom animates from a zero scale to the root's current scale, so the buttons appear
		// to grow in.
		iTween.ScaleFrom(mSelectAreaButtonRoot, iTween.Hash(iTween.PARAM_LIST.SCALE ,Vector3.zero,
		                                                    iTween.PARAM_LIST.TIME, 0.5f,
		                                                    iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInOutBack));
		SetState(StateMain,true);
	}
//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	public void StateMain(){

	}
}
