/*
 * Runs one play of a stage as a StateBaseClass state machine. Init starts the area BGM and enters
 * StateCreateMap, which builds the map, character and crane and frames the camera. StateZoomOut
 * widens the view, and StateCraneControlTime lets the player move the crane and counts time until
 * ClickCharacterStart releases the character. StateClearCheck then waits for a goal or a fall. The
 * clear path zooms in, plays the happy sequence and shows the ranked result; the fall path shows
 * the failure panel. mCameraSizeBuf and mZoomTime are shared by every zoom state and are reset
 * before each one.
 */
using UnityEngine;
using System.Collections;

public class Scene_Main : StateBaseClass
{
	public Camera		m3DCamera;//3Dのカメラ
	public Vector3		m3DCameraPntBackUp;//カメラ座標の退避用
	public GameObject	mMenuObject;//メニューオブジェクト
	public ResultClearManager	mResultClearObject;//リザルトオブジェクト
	public GameObject	mResultFailedObject;//リザルトオブジェクト
	public Main3DObjectManger mMain3DObjectManger;//メインシーンの3Dのマネージャー

//＝＝＝＝＝＝＝＝＝＝＝＝タイム計測周り＝＝＝＝＝＝＝＝＝＝＝＝
	private float mTime;//クリアタイム
	public TextMesh mTimeText;//クリアタイムの替えキスト
	public TextMesh mRankTimeText;//現在のランクタイムの替えキスト
//＝＝＝＝＝＝＝＝＝＝＝＝カメラの演出周り＝＝＝＝＝＝＝＝＝＝＝＝

	private float ZOOM_TIME = 1.5f;//ズームの時間
	/// <summary>
	/// The close-up orthographic size. Zoom-outs start from it and zoom-ins end at it.
	/// </summary>
	private float CAMERA_ZOOM_SIZE = 0.55f;//カメラのズームのサイズ
	/// <summary>
	/// The length of the dip in StateHappyCameraMove and of the character's slide to the goal x.
	/// </summary>
	private float HAPPY_ZOOM_TIME = 1.4f;//ハッピー時のズーム時間
	private float HAPPY_ZOOM_SIZE = 0.45f;//ハッピー時のズーム時のカメラサイズ
	/// <summary>
	/// Holds the wide, map-based size during StateZoomOut and the size at the goal during
	/// StateZoomIn. StateHappyCameraMoveInit replaces it with CAMERA_ZOOM_SIZE.
	/// </summary>
	private float mCameraSizeBuf;//初期状態のカメラの座標を退避させておく用
	/// <summary>
	/// Seconds since the current zoom state began; it is set to 0 before each zoom state starts.
	/// </summary>
	private float mZoomTime;//ズーム時間
	public GameObject mStartText;//ゲーム開始の際に表示させるTextのオブジェクト

	public	bool		mGameEndFlg;//ゲームクリアor失敗の際にメニューを開けないようにするためのフラグ
	/// <summary>
	/// UI objects that slide sideways when the character is released.
	/// </summary>
	public	GameObject[]mUIObj;

//＝＝＝＝＝＝＝＝＝＝＝＝初期化＝＝＝＝＝＝＝＝＝＝＝＝
	public override void Init (){
		Singleton<GlobalCameraManager>.Instance.SetCameraGlobalRect(m3DCamera);

		mTime = 0;
		mTimeText.text = string.Empty;
		mRankTimeText.text = string.Empty;
		mZoomTime = 0;
		Singleton<AudioManager>.Instance.BgmStop();
		// Areas 0 to 2 each have their own BGM; any other area number leaves the music stopped.
		switch(Main3DObjectManger.GetSelectAreaNo()){
			case 0:	Singleton<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN_00 , LOOP:true);break;
			case 1:	Singleton<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN_01 , LOOP:true);break;
			case 2:	Singleton<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN_02 , LOOP:true);break;
		}
		SetState(StateCreateMap);
		AdManager.instance.SetFelloState(false);
		mGameEndFlg = false;

	}

