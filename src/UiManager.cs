/*
 * Runs the menus and race screens of a racing game. On enable it reads PlayerPrefs flags to choose
 * which menu panel to show. Every button click is routed through one switch on the button's
 * GameObject name, and races are handed to other scenes by writing mode and track keys into
 * PlayerPrefs before a scene load. In play, FncPlayGame starts a countdown that ticks once a
 * second and unlocks the car, and FncShowResultPanel later shows stars, rewards and the best time.
 * State crosses scene loads only through PlayerPrefs keys, and the AudioHandler and ScManager
 * singletons are reached through GenericSingleton Instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Order matters: the random track buttons cast Random.Range(0, 7) straight to this enum, so the
/// seven members must keep the values 0 to 6 for each to be reachable. Adding a member also means
/// raising that 7. Member names are also saved as strings under the TrackName key.
/// </summary>
public enum EnumEnviromentName { RaceCity, AirPlane, PipeCity, CircleTrack, CircleDesert, RaceTrack,  Village }
/// <summary>
/// Member names are stored through ToString under the SelectionMode key and later compared against
/// CareerMode.ToString(). Renaming a member changes what is saved and what the result screen
/// matches.
/// </summary>
public enum ModeSelection { CareerMode, SingleRace, TimeTrail };
/// <summary>
/// Reaches AudioHandler and ScManager through the same GenericSingleton base it derives from, by
/// way of each one's Instance property.
/// </summary>
public class UiManager : GenericSingleton<UiManager>
{
    /// <summary>
    /// Set by the mode buttons and copied into PlayerPrefs SelectionMode at once. The result screen
    /// reads the PlayerPrefs copy, not this field.
    /// </summary>
    public ModeSelection CurrentSelectionMode;

    [Space]
    
    [Header("Buttons")]
    public GameObject Btn_CarrerContinue;

    [Space]
   
    public _text ClsText;
    /// <summary>
    /// ClsVariables.CountDownAmount is the countdown's working counter. It is decremented each tick
    /// and restored from DefaultCountDownAmount after the race starts.
    /// </summary>
    public _variables ClsVariables;
    public _Panles ClsPanles;
    public LoadSceneNames ClsLoadSceneNames;
    public _booleans ClsBooleans;
    public _images ClsImages;
    public _Audios clsAudios;
    public MissionSelectionData clsMissionSelectionData;
    
    /// <summary>
    /// Picked at random by the single race and time trial buttons, then saved to TrackName only
    /// when Btn_StartRace is clicked.
    /// </summary>
    public EnumEnviromentName EnviName;
    
    [Space]

    UnityEngine.SceneManagement.Scene CurrentScene;
    /// <summary>
    /// Snapshot of the inspector's starting countdown, taken in FncPlayGame before the counter is
    /// decremented. FnCancleInvoke copies it back so the next race starts from the same number. It
    /// stays 0 until FncPlayGame runs.
    /// </summary>
    int DefaultCountDownAmount;
    /// <summary>
    /// Filled from the previousPanel component on the career buttons. Back_Btn_MissionSelection
    /// compares it against the literal strings "MainMenu" and "ModeSelcetion".
    /// </summary>
    public string Pre_pnl_Name;
    /// <summary>
    /// Running totals that each reward adds the stored PlayerPrefs value plus a bonus to. For
    /// example, with 100 coins stored and this field at 0, a first place saves 0 + 100 + 50 = 150.
    /// </summary>
    int coinsAmount; int DimandAmount;
    // Making Mode selection Panle Appear based on past panle ==================================================
    private void OnEnable()
    {
        // ClickBtnContinue is 0 when it was never set, because GetInt defaults to 0. In that case
        // the plain main menu and garage car are shown.
        if (PlayerPrefs.GetInt("ClickBtnContinue") == 0)
        {
            ClsPanles.pnl_MainManu.SetActive(true);
            ClsPanles.GarageCar.SetActive(true);
        }
        // Btn_CarrerContinue sets this flag to 1 before reloading the main menu scene, so this
        // load opens career mission selection directly.
        if (PlayerPrefs.GetInt("ClickBtnContinue") == 1)
        {
            FncMissionSelectionMode("Career");
            CurrentSelectionMode = ModeSelection.CareerMode;
            ClsPanles.pnl_MainManu.SetActive(false);
            ClsPanles.GarageCar.SetActive(false);
            // The flag is cleared so only this one load is affected. The return then skips the
            // garage back check below.
            PlayerPrefs.SetInt("ClickBtnContinue", 0);
            return;
        }
             
        // This runs when the continue check did not open the career panel, and it reads the
        // garage return flags written by Btn_MainGarage and Btn_ModeGarage.
        FncScenePreviousButton();  
        
    }
    private void Start()
    {

        // AudioFirstChange becomes 1 only once a volume slider has been moved in
        // FncOnMusicValueChange or FncOnSoundValueChange. After that, the saved slider values are
        // restored here.
        if (PlayerPrefs.GetInt("AudioFirstChange") == 1)
        {
            ClsImages.SoundSlider.value = PlayerPrefs.GetFloat("SoundSliderValue");
            ClsImages.MusicSlider.value = PlayerPrefs.GetFloat("MusicSliderValue");
        }
        // First run: both sliders go to full volume and 1 is stored. Without storing it, the
        // GamePlay check would read the GetFloat default of 0 for both and pause the
        // AudioListener.
        if (PlayerPrefs.GetInt("AudioFirstChange") == 0)
        {
            ClsImages.SoundSlider.value = 1f;
            ClsImages.MusicSlider.value = 1f;
            PlayerPrefs.SetFloat("SoundSliderValue", 1f);
            PlayerPrefs.SetFloat("MusicSliderValue", 1f);
        }
        // Menu music plays in every scene except GamePlay.
        if (SceneManager.GetActiveScene().name != "GamePlay")
        {
            GenericSingleton<AudioHandler>.Instance.FnUiMusic(true);
        }
        // All panels are cleared first, then FncGetActiveScene applies the setup for the current
        // scene, and the coin and diamond labels are filled from PlayerPrefs.
        FncDeactiveAllPanels();
        FncGetActiveScene();
        FncCoinsText();
    }
    // Count down timer =========================================================
    void FnCountDown()
    {
        // Called every second by InvokeRepeating from FncPlayGame, with the first call at once. It
        // decrements before it checks. With CountDownAmount at 4, the ticks show 3, 2 and 1, each
        // with its own clip, then "Go". Numbers above 3 show without a sound, and CountDown needs
        // at least four clips.
        ClsVariables.CountDownAmount -= 1;
        if (ClsVariables.CountDownAmount >= 1)
        {
            switch (ClsVariables.CountDownAmount)
            {
                case 3:
                    GenericSingleton<AudioHandler>.Instance.SoundAudioSource.PlayOneShot(clsAudios.CountDown[0]);
                    break;
                case 2:
                    GenericSingleton<AudioHandler>.Instance.SoundAudioSource.PlayOneShot(clsAudios.CountDown[1]);
                    break;
                case 1:
                    GenericSingleton<AudioHandler>.Instance.SoundAudioSource.PlayOneShot(clsAudios.CountDown[2]);
                    break;
            }
            ClsText.txt_CounDown.text = ClsVariables.CountDownAmount.ToString();
        }
        // The IsGameStart guard makes "Go" happen once. Making the player rigidbody non-kinematic
        // is what lets the car move, and the race timer is shown at the same moment.
        if (ClsVariables.CountDownAmount <= 0 && !ClsBooleans.IsGameStart)
        {
            GenericSingleton<AudioHandler>.Instance.SoundAudioSource.PlayOneShot(clsAudios.CountDown[3]);
            ClsText.txt_CounDown.text = " Go ";
            ClsBooleans.IsGameStart = true;
            GenericSingleton<ScManager>.Instance.myrigidbody.isKinematic = false;
            GenericSingleton<ScManager>.Instance.ClsEnviroments.TimeShow.gameObject.SetActive(true);
        }
        // This also runs on the same tick as "Go". It starts FnCancleInvoke by name with a
        // one-second delay, which hides the countdown text and stops these repeating ticks.
        if (ClsBooleans.IsGameStart == true)
        {
            StartCoroutine("FnCancleInvoke", 1);
            GenericSingleton<ScManager>.Instance.FncCarsHandling(true,true);
        }

    }
    // Getting Active Scene=============================================
    void FncGetActiveScene()
    {
        // Setup is chosen by exact scene name. A scene with any other name gets none of these
        // changes.
        CurrentScene = SceneManager.GetActiveScene();

        switch (CurrentScene.name)
        {
            case "MainMenu":
                // Coming back to MainMenu switches music back on and unpauses the listener, which
                // GamePlay or the pause button may have left paused.
                if (GenericSingleton<AudioHandler>.Instance.MusicAudioSource.enabled == false)
                {
                    GenericSingleton<AudioHandler>.Instance.MusicAudioSource.enabled = true;
                }
                if (AudioListener.pause == true)
                {
                    AudioListener.pause = false;
                }
                break;
            case "GamePlay":
                // In GamePlay the menu is hidden, the canvas becomes a screen overlay, and menu
                // music is disabled. The listener stays paused only when both saved volumes are
                // exactly 0.
                if (ClsPanles.pnl_MainManu.activeInHierarchy == true)
                {
                    ClsPanles.pnl_MainManu.SetActive(false);
                    ClsPanles.GarageCar.SetActive(false);
                }
                FncDeactiveAllPanels();
                ClsPanles.myCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
                GenericSingleton<AudioHandler>.Instance.MusicAudioSource.enabled = false;
                if (PlayerPrefs.GetFloat("SoundSliderValue") == 0 && PlayerPrefs.GetFloat("MusicSliderValue") == 0)
                {
                    AudioListener.pause = true;
                }
                else
                {
                    AudioListener.pause = false;
                }
                break;
            case "CarSelection":
                if (GenericSingleton<AudioHandler>.Instance.MusicAudioSource.enabled == false)
                {
                    GenericSingleton<AudioHandler>.Instance.MusicAudioSource.enabled = true;
                }
                if (AudioListener.pause == true)
                {
                    AudioListener.pause = false;
                }
                // In CarSelection this object's camera and canvas are switched off, while music
                // and listener are restored as in MainMenu.
                ClsPanles.MainCamera.enabled = false;
                ClsPanles.myCanvas.enabled = false;
                break;

        }

    }
    // Deactivating all Panels=============================================
    void FncDeactiveAllPanels()
    {
        // Only the direct children of this object's first child are deactivated, so the panel
        // container must stay at child index 0. Deeper objects keep their own active flag.
        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
        }
    }
    // Audio listner Paused ============================================
    void FnAudioListnerBtnPaused()
    {
        // Called through Invoke 0.1 seconds after Btn_Paused. A timeScale of 0 stops physics and
        // scaled-time waits. Btn_Resume, Btn_MainMenu and FncRestartGame set it back to 1.
        AudioListener.pause = true;
        if (Time.timeScale > 0)
        {
            Time.timeScale = 0;
        }
    }
    // Coroutine to restricte cars and shows panel result =======================================================
    IEnumerator FncShowPanelResult()
    {
        // Waits two seconds of scaled time before the cars are stopped and the result is shown.
        yield return new WaitForSeconds(2f);
        ClsBooleans.IsGameStart = false;
        ClsPanles.myCanvas.renderMode = RenderMode.ScreenSpaceCamera;
        ClsPanles.pnl_result.SetActive(true);
        GenericSingleton<ScManager>.Instance.FncCarsHandling(false,false);
        GenericSingleton<ScManager>.Instance.FncRCC_CanvasCameraHandler(false);
        // The position is evaluated before the time. It sets the sprites, stars and rewards, and
        // in career mode the environment stars.
        FncCheck_FinalPlayerPosition(GenericSingleton<ScManager>.Instance.ClsMyvariables.PlayerPosition);
        // Two seconds are subtracted from the clear time, and the result is rounded to the nearest
        // int. For example, 63.6 becomes 61.6, which rounds to 62, and that value is shown and
        // passed on as the candidate best score.
        var CompleteTime = Mathf.RoundToInt(GenericSingleton<ScManager>.Instance.ClsEnviroments.EnvClearTime - 2);
        ClsText.txt_TimeComplete.text = CompleteTime.ToString();
        FncCheckBestScore(CompleteTime);
    }
    // Coroutine For Stars sound =========================================================
    IEnumerator StartSound(int[] Amount)
    {
        // Only the array's length is read. new int[3] plays the star sound three times, 0.2
        // seconds apart.
        for (int i = 0; i < Amount.Length; i++)
        {
            yield return new WaitForSeconds(0.2f);
            GenericSingleton<AudioHandler>.Instance.SoundAudioSource.PlayOneShot(GenericSingleton<AudioHandler>.Instance.StarSound);
        }
       
    }

    // Check Player Best Score And saving to player Prefs ===================
    void FncCheckBestScore(int BestScore)
    {
        // Lower is better, and a stored 0 means no best yet, since GetInt defaults to 0. For
        // example, with 70 stored, a new 62 is saved, while a new 75 leaves 70 on screen. A time
        // of 0 is saved but then reads as empty.
        if (PlayerPrefs.GetInt("BestScore") != 0)
        {
            if (BestScore < PlayerPrefs.GetInt("BestScore"))
            {
                PlayerPrefs.SetInt("BestScore", BestScore);
                ClsText.txt_BestScore.text = PlayerPrefs.GetInt("BestScore").ToString();
            }
            else
            {
                ClsText.txt_BestScore.text = PlayerPrefs.GetInt("BestScore").ToString();
            }
        }
        else
        {
            ClsText.txt_BestScore.text = BestScore.ToString();
            PlayerPrefs.SetInt("BestScore", BestScore);
        }
       
    }
    // Checking Final Player Position And Displaying Sprites on Screen ==================================
    void FncCheck_FinalPlayerPosition(int PlayerPosition)
    {

        // Handles positions 1 to 4, with Sprite_PlayerPositions indexed at position minus 1. Any
        // other value leaves the result images and reward text untouched and grants nothing.
        switch (PlayerPosition)
        {

            case 1:
                ClsImages.Img_FinalPlayerPosition.sprite = ClsImages.Sprite_PlayerPositions[0];
                // First place plays three star sounds and lights and animates every star.
                StartCoroutine(StartSound(new int[3]));
                for (int i = 0; i <ClsImages.Stars.Length; i++)
                {
                    ClsImages.Stars[i].transform.GetChild(0).gameObject.SetActive(true);
                    ClsImages.Stars[i].sprite = ClsImages.img_ShineSpriteStars;
                    Animator AnimateStar = ClsImages.Stars[i].GetComponent<Animator>();
                    AnimateStar.SetBool("IsAnimate", true);
                    if (ClsImages.img_Cup.enabled == false)
                    {
                        ClsImages.img_Cup.enabled = true;
                    }
                    ClsImages.img_Cup.sprite = ClsImages.Sprite_WinCup;
                }
                // First place adds 50 coins and 10 diamonds on top of the stored amounts, and the
                // labels are then refreshed from PlayerPrefs.
                coinsAmount += PlayerPrefs.GetInt("CoinsAmount") + 50;
                PlayerPrefs.SetInt("CoinsAmount", coinsAmount);
                DimandAmount += PlayerPrefs.GetInt("DiamandAmount") + 10;
                PlayerPrefs.SetInt("DiamandAmount",DimandAmount);
                // Concatenating string.Empty with 50 gives the text "50".
                ClsText.txt_CoinsRewarded.text = string.Empty + 50;
                FncCoinsText();
                // Only a career race records environment stars. The string saved by the mode
                // buttons is compared with the enum name.
                if (PlayerPrefs.GetString("SelectionMode") == ModeSelection.CareerMode.ToString())
                {
                    GenericSingleton<ScManager>.Instance.FnCheckEnvrionmentStars(PlayerPosition);
                }
                GenericSingleton<AudioHandler>.Instance.FncWiningSound();
                break;
            // Second place lights the first two stars and darkens the third, and all three
            // animate. Stars[0] to Stars[2] are indexed directly, so the array needs at least
            // three entries.
            case 2:
                ClsImages.Img_FinalPlayerPosition.sprite = ClsImages.Sprite_PlayerPositions[1];
                if(ClsImages.img_Cup.enabled == false)
                {
                    ClsImages.img_Cup.enabled = true;
                }
                ClsImages.img_Cup.sprite = ClsImages.Sprite_LossCup;
                StartCoroutine(StartSound(new int [2]));
                for (int i = 0; i < ClsImages.Stars.Length; i++)
                {
                    ClsImages.Stars[0].transform.GetChild(0).gameObject.SetActive(true);
                    ClsImages.Stars[1].transform.GetChild(0).gameObject.SetActive(true);
                    ClsImages.Stars[0].sprite = ClsImages.img_ShineSpriteStars;
                    ClsImages.Stars[1].sprite = ClsImages.img_ShineSpriteStars;
                    Animator AnimateStar = ClsImages.Stars[i].GetComponent<Animator>();
                    AnimateStar.SetBool("IsAnimate", true);
                    ClsImages.Stars[2].sprite = ClsImages.img_DarkSpriteStars;
                   
                }
                // Second place pays 30 coins and 5 diamonds.
                coinsAmount += PlayerPrefs.GetInt("CoinsAmount") + 30;
                PlayerPrefs.SetInt("CoinsAmount", coinsAmount);
                DimandAmount += PlayerPrefs.GetInt("DiamandAmount") + 5;
                PlayerPrefs.SetInt("DiamandAmount", DimandAmount);
                ClsText.txt_CoinsRewarded.text = string.Empty + 30;
                FncCoinsText();
                if (PlayerPrefs.GetString("SelectionMode") == ModeSelection.CareerMode.ToString())
                {
                    GenericSingleton<ScManager>.Instance.FnCheckEnvrionmentStars(PlayerPosition);
                }
                GenericSingleton<AudioHandler>.Instance.FncWiningSound();
                break;
            // Third place lights only the first star and darkens the other two. It pays 20 coins
            // and 3 diamonds.
            case 3:
                ClsImages.Img_FinalPlayerPosition.sprite = ClsImages.Sprite_PlayerPositions[2];
                if (ClsImages.img_Cup.enabled == false)
                {
                    ClsImages.img_Cup.enabled = true;
                }
                ClsImages.img_Cup.sprite = ClsImages.Sprite_LossCup;
                StartCoroutine(StartSound(new int[1]));
                for (int i = 0; i < ClsImages.Stars.Length; i++)
                {
                    ClsImages.Stars[0].transform.GetChild(0).gameObject.SetActive(true);
                    ClsImages.Stars[0].sprite = ClsImages.img_ShineSpriteStars;
                    Animator AnimateStar = ClsImages.Stars[i].GetComponent<Animator>();
                    AnimateStar.SetBool("IsAnimate", true);
                    ClsImages.Stars[1].sprite = ClsImages.img_DarkSpriteStars;
                    ClsImages.Stars[2].sprite = ClsImages.img_DarkSpriteStars;

                }
                coinsAmount += PlayerPrefs.GetInt("CoinsAmount") + 20;
                PlayerPrefs.SetInt("CoinsAmount", coinsAmount);
                DimandAmount += PlayerPrefs.GetInt("DiamandAmount") + 3;
                PlayerPrefs.SetInt("DiamandAmount", DimandAmount);
                ClsText.txt_CoinsRewarded.text = string.Empty + 20;
                FncCoinsText();
                if (PlayerPrefs.GetString("SelectionMode") == ModeSelection.CareerMode.ToString())
                {
                    GenericSingleton<ScManager>.Instance.FnCheckEnvrionmentStars(PlayerPosition);
                }
                GenericSingleton<AudioHandler>.Instance.FncWiningSound();
                break;
            // Fourth place hides the cup, darkens every star and pays nothing, and no winning
            // sound is played. Career mode still reports the position to ScManager.
            case 4:
                ClsImages.Img_FinalPlayerPosition.sprite = ClsImages.Sprite_PlayerPositions[3];
                ClsImages.img_Cup.enabled = false;
                
                for (int i = 0; i < ClsImages.Stars.Length; i++)
                {
                    ClsImages.Stars[i].sprite = ClsImages.img_DarkSpriteStars;
                    Animator AnimateStar = ClsImages.Stars[i].GetComponent<Animator>();
                    AnimateStar.SetBool("IsAnimate", true);
                }
                ClsText.txt_CoinsRewarded.text = " Zero";
                if (PlayerPrefs.GetString("SelectionMode") == ModeSelection.CareerMode.ToString())
                {
                    GenericSingleton<ScManager>.Instance.FnCheckEnvrionmentStars(PlayerPosition);
                }
                break;
                
        }

    }
    // Cancel count down timer on screen=================================
    IEnumerator FnCancleInvoke(int sec)
    {
        // WaitForSeconds counts scaled time. CancelInvoke with no arguments cancels every pending
        // Invoke on this component: the countdown ticks, and also a pending
        // FnAudioListnerBtnPaused.
        yield return new WaitForSeconds(sec);
        ClsPanles.pnl_text.SetActive(false);
        CancelInvoke();
        ClsVariables.CountDownAmount = DefaultCountDownAmount;
        // Stopping by name stops every FnCancleInvoke coroutine started by name on this component,
        // including copies started by later ticks.
        StopCoroutine("FnCancleInvoke");
    }
    // Mission Type Selection ================================================
    void FncMissionSelectionMode(string Modename)
    {
        // The mission panel is always shown. Career uses an array of panels, while the other two
        // modes use single panels. An unknown name leaves the sub-panels as they were.
        ClsPanles.pnl_MissionSelection.SetActive(true);
        switch (Modename)
        {
            case "Career":
                for (int i = 0; i < clsMissionSelectionData.pnl_CareerMode.Length; i++)
                {
                    clsMissionSelectionData.pnl_CareerMode[i].SetActive(true);
                }
                clsMissionSelectionData.pnl_SingleRaceMode.SetActive(false);
                clsMissionSelectionData.pnl_TimeTrailMode.SetActive(false);
                break;
            case "SingleRace":
                for (int i = 0; i < clsMissionSelectionData.pnl_CareerMode.Length; i++)
                {
                    clsMissionSelectionData.pnl_CareerMode[i].SetActive(false);
                }
                clsMissionSelectionData.pnl_SingleRaceMode.SetActive(true);
                clsMissionSelectionData.pnl_TimeTrailMode.SetActive(false);
                break;
            case "TimeTrail":
                for (int i = 0; i < clsMissionSelectionData.pnl_CareerMode.Length; i++)
                {
                    clsMissionSelectionData.pnl_CareerMode[i].SetActive(false);
                }
                clsMissionSelectionData.pnl_SingleRaceMode.SetActive(false);
                clsMissionSelectionData.pnl_TimeTrailMode.SetActive(true);
                break;
        }
    }
    // using Player Prefs to save coins ammount cache data ===========================================
    void FncCoinsText()
    {
        // Every coin and diamond label is refreshed from PlayerPrefs, not from the coinsAmount and
        // DimandAmount fields.
        for (int i = 0; i < ClsText.txtCoinsAmounts.Length; i++)
        {
            ClsText.txtCoinsAmounts[i].text = PlayerPrefs.GetInt("CoinsAmount").ToString();
        }
        for (int i = 0; i < ClsText.txtDiamandAmounts.Length; i++)
        {
            ClsText.txtDiamandAmounts[i].text = PlayerPrefs.GetInt("DiamandAmount").ToString();
        }
    }

    // Back Button In garage Account

    void FncScenePreviousButton()
    {
        // GarageBackButton at 0, including when it was never set, shows the main menu.
        if (PlayerPrefs.GetInt("GarageBackButton") == 0)
        {
            ClsPanles.pnl_MainManu.SetActive(true);
            ClsPanles.GarageCar.SetActive(true);
        }
        // On a return from the garage, the flag written by Btn_MainGarage or Btn_ModeGarage picks
        // the panel, and both flags are cleared. If neither is 1, no panel changes and
        // GarageBackButton stays 1.
        if (PlayerPrefs.GetInt("GarageBackButton") == 1)
        {
            if (PlayerPrefs.GetInt("GarageMainMenu") == 1)
            {
                ClsPanles.pnl_MainManu.SetActive(true);
                ClsPanles.GarageCar.SetActive(true);
                PlayerPrefs.SetInt("GarageMainMenu", 0);
                PlayerPrefs.SetInt("GarageBackButton", 0);
            }
            if (PlayerPrefs.GetInt("GarageModeSelection") == 1)
            {
                ClsPanles.pnl_MainManu.SetActive(false);
                ClsPanles.GarageCar.SetActive(false);
                ClsPanles.pnl_ModeSelection.SetActive(true);
                PlayerPrefs.SetInt("GarageBackButton", 0);
                PlayerPrefs.SetInt("GarageModeSelection", 0);
            }
        }
    }

    public void FncPlayGame()
    {
        // Activates the first child of this object's second child. The hierarchy order must stay
        // as it is.
        transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        // The starting count must be captured before InvokeRepeating, because the first tick fires
        // at time 0 and decrements it at once.
        DefaultCountDownAmount = ClsVariables.CountDownAmount;
        ClsPanles.pnl_text.SetActive(true);
        InvokeRepeating("FnCountDown",0,1);
        GenericSingleton<ScManager>.Instance.FncCameraHandler(false);
    }

    public void FncShowResultPanel()
    {
        // Public entry point that starts the result coroutine on this component, so it runs the
        // two-second delay and then the result screen.
        StartCoroutine(FncShowPanelResult());
    }
    // Finding Ui Buttons Using Switch Statment =================================
    public void FncUiButtonsHandler(Button button)
    {
        // Routing is by the clicked button's GameObject name. Renaming a button in a scene
        // silently drops its handling, and unknown names do nothing.
        switch (button.name)
        {
            // Main manue buttons ==========================================
            case "Btn_Home":
                SceneManager.LoadSceneAsync(ClsLoadSceneNames.SceneLoadMainMenu);
                break;
            case "Btn_SinglePlayer":
                ClsPanles.pnl_ModeSelection.SetActive(true);
                ClsPanles.pnl_MainManu.SetActive(false);
                ClsPanles.GarageCar.SetActive(false);
                break;
            case "Btn_MainCareerMode":
                FncMissionSelectionMode("Career");
                CurrentSelectionMode = ModeSelection.CareerMode;
                // The button must carry a previousPanel component. Otherwise GetComponent returns
                // null and reading Pre_PanelName throws.
                Pre_pnl_Name = button.GetComponent<previousPanel>().Pre_PanelName;
                if (ClsPanles.pnl_MainManu.activeInHierarchy == true)
                {
                  ClsPanles.pnl_MainManu.SetActive(false);
                }
                ClsPanles.pnl_ModeSelection.transform.GetChild(0).gameObject.SetActive(true);
                // Saved so the result panel in the gameplay scene knows whether to record career
                // stars.
                PlayerPrefs.SetString("SelectionMode", CurrentSelectionMode.ToString());
                break;
            case "Btn_ExitGame":
                if(ClsPanles.pnl_MainManu.activeInHierarchy == true)
                {
                    ClsPanles.pnl_MainManu.SetActive(false);
                }
                if(ClsPanles.pnl_Quit.activeInHierarchy == false)
                {
                    ClsPanles.pnl_Quit.SetActive(true);
                }
                break;

            // Mode Selecion Butons

            case "Btn_CareerMode":
                FncMissionSelectionMode("Career");
                CurrentSelectionMode = ModeSelection.CareerMode;
                Pre_pnl_Name = button.GetComponent<previousPanel>().Pre_PanelName;
                if (ClsPanles.pnl_MainManu.activeInHierarchy == true)
                {
                    ClsPanles.pnl_MainManu.SetActive(false);
                }
                ClsPanles.pnl_ModeSelection.transform.GetChild(0).gameObject.SetActive(true);
                PlayerPrefs.SetString("SelectionMode", CurrentSelectionMode.ToString());
                break;
            case "Btn_SingleRace":
                // Random.Range with int arguments excludes the maximum, so it returns 0 to 6. Each
                // of the seven tracks is equally likely, and each has a branch below.
                EnviName = (EnumEnviromentName)Random.Range(0,7);
                if(EnviName == EnumEnviromentName.AirPlane)
                {
                    ClsImages.SingleraceRandomEnviromentImage.sprite = ClsImages.AirPlane;
                    ClsText.txt_CountryName.text = "France";
                    ClsText.txt_TrackLenght.text = "45 m";
                    ClsText.txt_TrackType.text = "AirPlane";
                }
                else if (EnviName == EnumEnviromentName.CircleDesert)
                {
                    ClsImages.SingleraceRandomEnviromentImage.sprite = ClsImages.CircleDesert;
                    ClsText.txt_CountryName.text = "Egypt";
                    ClsText.txt_TrackLenght.text = "25 m";
                    ClsText.txt_TrackType.text = "Desert";
                }
                else if (EnviName == EnumEnviromentName.CircleTrack)
                {
                    ClsImages.SingleraceRandomEnviromentImage.sprite = ClsImages.CircleTrack;
                    ClsText.txt_CountryName.text = "Italy";
                    ClsText.txt_TrackLenght.text = "30 m";
                    ClsText.txt_TrackType.text = "Race Track";
                }
                else if (EnviName == EnumEnviromentName.PipeCity)
                {
                    ClsImages.SingleraceRandomEnviromentImage.sprite = ClsImages.PipeCity;
                    ClsText.txt_CountryName.text = "U.S.A";
                    ClsText.txt_TrackLenght.text = "54 m";
                    ClsText.txt_TrackType.text = "City";
                }
                else if (EnviName == EnumEnviromentName.RaceCity)
                {
                    ClsImages.SingleraceRandomEnviromentImage.sprite = ClsImages.RaceCity;
                    ClsText.txt_CountryName.text = "U.K";
                    ClsText.txt_TrackLenght.text = "54 m";
                    ClsText.txt_TrackType.text = " Race City";
                }
                else if (EnviName == EnumEnviromentName.RaceTrack)
                {
                    ClsImages.SingleraceRandomEnviromentImage.sprite = ClsImages.RaceTrack;
                    ClsText.txt_CountryName.text = "Australia";
                    ClsText.txt_TrackLenght.text = "60 m";
                    ClsText.txt_TrackType.text = " Racing Track";
                }
                else if (EnviName == EnumEnviromentName.Village)
                {
                    ClsImages.SingleraceRandomEnviromentImage.sprite = ClsImages.Village;
                    ClsText.txt_CountryName.text = "Maxico";
                    ClsText.txt_TrackLenght.text = "60 m";
                    ClsText.txt_TrackType.text = " Village ";
                }
                // Unlike the career buttons, this one leaves Pre_pnl_Name as it was, so the
                // mission back button follows whatever value it last held.
                FncMissionSelectionMode("SingleRace");
                CurrentSelectionMode = ModeSelection.SingleRace;
                    ClsPanles.pnl_ModeSelection.transform.GetChild(0).gameObject.SetActive(true);
                PlayerPrefs.SetString("SelectionMode", CurrentSelectionMode.ToString());
                break;
            case "Btn_TimeTrail":
                // Same random pick as single race, but it fills the time trial image and labels
                // instead.
                EnviName = (EnumEnviromentName)Random.Range(0,7);
                if (EnviName == EnumEnviromentName.AirPlane)
                {
                    ClsImages.TimeTrailraceRandomEnviromentImage.sprite = ClsImages.AirPlane;
                    ClsText.txt_TimeCountryName.text = "France";
                    ClsText.txt_TimeTrackLenght.text = "45 m";
                    ClsText.txt_TimeTrackType.text = "AirPlane";
                }
                else if (EnviName == EnumEnviromentName.CircleDesert)
                {
                    ClsImages.TimeTrailraceRandomEnviromentImage.sprite = ClsImages.CircleDesert;
                    ClsText.txt_TimeCountryName.text = "Egypt";
                    ClsText.txt_TimeTrackLenght.text = "25 m";
                    ClsText.txt_TimeTrackType.text = "Desert";
                }
                else if (EnviName == EnumEnviromentName.CircleTrack)
                {
                    ClsImages.TimeTrailraceRandomEnviromentImage.sprite = ClsImages.CircleTrack;
                    ClsText.txt_TimeCountryName.text = "Italy";
                    ClsText.txt_TimeTrackLenght.text = "30 m";
                    ClsText.txt_TimeTrackType.text = "Race Track";
                }
                else if (EnviName == EnumEnviromentName.PipeCity)
                {
                    ClsImages.TimeTrailraceRandomEnviromentImage.sprite = ClsImages.PipeCity;
                    ClsText.txt_TimeCountryName.text = "U.S.A";
                    ClsText.txt_TimeTrackLenght.text = "54 m";
                    ClsText.txt_TimeTrackType.text = "City";
                }
                else if (EnviName == EnumEnviromentName.RaceCity)
                {
                    ClsImages.TimeTrailraceRandomEnviromentImage.sprite = ClsImages.RaceCity;
                    ClsText.txt_TimeCountryName.text = "U.K";
                    ClsText.txt_TimeTrackLenght.text = "54 m";
                    ClsText.txt_TimeTrackType.text = " Race City";
                }
                else if (EnviName == EnumEnviromentName.RaceTrack)
                {
                    ClsImages.TimeTrailraceRandomEnviromentImage.sprite = ClsImages.RaceTrack;
                    ClsText.txt_TimeCountryName.text = "Australia";
                    ClsText.txt_TimeTrackLenght.text = "60 m";
                    ClsText.txt_TimeTrackType.text = " Racing Track";
                }
                else if (EnviName == EnumEnviromentName.Village)
                {
                    ClsImages.TimeTrailraceRandomEnviromentImage.sprite = ClsImages.Village;
                    ClsText.txt_TimeCountryName.text = "Maxico";
                    ClsText.txt_TimeTrackLenght.text = "60 m";
                    ClsText.txt_TimeTrackType.text = " Village ";
                }
                FncMissionSelectionMode("TimeTrail");
                CurrentSelectionMode = ModeSelection.TimeTrail;
                ClsPanles.pnl_ModeSelection.transform.GetChild(0).gameObject.SetActive(true);
                PlayerPrefs.SetString("SelectionMode", CurrentSelectionMode.ToString());
                break;
            // Back  Buttons to Mode Selecion ========================================

            case "Btn_ModeSelectionHome":
                ClsPanles.pnl_ModeSelection.SetActive(false);
                ClsPanles.pnl_MainManu.SetActive(true);
                ClsPanles.GarageCar.SetActive(true);
                break;
            
            // Mode Selection Buttons========================================
        
            
            case "Btn_SinglePlayerTime":
                // Has the same effect as Btn_TimeTrail: a random track on the time trial widgets
                // and TimeTrail mode saved.
                EnviName = (EnumEnviromentName)Random.Range(0, 7);
                if (EnviName == EnumEnviromentName.AirPlane)
                {
                    ClsImages.TimeTrailraceRandomEnviromentImage.sprite = ClsImages.AirPlane;
                    ClsText.txt_TimeCountryName.text = "France";
                    ClsText.txt_TimeTrackLenght.text = "45 m";
                    ClsText.txt_TimeTrackType.text = "AirPlane";
                }
                else if (EnviName == EnumEnviromentName.CircleDesert)
                {
                    ClsImages.TimeTrailraceRandomEnviromentImage.sprite = ClsImages.CircleDesert;
                    ClsText.txt_TimeCountryName.text = "Egypt";
                    ClsText.txt_TimeTrackLenght.text = "25 m";
                    ClsText.txt_TimeTrackType.text = "Desert";
                }
                else if (EnviName == EnumEnviromentName.CircleTrack)
                {
                    ClsImages.TimeTrailraceRandomEnviromentImage.sprite = ClsImages.CircleTrack;
                    ClsText.txt_TimeCountryName.text = "Italy";
                    ClsText.txt_TimeTrackLenght.text = "30 m";
                    ClsText.txt_TimeTrackType.text = "Race Track";
                }
                else if (EnviName == EnumEnviromentName.PipeCity)
                {
                    ClsImages.TimeTrailraceRandomEnviromentImage.sprite = ClsImages.PipeCity;
                    ClsText.txt_TimeCountryName.text = "U.S.A";
                    ClsText.txt_TimeTrackLenght.text = "54 m";
                    ClsText.txt_TimeTrackType.text = "City";
                }
                else if (EnviName == EnumEnviromentName.RaceCity)
                {
                    ClsImages.TimeTrailraceRandomEnviromentImage.sprite = ClsImages.RaceCity;
                    ClsText.txt_TimeCountryName.text = "U.K";
                    ClsText.txt_TimeTrackLenght.text = "54 m";
                    ClsText.txt_TimeTrackType.text = " Race City";
                }
                else if (EnviName == EnumEnviromentName.RaceTrack)
                {
                    ClsImages.TimeTrailraceRandomEnviromentImage.sprite = ClsImages.RaceTrack;
                    ClsText.txt_TimeCountryName.text = "Australia";
                    ClsText.txt_TimeTrackLenght.text = "60 m";
                    ClsText.txt_TimeTrackType.text = " Racing Track";
                }
                else if (EnviName == EnumEnviromentName.Village)
                {
                    ClsImages.TimeTrailraceRandomEnviromentImage.sprite = ClsImages.Village;
                    ClsText.txt_TimeCountryName.text = "Maxico";
                    ClsText.txt_TimeTrackLenght.text = "60 m";
                    ClsText.txt_TimeTrackType.text = " Village ";
                }
                FncMissionSelectionMode("TimeTrail");
                CurrentSelectionMode = ModeSelection.TimeTrail;
                ClsPanles.pnl_ModeSelection.transform.GetChild(0).gameObject.SetActive(true);
                PlayerPrefs.SetString("SelectionMode",CurrentSelectionMode.ToString());
                break;
             case "Btn_StartRace":
                // For single race and time trial, the track reaches the loading scene only through
                // this key. Career tracks are written by FncGetEnviroment instead.
                PlayerPrefs.SetString("TrackName", EnviName.ToString());
                SceneManager.LoadSceneAsync(ClsLoadSceneNames.SceneLoadingScene);
                break;
                     
                //Paused Methods for Play Scene

            case "Btn_Paused":
                // Music volume is restored from the saved slider value unless that value is 0. The
                // on-screen controls are hidden, and the listener and time are frozen 0.1 seconds
                // later.
                if (PlayerPrefs.GetFloat("MusicSliderValue") != 0)
                {
                    GenericSingleton<AudioHandler>.Instance.MusicAudioSource.volume = PlayerPrefs.GetFloat("MusicSliderValue");
                }
                GenericSingleton<ScManager>.Instance.ClsRcc_Data.ControllerButtons.SetActive(false);
                ClsPanles.pnl_Paused.SetActive(true);
                Invoke("FnAudioListnerBtnPaused",0.1f);
                    break;
            case "Btn_Resume":
                // Time is restored first. Gameplay music is disabled when music is saved at 0, and
                // the listener is unpaused unless both volumes are 0, the same rule GamePlay uses
                // on load.
                if (Time.timeScale < 1)
                {
                    Time.timeScale = 1;
                }
                if(PlayerPrefs.GetFloat("MusicSliderValue") == 0)
                {
                    GenericSingleton<ScManager>.Instance.ClsGameObjects._GamePlayMusic.enabled = false;
                }
                if(PlayerPrefs.GetFloat("SoundSliderValue") != 0 || PlayerPrefs.GetFloat("MusicSliderValue") != 0)
                {
                    AudioListener.pause = false;
                }
                GenericSingleton<ScManager>.Instance.ClsRcc_Data.ControllerButtons.SetActive(true);
                ClsPanles.pnl_Paused.SetActive(false);
                break;
            case "Btn_MainMenu":
                // timeScale is global and carries across scene loads, so it is reset before
                // leaving a paused game.
                if(Time.timeScale < 1)
                {
                    Time.timeScale = 1;
                }
                SceneManager.LoadSceneAsync(ClsLoadSceneNames.SceneLoadMainMenu);
                break;

                // Back Buttons From Mission Button
            case "Back_Btn_MissionSelection":
                // The string comparisons must match the Pre_PanelName values set on the buttons,
                // spelling included. Any other value falls back to the main menu.
                if (Pre_pnl_Name == "MainMenu")
                {
                    if (ClsPanles.pnl_MainManu.activeInHierarchy == false)
                    {
                        ClsPanles.pnl_MainManu.SetActive(true);
                    }
                }
                else if (Pre_pnl_Name == "ModeSelcetion")
                {
                    if (ClsPanles.pnl_MissionSelection.activeInHierarchy == false)
                    {
                        ClsPanles.pnl_ModeSelection.SetActive(true);
                    }
                }
                else
                {
                    if (ClsPanles.pnl_MainManu.activeInHierarchy == false)
                    {
                        ClsPanles.pnl_MainManu.SetActive(true);
                    }
                }

                // The mission panel is hidden in every branch, after the previous panel has been
                // handled.
                ClsPanles.pnl_MissionSelection.SetActive(false);
               
                break;
        
              //Garage Button
                   case "Btn_MainGarage":
                // These flags are read back by FncScenePreviousButton when the main menu scene is
                // enabled again, to reopen the panel the garage was entered from.
                PlayerPrefs.SetInt("GarageMainMenu", 1);
                SceneManager.LoadSceneAsync(ClsLoadSceneNames.SceneCarSelection);
                 break;
            case "Btn_ModeGarage":
                PlayerPrefs.SetInt("GarageModeSelection", 1);
                SceneManager.LoadSceneAsync(ClsLoadSceneNames.SceneCarSelection);
                break;

                //Setting Panel Button 
            case "Btn_Setting":
                // Settings hides the main menu, mission and mode panels. Back_Btn_Setting below
                // always returns to the main menu, whichever of these was open.
                ClsPanles.pnl_Setting.SetActive(true);
                if (ClsPanles.pnl_MainManu.activeInHierarchy == true)
                {
                    ClsPanles.pnl_MainManu.SetActive(false);
                }
                if(ClsPanles.pnl_MissionSelection.activeInHierarchy == true)
                {
                    ClsPanles.pnl_MissionSelection.SetActive(false);
                }
                if (ClsPanles.pnl_ModeSelection.activeInHierarchy == true)
                {
                    ClsPanles.pnl_ModeSelection.SetActive(false);
                }
                break;
            case "Back_Btn_Setting":
                ClsPanles.pnl_Setting.SetActive(false);
                if (ClsPanles.pnl_MainManu.activeInHierarchy == false)
                {
                    ClsPanles.pnl_MainManu.SetActive(true);
                    ClsPanles.GarageCar.SetActive(true);
                }
                break;
            case "Btn_MoreGames":
                // Opens an external store page through the platform's URL handler.
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio+Games");
                break;
            case "Btn_RateUs":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.skid.chase.racing.rally");
                break;
            case "Btn_PrivacyPolicy":
                Application.OpenURL("https://samplestudio.example/");
                break;

                // Quit Panel Buttons
            case "btn_Yes":
                // Application.Quit has no effect inside the Unity editor.
                Application.Quit();
                break;
            case "btn_No":
                ClsPanles.pnl_Quit.SetActive(false);
                if (ClsPanles.pnl_MainManu.activeInHierarchy == false)
                {
                    ClsPanles.pnl_MainManu.SetActive(true);
                }
                break;
            case "Btn_CarrerContinue":
                // Sets the continue flag that OnEnable reads, then reloads the main menu scene so
                // that load opens career mission selection.
                PlayerPrefs.SetInt("ClickBtnContinue", 1);
                SceneManager.LoadSceneAsync(ClsLoadSceneNames.SceneLoadMainMenu);
                break;
        }

    }

    // On click Enviroment selection scene button this event will start =================================
    public void FncGetEnviroment(Button Btn_Enviroment)
    {
        // Every case does the same thing: it copies the track enum and ButtonId from the button's
        // EnviromentName component into PlayerPrefs. A name not listed writes nothing, and the
        // previously stored TrackName is used.
        ClsPanles.pnl_MissionSelection.transform.GetChild(0).gameObject.SetActive(true);
        switch (Btn_Enviroment.name)
        {
            case "Btn_Village":
                PlayerPrefs.SetString("TrackName", Btn_Enviroment.GetComponent<EnviromentName>()._SelectedEnumEnviromentName.ToString());
                PlayerPrefs.SetInt("ButtonId", Btn_Enviroment.GetComponent<EnviromentName>().ButtonId);
                break;
            case "Btn_RaceTrack":
                PlayerPrefs.SetString("TrackName", Btn_Enviroment.GetComponent<EnviromentName>()._SelectedEnumEnviromentName.ToString());
                PlayerPrefs.SetInt("ButtonId", Btn_Enviroment.GetComponent<EnviromentName>().ButtonId);
                break;
            case "Btn_RaceCircleTrack":
                PlayerPrefs.SetString("TrackName", Btn_Enviroment.GetComponent<EnviromentName>()._SelectedEnumEnviromentName.ToString());
                PlayerPrefs.SetInt("ButtonId", Btn_Enviroment.GetComponent<EnviromentName>().ButtonId);
                break;
            case "Btn_PipeCity":
                PlayerPrefs.SetString("TrackName", Btn_Enviroment.GetComponent<EnviromentName>()._SelectedEnumEnviromentName.ToString());
                PlayerPrefs.SetInt("ButtonId", Btn_Enviroment.GetComponent<EnviromentName>().ButtonId);
                break;
            case "Btn_RaceCircleDesert":
                PlayerPrefs.SetString("TrackName", Btn_Enviroment.GetComponent<EnviromentName>()._SelectedEnumEnviromentName.ToString());
                PlayerPrefs.SetInt("ButtonId", Btn_Enviroment.GetComponent<EnviromentName>().ButtonId);
                break;
            case "Btn_RaceCity":
                PlayerPrefs.SetString("TrackName", Btn_Enviroment.GetComponent<EnviromentName>()._SelectedEnumEnviromentName.ToString());
                PlayerPrefs.SetInt("ButtonId", Btn_Enviroment.GetComponent<EnviromentName>().ButtonId);
                break;
            case "Btn_AirPlane":
                PlayerPrefs.SetString("TrackName", Btn_Enviroment.GetComponent<EnviromentName>()._SelectedEnumEnviromentName.ToString());
                PlayerPrefs.SetInt("ButtonId", Btn_Enviroment.GetComponent<EnviromentName>().ButtonId);
                break;
        }
        // This reads the Button component's enabled flag, not its interactable state. A disabled
        // component writes the keys but loads no scene.
        if (Btn_Enviroment.enabled == true)
        {
            SceneManager.LoadSceneAsync(ClsLoadSceneNames.SceneLoadingScene);
        }
    }


    //Restart Game method using SceneManager====================
    public void FncRestartGame()
    {
        // Resets a paused timeScale of 0 before reloading, because timeScale is global and would
        // otherwise freeze the restarted race.
        if (Time.timeScale < 1)
        {
            Time.timeScale = 1;
        }
        SceneManager.LoadSceneAsync(ClsLoadSceneNames.SceneGamePlay);
    }
    public void FnOnClickButton()
    {
        GenericSingleton<AudioHandler>.Instance.FnSoundButtonClick();
    }
    // Sliders on Valeu change . on Valeu change===============================

    public void FncOnMusicValueChange()
    {
        // Marks that the player has touched a slider, so Start restores the saved values from now
        // on instead of resetting to 1.
        if (PlayerPrefs.GetInt("AudioFirstChange") == 0)
        {
            PlayerPrefs.SetInt("AudioFirstChange", 1);
        }
        float CurrentMusicValue = ClsImages.MusicSlider.value;
        PlayerPrefs.SetFloat("MusicSliderValue",CurrentMusicValue);
        // The value is written to PlayerPrefs and then read back into the music source, so the
        // saved and audible volumes stay equal.
        GenericSingleton<AudioHandler>.Instance.MusicAudioSource.volume = PlayerPrefs.GetFloat("MusicSliderValue");
      
    }
    public void FncOnSoundValueChange()
    {
        if (PlayerPrefs.GetInt("AudioFirstChange") == 0)
        {
            PlayerPrefs.SetInt("AudioFirstChange", 1);
        }
        float CurrentSoundValue = ClsImages.SoundSlider.value;
        PlayerPrefs.SetFloat("SoundSliderValue", CurrentSoundValue);
        // Same pattern for effects: the saved value drives the sound source that plays the
        // countdown and star clips.
        GenericSingleton<AudioHandler>.Instance.SoundAudioSource.volume = PlayerPrefs.GetFloat("SoundSliderValue");
    }
    public void FncIncreaseMoneyInBank()
    {
        // Adds 3 diamonds to the stored total and refreshes this object's labels.
        PlayerPrefs.SetInt("DiamandAmount", PlayerPrefs.GetInt("DiamandAmount") + 3);
        FncCoinsText();
        // An RCC_CarSelectionExample must exist in the loaded scenes. FindObjectOfType returns
        // null otherwise, and the loop below throws.
        RCC_CarSelectionExample CarSelection = FindObjectOfType<RCC_CarSelectionExample>();
        for (int i = 0; i < CarSelection._ClsText.txt_DiamandAmount.Length; i++)
        {
            CarSelection._ClsText.txt_DiamandAmount[i].text = PlayerPrefs.GetInt("DiamandAmount").ToString();
        }
    }
  
  
}
