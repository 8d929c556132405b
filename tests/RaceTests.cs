/*
 * The tests write the menu's saved choices into PlayerPrefs, boot the GamePlay scene on the host,
 * and then steer it with text commands passed to Run. Those commands are waits, drives to named
 * objects, lifts, landings and clicks. Each test then checks the text screen from Show, single
 * objects looked up by name, and the PlayerPrefs values the race saves. Race must come first in
 * every test, because the lookups below go through the ScManager and objects that only the booted
 * scene creates. ToGo, Lap and RivalLap chain the usual steps: past the countdown, round the
 * player's checkpoints in order, and round an AI car's waypoints.
 */
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Velnotia.PositionSystem;
using Xunit;

/// <summary>
/// The race played through the host: set-up, countdown, checkpoints and laps, stuck-car resets,
/// positions, results, the time-trial clock, pause, the lap-timing board, AI laps, props, the
/// frame-rate label and the track scenery; then the rules they rest on.
/// </summary>
public class RaceTests : HostTest
{
    /// <summary>
    /// Both names end in "(Clone)" because Unity adds that suffix to objects it instantiates from a
    /// prefab, and the AI cars are found by these exact names.
    /// </summary>
    const string Rival1 = "AiCar1(Clone)", Rival2 = "AiCar2(Clone)";

    /// <summary>Opens the race as the menu leaves it: saved track, mode and car, and other saved values.</summary>
    static void Race(string track, string mode = "SingleRace", int car = 0, params (string key, int value)[] saved)
    {
        // Every value is written, then saved, before Boot, so the scene reads the menu's choices
        // when it starts; later entries in saved overwrite earlier ones with the same key.
        PlayerPrefs.SetString("TrackName", track);
        PlayerPrefs.SetString("SelectionMode", mode);
        PlayerPrefs.SetInt("SelectedVehical", car);
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        Boot("GamePlay");
    }

    /// <summary>Through the intro flight and the countdown to "Go".</summary>
    static void ToGo() => Run("wait 5.2");

    /// <summary>
    /// The order matters: a checkpoint driven out of turn is not counted (see the
    /// skipped-checkpoint test), so only this sequence ends with the FinishPoint adding a lap.
    /// </summary>
    static void Lap() => Run("drive Checkpoint1", "drive Checkpoint2", "drive Checkpoint3", "drive Checkpoint4", "drive FinishPoint");

    /// <summary>An AI car once round its waypoints and on to the first corner.</summary>
    static void RivalLap(string car)
    {
        // Waypoints 1 to 5, then Waypoint1 again, take the car past the finish point once at the
        // start and once at the end, so it completes one lap.
        for (int i = 1; i <= 5; i++) Run("drive " + car + " Waypoint" + i);
        Run("drive " + car + " Waypoint1");
    }

    static ScManager Sc => Find<ScManager>();
    static GameObject Car => Sc.PlayerCarClone;
    /// <summary>
    /// First throws if no object has the name, and it returns the first match when names repeat.
    /// </summary>
    static GameObject Named(string name) => Engine.AllObjects().First(g => g.name == name);
    static Vector3 At(string name) => Named(name).transform.position;
    static string Text(string name) => Named(name).GetComponent<TMP_Text>().text;
    /// <summary>
    /// Counts regex matches on the screen text; three Img_Star lines with sprite=star_shine give 3.
    /// </summary>
    static int Count(string screen, string pattern) => Regex.Matches(screen, pattern).Count;

    /// <summary>
    /// Village with car 2 in a single race spawns 3 rivals over one lap; PipeCity in time trial
    /// spawns none over two laps. Before the countdown, both leave the car frozen under the intro
    /// camera.
    /// </summary>
    [Theory]
    [InlineData("Village", "SingleRace", 2, 3, "0 / 1")]
    [InlineData("PipeCity", "TimeTrail", 5, 0, "0 / 2")]
    public void SetUpByTrackModeAndCar(string track, string mode, int car, int rivals, string laps)
    {
        Race(track, mode, car);
        Assert.Equal(track + "(Clone)", Sc.ClsEnviroments.SelectedEnviroment.name);
        Assert.Contains("[mesh] Scenery mesh=track_" + track, Show());
        Assert.Equal(Scenes.CarPrefabs[car].name + "(Clone)", Car.name);
        Assert.Contains(Car.transform.position, Sc.ClsEnviroments.EnviromentHandlerScript.StartPoints.Select(p => p.position));
        Assert.Equal(rivals, Engine.AllObjects().Count(g => g.GetComponent<AiDataHandler>() != null));
        Assert.Equal(laps, Text("txt_lapCountAmount"));
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Car.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.True(Shown("IntroCamera"));
        Assert.False(Sc.ClsRcc_Data.RCC_Canvas.enabled);
    }