//＝＝＝＝＝＝＝＝＝＝＝＝シーン作成時のマップ生成演出＝＝＝＝＝＝＝＝＝＝＝＝
	public void StateCreateMap(){
		//マップの生成
		mMain3DObjectManger.CreateMap();
		//マップの大きさからカメラの大きさを決定する
		m3DCamera.orthographicSize = Define.CAMERA_MAX_SIZE * mMain3DObjectManger.GetMapSize();
		//カメラの移動補正
		m3DCamera.transform.Translate(0f,-(Define.CAMERA_MAX_SIZE - m3DCamera.orthographicSize), 0f);
		//キャラクターの生成
		mMain3DObjectManger.CreateCharacter();
		//クレーンの生成
		mMain3DObjectManger.CreateCrane();
		//カメラを早めに設置する用のアニメーション
		iTween.MoveTo(m3DCamera.gameObject, iTween.Hash(iTween.PARAM_LIST.X,m3DCamera.transform.position.x,
		                                              iTween.PARAM_LIST.Y,m3DCamera.transform.position.y,
		                                              iTween.PARAM_LIST.TIME,ZOOM_TIME,
		                                              iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.easeOutCubic,
		                                              iTween.PARAM_LIST.DELAY,1f));
		//キャラクターが中心付近にくるようにカメラのy軸の補正をかける
		CalcManager.mCalcVector3 = mMain3DObjectManger.GetCharacter().transform.position + (m3DCamera.transform.position - mMain3DObjectManger.GetBottomAnchor());
		// Lowers the camera so the close-up frames the character. With a map-based size of 2.0, y
		// drops by 2.0 - 0.55 + 0.05 = 1.5.
		CalcManager.mCalcVector3.y -= m3DCamera.orthographicSize - CAMERA_ZOOM_SIZE + 0.05f;//+0.05はカメラが眼ギリギリにくるように
		CalcManager.mCalcVector3.z = m3DCamera.transform.position.z;
		// The tween above read the wide position before this jump, so after its 1 s delay it pans
		// the camera back there over ZOOM_TIME while StateZoomOut widens the size.
		m3DCamera.transform.position = CalcManager.mCalcVector3;

		//初期化
		mCameraSizeBuf = m3DCamera.orthographicSize;
		// The size starts at the close-up, and the wide value saved in mCameraSizeBuf is what
		// StateZoomOut grows back to.
		m3DCamera.orthographicSize = CAMERA_ZOOM_SIZE; //ステート遷移前にズームサイズを代入
		mZoomTime = 0;
		mIntervalTime = 1f;
		SetState(StateZoomOut);

	}
