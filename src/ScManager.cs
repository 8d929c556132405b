/*
 * Builds a race scene and tracks the player's state during it. Start instantiates the environment
 * prefab whose enum name matches the stored TrackName, or the test environment. It then spawns the
 * chosen vehicle at a random start point. In SingleRace and CareerMode it also fills the remaining
 * start points with AI cars. The player car starts kinematic with its controller disabled until
 * FncCarsHandling enables it. After UiManager reports the game started, Update runs the clear-time
 * clock and FixedUpdate drains a reset timer while wheels are airborne, raising a stuck flag for
 * SpawnHandler; finish and star results go to PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// FncSelectVehical uses the stored SelectedVehical value to index spawnableVehicles and appends
/// that prefab to ListSpawnedVehicles. It then reads element 0 of that list as the player prefab.
/// </summary>
[System.Serializable]
public class SelectVehical
{
    public RCC_CarControllerV3[] spawnableVehicles;
    public List<RCC_CarControllerV3> ListSpawnedVehicles = new List<RCC_CarControllerV3>();
}

/// <summary>
/// Holds one AI prefab array per environment. FncSpawnAiCars picks the array that matches the
/// loaded environment and places prefab i on spawn point i.
/// </summary>
[System.Serializable]
public class _GameObjects
{
    public GameObject[] CityAiCars;
    public GameObject[] PipeCityAiCars;
    public GameObject[] AirPlaneAiCars;
    public GameObject[] VillageAiCars;
    public GameObject[] RaceTrackAiCars;
    public GameObject[] CircleTrackAiCars;
    public GameObject[] DesertAiCars;

    /// <summary>
    /// FncSelectVehical overwrites this with the chosen prefab, not the spawned instance; the
    /// instance is kept in PlayerCarClone.
    /// </summary>
    public GameObject PlayerCar;
    public GameObject MiniMap;
    public AudioSource _GamePlayMusic;
}

[System.Serializable]
public class _GetScripts
{
    public RCC_CarControllerV3 Script_RccCarControllerV3;

}



[System.Serializable]
public class _Myvariables
{
    public int TotalLaps = 0;

    public int Currentlap;

    /// <summary>
    /// Mirrors CollidersHandler.CurrentCollider; SpawnHandler writes it each time the player passes
    /// a checkpoint.
    /// </summary>
    public int _CurrentCollider = 0;

    /// <summary>
    /// Countdown in seconds before the player counts as stuck. Start copies the inspector value
    /// into DefaultResetTime so the countdown can be refilled.
    /// </summary>
    public float ResetTime;

    [HideInInspector]
    public float DefaultResetTime = 0f;


    /// <summary>
    /// One-based finishing place written by FncGetPlayerPosition. It stays 0 until that method
    /// runs.
    /// </summary>
    public int PlayerPosition = 0;

    public _bool clsBooleans;

}

/// <summary>
/// The wheel flags are refreshed each physics step. IsPlayerStuck and IsResetComplete form a
/// handshake: ScManager sets both when the timer runs out, and SpawnHandler clears both after
/// moving the car. While IsResetComplete stays true, the countdown does not run.
/// </summary>
[System.Serializable]
public class _bool
{
    public bool Back_LeftWheelIsGrounded;
    public bool Back_RightWheelIsGrounded;

    public bool Front_LeftWheelIsGrounded;

    public bool Front_RightWheelIsGrounded;
    [Space]
    public bool IsPlayerReached = false;

    public bool IsResetComplete = false;
    public bool IsPlayerStuck = false;
    [Space]
    public bool isTestMode;
}

[System.Serializable]

public class Enviroments
{
    /// <summary>
    /// Receives the start points of the spawned environment. The player's start point is removed
    /// before AI cars are placed, so no AI car spawns on top of the player.
    /// </summary>
    public List<GameObject> ListSpawnPoint;
    public GameObject SelectedEnviroment;
    public EnviromentHandler EnviromentHandlerScript;
    public GameObject[] EnviromentPrefabs;
    public GameObject TestEnviroment;
    [Header("Text")]
    public TMPro.TMP_Text TimeShow;
    public TMPro.TMP_Text txt_lapCountAmount;
    public TMPro.TMP_Text txt_PlayerPosition;
    
    /// <summary>
    /// Seconds added each frame after the game starts; FnModeTimeTrail formats it for the clock.
    /// </summary>
    public float EnvClearTime;
    public int FinalTime;
    [Header("Images")]
    public UnityEngine.UI.Image Img_LapCount;
    public UnityEngine.UI.Image Img_PlayerPosition;
}

/// <summary>
/// The RCC camera and canvas are switched on and off together, always opposite to the environment's
/// animated camera.
/// </summary>
[System.Serializable]
public class RCC_Data
{
    public RCC_Camera RccCameraScript;
    [Space]
    public Camera RCC_Camera;
    [Space]
    public Canvas RCC_Canvas;
    [Space]
    public GameObject ControllerButtons;
}


[System.Serializable]
public class SkyBoxMaterials
{
    public Material CircleEnviromentSkyBox;
    public Material DefaultSkybox;
}
/// <summary>
/// Other scripts reach this component through ScManager.Instance. FncSetVehicalOnStart fills
/// PlayerCarClone, ClsGetScripts and myrigidbody at start.
/// </summary>
public class ScManager : GenericSingleton<ScManager>
{
    [Space]
    public GameObject PlayerCarClone;
    [Space]
    public List<GameObject> SpawnAiCars;
    [Space]

    public SelectVehical ClsSelectVehical;
    [Space]
    public _GameObjects ClsGameObjects;
    [HideInInspector]
    public _GetScripts ClsGetScripts;
    [HideInInspector]
    public Rigidbody myrigidbody;
    [Space]
    public _Myvariables ClsMyvariables;
    [Space]
    public Enviroments ClsEnviroments;
    [Space]
    public RCC_Data ClsRcc_Data;
    [Space]
    public SkyBoxMaterials clsSkyBoxMaterials;
    [Space]
    public EnumEnviromentName EnumSelectedEnvironment;
    static int ButtonId;
    private int CurrentMissionId;
    /// <summary>
    /// Holds the last formatted clock text; ConvertToWatchTime overwrites it and returns it.
    /// </summary>
    string strWatchTime = "00:00";


    /// <summary>
    /// PlayerPrefs.GetFloat returns 0 for a missing key, so the music is also off when no slider
    /// value was ever saved. The clock stays hidden until time-trial mode shows it, and the minimap
    /// is forced on.
    /// </summary>
    void OnEnable()
    {
        if (PlayerPrefs.GetFloat("MusicSliderValue") == 0)
        {
            ClsGameObjects._GamePlayMusic.enabled = false;
        }
        ClsEnviroments.TimeShow.transform.gameObject.SetActive(false);

        if (!ClsGameObjects.MiniMap.activeInHierarchy)
        {
            ClsGameObjects.MiniMap.SetActive(true);
        }
    }
    /// <summary>
    /// The environment must be spawned first. The vehicle step reads its EnviromentHandler start
    /// points and the ListSpawnPoint entries added during spawning. DefaultResetTime is captured
    /// before any physics step has drained ResetTime.
    /// </summary>
    void Start()
    {
        FncSelectEnviroment();
        FncSelectVechical();
        ClsMyvariables.DefaultResetTime = ClsMyvariables.ResetTime;
        ClsMyvariables.clsBooleans.IsPlayerReached = false;

    }

    void Update()
    {
        FnModeTimeTrail();
    }

    /// <summary>
    /// The wheel check is gated on game start so the stuck countdown does not run during the intro.
    /// </summary>
    void FixedUpdate()
    {
        if (UiManager.Instance.ClsBooleans.IsGameStart)
            FncheckWheelHitGround();
    }

    /// <summary>
    /// With true, every AI car gets its RCC_AICarController enabled; with false, its GameObject is
    /// deactivated. The player flag either enables the RCC controller or deactivates the clone.
    /// </summary>
    public void FncCarsHandling(bool isAiCarActive, bool isPlayerCarActive)
    {
        if (isAiCarActive)
        {
            for (int i = 0; i < SpawnAiCars.Count; i++)
            {
                foreach (GameObject CarClone in SpawnAiCars)
                {
                    CarClone.GetComponent<RCC_AICarController>().enabled = true;
                }
            }
        }
        if (isPlayerCarActive)
        {
            ClsGetScripts.Script_RccCarControllerV3.enabled = true;
            // Invoke looks the method up by its string name, so renaming FncActivePositionPanel
            // stops the lap and position images from appearing, with no compile error.
            Invoke("FncActivePositionPanel", 2.0f);
        }


        if (!isAiCarActive)
        {
            for (int i = 0; i < SpawnAiCars.Count; i++)
            {
                foreach (GameObject CarClone in SpawnAiCars)
                {
                    CarClone.SetActive(false);
                }
            }
        }
        if (!isPlayerCarActive)
        {
            PlayerCarClone.SetActive(false);
        }
    }

    /// <summary>
    /// Each branch compares the stored SelectionMode string with an enum name. SingleRace and
    /// TimeTrail both hide the career continue button, show the result panel and hide the minimap.
    /// </summary>
    public void FncCheckWiningCondition()
    {
        if (PlayerPrefs.GetString("SelectionMode") == ModeSelection.SingleRace.ToString())
        {
            UiManager.Instance.Btn_CarrerContinue.SetActive(false);
            UiManager.Instance.FncShowResultPanel();
            ClsGameObjects.MiniMap.SetActive(false);
        }

        if (PlayerPrefs.GetString("SelectionMode") == ModeSelection.TimeTrail.ToString())
        {
            UiManager.Instance.Btn_CarrerContinue.SetActive(false);
            UiManager.Instance.FncShowResultPanel();
            ClsGameObjects.MiniMap.SetActive(false);
        }

        if (PlayerPrefs.GetString("SelectionMode") == ModeSelection.CareerMode.ToString())
        {
            // A finish in the top three (position 1 to 3) unlocks the mission after the stored
            // ButtonId; missions already unlocked stay unlocked.
            if (ClsMyvariables.PlayerPosition <= 3)
            {
                PlayerPrefs.SetInt("MissionUnlocked", Mathf.Max(PlayerPrefs.GetInt("MissionUnlocked"), PlayerPrefs.GetInt("ButtonId") + 1));
            }
            UiManager.Instance.FncShowResultPanel();
            // PlayerPosition starts at 0, so a race that never reported a place still counts as
            // top three here. It still unlocks and shows the continue button.
            if (ClsMyvariables.PlayerPosition > 3)
            {

                if (UiManager.Instance.Btn_CarrerContinue.activeInHierarchy)
                {
                    UiManager.Instance.Btn_CarrerContinue.SetActive(false);
                }


            }
            else
            {
                if (!UiManager.Instance.Btn_CarrerContinue.activeInHierarchy)
                {
                    UiManager.Instance.Btn_CarrerContinue.SetActive(true);
                }
            }
            ClsGameObjects.MiniMap.SetActive(false);

        }
    }
    /// <summary>
    /// Does nothing if the environment has no AnimatedCamera, leaving the RCC camera and canvas as
    /// they were. Passing true shows the animated camera and hides the RCC ones; passing false does
    /// the reverse.
    /// </summary>
    public void FncCameraHandler(bool IsAnimCamera)
    {
        if (ClsEnviroments.SelectedEnviroment.GetComponent<EnviromentHandler>().AnimatedCamera != null)
        {
            if (IsAnimCamera)
            {
                ClsEnviroments.SelectedEnviroment.GetComponent<EnviromentHandler>().AnimatedCamera.transform.gameObject.SetActive(true);
                ClsEnviroments.SelectedEnviroment.GetComponent<EnviromentHandler>().AnimatedCamera.enabled = true;
                FncRCC_CanvasCameraHandler(false);
            }
            if (!IsAnimCamera)
            {
                ClsEnviroments.SelectedEnviroment.GetComponent<EnviromentHandler>().AnimatedCamera.enabled = false;
                ClsEnviroments.SelectedEnviroment.GetComponent<EnviromentHandler>().AnimatedCamera.transform.gameObject.SetActive(false);
                FncRCC_CanvasCameraHandler(true);
            }
        }
    }

    /// <summary>
    /// For example, Currentlap 2 and TotalLaps 3 give "2 / 3". This only redraws the label;
    /// Currentlap is updated elsewhere.
    /// </summary>
    public void FnLapCountText()
    {
        ClsEnviroments.txt_lapCountAmount.text = ClsMyvariables.Currentlap + " / " + ClsMyvariables.TotalLaps;
    }
    /// <summary>
    /// Takes a zero-based place. For example, 0 gives "1ST" and 3 gives "4TH". Any other index
    /// leaves the label unchanged but still stores index + 1, so 5 stores PlayerPosition 6.
    /// </summary>
    public void FncGetPlayerPosition(int positon)
    {
        switch (positon)
        {
            case 0:
                ClsEnviroments.txt_PlayerPosition.text = (positon + 1).ToString() + "ST";
                break;
            case 1:
                ClsEnviroments.txt_PlayerPosition.text = (positon + 1).ToString() + "ND";
                break;
            case 2:
                ClsEnviroments.txt_PlayerPosition.text = (positon + 1).ToString() + "RD";
                break;
            case 3:
                ClsEnviroments.txt_PlayerPosition.text = (positon + 1).ToString() + "TH";
                break;
        }
        ClsMyvariables.PlayerPosition = positon + 1;
    }
    /// <summary>
    /// Both components always take the same state.
    /// </summary>
    public void FncRCC_CanvasCameraHandler(bool isTrue)
    {
        ClsRcc_Data.RCC_Camera.enabled = isTrue;
        ClsRcc_Data.RCC_Canvas.enabled = isTrue;
    }
    public void FnCheckEnvrionmentStars(int Position)
    {
        // The key joins the track enum name with a suffix, so each track keeps its own best
        // (lowest) finishing place; a worse place later leaves it.
        if (PlayerPrefs.GetInt(EnumSelectedEnvironment + "StarID") == 0 || Position < PlayerPrefs.GetInt(EnumSelectedEnvironment + "StarID"))
        {
            PlayerPrefs.SetInt(EnumSelectedEnvironment + "StarID", Position);
        }
        // Stars come from the stored best place, not from this race's Position.
        FncCheckGetStars();
    }

    /// <summary>
    /// Each airborne wheel subtracts one full fixed step, so the timer drains faster with more
    /// wheels in the air. For example, with DefaultResetTime 3 and a 0.02 s step, one wheel off the
    /// ground takes 150 steps. All four off takes 0.08 per step, about 38 steps. The timer refills
    /// only when all four wheels touch the ground together.
    /// </summary>
    void FncheckWheelHitGround()
    {
        ClsMyvariables.clsBooleans.Front_LeftWheelIsGrounded = ClsGetScripts.Script_RccCarControllerV3.FrontLeftWheelCollider.isGrounded;
        ClsMyvariables.clsBooleans.Front_RightWheelIsGrounded = ClsGetScripts.Script_RccCarControllerV3.FrontRightWheelCollider.isGrounded;
        ClsMyvariables.clsBooleans.Back_LeftWheelIsGrounded = ClsGetScripts.Script_RccCarControllerV3.RearLeftWheelCollider.isGrounded;
        ClsMyvariables.clsBooleans.Back_RightWheelIsGrounded = ClsGetScripts.Script_RccCarControllerV3.RearRightWheelCollider.isGrounded;
        if (ClsMyvariables.clsBooleans.Front_RightWheelIsGrounded &&
                 ClsMyvariables.clsBooleans.Front_LeftWheelIsGrounded &&
                 ClsMyvariables.clsBooleans.Back_LeftWheelIsGrounded &&
                 ClsMyvariables.clsBooleans.Back_RightWheelIsGrounded)
        {
            ClsMyvariables.ResetTime = ClsMyvariables.DefaultResetTime;
        }
        if (!ClsMyvariables.clsBooleans.Front_LeftWheelIsGrounded)
        {
            if (!ClsMyvariables.clsBooleans.IsResetComplete)
            {
                ClsMyvariables.ResetTime -= Time.fixedDeltaTime;
                // The first check that reaches zero sets IsResetComplete, so the later wheel
                // checks in this step are skipped. The refilled timer then stays frozen until
                // SpawnHandler clears the flag.
                if (ClsMyvariables.ResetTime <= 0)
                {
                    ClsMyvariables.clsBooleans.IsPlayerStuck = true;
                    ClsMyvariables.clsBooleans.IsResetComplete = true;
                    ClsMyvariables.ResetTime = ClsMyvariables.DefaultResetTime;
                }
            }
        }
        if (!ClsMyvariables.clsBooleans.Front_RightWheelIsGrounded)
        {
            if (!ClsMyvariables.clsBooleans.IsResetComplete)
            {
                ClsMyvariables.ResetTime -= Time.fixedDeltaTime;
                if (ClsMyvariables.ResetTime <= 0)
                {
                    ClsMyvariables.clsBooleans.IsPlayerStuck = true;
                    ClsMyvariables.clsBooleans.IsResetComplete = true;
                    ClsMyvariables.ResetTime = ClsMyvariables.DefaultResetTime;
                }
            }
        }
        if (!ClsMyvariables.clsBooleans.Back_LeftWheelIsGrounded)
        {
            if (!ClsMyvariables.clsBooleans.IsResetComplete)
            {
                ClsMyvariables.ResetTime -= Time.fixedDeltaTime;
                if (ClsMyvariables.ResetTime <= 0)
                {
                    ClsMyvariables.clsBooleans.IsPlayerStuck = true;
                    ClsMyvariables.clsBooleans.IsResetComplete = true;
                    ClsMyvariables.ResetTime = ClsMyvariables.DefaultResetTime;
                }
            }
        }
        if (!ClsMyvariables.clsBooleans.Back_RightWheelIsGrounded)
        {
            if (!ClsMyvariables.clsBooleans.IsResetComplete)
            {
                ClsMyvariables.ResetTime -= Time.fixedDeltaTime;
                if (ClsMyvariables.ResetTime <= 0)
                {
                    ClsMyvariables.clsBooleans.IsPlayerStuck = true;
                    ClsMyvariables.clsBooleans.IsResetComplete = true;
                    ClsMyvariables.ResetTime = ClsMyvariables.DefaultResetTime;
                }
            }
        }

    }
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when SelectedVehical was never saved. An index past the end of
    /// spawnableVehicles throws IndexOutOfRangeException.
    /// </summary>
    void FncSelectVechical()
    {
        int index = PlayerPrefs.GetInt("SelectedVehical");
        ClsSelectVehical.ListSpawnedVehicles.Add(ClsSelectVehical.spawnableVehicles[index]);
        ClsGameObjects.PlayerCar = ClsSelectVehical.ListSpawnedVehicles[0].gameObject;
        FncSetVehicalOnStart();
    }
    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so index always falls inside
    /// StartPoints. The chosen point is removed from ListSpawnPoint before FncCheckSelectionMode
    /// spawns AI cars.
    /// </summary>
    void FncSetVehicalOnStart()
    {
        int index = Random.Range(0, ClsEnviroments.EnviromentHandlerScript.StartPoints.Length);
        ClsEnviroments.ListSpawnPoint.Remove(ClsEnviroments.EnviromentHandlerScript.StartPoints[index].gameObject);

        FncCheckSelectionMode();

        PlayerCarClone = Instantiate(ClsGameObjects.PlayerCar, ClsEnviroments.EnviromentHandlerScript.StartPoints[index].position,
        ClsEnviroments.EnviromentHandlerScript.StartPoints[index].rotation);
        PlayerCarClone.GetComponent<Velnotia.PositionSystem.CarHandler>().enabled = true;

        ClsGetScripts.Script_RccCarControllerV3 = PlayerCarClone.GetComponent<RCC_CarControllerV3>();
        // The controller stays off and the rigidbody kinematic, so the car holds its start pose
        // until FncCarsHandling enables the controller.
        ClsGetScripts.Script_RccCarControllerV3.enabled = false;


        ClsRcc_Data.RccCameraScript.playerCar = PlayerCarClone.GetComponent<RCC_CarControllerV3>();
        myrigidbody = PlayerCarClone.GetComponent<Rigidbody>();
        myrigidbody.isKinematic = true;
    }
    /// <summary>
    /// Each prefab whose enum name equals the stored TrackName is spawned. If two prefabs matched,
    /// both would be instantiated, and the last one would end up in SelectedEnviroment.
    /// </summary>
    void FncSelectEnviroment()
    {

        if (ClsMyvariables.clsBooleans.isTestMode)
        {
            FncSpawnEnviroment(ClsEnviroments.TestEnviroment);
        }
        else
        {
            foreach (var i in ClsEnviroments.EnviromentPrefabs)
            {
                if (PlayerPrefs.GetString("TrackName") == i.GetComponent<EnviromentHandler>()._enumEnviromentName.ToString())
                {
                    EnumSelectedEnvironment = i.GetComponent<EnviromentHandler>()._enumEnviromentName;

                    FncSpawnEnviroment(i);
                }
            }
        }
    }
    /// <summary>
    /// Appends without clearing, so entries already in ListSpawnPoint stay ahead of the new start
    /// points.
    /// </summary>
    void FnAddSpawnPoints(EnviromentHandler Eh)
    {
        foreach (var item in Eh.StartPoints)
        {
            ClsEnviroments.ListSpawnPoint.Add(item.gameObject);
        }
    }
    /// <summary>
    /// The animated camera starts right after instantiation. If the instance has no
    /// EnviromentHandler, the existing EnviromentHandlerScript reference is kept and used for the
    /// laps and spawn points.
    /// </summary>
    void FncSpawnEnviroment(GameObject Enviroment)
    {
        if (ClsEnviroments != null)
            ClsEnviroments.SelectedEnviroment = null;
        ClsEnviroments.SelectedEnviroment = Instantiate(Enviroment);

        FncCameraHandler(true);
        if (ClsEnviroments.SelectedEnviroment.GetComponent<EnviromentHandler>())
        {
            ClsEnviroments.EnviromentHandlerScript = ClsEnviroments.SelectedEnviroment.GetComponent<EnviromentHandler>();
        }
        ClsMyvariables.TotalLaps = ClsEnviroments.EnviromentHandlerScript.EnvLapsAmount;
        FnLapCountText();
        FnAddSpawnPoints(ClsEnviroments.EnviromentHandlerScript);
    }

    /// <summary>
    /// AI prefab i goes to ListSpawnPoint[i], so each array must fit the remaining points. For
    /// example, with 6 start points the player takes one, leaving room for 5 AI cars. Environments
    /// without a case spawn no AI cars.
    /// </summary>
    void FncSpawnAiCars()
    {
        switch (ClsEnviroments.SelectedEnviroment.GetComponent<EnviromentHandler>()._enumEnviromentName)
        {
            case EnumEnviromentName.AirPlane:
                for (int i = 0; i < ClsGameObjects.AirPlaneAiCars.Length; i++)
                {
                    GameObject CarClone = Instantiate(ClsGameObjects.AirPlaneAiCars[i], ClsEnviroments.ListSpawnPoint[i].transform.position, ClsEnviroments.ListSpawnPoint[i].transform.rotation);
                    SpawnAiCars.Add(CarClone);
                }
                break;
            case EnumEnviromentName.RaceCity:
                for (int i = 0; i < ClsGameObjects.CityAiCars.Length; i++)
                {
                    GameObject CarClone = Instantiate(ClsGameObjects.CityAiCars[i], ClsEnviroments.ListSpawnPoint[i].transform.position, ClsEnviroments.ListSpawnPoint[i].transform.rotation);
                    SpawnAiCars.Add(CarClone);
                }
                break;
            case EnumEnviromentName.RaceTrack:
                for (int i = 0; i < ClsGameObjects.RaceTrackAiCars.Length; i++)
                {
                    GameObject CarClone = Instantiate(ClsGameObjects.RaceTrackAiCars[i], ClsEnviroments.ListSpawnPoint[i].transform.position, ClsEnviroments.ListSpawnPoint[i].transform.rotation);
                    SpawnAiCars.Add(CarClone);
                }
                break;
            case EnumEnviromentName.Village:
                for (int i = 0; i < ClsGameObjects.VillageAiCars.Length; i++)
                {
                    GameObject CarClone = Instantiate(ClsGameObjects.VillageAiCars[i], ClsEnviroments.ListSpawnPoint[i].transform.position, ClsEnviroments.ListSpawnPoint[i].transform.rotation);
                    SpawnAiCars.Add(CarClone);
                }
                break;
            case EnumEnviromentName.CircleDesert:
                for (int i = 0; i < ClsGameObjects.DesertAiCars.Length; i++)
                {
                    GameObject CarClone = Instantiate(ClsGameObjects.DesertAiCars[i], ClsEnviroments.ListSpawnPoint[i].transform.position, ClsEnviroments.ListSpawnPoint[i].transform.rotation);
                    SpawnAiCars.Add(CarClone);
                }
                break;
            case EnumEnviromentName.CircleTrack:
                for (int i = 0; i < ClsGameObjects.CircleTrackAiCars.Length; i++)
                {
                    GameObject CarClone = Instantiate(ClsGameObjects.CircleTrackAiCars[i], ClsEnviroments.ListSpawnPoint[i].transform.position, ClsEnviroments.ListSpawnPoint[i].transform.rotation);
                    SpawnAiCars.Add(CarClone);
                }
                break;
            case EnumEnviromentName.PipeCity:
                for (int i = 0; i < ClsGameObjects.PipeCityAiCars.Length; i++)
                {
                    GameObject CarClone = Instantiate(ClsGameObjects.PipeCityAiCars[i], ClsEnviroments.ListSpawnPoint[i].transform.position, ClsEnviroments.ListSpawnPoint[i].transform.rotation);
                    SpawnAiCars.Add(CarClone);
                }
                break;
        }
    }
    void FnModeTimeTrail()
    {
        if (UiManager.Instance.ClsBooleans.IsGameStart)
        {
            // The clear time adds frame time in every mode once the race starts; the clock shows
            // only in time-trial mode.
            ClsEnviroments.EnvClearTime += Time.deltaTime;
            if (PlayerPrefs.GetString("SelectionMode") == ModeSelection.TimeTrail.ToString())
            {
                ClsEnviroments.TimeShow.transform.gameObject.SetActive(true);
                ClsEnviroments.TimeShow.text = ConvertToWatchTime(ClsEnviroments.EnvClearTime);
            }
        }
    }

    /// <summary>
    /// Whole minutes and seconds, zero-padded to two digits. For example, 125.7 s gives 2 min 5 s,
    /// "02:05", and 754 s gives "12:34". Minutes are not capped, so 6000 s gives "100:00". Zero or
    /// negative input gives "00:00".
    /// </summary>
    string ConvertToWatchTime(float timeInSecond)
    {
        if (timeInSecond > 0)
        {
            int min = (int)(timeInSecond / 60);
            int sec = (int)(timeInSecond % 60);

            if (min >= 10)
            {
                if (sec >= 10)
                {
                    strWatchTime = min + ":" + sec;
                }
                else
                {
                    strWatchTime = min + ":0" + sec;
                }
            }
            else
            {
                if (sec >= 10)
                {
                    strWatchTime = "0" + min + ":" + sec;
                }
                else
                {
                    strWatchTime = "0" + min + ":0" + sec;
                }
            }
        }
        else
        {
            strWatchTime = "00:00";
        }
        return strWatchTime;
    }

    /// <summary>
    /// TimeTrail spawns no AI cars and leaves the clock to FnModeTimeTrail. An unset or unknown
    /// value matches no case, so no AI cars spawn and the clock's visibility is not changed.
    /// </summary>
    void FncCheckSelectionMode()
    {
        switch (PlayerPrefs.GetString("SelectionMode"))
        {
            case "SingleRace":
                ClsEnviroments.TimeShow.transform.gameObject.SetActive(false);
                FncSpawnAiCars();
                break;
            case "TimeTrail":

                break;
            case "CareerMode":
                ClsEnviroments.TimeShow.transform.gameObject.SetActive(false);
                FncSpawnAiCars();
                break;
        }
    }

    

    /// <summary>
    /// Called only by name through Invoke in FncCarsHandling.
    /// </summary>
    void FncActivePositionPanel()
    {
        ClsEnviroments.Img_LapCount.gameObject.SetActive(true);
        ClsEnviroments.Img_PlayerPosition.gameObject.SetActive(true);
    }

    /// <summary>
    /// A best place of 1 gives 3 stars, 2 gives 2 and 3 gives 1. Any other stored value, including
    /// 0 for none yet, leaves the saved stars unchanged.
    /// </summary>
    void FncCheckGetStars()
    {
        switch (PlayerPrefs.GetInt(EnumSelectedEnvironment + "StarID"))
        {
            case 1:
                PlayerPrefs.SetInt(EnumSelectedEnvironment + "GetStars", 3);
                break;
            case 2:
                PlayerPrefs.SetInt(EnumSelectedEnvironment + "GetStars", 2);
                break;
            case 3:
                PlayerPrefs.SetInt(EnumSelectedEnvironment + "GetStars", 1);
                break;
        }
    }
}