    [Theory]
    [InlineData(0f, false)]
    [InlineData(0.5f, true)]
    public void RaceMusic_PlaysUnlessMusicIsSavedAtZero(float music, bool plays)
    {
        // A music value saved as exactly 0 keeps the race music from starting; 0.5 starts it.
        PlayerPrefs.SetFloat("MusicSliderValue", music);
        Race("Village");
        Assert.Equal(plays, Show().Contains("race_music (play)"));
    }

    [Fact]
    public void CountdownWithSoundsThenCarReleasedAndPanelsShown()
    {
        Race("RaceCity");
        // By 2.1 s the intro camera is gone and the count shows 3. Each later wait of one second
        // moves it on by one.
        Run("wait 2.1");
        var screen = Show();
        Assert.Contains("[text] txt_CounDown: 3", screen);
        Assert.Contains("audio: countdown_3", screen);
        Assert.False(Shown("IntroCamera"));
        Run("wait 1");
        Assert.Contains("[text] txt_CounDown: 2", screen = Show());
        Assert.Contains("audio: countdown_2", screen);
        Run("wait 1");
        Assert.Contains("[text] txt_CounDown: 1", Show());
        // At "1" the car is still kinematic; it is released only on Go.
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        Run("wait 1");
        Assert.Contains("[text] txt_CounDown:  Go ", screen = Show());
        Assert.Contains("audio: countdown_go", screen);
        Assert.False(Car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Car.GetComponent<RCC_CarControllerV3>().enabled);
        Assert.All(Sc.SpawnAiCars, ai => Assert.True(ai.GetComponent<RCC_AICarController>().enabled));
        // The lap-count and position panels appear two seconds after Go, not at Go.
        Assert.False(Shown("Img_LapCount"));
        Run("wait 2");
        Assert.True(Shown("Img_LapCount") && Shown("Img_PlayerPosition"));
        Assert.False(Shown("pnl_text"));
    }

    [Fact]
    public void CheckpointsInOrderWrongWayResetAndLapCounted()
    {
        Race("RaceCity");
        ToGo();
        Run("drive Checkpoint1", "drive Checkpoint2", "drive CornerCollider");
        var checkpoints = Find<CollidersHandler>();
        // Two checkpoints passed give 2; the corner collider does not change the count.
        Assert.Equal(2, checkpoints.CurrentCollider);
        // Back into the first checkpoint: each time the car is put at the second one's spawn point.
        Run("drive Checkpoint1");
        Assert.Contains("drive: Checkpoint1 not reached", Output.ToString());
        // The car ends up more than 4 units past Checkpoint1 on x, at the second checkpoint's
        // spawn point, so that drive never arrives.
        Assert.True(Car.transform.position.x > At("Checkpoint1").x + 4);
        Assert.Equal(2, checkpoints.CurrentCollider);
        Run("drive Checkpoint3", "drive Checkpoint4");
        // The four checkpoints alone leave the lap count at 0; only the FinishPoint raises it to 1
        // of 2.
        Assert.Equal("0 / 2", Text("txt_lapCountAmount"));
        Run("drive FinishPoint");
        Assert.Equal("1 / 2", Text("txt_lapCountAmount"));
    }

    [Fact]
    public void StuckCarPutBackFromStartTriggerLiftedWheelsAndCorner()
    {
        Race("RaceCity");
        ToGo();
        // Driving straight for Checkpoint4 crosses the start trigger, which puts the car back
        // beyond BeginCollider on z.
        Run("drive Checkpoint4", "wait 0.5");
        Assert.Contains("drive: Checkpoint4 not reached", Output.ToString());
        Assert.True(Car.transform.position.z > At("BeginCollider").z);
        // With no checkpoint passed, a lift of one second returns the car to SpawnPoint1.
        Run("lift", "wait 1", "land");
        Assert.Equal(At("SpawnPoint1"), Car.transform.position);
        // After the corner collider and 2.1 s, the car sits at SpawnPoint2 and is no longer
        // kinematic, so it can be driven again.
        Run("drive Checkpoint1", "drive Checkpoint2", "drive CornerCollider", "wait 2.1");
        Assert.Equal(At("SpawnPoint2"), Car.transform.position);
        Assert.False(Car.GetComponent<Rigidbody>().isKinematic);
        // Lifted past the second checkpoint: back to its spawn point.
        Run("drive Checkpoint3", "lift", "wait 1", "land");
        Assert.Equal(At("SpawnPoint2"), Car.transform.position);
    }