//＝＝＝＝＝＝＝＝＝＝＝＝シーン作成時のズームアウト演出＝＝＝＝＝＝＝＝＝＝＝＝
	public void StateZoomOut(){
		mZoomTime += DELTA_TIME;
		//決められた時間と経過したら
		if(mZoomTime >= ZOOM_TIME){
			// The size is snapped to the exact wide value, because the last linear step can stop
			// short of it.
			m3DCamera.orthographicSize = mCameraSizeBuf;//カメラのサイズを初期値に戻す
			mIntervalTime = 0.1f;
			SetState(StateCraneControlTime);
			//ゲーム開始のテキストを左に流していく
			iTween.MoveTo(mStartText, iTween.Hash(	iTween.PARAM_LIST.X , mStartText.transform.position.x - (Singleton<GlobalCameraManager>.Instance.GetWindowWidth() * 2.5f),
			                                           iTween.PARAM_LIST.Y , mStartText.transform.position.y,
			                                           iTween.PARAM_LIST.TIME , 3.0f,
			                                           iTween.PARAM_LIST.EASE_TYPE , iTween.EaseType.linear));
			//ゲームスタートの視点誘導用のアニメーション
			iTween.RotateTo(m3DCamera.gameObject,iTween.Hash(iTween.PARAM_LIST.Y, 7.1f,
			                                                 iTween.PARAM_LIST.TIME, 0.7f,
			                                                 iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));
			// The four rotations are chained by delays of 0, 0.7, 1.4 and 2.1 s. The camera yaws
			// to 7.1, back to 0, to -7.1, then to 0, finishing at 3.0 s, the same length as the
			// start-text slide.
			iTween.RotateTo(m3DCamera.gameObject,iTween.Hash(iTween.PARAM_LIST.Y, 0,
			                                                 iTween.PARAM_LIST.TIME, 0.7f,
			                                                 iTween.PARAM_LIST.DELAY,0.7f,
			                                                 iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInCubic));
			iTween.RotateTo(m3DCamera.gameObject,iTween.Hash(iTween.PARAM_LIST.Y, -7.1f,
			                                                 iTween.PARAM_LIST.TIME, 0.7f,
			                                                 iTween.PARAM_LIST.DELAY,1.4f,
			                                                 iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));
			iTween.RotateTo(m3DCamera.gameObject,iTween.Hash(iTween.PARAM_LIST.Y, 0,
			                                                 iTween.PARAM_LIST.TIME, 0.9f,
			                                                 iTween.PARAM_LIST.DELAY,2.1f,
			                                                 iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInOutCubic));

			mIntervalTime = 3f;
		}
		else if(m3DCamera.orthographicSize < mCameraSizeBuf){
			// This is a linear growth. With a wide size of 2.0 at 0.75 s of 1.5, the size is 0.55
			// + 1.45 × 0.5 = 1.275.
			m3DCamera.orthographicSize = CAMERA_ZOOM_SIZE +
				((mCameraSizeBuf - CAMERA_ZOOM_SIZE) * mZoomTime) / ZOOM_TIME;
		}
	}

//＝＝＝＝＝＝＝＝＝＝＝＝クレーンの操作開始の時間までの待機＝＝＝＝＝＝＝＝＝＝＝＝
	public void StateCraneControlTime(){
		//クレーンの操作をできるようにフラグを立てる
		Singleton<MainCraneManager>.Instance.SetMoveFlg(true);
		//クレーンの軌道の座標補正
		Singleton<MainCraneManager>.Instance.AdjustCranePnt(mMain3DObjectManger.GetBottomAnchor().y,
		                                                    mMain3DObjectManger.GetLeftAnchor().x,
		                                                    mMain3DObjectManger.GetRightAnchor().x);
		// Runs every frame of this state, so the clear time grows only while crane control is
		// open; it stops once ClickCharacterStart changes the state.
		TimeCount();
	}

//＝＝＝＝＝＝＝＝＝＝＝＝キャラクターのスタートボタンが押されたとき
	public void ClickCharacterStart(){
		// Works only while crane movement is allowed. Clearing the flag at once makes a second
		// click do nothing.
		if(!Singleton<MainCraneManager>.Instance.GetMoveFlg()){return;}
		Singleton<MainCraneManager>.Instance.SetMoveFlg(false);
		Singleton<MainCraneManager>.Instance.CraneGoAway();
		Singleton<MainCharacterManager>.Instance.CharacterStart();
		mMain3DObjectManger.SmallCheeseObj();

		for(int count=0;count<mUIObj.Length;count++){
			// UI objects at or left of this object's x slide left, and the rest slide right, each
			// by 30% of the window width over 1 s.
			if(this.transform.position.x >= mUIObj[count].transform.position.x){
				iTween.MoveTo(mUIObj[count], iTween.Hash(iTween.PARAM_LIST.X,mUIObj[count].transform.position.x - (Singleton<GlobalCameraManager>.Instance.GetWindowWidth()*0.3f),
				                                         iTween.PARAM_LIST.TIME,1f
				                                         ));
			}
			else{
				iTween.MoveTo(mUIObj[count], iTween.Hash(iTween.PARAM_LIST.X,mUIObj[count].transform.position.x + (Singleton<GlobalCameraManager>.Instance.GetWindowWidth()*0.3f),
				                                         iTween.PARAM_LIST.TIME,1f));

			}
		}
		Singleton<JoyStickManager>.Instance.SetAvailabilityFlg(false);
		SetState(StateClearCheck);
	}

	public void ClickCraneBtn(){
		//キャラクターを落とす処理
		Singleton<MainCraneManager>.Instance.MoveArm();
	}
