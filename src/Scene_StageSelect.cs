/*
 * Builds and runs the stage-select screen. Init creates one area button per area and one stage
 * button per stage in every area, lays them out in rows, and enters the StateCheckNowArea state.
 * Resume runs each time the scene is shown: it reloads saved star counts, sums them per area,
 * toggles the area lock overlays, sets clear ranks, and may jump the scroller to an area saved
 * under PREF_PLAY_AREA_NO. The scroller's x position decides which area is highlighted. Clicking a
 * stage opens the preview, which either starts the main scene or closes and lets scrolling resume.
 */
using UnityEngine;


public class Scene_StageSelect : StateBaseClass
{

    //エリアボタン設置場所
    public GameObject mAreaButtonAnchor;
    //エリアボタンプレハブ
    public AreaButton mAreaButtonPref;
    //エリアボタン
    private AreaButton[] mAreaButton;

    //ステージボタン設置場所
    public GameObject[] mStageButtonAnchor;
    //ステージボタンプレハブ
    public StageButton mStageButtonPref;
    //ステージボタン
    private StageButton[] mStageButton;

    //ステージプレビュー
    public StageSelectPreview mStagePreview;

    //スクロールオブジェクト
    public ScrollManager mScrollObject;

    //左右矢印sprite
    public tk2dSpriteController mAreaPrevArrow;
    public tk2dSpriteController mAreaNextArrow;

    /// <summary>
    /// Star total per area, indexed by area number and rebuilt on every Resume; it feeds both the
    /// lock check for the next area and the mAreaStarNumText labels.
    /// </summary>
    private int[] mAreaStarNum;

    /// <summary>
    /// PlayerPrefs key for the area to scroll back to; -1 means none, and Resume sets it back to -1
    /// once it has been read.
    /// </summary>
    public static string PREF_PLAY_AREA_NO = "PREF_PLAY_AREA_NO";

    //スクロールスタート
    private readonly Vector3[] mScrollAnchor = new Vector3[]{
          new Vector3(480.0f,  0.0f, 0.0f),
          new Vector3(-480.0f,  0.0f, 0.0f),
          new Vector3(-1440.0f,  0.0f, 0.0f)
    };
	
	//スクロールエンド
    public GameObject mScrollEndAnchor;

	//ロックUI
	public GameObject[] mAreaLock;
	
    //エリアボタン同士の間の距離
    private float AREA_BUTTON_SPACE = 0.97f;
    //ステージボタン同士の間の距離
    private float STAGE_BUTTON_SPACE = 0.15f;
    //１列にいくつステージボタンを配置するか
    private int STAGE_RANK_NUM = 5;

    //エリアボタンのランキング表示
    public NumberSpriteManager[] mAreaStarNumText;

    /// <summary>
    /// Scale handed to ButtonExpansion for the highlighted area button in SetNowArea.
    /// </summary>
    public float AREA_BUTTON_EXPANSION = 0.0f;