    [Fact]
    public void LivePositionText()
    {
        Race("RaceCity");
        ToGo();
        // The first rival reaches two waypoints before the player reaches Checkpoint1, which puts
        // the player second; two more checkpoints put the player first.
        Run("drive " + Rival1 + " Waypoint1", "drive " + Rival1 + " Waypoint2", "drive Checkpoint1");
        Assert.Contains("[text] txt_PlayerPosition: 2ND", Show());
        Run("drive Checkpoint2", "drive Checkpoint3");
        Assert.Contains("[text] txt_PlayerPosition: 1ST", Show());
    }

    [Theory]
    [InlineData("SingleRace")]
    [InlineData("CareerMode")]
    public void FirstPlaceResultsPerMode(string mode)
    {
        bool career = mode == "CareerMode";
        // PipeCity, after AirPlane, is already open.
        Race("AirPlane", mode, 0, ("ButtonId", 1), ("MissionUnlocked", 3));
        ToGo();
        Lap();
        Assert.False(Shown("pnl_result"));
        Run("wait 2.1");
        var screen = Show();
        Assert.Contains("[panel] pnl_result", screen);
        Assert.Contains("[image] Img_FinalPlayerPosition sprite=position_1", screen);
        Assert.Contains("[image] img_Cup sprite=cup_win", screen);
        Assert.Equal(3, Count(screen, @"Img_Star\d sprite=star_shine"));
        Assert.Contains("[text] txt_CoinsRewarded: 50", screen);
        // Starting from no saved coins, first place adds 50 coins and 10 diamonds.
        Assert.Equal((50, 10), (PlayerPrefs.GetInt("CoinsAmount"), PlayerPrefs.GetInt("DiamandAmount")));
        // The clear time counts in every mode, and a first one is the best.
        int time = int.Parse(Regex.Match(screen, @"txt_TimeComplete: (-?\d+)").Groups[1].Value);
        // The clear time is read from the screen as whole seconds; one lap takes between 10 and
        // 20.
        Assert.InRange(time, 10, 20);
        Assert.Equal(time, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal(career, Shown("Btn_CarrerContinue"));
        // MissionUnlocked stays at 3 because the next track was already open.
        Assert.Equal(3, PlayerPrefs.GetInt("MissionUnlocked"));
        // Stars are saved under the track's key only in career mode.
        Assert.Equal(career ? 3 : 0, PlayerPrefs.GetInt("AirPlaneGetStars"));
        // On the results screen the player car is hidden and the RCC canvas is off.
        Assert.False(Car.activeInHierarchy || Sc.ClsRcc_Data.RCC_Canvas.enabled);
        if (career)
        {
            // Continue opens the career missions on the main menu.
            Run("click Btn_CarrerContinue", "wait 2.1");
            Assert.Equal("MainMenu", Engine.ActiveScene.name);
            Assert.True(Shown("pnl_CareerMode"));
        }
    }

    [Fact]
    public void TimeTrialClockAndResultTime()
    {
        Race("CircleDesert", "TimeTrail");
        ToGo();
        // The clock runs from Go, so these 3 seconds are added to the lap: 11 s for the lap plus 3
        // s gives the 14 below.
        Run("wait 3");
        Assert.Contains("[text] TimeShow: 00:03", Show());
        Assert.Empty(Sc.SpawnAiCars);
        Lap();
        Run("wait 2.1");
        Assert.Equal("14", Text("txt_TimeComplete"));
        Assert.Equal("14", Text("txt_BestScore"));
        Assert.Equal(14, PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void PauseResumeRestartAndMainMenu()
    {
        Race("AirPlane");
        ToGo();
        Run("click Btn_Paused");
        // The click alone leaves timeScale at 1; the pause takes effect after the 0.1 s wait.
        Assert.Equal(1, Time.timeScale);
        Run("wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("pnl_Paused"));
        Assert.False(Shown("ControllerButtons"));
        Assert.Contains("scene: GamePlay (paused)", Show());
        Run("click Btn_Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("pnl_Paused"));
        Assert.True(Shown("ControllerButtons"));
        Lap();
        Run("wait 2.1", "click Btn_Restart");
        Assert.Equal("GamePlay", Engine.ActiveScene.name);
        Assert.False(Shown("pnl_result"));
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        // A restart reloads GamePlay with the car frozen again and the board's best time back at
        // 0:00:00.
        Assert.Contains("[text] txt_BestTime: Best time: 0:00:00", Show());
        // A restart from the pause panel also sets timeScale back to 1.
        Run("wait 2.1", "click Btn_Paused", "wait 0.1", "click Btn_Restart");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("pnl_Paused"));
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        Run("wait 2.1", "click Btn_Paused", "wait 0.1", "click Btn_MainMenu");
        // Main menu goes through the LoadingMainMenu scene, with time running again.
        Assert.Equal("LoadingMainMenu", Engine.ActiveScene.name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LapTimerShowsTimesLapsAndPositions()
    {
        Race("RaceCity");
        ToGo();
        Lap();
        var screen = Show();
        Assert.Contains("[text] txt_CompletedLaps: Lap: 1/2", screen);
        // The pattern 0:1\d:\d\d accepts best and total times from 10 to 19 seconds.
        Assert.Matches(@"\[text\] txt_BestTime: Best time: 0:1\d:\d\d", screen);
        Assert.Matches(@"\[text\] txt_TotalTime: Total time: 0:1\d:\d\d", screen);
        // The board lists the player first, then an AI car, one per line.
        Assert.Contains("[text] txt_RacingCars: 1 " + Car.name + "\n2 AiCar", screen);
    }

    [Fact]
    public void AiLapsCountedByWaypointsAndFinishPoint()
    {
        Race("RaceCity");
        ToGo();
        RivalLap(Rival1);
        Run("wait 2.1");
        var rival = Named(Rival1);
        Assert.Equal(1, rival.GetComponent<LapHandler>().lap);
        // It passed the finish point at the start and at the end of its lap.
        Assert.Equal(2, rival.GetComponent<AiDataHandler>().CountPassingLap);
        // The second rival, which did not move, is still on lap 0.
        Assert.Equal(0, Named(Rival2).GetComponent<LapHandler>().lap);
    }

    [Fact]
    public void PropPushedAwayByPlayerCar()
    {
        Race("RaceCity");
        ToGo();
        var cone = Named("Cone").transform;
        Run("drive Checkpoint1");
        // The cone has not been touched by the time the car reaches Checkpoint1, so its velocity
        // is zero.
        Assert.Equal(Vector3.zero, cone.GetComponent<Rigidbody>().velocity);
        Run("drive Checkpoint2", "wait 1");
        // One second after the car passes Checkpoint2, the cone moves at 10 or more on x and lies
        // over 10 units beyond it.
        Assert.True(cone.GetComponent<Rigidbody>().velocity.x >= 10);
        Assert.True(cone.position.x > At("Checkpoint2").x + 10);
    }

    [Fact]
    public void FrameRateLabel()
    {
        Race("RaceCity");
        Run("wait 1");
        Assert.Contains("gui: FPS : 50", Show());
    }

    [Fact]
    public void HelicopterRotorSpinsOnTrack()
    {
        Race("RaceCity");
        var rotor = Named("HeliRotor").transform;
        float before = rotor.eulerAngles.y;
        Run("wait 0.1");
        // In 0.1 s the rotor turns 75 degrees, within 2, which is about 750 degrees a second.
        Assert.Equal(75, System.Math.Abs(rotor.eulerAngles.y - before), 2);
    }

    [Fact]
    public void PositionLabelSprite()
    {
        Race("RaceCity");
        ToGo();
        // Reads the sprite name on the line that directly follows the Derby_White mesh line on the
        // screen.
        string PlayerLabel() => Regex.Match(Show(), @"mesh=Derby_White.*\n\[sprite\] PositionLabel sprite=(\w+)").Groups[1].Value;
        Run("drive " + Rival1 + " Waypoint1", "drive " + Rival1 + " Waypoint2", "drive Checkpoint1");
        Assert.Equal("label_2nd", PlayerLabel());
        Run("drive Checkpoint2", "drive Checkpoint3");
        Assert.Equal("label_1st", PlayerLabel());
    }

    [Fact]
    public void Checkpoints_SkippedOneDoesNotCountAndLapsWrapRound()
    {
        Race("RaceCity");
        ToGo();
        var checkpoints = Find<CollidersHandler>();
        Run("drive Checkpoint1", "drive Checkpoint3");
        // Checkpoint3 out of turn is ignored, so the count stays at 1 after Checkpoint1.
        Assert.Equal(1, checkpoints.CurrentCollider);
        Run("drive Checkpoint2", "drive Checkpoint3", "drive Checkpoint4", "drive FinishPoint", "wait 2.1");
        Assert.Equal("1 / 2", Text("txt_lapCountAmount"));
        // After the FinishPoint the counter wraps to 0, ready for the next lap.
        Assert.Equal(0, checkpoints.CurrentCollider);
        // Only the first and last detect colliders stay active once the lap restarts.
        Assert.Equal(new[] { true, false, false, true }, checkpoints.DetectColliders.Select(c => c.activeInHierarchy));
        // One lap of two does not end the race; the second does.
        Assert.False(Shown("pnl_result"));
        Lap();
        Run("wait 2.1");
        Assert.Equal("2 / 2", Text("txt_lapCountAmount"));
        Assert.True(Shown("pnl_result"));
    }

    [Fact]
    public void StuckTimer_DrainsWhileLiftedAndRefillsOnLanding()
    {
        Race("RaceCity");
        ToGo();
        var grid = Car.transform.position;
        Run("lift", "wait 0.6", "land");
        Assert.Equal(grid, Car.transform.position);
        // Landing after 0.6 s lifted is too soon for a reset, and ResetTime is back at 3.
        Assert.Equal(3, Sc.ClsMyvariables.ResetTime);
        Run("lift", "wait 0.6");
        Assert.Equal(grid, Car.transform.position);
        // A second lift is held 0.6 s and then 0.2 s more; the car is reset at 0.8 s. So a reset
        // comes after somewhere between 0.6 and 0.8 s in the air.
        Run("wait 0.2");
        Assert.Equal(At("SpawnPoint1"), Car.transform.position);
    }

    [Fact]
    public void Positions_RankedByLapThenWallThenDistance()
    {
        Race("RaceCity");
        ToGo();
        RivalLap(Rival1);
        Run("drive " + Rival2 + " Waypoint1", "drive " + Rival2 + " Waypoint2", "drive " + Rival2 + " CornerCollider");
        Run("drive Checkpoint1", "drive Checkpoint2", "drive Checkpoint3");
        // The first rival is a lap ahead from an earlier wall; the second is behind on the same stretch.
        Assert.Equal("2ND", Text("txt_PlayerPosition"));
        Assert.Equal(new[] { Rival1, Car.name, Rival2 }, Find<RoadPositionSystem>().GetPositionsList().Take(3));
        // The second rival's two further waypoints take it past the player, who drops to third.
        Run("drive " + Rival2 + " Waypoint3", "drive " + Rival2 + " Waypoint4");
        Assert.Equal("3RD", Text("txt_PlayerPosition"));
    }

    [Theory]
    [InlineData(2, "cup_loss", 30, 5, 2, 2)]
    [InlineData(3, "cup_loss", 20, 3, 1, 2)]
    [InlineData(4, null, 0, 0, 0, 1)]
    public void Results_RewardsStarsAndCareerUnlockByPlace(int place, string cup, int coins, int diamonds, int stars, int unlocked)
    {
        Race("AirPlane", "CareerMode", 0, ("ButtonId", 1), ("MissionUnlocked", 1));
        ToGo();
        // One rival lap per car ahead: for third place, AiCar1 and AiCar2 finish before the
        // player.
        for (int i = 1; i < place; i++) RivalLap("AiCar" + i + "(Clone)");
        Lap();
        Run("wait 2.1");
        var screen = Show();
        Assert.Contains("[image] Img_FinalPlayerPosition sprite=position_" + place, screen);
        // The cup counts as shown only when its object is shown and its Image is enabled.
        Assert.Equal(cup != null, Shown("img_Cup") && Named("img_Cup").GetComponent<Image>().enabled);
        if (cup != null) Assert.Contains("[image] img_Cup sprite=" + cup, screen);
        Assert.Equal(stars, Count(screen, @"Img_Star\d sprite=star_shine"));
        Assert.Equal((coins, diamonds), (PlayerPrefs.GetInt("CoinsAmount"), PlayerPrefs.GetInt("DiamandAmount")));
        Assert.Equal(stars, PlayerPrefs.GetInt("AirPlaneGetStars"));
        Assert.Equal(unlocked, PlayerPrefs.GetInt("MissionUnlocked"));
        Assert.Equal(place <= 3, Shown("Btn_CarrerContinue"));
    }

    [Theory]
    [InlineData(999, 11)]
    [InlineData(5, 5)]
    public void BestTime_KeptOnlyWhenLower(int before, int after)
    {
        Race("CircleDesert", "TimeTrail", 0, ("BestScore", before));
        ToGo();
        Lap();
        Run("wait 2.1");
        // The clear time is 11 either way; only the stored best differs.
        Assert.Equal("11", Text("txt_TimeComplete"));
        Assert.Equal(after.ToString(), Text("txt_BestScore"));
        Assert.Equal(after, PlayerPrefs.GetInt("BestScore"));
    }
}