//＝＝＝＝＝＝＝＝＝＝＝＝クリアorフォールしたかのチェック＝＝＝＝＝＝＝＝＝＝＝＝
	public void StateClearCheck(){
		// Checked every frame. Only GOAL, TUMBLE and FAILED leave this state; any other character
		// state keeps waiting.
		Singleton<MainCharacterManager>.Instance.CharacterFallCheck(mMain3DObjectManger.GetBottomAnchor());
		switch(Singleton<MainCharacterManager>.Instance.GetState()){
			//クリアなら
			case MainCharacterManager.CHAR_STATE.GOAL:
				//ゴールの座標補正をかける
				CalcManager.mCalcVector3 = mMain3DObjectManger.GetGoalPos();
				// The camera target sits 0.5 above the goal.
				CalcManager.mCalcVector3.y += 0.5f;
				//かめらの座標補正
				CalcManager.mCalcVector3 += m3DCamera.transform.position - mMain3DObjectManger.GetBottomAnchor();
				// This is the same framing offset as in StateCreateMap, computed from the current
				// camera size.
				CalcManager.mCalcVector3.y -= m3DCamera.orthographicSize - CAMERA_ZOOM_SIZE + 0.05f;//+0.05はカメラが眼ギリギリにくるように
				//カメラの移動アニメーション
				iTween.MoveTo(m3DCamera.gameObject, iTween.Hash(iTween.PARAM_LIST.X,CalcManager.mCalcVector3.x,
				                                              iTween.PARAM_LIST.Y,CalcManager.mCalcVector3.y,
				                                              iTween.PARAM_LIST.TIME,ZOOM_TIME,
				                                              iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.easeOutCubic));
				// The current size is saved here so StateZoomIn shrinks from it toward
				// CAMERA_ZOOM_SIZE.
				mCameraSizeBuf = m3DCamera.orthographicSize;

				Singleton<MainCharacterManager>.Instance.StartHappyAnimation();
				CalcManager.mCalcVector3 = Singleton<MainCharacterManager>.Instance.gameObject.transform.position;
				// Only x is taken from the goal. The character keeps its y and slides to the
				// goal's x after 0.5 s.
				CalcManager.mCalcVector3.x = mMain3DObjectManger.GetNowMapData().GetGoal().position.x;
				//キャラクターを中央に移動アニメーション
				iTween.MoveTo(Singleton<MainCharacterManager>.Instance.gameObject, iTween.Hash(iTween.PARAM_LIST.X,CalcManager.mCalcVector3.x,
				                                                                               iTween.PARAM_LIST.Y,CalcManager.mCalcVector3.y,
				                                                                               iTween.PARAM_LIST.TIME,HAPPY_ZOOM_TIME,
				                                                                               iTween.PARAM_LIST.DELAY, 0.5f,
				                                                                               iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));
				mZoomTime = 0;
				SetState(StateZoomIn);

				mMain3DObjectManger.CreateFireworksEffect();
				break;
				//落ちた場合なら
			case MainCharacterManager.CHAR_STATE.TUMBLE:
			case MainCharacterManager.CHAR_STATE.FAILED:
				// A fall sets mGameEndFlg, so Escape can no longer open the menu before the
				// failure panel appears.
				mIntervalTime = 2f;
				mGameEndFlg = true;
				SetState(StateResultFailedInit, StateResultFailed);
				break;
		}

	}