    // Use this for initialization
    public override void Init()
    {
        mAreaButton = new AreaButton[Define.AREA_NUM];
        // Stage buttons for all areas live in one flat array, index = area * MAP_NUM + stage; if
        // MAP_NUM were 10, index 23 would be area 2, stage 3.
        mStageButton = new StageButton[Define.MAP_NUM * Define.AREA_NUM];

        //エリアボタンの生成と初期化
        for (int i = 0; i < mAreaButton.Length; i++)
        {
            mAreaButton[i] = (AreaButton)Instantiate(mAreaButtonPref, 
                mAreaButtonAnchor.transform.position, Quaternion.identity);
            //設置場所を親として登録
            mAreaButton[i].transform.parent = mAreaButtonAnchor.transform;
            //シーンを持っているオブジェクトを登録
            mAreaButton[i].SetSendTarget(gameObject);
            //ボタン番号を登録
            mAreaButton[i].SetButtonNo(i);
        }

        //画面真ん中のエリアボタン位置決め
        CalcManager.mCalcVector3.x = mAreaButton[0].GetButton().GetSize().x +
             mAreaButton[0].GetButton().GetSize().x * AREA_BUTTON_SPACE;
        CalcManager.mCalcVector3.y = 0.0f;
        CalcManager.mCalcVector3.z = 0.0f;

        // Pitch is button width times (1 + AREA_BUTTON_SPACE), and the first x is moved left by
        // half the row's span so the row centres on the anchor; with width 100 and three buttons
        // the pitch is 197 and the x values are anchor-197, anchor, anchor+197.
        CalcManager.mCalcVector2.x = mAreaButtonAnchor.transform.position.x - 
        CalcManager.mCalcVector3.x * (mAreaButton.Length - 1) * 0.5f;

        //座標設定
        for (int i = 0; i < mAreaButton.Length; i++)
        {
            mAreaButton[i].transform.position = new Vector3(CalcManager.mCalcVector2.x + 
                CalcManager.mCalcVector3.x * i, mAreaButton[i].transform.position.y, 
                mAreaButton[i].transform.position.z);
        }

        mAreaStarNum = new int[Define.AREA_NUM];

        //ステージボタンの生成と初期化
        for (int i = 0; i < mStageButton.Length; i++)
        {
            // (i % MAP_NUM) / STAGE_RANK_NUM picks the row inside an area, so stages 0-4 use
            // anchor 0 and stages 5-9 use anchor 1; mStageButtonAnchor needs an entry for every
            // row that gives.
            mStageButton[i] = (StageButton)Instantiate(mStageButtonPref, 
                mStageButtonAnchor[(i % Define.MAP_NUM) / STAGE_RANK_NUM].transform.position, 
                Quaternion.identity);
            //設置場所を親として登録
            mStageButton[i].transform.parent = mStageButtonAnchor[(i % Define.MAP_NUM) / STAGE_RANK_NUM].transform;
            //シーンを持っているオブジェクトを登録
            mStageButton[i].SetSendTarget(gameObject);
            //ボタン番号を登録
            mStageButton[i].SetButtonNo(i % Define.MAP_NUM);
        }

        //画面真ん中のステージボタン位置決め
        CalcManager.mCalcVector3.x = mStageButton[0].GetButton().GetSize().x + 
            mStageButton[0].GetButton().GetSize().x * STAGE_BUTTON_SPACE;
        CalcManager.mCalcVector3.y = 0.0f;
        CalcManager.mCalcVector3.z = 0.0f;

        //座標設定
        for (int i = 0; i < mStageButton.Length; i++)
        {
            // Each row is centred on its anchor like the area row, with the column taken from i %
            // STAGE_RANK_NUM; adding (i / MAP_NUM) window widths puts each area's grid one screen
            // further right.
            CalcManager.mCalcVector2.x = mStageButtonAnchor[(i % Define.MAP_NUM) / STAGE_RANK_NUM].transform.position.x -
CalcManager.mCalcVector3.x * (STAGE_RANK_NUM - 1) * 0.5f;
            mStageButton[i].transform.position = new Vector3(CalcManager.mCalcVector2.x + CalcManager.mCalcVector3.x * (i % STAGE_RANK_NUM) + 
                (i / Define.MAP_NUM) * Singleton<GlobalCameraManager>.Instance.GetWindowWidth(), mStageButton[i].transform.position.y, mStageButton[i].transform.position.z);
        }

        // From here on StateCheckNowArea is the scene's active state.
        SetState(StateCheckNowArea, true);
    }

    public override void Resume()
    {
        // All BGM is stopped before the title loop starts, so a track left over from the previous
        // scene does not keep playing.
        Singleton<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
        Singleton<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE, true, 0.0f, 1.0f);
		
        
		bool hideRankFlg = false;
		int starNum = 0;
		
		// Totals are zeroed first because Resume runs on every return to this scene and would
		// otherwise keep adding onto the last sums.
		for(int i = 0; i < mAreaStarNum.Length; i++)
		{
			mAreaStarNum[i] = 0;
		}
		
