// The menu and loading scenes and the prefabs every scene creates through LevelInit: the UI
// manager, the audio manager and the ads manager.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>
    /// Null until BuildMenuPrefabs runs. LevelInit copies whatever these hold at the moment it is
    /// called, so BuildMenuPrefabs must come before any scene builder that calls LevelInit.
    /// Engine.Prefab makes them outside every scene, so they get no messages themselves.
    /// </summary>
    public static GameObject UiManagerPrefab, AudioHandlerPrefab, AdsManagerPrefab;

    /// <summary>The career tracks in career order: button name and track (ButtonId is the index).</summary>
    static readonly (string button, EnumEnviromentName track)[] CareerTracks =
    {
        ("Btn_RaceCity", EnumEnviromentName.RaceCity),
        ("Btn_AirPlane", EnumEnviromentName.AirPlane),
        ("Btn_PipeCity", EnumEnviromentName.PipeCity),
        ("Btn_RaceCircleTrack", EnumEnviromentName.CircleTrack),
        ("Btn_RaceCircleDesert", EnumEnviromentName.CircleDesert),
        ("Btn_RaceTrack", EnumEnviromentName.RaceTrack),
        ("Btn_Village", EnumEnviromentName.Village),
    };

    /// <summary>A root object "LevelInit" in the scene being built that creates the three managers
    /// when they are missing.</summary>
    public static LevelInit LevelInit()
    {
        var init = Layout.Obj("LevelInit").AddComponent<LevelInit>();
        // All three managers are requested here; LoadingSceneLayout turns the UI manager flag back
        // off afterwards for the loading scenes.
        init.isCreateUiManager = init.isCreateAudioHandler = init.isCreateAdsManager = true;
        // The prefab references are read now, not when the managers get created. A LevelInit built
        // before BuildMenuPrefabs keeps null prefabs.
        init.ClsPrefabs.UiManagerPrefab = UiManagerPrefab;
        init.ClsPrefabs.AudioHandlerPrefab = AudioHandlerPrefab;
        init.ClsPrefabs.AdsManagerPrefab = AdsManagerPrefab;
        return init;
    }

    public static void BuildMenuPrefabs()
    {
        // The three builders share no state, so their order here does not matter.
        UiManagerPrefab = BuildUiManager();
        AudioHandlerPrefab = BuildAudioHandler();
        // The ads manager prefab is a bare object with one AdsManager component and no settings of
        // its own.
        AdsManagerPrefab = Engine.Prefab("AdsManager", typeof(AdsManager));
    }

    #region UI manager

    /// <summary>
    /// Three AudioSource children, one each for sounds, music and the win jingle, plus the clips
    /// AudioHandler plays through them.
    /// </summary>
    static GameObject BuildAudioHandler()
    {
        var root = Engine.Prefab("AudioManager");
        var audio = root.AddComponent<AudioHandler>();
        audio.SoundAudioSource = Layout.Obj("SoundSource", root.transform, typeof(AudioSource)).GetComponent<AudioSource>();
        audio.MusicAudioSource = Layout.Obj("MusicSource", root.transform, typeof(AudioSource)).GetComponent<AudioSource>();
        audio.MusicAudioSource.clip = Layout.Clip("menu_music");
        // The menu music is assigned, but playOnAwake is off, so the source does not start by
        // itself when enabled.
        audio.MusicAudioSource.playOnAwake = false;
        audio.WinAudioSource = Layout.Obj("WinSource", root.transform, typeof(AudioSource)).GetComponent<AudioSource>();
        audio.ButtonClickMusic = Layout.Clip("button_click");
        audio.StarSound = Layout.Clip("star");
        audio.WinSound = Layout.Clip("win");
        return root;
    }

    /// <summary>The UI manager. Child 0 holds only the panels Start hides; child 1 starts with the
    /// race HUD that FncPlayGame shows, then the main menu, mode selection and mission selection,
    /// which OnEnable shows before Start runs; then the UI camera and the 3D garage car.</summary>
    static GameObject BuildUiManager()
    {
        // The AudioSource on the root is the one the countdown clips play through
        // (clsAudios._AudioSource).
        var root = Engine.Prefab("UiManager", typeof(RectTransform), typeof(Canvas), typeof(AudioSource));
        var ui = root.AddComponent<UiManager>();
        var canvas = root.GetComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        // HiddenPanels is created first and Screens second, so they are children 0 and 1 that the
        // summary above relies on. A new child created before them would shift both indices.
        var hidden = Layout.Obj("HiddenPanels", root.transform, typeof(RectTransform)).transform;
        var screens = Layout.Obj("Screens", root.transform, typeof(RectTransform)).transform;
        var p = ui.ClsPanles;
        p.myCanvas = canvas;
        // UiCamera and GarageCar are made after the two panel holders, so they become children 2
        // and 3.
        p.MainCamera = Layout.Obj("UiCamera", root.transform, typeof(Camera)).GetComponent<Camera>();
        var car = Layout.Obj("GarageCar", root.transform, typeof(MeshFilter), typeof(Rotate));
        car.GetComponent<MeshFilter>().mesh = Layout.Mesh("garage_car");
        car.GetComponent<Rotate>().isUiCarMove = true;
        car.GetComponent<Rotate>().CarPosRotateSpeed = 1f;
        p.GarageCar = car;

        // Four countdown steps, matching the four clips below: 3, 2, 1, then go.
        ui.ClsVariables.CountDownAmount = 4;
        ui.clsAudios._AudioSource = root.GetComponent<AudioSource>();
        ui.clsAudios.CountDown = new[] { Layout.Clip("countdown_3"), Layout.Clip("countdown_2"), Layout.Clip("countdown_1"), Layout.Clip("countdown_go") };
        var n = ui.ClsLoadSceneNames;
        n.SceneStartScene = "SceneStart";
        n.SceneLoadMainMenu = "LoadingMainMenu";
        // Mode selection and mission selection are panels inside the MainMenu scene, not scenes of
        // their own, so all three names point at "MainMenu".
        n.SceneMainManu = n.SceneModeSelection = n.SceneMissionSelection = "MainMenu";
        n.SceneCarSelection = "CarSelection";
        n.SceneLoadingScene = "LoadingScene";
        n.SceneGamePlay = "GamePlay";

        var im = ui.ClsImages;
        im.RaceCity = Layout.Sprite("track_RaceCity");
        im.AirPlane = Layout.Sprite("track_AirPlane");
        im.PipeCity = Layout.Sprite("track_PipeCity");
        im.CircleTrack = Layout.Sprite("track_CircleTrack");
        im.CircleDesert = Layout.Sprite("track_CircleDesert");
        im.RaceTrack = Layout.Sprite("track_RaceTrack");
        im.Village = Layout.Sprite("track_Village");
        im.img_ShineSpriteStars = Layout.Sprite("star_shine");
        im.img_DarkSpriteStars = Layout.Sprite("star_dark");
        im.Sprite_WinCup = Layout.Sprite("cup_win");
        im.Sprite_LossCup = Layout.Sprite("cup_loss");
        // One sprite per finishing place, position_1 first, four in all.
        im.Sprite_PlayerPositions = new[] { Layout.Sprite("position_1"), Layout.Sprite("position_2"), Layout.Sprite("position_3"), Layout.Sprite("position_4") };

        // Child 0: the panels Start switches off.
        p.pnl_Setting = Layout.Panel("pnl_Setting", hidden);
        // Both sliders start at 1 and report changes by method name to the UI manager.
        im.SoundSlider = Layout.Slider("SoundSlider", p.pnl_Setting.transform, 1f, ui, "FncOnSoundValueChange");
        im.MusicSlider = Layout.Slider("MusicSlider", p.pnl_Setting.transform, 1f, ui, "FncOnMusicValueChange");
        UiButton("Back_Btn_Setting", p.pnl_Setting.transform, ui);

        p.pnl_Quit = Layout.Panel("pnl_Quit", hidden);
        Layout.Tmp("txt_QuitQuestion", p.pnl_Quit.transform, "Do you want to quit?");
        UiButton("btn_Yes", p.pnl_Quit.transform, ui);
        UiButton("btn_No", p.pnl_Quit.transform, ui);

        p.pnl_text = Layout.Panel("pnl_text", hidden);
        ui.ClsText.txt_CounDown = Layout.Tmp("txt_CounDown", p.pnl_text.transform);

        p.pnl_result = Layout.Panel("pnl_result", hidden);
        var result = p.pnl_result.transform;
        // Each of the three result stars starts on the dark sprite, gets an Animator, and has a
        // glow image as its first child, hidden from the start.
        im.Stars = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            im.Stars[i] = Layout.Image("Img_Star" + (i + 1), result, im.img_DarkSpriteStars);
            im.Stars[i].gameObject.AddComponent<Animator>();
            Layout.Image("Img_StarGlow", im.Stars[i].transform, Layout.Sprite("star_glow")).gameObject.SetActive(false);
        }
        im.img_Cup = Layout.Image("img_Cup", result);
        im.Img_FinalPlayerPosition = Layout.Image("Img_FinalPlayerPosition", result);
        ui.ClsText.txt_TimeComplete = Layout.Tmp("txt_TimeComplete", result);
        ui.ClsText.txt_BestScore = Layout.Tmp("txt_BestScore", result);
        ui.ClsText.txt_CoinsRewarded = Layout.Tmp("txt_CoinsRewarded", result);
        // The coin and diamond labels are gathered across the results panel, main menu and mode
        // selection. The arrays set at the end therefore hold three labels each, in that order.
        var coins = new System.Collections.Generic.List<TMP_Text> { Layout.Tmp("txt_Coins", result) };
        var diamonds = new System.Collections.Generic.List<TMP_Text> { Layout.Tmp("txt_Diamonds", result) };
        // The career continue button exists on the results panel but starts hidden.
        ui.Btn_CarrerContinue = UiButton("Btn_CarrerContinue", result, ui).gameObject;
        ui.Btn_CarrerContinue.SetActive(false);
        UiButton("Btn_Home", result, ui);
        // The results panel and the pause panel share the same restart wiring, so both restart
        // first and play the click sound second.
        RestartButton(result, ui);

        p.pnl_Paused = Layout.Panel("pnl_Paused", hidden);
        UiButton("Btn_Resume", p.pnl_Paused.transform, ui);
        UiButton("Btn_MainMenu", p.pnl_Paused.transform, ui);
        RestartButton(p.pnl_Paused.transform, ui);

        p.pnl_Message = Layout.Panel("pnl_Message", hidden);
        Layout.Tmp("txt_Message", p.pnl_Message.transform);
        p.pnl_ShowTimeTrailResult = Layout.Panel("pnl_ShowTimeTrailResult", hidden);
        p.pnl_ShowCarrerResult = Layout.Panel("pnl_ShowCarrerResult", hidden);

        // Child 1: its first child is the race HUD FncPlayGame shows.
        var hud = Layout.Panel("pnl_RaceHud", screens, false);
        // The HUD panel above is the first thing put under Screens, which keeps it at index 0
        // there. Its only control is the pause button.
        UiButton("Btn_Paused", hud.transform, ui);

        // The main menu.
        p.pnl_MainManu = Layout.Panel("pnl_MainManu", screens);
        var menu = p.pnl_MainManu.transform;
        var title = Layout.Tmp("txt_GameName", menu, "Game Name");
        var pulse = title.gameObject.AddComponent<UIAnimations>();
        pulse.isNameText = true;
        // The cast assumes the text object carries a RectTransform; a plain Transform would throw
        // InvalidCastException here.
        pulse.MessageRectTransform = (RectTransform)title.transform;
        coins.Add(Layout.Tmp("txt_Coins", menu));
        diamonds.Add(Layout.Tmp("txt_Diamonds", menu));
        var play = UiButton("Btn_SinglePlayer", menu, ui);
        var playPulse = play.gameObject.AddComponent<UIAnimations>();
        playPulse.IsPlayButton = true;
        playPulse.ButtonRectTransform = (RectTransform)play.transform;
        // This career button and the one in mode selection differ only in Pre_PanelName:
        // "MainMenu" here, "ModeSelcetion" there. The strings are kept exactly as spelled.
        UiButton("Btn_MainCareerMode", menu, ui).gameObject.AddComponent<previousPanel>().Pre_PanelName = "MainMenu";
        UiButton("Btn_MainGarage", menu, ui);
        UiButton("Btn_Setting", menu, ui);
        UiButton("Btn_ExitGame", menu, ui);
        UiButton("Btn_MoreGames", menu, ui);
        UiButton("Btn_RateUs", menu, ui);
        UiButton("Btn_PrivacyPolicy", menu, ui);

        // Mode selection; its first child is shown once a mode is picked.
        p.pnl_ModeSelection = Layout.Panel("pnl_ModeSelection", screens, false);
        var mode = p.pnl_ModeSelection.transform;
        // The backdrop is made first so it is the mode panel's child 0, and it starts hidden.
        Layout.Image("Img_ModeBackdrop", mode, Layout.Sprite("mode_backdrop")).gameObject.SetActive(false);
        coins.Add(Layout.Tmp("txt_Coins", mode));
        diamonds.Add(Layout.Tmp("txt_Diamonds", mode));
        UiButton("Btn_CareerMode", mode, ui).gameObject.AddComponent<previousPanel>().Pre_PanelName = "ModeSelcetion";
        UiButton("Btn_SingleRace", mode, ui);
        UiButton("Btn_TimeTrail", mode, ui);
        UiButton("Btn_SinglePlayerTime", mode, ui);
        UiButton("Btn_ModeSelectionHome", mode, ui);
        UiButton("Btn_ModeGarage", mode, ui);

        // Mission selection; its first child is the loading note shown when a track is picked.
        p.pnl_MissionSelection = Layout.Panel("pnl_MissionSelection", screens, false);
        var mission = p.pnl_MissionSelection.transform;
        // The loading note is created before the career, single-race and time-trail panels so that
        // it stays child 0 of mission selection.
        var loading = Layout.Panel("pnl_TrackLoading", mission, false);
        Layout.Tmp("txt_Loading", loading.transform, "Loading...");
        // The career panels come next, then the single-race and time-trail panels. Each race panel
        // carries its own track image, three text fields and a start button.
        BuildCareerPanels(ui, mission);
        var md = ui.clsMissionSelectionData;
        md.pnl_SingleRaceMode = Layout.Panel("pnl_SingleRaceMode", mission);
        var single = md.pnl_SingleRaceMode.transform;
        im.SingleraceRandomEnviromentImage = Layout.Image("Img_SingleRaceTrack", single);
        ui.ClsText.txt_CountryName = Layout.Tmp("txt_CountryName", single);
        ui.ClsText.txt_TrackType = Layout.Tmp("txt_TrackType", single);
        ui.ClsText.txt_TrackLenght = Layout.Tmp("txt_TrackLenght", single);
        UiButton("Btn_StartRace", single, ui);
        md.pnl_TimeTrailMode = Layout.Panel("pnl_TimeTrailMode", mission);
        var trail = md.pnl_TimeTrailMode.transform;
        im.TimeTrailraceRandomEnviromentImage = Layout.Image("Img_TimeTrailTrack", trail);
        ui.ClsText.txt_TimeCountryName = Layout.Tmp("txt_TimeCountryName", trail);
        ui.ClsText.txt_TimeTrackType = Layout.Tmp("txt_TimeTrackType", trail);
        ui.ClsText.txt_TimeTrackLenght = Layout.Tmp("txt_TimeTrackLenght", trail);
        // Both race panels use the same button name, Btn_StartRace, and both go through UiButton,
        // so each is handed to FncUiButtonsHandler as itself.
        UiButton("Btn_StartRace", trail, ui);
        UiButton("Back_Btn_MissionSelection", mission, ui);

        // The lists become arrays only here, after every panel has added its label.
        ui.ClsText.txtCoinsAmounts = coins.ToArray();
        ui.ClsText.txtDiamandAmounts = diamonds.ToArray();
        return root;
    }

    /// <summary>The career panels: the stage star totals and the seven track buttons, each locked
    /// above MissionUnlocked and showing its stars.</summary>
    static void BuildCareerPanels(UiManager ui, Transform mission)
    {
        // Stage star totals 9 + 6 + 6 = 21, which equals the seven career tracks times three stars
        // each.
        var stagesPanel = Layout.Panel("pnl_CareerStages", mission);
        var stages = stagesPanel.AddComponent<CareerStages>();
        stages.clsStage1.TotalStars = 9;
        stages.clsStage1.txt_GainStars = Layout.Tmp("txt_Stage1Stars", stagesPanel.transform);
        stages.clsStage2.TotalStars = 6;
        stages.clsStage2.txt_GainStars = Layout.Tmp("txt_Stage2Stars", stagesPanel.transform);
        stages.clsStage3.TotalStars = 6;
        stages.clsStage3.txt_GainStars = Layout.Tmp("txt_Stage3Stars", stagesPanel.transform);

        var tracks = Layout.Panel("pnl_CareerMode", mission);
        // The loop index becomes ButtonId, so the order of CareerTracks is the career order. For
        // example, Btn_PipeCity is third in the array and gets ButtonId 2.
        for (int id = 0; id < CareerTracks.Length; id++)
        {
            // Track buttons are wired the other way round from UiButton: FncGetEnviroment with the
            // button itself runs first, then the click sound.
            var button = Layout.Button(CareerTracks[id].button, tracks.transform, ui, "FncGetEnviroment", Layout.Self);
            Layout.Wire(button, ui, "FnOnClickButton");
            var env = button.gameObject.AddComponent<EnviromentName>();
            env._SelectedEnumEnviromentName = CareerTracks[id].track;
            env.ButtonId = id;
            env.my_Button = button;
            env.clsImagess.starShine = Layout.Sprite("star_shine");
            env.clsImagess.Stars = new Image[3];
            // Every track button gets three dark star images as children, followed by a lock
            // image.
            for (int s = 0; s < 3; s++)
                env.clsImagess.Stars[s] = Layout.Image("Img_Star" + (s + 1), button.transform, Layout.Sprite("star_dark"));
            env.clsImagess.LockImage = Layout.Image("Img_Lock", button.transform, Layout.Sprite("lock"));
        }
        // pnl_CareerMode holds the stages panel first and the track list second.
        ui.clsMissionSelectionData.pnl_CareerMode = new[] { stagesPanel, tracks };
    }

    /// <summary>A menu button wired as the Inspector has it: the click sound, then the UI
    /// manager's button handler with the button itself.</summary>
    static Button UiButton(string name, Transform parent, UiManager ui)
    {
        // The click sound is wired first, then FncUiButtonsHandler receives the button itself.
        var button = Layout.Button(name, parent, ui, "FnOnClickButton");
        return Layout.Wire(button, ui, "FncUiButtonsHandler", Layout.Self);
    }

    /// <summary>The restart button of the results and pause panels: the restart, then the click sound.</summary>
    static Button RestartButton(Transform parent, UiManager ui) =>
        Layout.Wire(Layout.Button("Btn_Restart", parent, ui, "FncRestartGame"), ui, "FnOnClickButton");

    #endregion

    #region Scenes

    /// <summary>A loading screen whose clip sets the loading flag at its start and ends with the
    /// event that loads the next scene.</summary>
    static void LoadingScreen(string nextScene, float seconds)
    {
        // A null parent puts the canvas at the root of the scene being built.
        var canvas = Layout.Obj("LoadingCanvas", null, typeof(RectTransform), typeof(Canvas));
        // The Animator shares its object with LoadScene and CarLoadingImage, so the clip's events
        // FncLoadScene and FncActiveAnimator have components on that same object to reach.
        var screen = Layout.Obj("pnl_Loading", canvas.transform, typeof(RectTransform), typeof(LoadScene), typeof(CarLoadingImage), typeof(Animator));
        var animator = screen.GetComponent<Animator>();
        screen.GetComponent<CarLoadingImage>().LoadingAnim = animator;
        // The end event fires after the given seconds of game time, 3 for SceneStart and 2 for the
        // other two loading scenes. It passes nextScene to FncLoadScene.
        animator.clip = AnimationClip.WithEndEvent("loading", seconds, "FncLoadScene", nextScene);
        // This event is added after the end event but is timed at 0, so it fires as the clip
        // begins.
        animator.clip.events.Add(new AnimationEvent { time = 0f, functionName = "FncActiveAnimator" });
        Layout.Image("Img_LoadingCar", screen.transform, Layout.Sprite("loading_car"));
        Layout.Tmp("txt_Loading", screen.transform, "Loading...");
    }

    /// <summary>A loading scene: audio and ads managers (the UI manager waits for the menu or the
    /// race, where it reads the one-time flags) and the loading screen.</summary>
    static void LoadingSceneLayout(string nextScene, float seconds)
    {
        // Only the UI manager flag is overridden; the three prefab references stay assigned.
        LevelInit().isCreateUiManager = false;
        LoadingScreen(nextScene, seconds);
    }

    /// <summary>
    /// The start chain runs SceneStart, then LoadingMainMenu after 3 s, then MainMenu after another
    /// 2 s.
    /// </summary>
    public static void SceneStart() => LoadingSceneLayout("LoadingMainMenu", 3f);

    public static void LoadingMainMenu() => LoadingSceneLayout("MainMenu", 2f);

    /// <summary>The race loading scene shares the menu's loading clip, whose event names the main
    /// menu; LoadScene goes on to GamePlay from here whatever name it gets.</summary>
    public static void LoadingScene() => LoadingSceneLayout("MainMenu", 2f);

    /// <summary>
    /// The menu scene is the one place where LevelInit keeps all three managers.
    /// </summary>
    public static void MainMenu()
    {
        LevelInit();
        var scenery = Layout.Obj("Scenery", null, typeof(MeshFilter));
        scenery.GetComponent<MeshFilter>().mesh = Layout.Mesh("menu_stage");
        var turntable = Layout.Obj("Turntable", scenery.transform, typeof(MeshFilter), typeof(MC_AutoRotate));
        turntable.GetComponent<MeshFilter>().mesh = Layout.Mesh("turntable");
        // The turntable spins about Y and the windmill (below) about Z, each with its own
        // MC_AutoRotate.
        turntable.GetComponent<MC_AutoRotate>().rotation = new Vector3(0f, 30f, 0f);
        var windmill = Layout.Obj("Windmill", scenery.transform, typeof(MeshFilter), typeof(MC_AutoRotate));
        windmill.GetComponent<MeshFilter>().mesh = Layout.Mesh("windmill");
        windmill.GetComponent<MC_AutoRotate>().rotation = new Vector3(0f, 0f, 90f);

        var canvas = Layout.Obj("SceneCanvas", null, typeof(RectTransform), typeof(Canvas));
        // The reload button calls FncLoad on a Test component that sits on its own root object,
        // SceneReload, not under the canvas.
        Layout.Button("Btn_Reload", canvas.transform, Layout.Obj("SceneReload", null, typeof(Test)).GetComponent<Test>(), "FncLoad");
    }

    #endregion
}