//＝＝＝＝＝＝＝＝＝＝＝＝クリアした際にキャラクターが画面中央に向かってくるまでのカメラの動きをとる＝＝＝＝＝＝＝＝＝＝＝＝
	public void StateZoomIn(){
		mZoomTime += DELTA_TIME;
		//決められた時間と経過したら
		if(mZoomTime >= ZOOM_TIME){
			m3DCamera.orthographicSize = CAMERA_ZOOM_SIZE;
			// When the zoom ends, the character is checked again: GOAL moves on to the happy
			// sequence and TUMBLE to the failure result. In any other state, mZoomTime stays past
			// ZOOM_TIME, so the check repeats next frame.
			switch(Singleton<MainCharacterManager>.Instance.GetState()){
				//クリアなら
				case MainCharacterManager.CHAR_STATE.GOAL:
					mIntervalTime = 0.1f;

					Singleton<MainCharacterManager>.Instance.AnimationStop();

					//ハッピーカメラの移動処理へ遷移
					SetState(StateHappyCameraMoveInit, StateHappyCameraMove);
				break;
				//落ちた場合なら
				case MainCharacterManager.CHAR_STATE.TUMBLE:
					mIntervalTime = 1f;
					mGameEndFlg = true;
					SetState(StateResultFailedInit, StateResultFailed);
				break;
			}
		}
		else if(m3DCamera.orthographicSize > CAMERA_ZOOM_SIZE){
			// This mirrors StateZoomOut. From 2.0 at 0.75 s, the size is 2.0 - 1.45 × 0.5 = 1.275.
			m3DCamera.orthographicSize = mCameraSizeBuf - 
				((mCameraSizeBuf - CAMERA_ZOOM_SIZE) * mZoomTime) / ZOOM_TIME;
		}
	}
//＝＝＝＝＝＝＝＝＝＝＝＝クリアした際にキャラクターが向かってくるときの初期化＝＝＝＝＝＝＝＝＝＝＝＝
	public void StateHappyCameraMoveInit(){
		//初期化
		mCameraSizeBuf = CAMERA_ZOOM_SIZE;
		mZoomTime = 0;
		//キャラクターのズーム用アニメーション
		Singleton<MainCharacterManager>.Instance.StartHappyAnimation();
		// Two tweens make a hop: the camera rises by 0.36 (0.8 × 0.45) starting at 0.5 s, then
		// returns to its present y starting at 1.0 s.
		iTween.MoveTo(m3DCamera.gameObject, iTween.Hash(iTween.PARAM_LIST.Y,m3DCamera.transform.position.y + (HAPPY_ZOOM_SIZE * 0.8f),
		                                                iTween.PARAM_LIST.TIME,0.5f,
		                                                iTween.PARAM_LIST.DELAY,0.5f));
		iTween.MoveTo(m3DCamera.gameObject, iTween.Hash(iTween.PARAM_LIST.Y,m3DCamera.transform.position.y,
		                                                iTween.PARAM_LIST.TIME,0.5f,
		                                                iTween.PARAM_LIST.DELAY,1.0f));
		
		// The goal-x slide is repeated here, as in StateClearCheck.
		CalcManager.mCalcVector3 = Singleton<MainCharacterManager>.Instance.gameObject.transform.position;
		CalcManager.mCalcVector3.x = mMain3DObjectManger.GetNowMapData().GetGoal().position.x;
		//キャラクターを中央に移動アニメーション
		iTween.MoveTo(Singleton<MainCharacterManager>.Instance.gameObject, iTween.Hash(iTween.PARAM_LIST.X,CalcManager.mCalcVector3.x,
		                                                                               iTween.PARAM_LIST.Y,CalcManager.mCalcVector3.y,
		                                                                               iTween.PARAM_LIST.TIME,HAPPY_ZOOM_TIME,
		                                                                               iTween.PARAM_LIST.DELAY, 0.5f,
		                                                                               iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic));
	}