		for(int i = 0; i < mStageButton.Length; i++)
		{
			starNum = GameSaveData.LoadStageData(i / Define.MAP_NUM, i % Define.MAP_NUM);
			
			mAreaStarNum[i / Define.MAP_NUM] += starNum;
			
			//エリアの最後のステージならロックUIの表示状態を更新する
			if(i >= Define.MAP_NUM && 
				i % Define.MAP_NUM >= (Define.MAP_NUM - 1))
			{
				// This check runs at the last stage of each area from the second area on and looks
				// at the previous area's total; mAreaLock[k] therefore covers area k+1, and area 0
				// has no lock.
				if(mAreaStarNum[i / Define.MAP_NUM - 1] < Define.NEXT_OPEN_NEED_STAR)
				{
					hideRankFlg = true;
					mAreaLock[(i / Define.MAP_NUM) - 1].SetActive(true);
				}
				else
				{
					mAreaLock[(i / Define.MAP_NUM) - 1].SetActive(false);
				}
			}
			
			// hideRankFlg never resets. After a zero-star stage or a locked area, no later stage in
			// the loop shows its rank. The zero-star stage itself still gets SetClearRank(0).
			if(!hideRankFlg)
			{
				//クリアステージならランキングを表示
				mStageButton[i].SetClearRank(GameSaveData.LoadStageData(
				i / Define.MAP_NUM, i % Define.MAP_NUM));
			}
			
			// The zero-star check comes after the rank call, so the uncleared stage itself is
			// still given its rank.
			if(starNum == 0)
			{
				hideRankFlg = true;
			}
		}
		
		for(int i = 0; i < mAreaStarNumText.Length; i++)
		{
			mAreaStarNumText[i].SetNumber(mAreaStarNum[i].ToString(), -1.0f);
		}

        //ステージ選択シーンに戻ってきた時にそのエリアにスクロールする
        if (PlayerPrefs.GetInt(PREF_PLAY_AREA_NO, -1) != -1)
        {
            // The target x is W/2 - W * area, where W is the window width; with W = 960, areas 0,
            // 1 and 2 give 480, -480 and -1440, the same values as mScrollAnchor.
            CalcManager.mCalcVector3.x = Singleton<GlobalCameraManager>.Instance.GetWindowWidth() / 2.0f -
                    Singleton<GlobalCameraManager>.Instance.GetWindowWidth() * PlayerPrefs.GetInt(PREF_PLAY_AREA_NO, -1);
            CalcManager.mCalcVector3.y = mScrollObject.transform.position.y;
            CalcManager.mCalcVector3.z = mScrollObject.transform.position.z;

            // The jump happens only if the target does not pass mScrollEndAnchor, but the saved
            // key is cleared in either case.
            if (CalcManager.mCalcVector3.x >= mScrollEndAnchor.transform.position.x)
            {
                mScrollObject.transform.position = CalcManager.mCalcVector3;
            }
            PlayerPrefs.SetInt(PREF_PLAY_AREA_NO, -1);
            PlayerPrefs.Save();
        }

        // Runs after the possible jump so the highlight and arrows match the new scroll position.
        SetNowArea();

