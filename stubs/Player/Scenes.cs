// Stand-in for the scene files and prefabs that the Unity editor would hold (they are not part of
// the source): builds the levels "Scene_Loading" and "Scene_Main" and the resources "Scene_Title",
// "Scene_StageSelect" and "Scene_Main" in code, with every object and field their scripts read.
// The art is blank: a sprite is a name and a size, a mesh is a unit cube, a sound is a silent clip.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	private const float W = 960f, H = 640f;
	// The stages stand far behind the UI plane, so UI colliders and stage colliders never meet.
	private const float WORLD_Z = 1000f;

	private static GameObject sDigit;
	private static Material[] sAreaBg, sCraneMat;
	private static MainMapData[] sMaps;

	/// <summary>Registers the levels and resources, as the build's scene list and Resources folder would.</summary>
	public static void Register()
	{
		Application.RegisterLevel( "Scene_Loading", () => new GameObject( "Scene_Loading" ).AddComponent<Scene_Loading>() );
		Application.RegisterLevel( "Scene_Main", BuildRoot );
		using( Object.BuildPrefabs() )
		{
			sDigit = SpriteObj( "Number", null, 0f, 0f, 0f, "0", 24f, 32f );
			for( int i = 1; i < 10; i++ ) { DefineSprite( i.ToString(), 24f, 32f ); }
			sAreaBg = Materials( "bg_area" );
			sCraneMat = Materials( "crane_area" );
			sMaps = new MainMapData[global::Define.MAP_MAX];
			for( int i = 0; i < sMaps.Length; i++ ) { sMaps[i] = Map( i / global::Define.MAP_NUM, i % global::Define.MAP_NUM ); }
			Resources.Register( "Scene_Title", Title() );
			Resources.Register( "Scene_StageSelect", StageSelect() );
			Resources.Register( "Scene_Main", MainScene() );
		}
	}

	//------------------------------------------------------------------------------
	// * The root level: cameras, managers, help and the scene switcher
	//------------------------------------------------------------------------------
	private static void BuildRoot()
	{
		Camera ui = Obj( "UICamera", null, 0f, 0f, -500f ).AddComponent<Camera>();
		ui.orthographicSize = H / 2f;
		ui.tag = "MainCamera";

		GameObject gc = Obj( "GlobalCameraManager", null, 0f, 0f, 0f );
		GlobalCameraManager g = gc.AddComponent<GlobalCameraManager>();
		g.mLeftBottomAnchor = Obj( "LeftBottomAnchor", gc, -W / 2f, -H / 2f, 0f ).transform;
		g.mRightTopAnchor = Obj( "RightTopAnchor", gc, W / 2f, H / 2f, 0f ).transform;
		g.mWindowWidthText = TkText( "WindowWidthText", gc, -380f, -250f );
		g.mWindowHeightText = TkText( "WindowHeightText", gc, -380f, -280f );
		g.mWindowWidthText.gameObject.SetActive( false );
		g.mWindowHeightText.gameObject.SetActive( false );

		// Made before the scene switcher, whose Awake makes the title that plays BGM.
		AudioManager audio = new GameObject( "AudioManager" ).AddComponent<AudioManager>();
		audio.mBgmClip = Clips<AudioManager.BGM_INDEX>( "bgm_", 60f );
		audio.mSeClip = Clips<AudioManager.SE_INDEX>( "se_", 1f );

		new GameObject( "TouchManager" ).AddComponent<TouchManager>().mCamera = ui;

		GameObject help = Obj( "Scene_Help", null, 0f, 0f, -40f );
		Scene_Help sh = help.AddComponent<Scene_Help>();
		sh.mHelpList = new[] { HelpPage( help, "help_ja_1" ), HelpPage( help, "help_ja_2" ) };
		sh.mHelpListEnglish = new[] { HelpPage( help, "help_en_1" ), HelpPage( help, "help_en_2" ) };
		sh.mReturnButton = Button( "CloseHelp", help, 400f, 260f, -1f, "btn_close", 80f, 80f, help, "ClickCloseHelp" );
		sh.mReturnButton.SetActive( false );

		GameObject debug = Obj( "DebugTool", null, 0f, 0f, -70f );
		debug.AddComponent<DebugTool>().mFPS = TkText( "FPS", debug, 380f, 300f );

		GameObject sm = Obj( "SceneManager", null, 0f, 0f, 0f );
		SceneManager m = sm.AddComponent<SceneManager>();
		GameObject loading = Obj( "LoadingManager", sm, 0f, 0f, -60f );
		m.mLoadingManager = loading.AddComponent<LoadingManager>();
		m.mLoadingManager.mFadeSprite = AddSprite( Obj( "Fade", loading, 0f, 0f, 0f ), "fade", W, H );
		m.mDialogAnchor = Obj( "DialogAnchor", sm, 0f, 0f, -50f ).transform;
		using( Object.BuildPrefabs() ) { m.mDialogManagerPref = Dialog(); }
	}

	private static GameObject HelpPage( GameObject help, string sprite )
	{
		GameObject page = Button( "Help", help, 0f, 0f, 0f, sprite, 880f, 600f, help, "ClickHelp" );
		page.SetActive( false );
		return page;
	}

	private static GameObject Dialog()
	{
		GameObject d = new GameObject( "Dialog" );
		AddSprite( d, "dialog_bg", 600f, 300f );
		DialogManager dm = d.AddComponent<DialogManager>();
		dm.mDialogText = Text( "DialogText", d, 0f, 60f, -1f, "" );
		dm.mButtonAnchor = Obj( "ButtonAnchor", d, 0f, -80f, -1f ).transform;
		GameObject b = new GameObject( "DialogButton" );
		AddSprite( b, "btn_dialog", 160f, 60f );
		b.AddComponent<BoxCollider>().size = new Vector3( 160f, 60f, 10f );
		b.AddComponent<DialogButton>().mText = Text( "Label", b, 0f, 0f, -1f, "" );
		dm.mButtonPref = b;
		return d;
	}

	//------------------------------------------------------------------------------
	// * Title
	//------------------------------------------------------------------------------
	private static GameObject Title()
	{
		GameObject root = new GameObject( "Scene_Title" );
		Scene_Title t = root.AddComponent<Scene_Title>();
		SpriteObj( "TitleBack", root, 0f, 0f, 20f, "title_bg", W, H );
		SpriteObj( "TitleLogo", root, 0f, 150f, 10f, "title_logo", 600f, 200f ).GetComponent<tk2dSpriteController>().ENGLISH_CHANGE_FLG = true;
		DefineSprite( "title_logo" + global::Define.TEXTURE_ENGLISH_NAME, 600f, 200f );
		Button( "StartButton", root, 0f, -40f, 0f, "btn_start", 240f, 80f, root, "ClickStartButton" );
		Button( "HelpButton", root, -300f, -220f, 0f, "btn_help", 100f, 100f, root, "ClickHelpButton" );
		DefineSprite( "btn_sound_off", 100f, 100f );
		t.mSoundButton = Button( "SoundButton", root, -100f, -220f, 0f, "btn_sound_on", 100f, 100f, root, "ClickSoundButton" ).GetComponent<tk2dButtonController>();
		Button( "AppButton", root, 100f, -220f, 0f, "btn_app", 100f, 100f, root, "ClickAppButton" );
		Button( "ShareButton", root, 300f, -220f, 0f, "btn_share", 100f, 100f, root, "ClickShareButton" );
		return root;
	}

	//------------------------------------------------------------------------------
	// * Stage select: the scroll object holds one screen of stage buttons an area
	//------------------------------------------------------------------------------
	private static GameObject StageSelect()
	{
		GameObject root = new GameObject( "Scene_StageSelect" );
		Scene_StageSelect s = root.AddComponent<Scene_StageSelect>();
		SpriteObj( "StageSelectBack", root, 0f, 0f, 60f, "stageselect_bg", W, H );
		s.AREA_BUTTON_EXPANSION = 1.2f;

		s.mAreaButtonAnchor = Obj( "AreaButtonAnchor", root, 0f, 240f, 0f );
		GameObject area = new GameObject( "AreaButton" );
		AddSprite( area, "btn_area0", 150f, 60f );
		for( int i = 1; i < global::Define.AREA_NUM; i++ ) { DefineSprite( "btn_area" + i, 150f, 60f ); }
		area.AddComponent<BoxCollider>().size = new Vector3( 150f, 60f, 10f );
		tk2dButtonController ab = area.AddComponent<tk2dButtonController>();
		ab.mTarget = area;
		ab.mMessageName = "ClickAreaButton";
		s.mAreaButtonPref = area.AddComponent<AreaButton>();
		s.mAreaStarNumText = new NumberSpriteManager[global::Define.AREA_NUM];
		for( int i = 0; i < s.mAreaStarNumText.Length; i++ )
		{
			s.mAreaStarNumText[i] = Number( "AreaStarNum" + ( i + 1 ), s.mAreaButtonAnchor, ( i - 1 ) * 295.5f, -55f, -1f, NumberSpriteManager.ANCHOR_TYPE.CENTER, 1f );
		}

		GameObject scroll = Obj( "ScrollObject", root, W / 2f, 0f, 0f );
		s.mStageButtonAnchor = new[] { Obj( "StageRow1", scroll, -W / 2f, 80f, 0f ), Obj( "StageRow2", scroll, -W / 2f, -60f, 0f ) };
		s.mStageButtonPref = StageButtonPrefab();
		s.mAreaLock = new GameObject[global::Define.AREA_NUM - 1];
		for( int i = 0; i < s.mAreaLock.Length; i++ )
		{
			s.mAreaLock[i] = SpriteObj( "AreaLock" + ( i + 2 ), scroll, -W / 2f + W * ( i + 1 ), 10f, -8f, "area_lock", 600f, 300f );
		}

		s.mScrollEndAnchor = Obj( "ScrollEnd", root, W / 2f - W * ( global::Define.AREA_NUM - 1 ), 0f, 0f );
		GameObject hit = Obj( "ScrollArea", root, 0f, 10f, 30f );
		hit.AddComponent<BoxCollider>().size = new Vector3( W, 360f, 10f );
		ScrollManager sc = scroll.AddComponent<ScrollManager>();
		sc.mScrollTypeHorizon = ScrollManager.SCROLL_TYPE.LEFT;
		sc.mScrollTypeVertical = ScrollManager.SCROLL_TYPE.NONE;
		sc.mScrollTypeDepth = ScrollManager.SCROLL_TYPE.NONE;
		sc.mEndAnchor = s.mScrollEndAnchor;
		sc.mHitCheckObj = hit;
		sc.AUTO_SCROLL_FLG = true;
		sc.SCROLL_OVER_LENGTH = new Vector3( 120f, 0f, 0f );
		sc.mAutoScrollAnchor = new Vector3[global::Define.AREA_NUM];
		for( int i = 0; i < sc.mAutoScrollAnchor.Length; i++ ) { sc.mAutoScrollAnchor[i] = new Vector3( W / 2f - W * i, 0f, 0f ); }
		s.mScrollObject = sc;

		s.mAreaPrevArrow = SpriteObj( "AreaPrevArrow", root, -445f, 10f, -2f, "arrow_prev", 48f, 96f ).GetComponent<tk2dSpriteController>();
		s.mAreaNextArrow = SpriteObj( "AreaNextArrow", root, 445f, 10f, -2f, "arrow_next", 48f, 96f ).GetComponent<tk2dSpriteController>();
		Button( "ReturnTitle", root, -420f, 280f, 0f, "btn_return", 90f, 60f, root, "ClickReturnTitle" );

		// The preview: a tilted copy of the map, in front of the background and behind its buttons.
		GameObject p = Obj( "StagePreview", root, 0f, 30f, 200f );
		StageSelectPreview sp = p.AddComponent<StageSelectPreview>();
		sp.mMapDataPref = sMaps;
		sp.mPreviewBackGround = Cube( "PreviewBackGround", p, new Vector3( 0f, 0f, 150f ), new Vector3( 820f, 520f, 1f ), sAreaBg[0], false ).GetComponent<MeshRenderer>();
		sp.mBackGroundMaterial = sAreaBg;
		Button( "PreviewYes", p, 150f, -250f, -250f, "btn_yes", 160f, 70f, root, "ClickPreviewYes" );
		Button( "PreviewNo", p, -150f, -250f, -250f, "btn_no", 160f, 70f, root, "ClickPreviewNo" );
		p.SetActive( false );
		s.mStagePreview = sp;
		return root;
	}

	private static StageButton StageButtonPrefab()
	{
		GameObject go = new GameObject( "StageButton" );
		tk2dSprite back = AddSprite( go, "btn_stage", 80f, 80f );
		back.color = new Color( 0.5f, 0.5f, 0.5f, 1f );
		go.AddComponent<BoxCollider>().size = new Vector3( 80f, 80f, 10f );
		tk2dButtonController b = go.AddComponent<tk2dButtonController>();
		b.mTarget = go;
		b.mMessageName = "ClickStageSelectButton";
		StageButton sb = go.AddComponent<StageButton>();
		sb.mRankSprite = new tk2dSprite[3];
		sb.mRankBackSprite = new tk2dSprite[3];
		for( int i = 0; i < 3; i++ )
		{
			sb.mRankBackSprite[i] = AddSprite( Obj( "StarBack", go, -24f + 24f * i, -30f, -1f ), "star_back", 20f, 20f );
			sb.mRankSprite[i] = AddSprite( Obj( "Star", go, -24f + 24f * i, -30f, -2f ), "star", 20f, 20f );
			sb.mRankBackSprite[i].gameObject.SetActive( false );
			sb.mRankSprite[i].gameObject.SetActive( false );
		}
		sb.mLockSprite = SpriteObj( "Lock", go, 0f, 0f, -3f, "lock", 60f, 60f );
		sb.mMapNumber = Number( "MapNumber", go, 0f, 8f, -1f, NumberSpriteManager.ANCHOR_TYPE.CENTER, 1f );
		sb.mBackSprite = back;
		return sb;
	}

	//------------------------------------------------------------------------------
	// * Main: the 3D stage, its camera, the play UI, the pause menu and the results
	//------------------------------------------------------------------------------
	private static GameObject MainScene()
	{
		GameObject root = new GameObject( "Scene_Main" );
		Scene_Main sm = root.AddComponent<Scene_Main>();

		GameObject world = Obj( "Main3DObjectManger", root, 0f, 0f, WORLD_Z );
		Main3DObjectManger m3 = world.AddComponent<Main3DObjectManger>();
		m3.mMapDataPref = sMaps;
		m3.mCharacterPref = new[] { CharacterPrefab() };
		m3.mMainCraneManagerPref = CranePrefab();
		m3.m3DCameraLeftAnchor = Obj( "CameraLeftAnchor", world, -7.5f, 0f, 0f ).transform;
		m3.m3DCameraRightAnchor = Obj( "CameraRightAnchor", world, 7.5f, 0f, 0f ).transform;
		m3.mBackGround = Cube( "BackGround", world, new Vector3( 0f, 3f, 20f ), new Vector3( 16f, 11f, 1f ), sAreaBg[0], false ).GetComponent<MeshRenderer>();
		m3.mBackGroundMaterial = sAreaBg;
		m3.mForbiddenRegion = Cube( "ForbiddenRegion", null, Vector3.zero, new Vector3( 1.5f, 2f, 1f ), new Material( "forbidden" ), false );
		m3.mFireworksEffectPref = FireworksPrefab();
		sm.mMain3DObjectManger = m3;

		Camera cam = Obj( "3DCamera", root, 0f, 3f, WORLD_Z - 10f ).AddComponent<Camera>();
		cam.orthographicSize = global::Define.CAMERA_MAX_SIZE;
		sm.m3DCamera = cam;

		sm.mTimeText = Text( "TimeText", root, -330f, 290f, 0f, "" );
		sm.mRankTimeText = Text( "RankTimeText", root, -330f, 250f, 0f, "" );
		sm.mStartText = SpriteObj( "StartText", root, 0f, 120f, -5f, "text_start", 400f, 100f );
		GameObject menuButton = Button( "MenuButton", root, 420f, 280f, 0f, "btn_menu", 80f, 80f, root, "ClickMenuButton" );
		GameObject craneButton = Button( "CraneBtn", root, 390f, -230f, 0f, "btn_crane", 130f, 130f, root, "ClickCraneBtn" );
		GameObject startButton = Button( "CharacterStart", root, 390f, -70f, 0f, "btn_go", 130f, 130f, root, "ClickCharacterStart" );
		GameObject js = SpriteObj( "JoyStick", root, -350f, -200f, 0f, "joystick_back", 160f, 160f );
		GameObject stick = Obj( "Stick", js, 0f, 0f, -1f );
		AddSprite( stick, "joystick_stick", 64f, 64f );
		stick.AddComponent<BoxCollider>().size = new Vector3( 64f, 64f, 10f );
		js.AddComponent<JoyStickManager>().mStickObj = stick;
		sm.mUIObj = new[] { menuButton, craneButton, startButton, js, sm.mTimeText.gameObject, sm.mRankTimeText.gameObject };

		sm.mMenuObject = Panel( "PauseMenu", root, "menu_bg" );
		PauseMenuManager pm = sm.mMenuObject.AddComponent<PauseMenuManager>();
		Button( "ResumeButton", sm.mMenuObject, 0f, 150f, -1f, "btn_resume", 300f, 70f, sm.mMenuObject, "ClickResumeButton" );
		Button( "RetryButton", sm.mMenuObject, 0f, 60f, -1f, "btn_retry", 300f, 70f, sm.mMenuObject, "ClickRetryButton" );
		Button( "SteseleButton", sm.mMenuObject, 0f, -30f, -1f, "btn_stesele", 300f, 70f, sm.mMenuObject, "ClickSteseleButton" );
		Button( "HelpButton", sm.mMenuObject, -100f, -150f, -1f, "btn_help", 100f, 100f, sm.mMenuObject, "ClickHelpButton" );
		pm.mSoundButton = Button( "SoundButton", sm.mMenuObject, 100f, -150f, -1f, "btn_sound_on", 100f, 100f, sm.mMenuObject, "ClickSoundButton" ).GetComponent<tk2dButtonController>();

		GameObject rc = Panel( "ResultClear", root, "result_clear_bg" );
		ResultClearManager r = rc.AddComponent<ResultClearManager>();
		r.mClearTimeText = Text( "ClearTimeText", rc, -120f, 60f, -1f, "Time" );
		r.mClearTime = Number( "ClearTime", rc, 20f, 60f, -1f, NumberSpriteManager.ANCHOR_TYPE.LEFT, 1f );
		r.mRankSprite = new tk2dSprite[3];
		r.mRankEffect = new ParticleSystem[3];
		for( int i = 0; i < 3; i++ )
		{
			r.mRankSprite[i] = AddSprite( Obj( "ResultStar" + ( i + 1 ), rc, -120f + 120f * i, 160f, -1f ), "star_big", 90f, 90f );
			r.mRankSprite[i].color = new Color( 1f, 1f, 1f, 0f );
			r.mRankEffect[i] = Obj( "StarEffect", r.mRankSprite[i].gameObject, 0f, 0f, -1f ).AddComponent<ParticleSystem>();
		}
		Button( "NextButton", rc, 170f, -170f, -1f, "btn_next", 150f, 70f, rc, "ClickNextButton" );
		Button( "RetryButton", rc, 0f, -170f, -1f, "btn_retry", 150f, 70f, rc, "ClickRetryButton" );
		Button( "SteseleButton", rc, -170f, -170f, -1f, "btn_stesele", 150f, 70f, rc, "ClickSteseleButton" );
		sm.mResultClearObject = r;

		GameObject rf = Panel( "ResultFailed", root, "result_failed_bg" );
		rf.AddComponent<ResultFailedManager>().mChipsTex = SpriteObj( "FailedChips", rf, 0f, 100f, -1f, "failed_chips", 200f, 100f ).GetComponent<tk2dSpriteController>();
		Button( "RetryButton", rf, 100f, -170f, -1f, "btn_retry", 150f, 70f, rf, "ClickRetryButton" );
		Button( "SteseleButton", rf, -100f, -170f, -1f, "btn_stesele", 150f, 70f, rf, "ClickSteseleButton" );
		sm.mResultFailedObject = rf;

		sm.mMenuObject.SetActive( false );
		rc.SetActive( false );
		rf.SetActive( false );
		return root;
	}

	// A panel over the play screen; its collider keeps taps from reaching what is behind it.
	private static GameObject Panel( string name, GameObject root, string sprite )
	{
		GameObject panel = SpriteObj( name, root, 0f, 0f, -30f, sprite, 620f, 520f );
		panel.AddComponent<BoxCollider>().size = new Vector3( 620f, 520f, 10f );
		return panel;
	}

	private static MainCharacterManager CharacterPrefab()
	{
		GameObject ch = Cube( "Character", null, Vector3.zero, Vector3.one, new Material( "hamster" ), false );
		ch.tag = "Player";
		ch.layer = global::Define.LAYER_PLAYER;
		ch.transform.localRotation = Quaternion.Euler( 0f, 180f, 0f );
		ch.AddComponent<BoxCollider>().size = new Vector3( 0.6f, 1f, 0.6f );
		Rigidbody rb = ch.AddComponent<Rigidbody>();
		rb.isKinematic = true;
		rb.useGravity = false;
		AnimationController ac = ch.AddComponent<AnimationController>();
		ac.mAnimation = ch.AddComponent<Animation>();
		MainCharacterManager mc = ch.AddComponent<MainCharacterManager>();
		mc.mAnimationController = ac;
		// Feet (walks along what it touches), body (goal) and head (tumbles on what it touches).
		Trigger<MainCharacterMove>( "MoveCheck", ch, new Vector3( 0f, -0.5f, 0.3f ), new Vector3( 0.3f, 0.4f, 0.3f ) ).mCharacterManager = mc;
		Trigger<MainCharacterClear>( "ClearCheck", ch, Vector3.zero, new Vector3( 0.4f, 0.8f, 0.4f ) ).mCharacterManager = mc;
		Trigger<MainCharacterTumble>( "TumbleCheck", ch, new Vector3( 0f, 0.65f, 0.3f ), new Vector3( 0.3f, 0.2f, 0.3f ) ).mCharacterManager = mc;
		return mc;
	}

	private static T Trigger<T>( string name, GameObject parent, Vector3 pos, Vector3 size ) where T : MonoBehaviour
	{
		GameObject go = Obj( name, parent, pos.x, pos.y, pos.z );
		go.tag = "Player";
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.isTrigger = true;
		c.size = size;
		return go.AddComponent<T>();
	}

	// The anchor's local z points up the world y axis, as MainCraneManager's collider and pole maths expect.
	private static MainCraneManager CranePrefab()
	{
		GameObject crane = new GameObject( "Crane" );
		MainCraneManager cm = crane.AddComponent<MainCraneManager>();
		GameObject anchor = Obj( "CraneAnchor", crane, 0f, 0f, 0f );
		anchor.transform.localRotation = Quaternion.Euler( -90f, 0f, 0f );
		anchor.AddComponent<BoxCollider>().size = new Vector3( 0.6f, 0.6f, 0.5f );
		anchor.AddComponent<BoxCollider>().size = new Vector3( 0.3f, 0.3f, 0.5f );
		anchor.AddComponent<Rigidbody>().useGravity = false;
		cm.mCraneAnchor = anchor;
		GameObject pole = Cube( "Pole", anchor, new Vector3( 0f, 0f, -0.5f ), new Vector3( 0.1f, 0.1f, 1f ), sCraneMat[0], false );
		cm.mCranePole = new[] { pole };
		cm.mPoleUnderAnchor = Obj( "PoleUnderAnchor", pole, 0f, 0f, -0.5f ).transform;
		cm.mPoleMoveAnchor = new[] { Obj( "PoleMoveAnchor", anchor, 0f, 0f, -4.2f ).transform };

		GameObject arm = Cube( "Arm", crane, new Vector3( 0f, -1f, 0f ), Vector3.one, sCraneMat[0], false );
		arm.AddComponent<Rigidbody>().useGravity = false;
		MainCraneArmManager am = arm.AddComponent<MainCraneArmManager>();
		am.mArm = new[] { ArmPart( "ArmL", arm, -0.4f ), ArmPart( "ArmR", arm, 0.4f ) };
		GameObject grip = Obj( "Catch", arm, 0f, -0.6f, 0f );
		BoxCollider gc = grip.AddComponent<BoxCollider>();
		gc.isTrigger = true;
		gc.size = new Vector3( 0.8f, 0.6f, 2f );
		am.mCatchManager = grip.AddComponent<MainCraneCatchManager>();
		GameObject under = Obj( "CheckUnder", arm, 0f, -1f, 0f );
		BoxCollider uc = under.AddComponent<BoxCollider>();
		uc.isTrigger = true;
		uc.size = new Vector3( 0.6f, 0.4f, 2f );
		under.AddComponent<MainCraneCheckUnder>();
		cm.mCraneArmManager = am;
		// Highest and lowest the arm goes; at the lowest the grip takes a block lying on the road. The arm
		// stops within one physics step (0.08 at full stick) below ArmBottom, so a block let go there sits
		// within 0.08 of the height it was taken at.
		cm.mCraneArmAnchor = new[] { Obj( "ArmTop", crane, 0f, -1f, 0f ).transform, Obj( "ArmBottom", crane, 0f, -4.7f, 0f ).transform };
		cm.mCraneMaterial = sCraneMat;
		return cm;
	}

	private static GameObject ArmPart( string name, GameObject arm, float x )
	{
		GameObject part = Cube( name, arm, new Vector3( x, -0.4f, 0f ), new Vector3( 0.1f, 0.6f, 0.5f ), sCraneMat[0], false );
		part.AddComponent<MeshCollider>();
		return part;
	}

	private static FireworksEffect FireworksPrefab()
	{
		FireworksEffect fe = new GameObject( "FireworksEffect" ).AddComponent<FireworksEffect>();
		fe.mFireworksEffectPref = new GameObject[3];
		for( int i = 0; i < 3; i++ )
		{
			GameObject shot = new GameObject( "Firework" + i );
			shot.AddComponent<ParticleSystem>().startLifetime = 1f + 0.2f * i;
			FireworksExploEffect fx = shot.AddComponent<FireworksExploEffect>();
			fx.mExploEffect = Obj( "Explosion", shot, 0f, 0f, 0f ).AddComponent<ParticleSystem>();
			fe.mFireworksEffectPref[i] = shot;
		}
		return fe;
	}

	//------------------------------------------------------------------------------
	// * Maps: stage 1, 4, 7, 10 of an area is a plain road; 2, 5, 8 have a gap that a block must
	//   bridge; 3, 6, 9 have a block floating over the road that the character would run into.
	//   A gap stage's road lies 0.1 below the character's feet, so a block taken from it and let go
	//   over the gap at the arm's lowest point touches MoveCheck (-0.2 to 0.2) and keeps its top
	//   below TumbleCheck (from 1.05), whichever step the arm stops on.
	//------------------------------------------------------------------------------
	private static MainMapData Map( int area, int stage )
	{
		int type = stage % 3;
		GameObject root = new GameObject( "Map" + ( area + 1 ) + "_" + ( stage + 1 ) );
		MainMapData d = root.AddComponent<MainMapData>();
		d.mStartPnt = Obj( "StartPoint", root, -5f, 0.5f, 0f ).transform;
		d.mLeftAnchor = d.mMaxLeftAnchor = Obj( "LeftAnchor", root, -7.5f, 0f, 0f ).transform;
		d.mRightAnchor = d.mMaxRightAnchor = Obj( "RightAnchor", root, 7.5f, 0f, 0f ).transform;
		d.mTopAnchor = Obj( "TopAnchor", root, 0f, 6f, 0f ).transform;
		d.mBottomAnchor = Obj( "BottomAnchor", root, 0f, -2f, 0f ).transform;
		d.mCenterAnchor = Obj( "CenterAnchor", root, 0f, 2f, 0f ).transform;
		Material ground = new Material( "ground_area" + area );
		if( type == 1 )
		{
			Cube( "Ground", root, new Vector3( -4.25f, -0.6f, 0f ), new Vector3( 6.5f, 1f, 2f ), ground, true );
			Cube( "Ground", root, new Vector3( 3.75f, -0.6f, 0f ), new Vector3( 7.5f, 1f, 2f ), ground, true );
		}
		else
		{
			Cube( "Ground", root, new Vector3( 0f, -0.5f, 0f ), new Vector3( 15f, 1f, 2f ), ground, true );
		}
		Block( root, -6.5f, type == 1 ? 0.4f : 0.5f );
		if( type == 2 ) { Block( root, 1f, 1.5f ); }
		GameObject goal = Obj( "Goal", root, 5f, 0f, 0f );
		goal.tag = "Goal";
		BoxCollider gc = goal.AddComponent<BoxCollider>();
		gc.isTrigger = true;
		gc.size = new Vector3( 0.5f, 2f, 2f );
		d.mGoalObj = goal.transform;
		d.mCheeseObj = Cube( "Cheese", root, new Vector3( 5.8f, 0.3f, 0f ), new Vector3( 0.6f, 0.6f, 0.6f ), new Material( "cheese" ), false );
		d.OBJECT_NUM = type == 0 ? 1f : 2f;
		return d;
	}

	private static void Block( GameObject map, float x, float y )
	{
		GameObject b = Cube( "Block", map, new Vector3( x, y, 0f ), Vector3.one, new Material( "block" ), true );
		b.tag = "MoveObject";
		b.layer = global::Define.LAYER_MOVE_OBJECT;
		b.AddComponent<Rigidbody>();
		b.AddComponent<MainMapObject>();
	}

	//------------------------------------------------------------------------------
	// * Builders
	//------------------------------------------------------------------------------
	private static GameObject Obj( string name, GameObject parent, float x, float y, float z )
	{
		GameObject go = new GameObject( name );
		if( parent != null ) { go.transform.parent = parent.transform; }
		go.transform.localPosition = new Vector3( x, y, z );
		return go;
	}

	private static void DefineSprite( string sprite, float w, float h ) { tk2dSpriteCollectionData.Default.AddSprite( sprite, new Vector2( w, h ) ); }

	private static tk2dSprite AddSprite( GameObject go, string sprite, float w, float h )
	{
		tk2dSprite s = go.AddComponent<tk2dSprite>();
		s.SetSprite( tk2dSpriteCollectionData.Default.AddSprite( sprite, new Vector2( w, h ) ) );
		return s;
	}

	private static GameObject SpriteObj( string name, GameObject parent, float x, float y, float z, string sprite, float w, float h )
	{
		GameObject go = Obj( name, parent, x, y, z );
		AddSprite( go, sprite, w, h );
		go.AddComponent<tk2dSpriteController>();
		return go;
	}

	private static GameObject Button( string name, GameObject parent, float x, float y, float z, string sprite, float w, float h, GameObject target, string message )
	{
		GameObject go = Obj( name, parent, x, y, z );
		AddSprite( go, sprite, w, h );
		go.AddComponent<BoxCollider>().size = new Vector3( w, h, 10f );
		tk2dButtonController b = go.AddComponent<tk2dButtonController>();
		b.mTarget = target;
		b.mMessageName = message;
		return go;
	}

	private static TextMesh Text( string name, GameObject parent, float x, float y, float z, string text )
	{
		TextMesh t = Obj( name, parent, x, y, z ).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	private static tk2dTextMesh TkText( string name, GameObject parent, float x, float y )
	{
		return Obj( name, parent, x, y, 0f ).AddComponent<tk2dTextMesh>();
	}

	private static NumberSpriteManager Number( string name, GameObject parent, float x, float y, float z, NumberSpriteManager.ANCHOR_TYPE anchor, float size )
	{
		NumberSpriteManager n = Obj( name, parent, x, y, z ).AddComponent<NumberSpriteManager>();
		n.mSpritePref = sDigit.GetComponent<tk2dSpriteController>();
		n.mAnchorType = anchor;
		n.SIZE = size;
		n.NUM = "0";
		return n;
	}

	private static GameObject Cube( string name, GameObject parent, Vector3 pos, Vector3 scale, Material material, bool collider )
	{
		GameObject go = Obj( name, parent, pos.x, pos.y, pos.z );
		go.transform.localScale = scale;
		go.AddComponent<MeshRenderer>().material = material;
		if( collider ) { go.AddComponent<BoxCollider>(); }
		return go;
	}

	private static Material[] Materials( string prefix )
	{
		Material[] m = new Material[global::Define.AREA_NUM];
		for( int i = 0; i < m.Length; i++ ) { m[i] = new Material( prefix + i ); }
		return m;
	}

	private static AudioClip[] Clips<T>( string prefix, float seconds ) where T : struct, Enum
	{
		T[] names = Enum.GetValues<T>();
		AudioClip[] clips = new AudioClip[names.Length - 1];
		for( int i = 0; i < clips.Length; i++ )
		{
			clips[i] = AudioClip.Create( prefix + names[i].ToString().ToLowerInvariant(), (int)( 44100 * seconds ), 1, 44100, false );
		}
		return clips;
	}
}