//＝＝＝＝＝＝＝＝＝＝＝＝クリアした際にキャラクターが向かってくる際のカメラ＝＝＝＝＝＝＝＝＝＝＝＝
	public void StateHappyCameraMove(){
		mZoomTime += DELTA_TIME;
		//指定された時間と経過したら
		if(mZoomTime >= HAPPY_ZOOM_TIME){
			Singleton<MainCharacterManager>.Instance.AnimationStop();
			mZoomTime = 0;
			mIntervalTime = 0.2f;
			ResetStateInitFlg();
			//走るアニメーションを開始
			Singleton<MainCharacterManager>.Instance.StartRunAnimation();
			// Both x targets are worked out from the present x. The first runs 1.5 right after 0.2
			// s; the second, starting at 1.1 s, goes to +0.6, which is 0.9 back, and calls
			// CharacterTurn as it starts.
			iTween.MoveTo(Singleton<MainCharacterManager>.Instance.gameObject, iTween.Hash(
				                                                    iTween.PARAM_LIST.X,Singleton<MainCharacterManager>.Instance.gameObject.transform.position.x + 1.5f,
			                                                        iTween.PARAM_LIST.TIME,1.0f,
			                                                        iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.easeOutCubic,
			                                                        iTween.PARAM_LIST.DELAY,0.2f));

			iTween.MoveTo(Singleton<MainCharacterManager>.Instance.gameObject, iTween.Hash(
				iTween.PARAM_LIST.X,Singleton<MainCharacterManager>.Instance.gameObject.transform.position.x + 0.6f,
				iTween.PARAM_LIST.TIME,1.0f,
				iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.easeOutCubic,
				iTween.PARAM_LIST.DELAY,1.1f,
				iTween.PARAM_LIST.CALL_START_METHOD, "CharacterTurn"));

			// At 1.65 s the character turns to a yaw of 240 in 0.1 s, and StartClearStandAnimation
			// is called as the turn starts.
			iTween.RotateTo(Singleton<MainCharacterManager>.Instance.gameObject, iTween.Hash(iTween.PARAM_LIST.Y,240,
			                                                                                iTween.PARAM_LIST.TIME,0.1f,
			                                                                                iTween.PARAM_LIST.DELAY, 1.65f,
			                                                                                iTween.PARAM_LIST.CALL_START_METHOD, "StartClearStandAnimation"));

			// The clear sound is delayed by 1.3 s through a coroutine, so this state can move on
			// without waiting.
			StartCoroutine(SePlayGameClear(1.3f));
			mIntervalTime = 4f;
			mGameEndFlg = true;//これ以上演出に入らないようににフラグを立てておく
			//リザルトの初期化ステートの遷移
			SetState(StateResultClearInit, StateResultClear);
		}
		else{
			// The size dips and comes back. With t = mZoomTime / 1.4, sin(π·t²) is 0 at the start,
			// 1 at t ≈ 0.707 (about 0.99 s) and 0 again at 1.4 s, so from 0.55 the size reaches
			// 0.45 at its lowest.
			m3DCamera.orthographicSize = mCameraSizeBuf - ((mCameraSizeBuf - HAPPY_ZOOM_SIZE) *
          			Mathf.Sin(Mathf.PI * Mathf.Pow((mZoomTime / HAPPY_ZOOM_TIME),2)));
		}
	}

	private IEnumerator SePlayGameClear( float _waitTime = 0f ){
		yield return new WaitForSeconds(_waitTime);					
		Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.GAME_CLEAR);
	}

	private void TimeCount(){
		mTime += DELTA_TIME;
		// F0 rounds to whole seconds, so 12.6 is shown as "Time : 13".
		mTimeText.text ="Time : " + mTime.ToString("F0");
		// The remaining rank-3 time is shown while it is positive; once the limit has passed, the
		// text object is hidden.
		if(mMain3DObjectManger.GetNowMapData().GetNeedRank3Time() - mTime > 0 ){
			if(mMain3DObjectManger.GetNowMapData().GetNeedRank3Time() - mTime <= 0){
				mRankTimeText.text = "3Rank Time : " + 1;
				
			}		else{
				mRankTimeText.text = "3Rank Time : " + (mMain3DObjectManger.GetNowMapData().GetNeedRank3Time() - mTime).ToString("F0");
			}
		}
		else{
			mRankTimeText.gameObject.SetActive(false);
		}
	
		
	}