        AdManager.instance.SetDirectTap(true, 50, 5, "'horizontal'", "'bottom'");
    }

    //今自分がどのエリアにいるかを確認し選択中のエリアを更新する
    public void StateCheckNowArea()
    {
        //スクロール中は更新をしない
        if (!mScrollObject.GetScrollFlg())
        {
            // While the scroller is at rest, the highlight is refreshed on each state update;
            // during a drag of 10 or more units both arrows are hidden until the scroll stops.
            SetNowArea();
        }
        else
        {
            if (Singleton<TouchManager>.Instance.MoveLength(0) >= 10.0f)
            {
                mAreaPrevArrow.gameObject.SetActive(false);
                mAreaNextArrow.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Every button is dimmed first and then only the current area is lit. The bands are x &gt; 0
    /// for area 0, x &gt; -W for area 1, and anything else for area 2, so exactly three areas are
    /// handled. With W = 960, the positions 480, -480 and -1440 fall one into each band.
    /// </summary>
    private void SetNowArea()
    {
        //選択していないエリアボタンは元に戻し枠も透過させる
        for (int i = 0; i < mAreaButton.Length; i++)
        {
            mAreaButton[i].ResetScale();
			mAreaButton[i].SetColor(0.3f, 0.3f, 0.3f, 1.0f);
        }
		
		mAreaNextArrow.gameObject.SetActive(false);
        mAreaPrevArrow.gameObject.SetActive(false);

        //現在選択しているエリアを探し大きくする。矢印の表示更新
        if (mScrollObject.transform.position.x > 0.0f)
        {
            mAreaButton[0].ButtonExpansion(AREA_BUTTON_EXPANSION);
			mAreaButton[0].SetColor(1.0f, 1.0f, 1.0f, 1.0f);
            Main3DObjectManger.SetSelectAreaNo(0);
            mAreaNextArrow.gameObject.SetActive(true);
            
        }
        else if (mScrollObject.transform.position.x > -(Singleton<GlobalCameraManager>.Instance.GetWindowWidth()))
        {
            mAreaButton[1].ButtonExpansion(AREA_BUTTON_EXPANSION);
			mAreaButton[1].SetColor(1.0f, 1.0f, 1.0f, 1.0f);
            Main3DObjectManger.SetSelectAreaNo(1);
            mAreaPrevArrow.gameObject.SetActive(true);
            mAreaNextArrow.gameObject.SetActive(true);
        }
        else
        {
            mAreaButton[2].ButtonExpansion(AREA_BUTTON_EXPANSION);
			mAreaButton[2].SetColor(1.0f, 1.0f, 1.0f, 1.0f);
            Main3DObjectManger.SetSelectAreaNo(2);
            mAreaPrevArrow.gameObject.SetActive(true);
        }
    }

    //エリア切り替えボタンを押した時の選択処理
    public void ClickAreaButton(int _no)
    {
        //ボタン番号をステージ選択のスクロールで使う値に修正
        _no -= 1;

        // Same target formula as in Resume, using the button number reduced by one; the forced
        // move, the area selection and the sound all happen only when the target stays within
        // mScrollEndAnchor.
        CalcManager.mCalcVector3.x = Singleton<GlobalCameraManager>.Instance.GetWindowWidth() / 2.0f - Singleton<GlobalCameraManager>.Instance.GetWindowWidth() * _no;
        CalcManager.mCalcVector3.y = mScrollObject.transform.position.y;
        CalcManager.mCalcVector3.z = mScrollObject.transform.position.z;

        if (CalcManager.mCalcVector3.x >= mScrollEndAnchor.transform.position.x)
        {
            //強制的にスクロールする
            mScrollObject.ForcingMove(CalcManager.mCalcVector3);
            Main3DObjectManger.SetSelectAreaNo(_no);

            //スクロールがない時だけSE再生
            Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
        }
    }

    //ステージセレクトボタンを押した時の選択処理
    public void ClickStageSelectButton(int _no)
    {
        //スクロール中はなにもしない
        if (mScrollObject.GetScrollFlg())
        {
            return;
        }

        // The number is reduced by one before _no % MAP_NUM turns it into a stage index inside the
        // area.
        _no -= 1;

        //プレビュー中はなにもしない
        if (mStagePreview.gameObject.activeSelf)
        {
            return;
        }

        // CreateMap is called without arguments, so it reads both the area and the map from
        // Main3DObjectManger; the map number must be set just before it, and the area was already
        // set by SetNowArea or ClickAreaButton.
        mStagePreview.gameObject.SetActive(true);
        Main3DObjectManger.SetSelectMapNo(_no % Define.MAP_NUM);

        mStagePreview.CreateMap();

        // Scrolling stays disabled while the preview is open, and both ClickPreviewYes and
        // ClickPreviewNo turn it back on.
        mScrollObject.SetDisableFlg(true);
        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
        
        AdManager.instance.MakeVisible(false);
    }

    public void ClickPreviewYes()
    {
        // The scene change is requested first, and the preview is then closed and its map clone
        // destroyed.
        Singleton<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN);
        mStagePreview.gameObject.SetActive(false);
        mStagePreview.DeleteMap();

        mScrollObject.SetDisableFlg(false);

        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
    }

    public void ClickPreviewNo()
    {
        mStagePreview.gameObject.SetActive(false);
        mStagePreview.DeleteMap();
        mScrollObject.SetDisableFlg(false);

        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_CANCEL, false, 0.0f, 1.0f);
        
        // Shows the ad again after ClickStageSelectButton hid it.
        AdManager.instance.MakeVisible(true);
    }

    public void ClickReturnTitle()
    {
        Singleton<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK, false, 0.0f, 1.0f);
        Singleton<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE);
    }

}
