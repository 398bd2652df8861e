/*
 * Keeps at most one object per scene prefab loaded from Resources, parented under this manager and
 * indexed by SCENE_TYPE. Scene changes go through the LoadingManager fade: NextScene stores the
 * target and starts a fade-out, DestroyScene removes or hides the current scene, and LoadScene
 * shows the stored one. TITLE and STAGE_SELECT are kept and reactivated after their first load,
 * while MAIN is destroyed each time it is left. The same manager also creates the single dialog,
 * using mDialogCreateFlg to block a second one, and answers fade queries for other scripts.
 */
using UnityEngine;

public class SceneManager : Singleton<SceneManager>
{

//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	public enum SCENE_TYPE{
		TITLE,
		STAGE_SELECT,
		MAIN,
		MAX
	}

	public LoadingManager	mLoadingManager;//ローディング演出用のマネージャーのクラス
	private	SCENE_TYPE		mPastScene;//以前に表示していたシーン
	private SCENE_TYPE		mNowScene;//現在のシーン


//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	private string[]		LOAD_SCENE_NAME = new string[]{	"Scene_Title", 
	                                              			"Scene_StageSelect", 
	                                              			"Scene_Main"};

	private SCENE_TYPE		mNextScene;//次のシーン
	/// <summary>
	/// Has MAX (three) slots, one per SCENE_TYPE. A null slot means that scene has not been
	/// instantiated yet or was destroyed.
	/// </summary>
	private GameObject[]	mSceneObject;//シーンを格納するための配列
//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	public Transform		mDialogAnchor;//ダイアログを生成する座標のアンカー

	
	public GameObject		mDialogManagerPref;//ダイアログマネージャのプレハブ
	private DialogManager	mDialogManager;//ダイアログマネージャのクラス
	/// <summary>
	/// Set once a dialog is built; CreateDialog returns early while it is true.
	/// </summary>
	public bool				mDialogCreateFlg;//ダイアログの生成フラグ


//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	/// <summary>
	///　初期化
	/// </summary>
	private void Awake(){
		//シーンオブジェクト退避用配列
		mSceneObject = new GameObject[(int)SCENE_TYPE.MAX];
		//現在の表示シーンはタイトル
		mPastScene = mNowScene = mNextScene = SCENE_TYPE.TITLE;

		//現在の表示シーンをインスタンス化する
		mSceneObject[(int)mNowScene] = Instantiate(Resources.Load(LOAD_SCENE_NAME[(int)mNowScene]),
		                                   transform.position,
		                                   Quaternion.identity) as GameObject;
		//現在のシーンをこのオブジェクトの子に設定
		mSceneObject[(int)mNowScene].transform.parent = transform;
	
		//ダイアログクリエイト処理
		mDialogCreateFlg = false;
	}

//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	private void Start(){
		//起動時はフェードインを行う
		mLoadingManager.STATE_FADE(LoadingManager.FADE_TYPE.IN);
	}

//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	private void Update () {
		//ローディング演出中はキーが押されていても動かないようにする
		if(mLoadingManager.GetFadeFlg()){return;}
		//エスケープボタンが押されたとき
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Escape opens the ad exchanger only outside MAIN; in the main scene, Scene_Main's own
			// Update uses Escape to open its menu.
			if(mNowScene != SCENE_TYPE.MAIN){
				AdManager.instance.ShowExchanger();
			}
		}
	}

//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	/// <summary>
	/// シーン遷移を行う
	/// ローディングを挟むことによってシーンの破壊が行われる 
	/// </summary>
	public void NextScene(SCENE_TYPE _scene){
		// Calls made during a fade are ignored, so repeated clicks in a transition keep the first
		// target.
		if(mLoadingManager.GetFadeFlg()){return;}
		mNextScene = _scene;
		//表示していたシーンを破壊するためにフェードアウト演出
		mLoadingManager.STATE_FADE(LoadingManager.FADE_TYPE.OUT, true);
		// Sets the GAME pause level for the duration of the transition.
		StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);
	}

	//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	/// <summary>
	/// シーンの削除を行う 
	/// 引数が入力されていない場合、格納されているシーン全てを削除する
	/// </summary>
	public void DestroyScene( SCENE_TYPE _scene = SCENE_TYPE.MAX){
		// Only the current scene is touched. MAIN is destroyed and unused assets are unloaded, so
		// it is built fresh on its next visit. Other scenes are only deactivated so LoadScene can
		// reuse them.
		if(mSceneObject[(int)mNowScene] != null){
			if(mNowScene == SCENE_TYPE.MAIN){

			Destroy(mSceneObject[(int)mNowScene]);
			mSceneObject[(int)mNowScene] = null;
				Debug.Log("Resources.UnloadUnusedAssets()");
			Resources.UnloadUnusedAssets();
			}
			else{
				mSceneObject[(int)mNowScene].SetActive(false);
			}
		}


	}

	public void LoadScene( SCENE_TYPE _scene = SCENE_TYPE.MAX){
		// MAX is the default and means the target stored by NextScene is used.
		if(_scene == SCENE_TYPE.MAX){
			_scene = mNextScene;
		}
		AdManager.instance.SetFelloState (true);
AdManager.instance.MakeVisible(false);
		AdManager.instance.ShowAdBanner(false);
		// An object that already exists is reactivated; the prefab is instantiated only when the
		// slot is empty.
		if(mSceneObject[(int)_scene] != null){
			mSceneObject[(int)_scene].SetActive(true);
		}
		else{
			//初回くらいは読み込む
			mSceneObject[(int)_scene] = Instantiate( Resources.Load(LOAD_SCENE_NAME[(int)_scene]), 
			                                        transform.position , Quaternion.identity) as GameObject;					mSceneObject[(int)_scene].transform.parent = transform;
		}
		// The scene being left is remembered before the current scene is updated.
		mPastScene = mNowScene;
		mNowScene = mNextScene;
	}

	
//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	/// <summary>
	/// ダイアログを生成する
	/// ダイアログは全ての画面に表示されるため、シーンを破壊する処理が走ったときにプレハブも一緒に破壊される
	/// _target　送信先のオブジェクト
	/// _dialogText　表示するウィンドウのテキスト
	/// _message　送信するメッセージ
	/// _buttonText　ボタンに表示するテキスト
	/// _createFlg　ダイアログが生成されていたら強制的に削除して新しく生成する
	/// </summary>
	public void CreateDialog(string _dialogText, GameObject[] target, string[] _message, string[] _buttonText, bool _createFlg = false ){
		// Forced creation asks the existing dialog, if one is still there, to close first.
		if(_createFlg && mDialogManager != null){mDialogManager.SendMessage("CloseDialog");}
		// Only one dialog is built at a time: nothing is created while the flag is set.
		if(mDialogCreateFlg){return;}		

		mDialogManager = ((GameObject)Instantiate(mDialogManagerPref, mDialogAnchor.position, Quaternion.identity)).GetComponent<DialogManager>();
		mDialogManager.SetDialogText(_dialogText);
		mDialogManager.SetButton(target, _message, _buttonText);
		// The dialog is parented to this manager rather than to a scene object.
		mDialogManager.transform.parent = transform;
		mDialogCreateFlg = true;
	}

//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	public void ApplicationQuit(){
		Debug.Log("ApplicationQuit");
		AdManager.instance.ShowExchanger();
	}

//＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
	/// <summary>
	/// フェードしているかどうかの状態を伝える
	/// TRUEはしている
	/// </summary>
	public bool GetFadeFlg(){return mLoadingManager.GetFadeFlg();}
}