//＝＝＝＝＝＝＝＝＝＝＝＝クリアした際にハッピーアニメーションをさせる＝＝＝＝＝＝＝＝＝＝＝＝
	public void StateHappyAnimation(){
		mIntervalTime = 2f;
		Singleton<MainCharacterManager>.Instance.StartHappyAnimation();
		mGameEndFlg = true;//これ以上演出に入らないようににフラグを立てておく
		SetState(StateResultClearInit, StateResultClear);

	}
//＝＝＝＝＝＝＝＝＝＝＝＝リザルト画面の初期化＝＝＝＝＝＝＝＝＝＝＝＝
	public void StateResultClearInit(){
		mMenuObject.SetActive(false);
	}

//＝＝＝＝＝＝＝＝＝＝＝＝リザルトの表示＝＝＝＝＝＝＝＝＝＝＝＝
	public void StateResultClear(){
		// Waits while the pause menu is open; the result appears only once the menu is inactive.
		if(!mMenuObject.activeSelf){

			mResultClearObject.gameObject.SetActive(true);
			mResultClearObject.SetClearTime(mTime);

			// A time at or under the rank-3 time gives rank 3, else a time at or under the rank-2
			// time gives 2, else 1. With limits of 30 and 60, a clear in 45 gets rank 2.
			if(mTime <= mMain3DObjectManger.GetNowMapData().GetNeedRank3Time()){
				mResultClearObject.SetClearRank(3);
			}
			else if(mTime <= mMain3DObjectManger.GetNowMapData().GetNeedRank2Time()){
				mResultClearObject.SetClearRank(2);
			}
			else{
				mResultClearObject.SetClearRank(1);
			}
			// StatePause does nothing, so the machine idles here until the scene changes.
			SetState(StatePause);

		}
	}
//＝＝＝＝＝＝＝＝＝＝＝＝失敗時のリザルト初期化＝＝＝＝＝＝＝＝＝＝＝＝
	public void StateResultFailedInit(){
		mMenuObject.SetActive(false);
	}
	
	//＝＝＝＝＝＝＝＝＝＝＝＝失敗時のリザルト表示＝＝＝＝＝＝＝＝＝＝＝＝
	public void StateResultFailed(){
		// Like the clear result, this waits for the menu to be closed before showing the failure
		// panel.
		if(!mMenuObject.activeSelf){
			mMenuObject.SetActive(false);
			mResultFailedObject.SetActive(true);
			StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);			
			SetState(StatePause);
			Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.GAME_OVER);
		}
	}


	/// <summary>
	/// An empty end state used after a result is shown.
	/// </summary>
	public void StatePause(){}

//＝＝＝＝＝＝＝＝＝＝＝＝メニューボタンのクリック＝＝＝＝＝＝＝＝＝＝＝＝
	public void ClickMenuButton(){
		mMenuObject.SetActive(true);
		StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);
		Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK);
		Debug.Log("ClickMenuButton");
	}
	
//＝＝＝＝＝＝＝＝＝＝＝＝アップデート＝＝＝＝＝＝＝＝＝＝＝＝
	public new void Update(){
		// The base Update runs the current state before Escape is checked.
		base.Update();
		// Escape opens the menu and pauses, but not once mGameEndFlg marks that a result is
		// coming.
		if(!mGameEndFlg && Input.GetKeyDown(KeyCode.Escape)){
			mMenuObject.SetActive(true);
			StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME);
		}
	}
}
