/*
 * Boots the game through the host and moves it from the start scene to the main menu. Tests then
 * click, slide and wait, checking the screen text, PlayerPrefs, the active scene and object
 * transforms. Saved writes keys as a previous session would have left them, placing coins,
 * unlocked missions, stars, slider values and one-shot flags before Boot reads them. ToMainMenu
 * waits out both loading scenes and fails at once if the menu has not loaded. Several flags set in
 * other scenes are read and cleared by the menu, so tests check both that a flag acts and that it
 * goes back to 0.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The main menu and loading scenes played through the host, with the menu's scenery and
/// pulsing UI, the reload button and the career stage totals.</summary>
public class MenuTests : HostTest
{
    /// <summary>Saves progress as an earlier session would have left it.</summary>
    static void Saved(params (string key, object value)[] prefs)
    {
        foreach (var (key, value) in prefs)
        {
            // Any value that is not an int is unboxed as float. A double such as 0.2 without the f
            // suffix would throw InvalidCastException.
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else PlayerPrefs.SetFloat(key, (float)value);
        }
        PlayerPrefs.Save();
    }

    /// <summary>Starts the game and waits through the two loading scenes to the main menu.</summary>
    static void ToMainMenu()
    {
        Boot();
        // The start scene takes about 3 seconds and the menu loading scene about 2 more, so 5.2
        // seconds is just past both.
        Run("wait 5.2");
        Assert.Equal("MainMenu", Engine.ActiveScene.name);
    }

    /// <summary>
    /// Read on each access, so it always gives the scene that is active at that moment.
    /// </summary>
    static string Scene => Engine.ActiveScene.name;

    [Fact]
    public void Start_ShowsMenuWithCoinsDiamondsGarageCarAndMusic()
    {
        Saved(("CoinsAmount", 120), ("DiamandAmount", 7));
        ToMainMenu();
        var screen = Show();
        Assert.Contains("[panel] pnl_MainManu", screen);
        Assert.Contains("[text] txt_Coins: 120", screen);
        Assert.Contains("[text] txt_Diamonds: 7", screen);
        Assert.Contains("[mesh] GarageCar mesh=garage_car", screen);
        // The music reports as playing as soon as the menu opens.
        Assert.Contains("menu_music (play)", screen);
        Assert.DoesNotContain("pnl_Setting", screen);
    }

    [Fact]
    public void Navigation_ModeSelectionSettingsAndQuit()
    {
        ToMainMenu();
        Run("click Btn_SinglePlayer");
        Assert.True(Shown("pnl_ModeSelection"));
        Assert.False(Shown("pnl_MainManu"));
        // Mode selection hides both the menu panel and the garage car.
        Assert.False(Shown("GarageCar"));
        Run("click Btn_ModeSelectionHome");
        Assert.True(Shown("pnl_MainManu") && Shown("GarageCar"));
        Assert.False(Shown("pnl_ModeSelection"));

        Run("click Btn_Setting");
        Assert.Contains("[slider] SoundSlider = 1.00", Show());
        Assert.False(Shown("pnl_MainManu"));
        Run("click Back_Btn_Setting");
        Assert.True(Shown("pnl_MainManu"));
        Assert.False(Shown("pnl_Setting"));

        Run("click Btn_ExitGame");
        Assert.Contains("[button] btn_Yes", Show());
        Run("click btn_No");
        Assert.True(Shown("pnl_MainManu"));
        Assert.False(Shown("pnl_Quit"));
        Run("click Btn_ExitGame");
        // Run returns false for this click, and the engine records a quit request.
        Assert.False(Host.Run("click btn_Yes"));
        Assert.True(Engine.QuitRequested);
    }

    [Theory]
    [InlineData("Btn_MainCareerMode", "pnl_MainManu")]
    [InlineData("Btn_CareerMode", "pnl_ModeSelection")]
    public void CareerBackButton_ReturnsToThePanelItWasOpenedFrom(string careerButton, string previous)
    {
        ToMainMenu();
        // The career button under test lives in the mode-selection panel, so that panel is opened
        // first.
        if (careerButton == "Btn_CareerMode") Run("click Btn_SinglePlayer");
        Run("click " + careerButton);
        Assert.True(Shown("pnl_CareerMode"));
        // Opening career mode also saves the selection mode.
        Assert.Equal("CareerMode", PlayerPrefs.GetString("SelectionMode"));
        Run("click Back_Btn_MissionSelection");
        Assert.False(Shown("pnl_MissionSelection"));
        Assert.True(Shown(previous));
    }

    [Theory]
    [InlineData("Btn_SingleRace", "pnl_SingleRaceMode", "SingleRace", "txt_CountryName")]
    [InlineData("Btn_TimeTrail", "pnl_TimeTrailMode", "TimeTrail", "txt_TimeCountryName")]
    [InlineData("Btn_SinglePlayerTime", "pnl_TimeTrailMode", "TimeTrail", "txt_TimeCountryName")]
    public void RandomTrack_IsShownAndStartRaceStoresItAndLoadsTheRace(string modeButton, string panel, string mode, string country)
    {
        ToMainMenu();
        Run("click Btn_SinglePlayer", "click " + modeButton);
        Assert.True(Shown(panel));
        Assert.False(Shown("pnl_CareerMode"));
        var screen = Show();
        // The track name is taken from the track image's sprite, "track_" followed by the name, so
        // it can be compared with what is saved when the race starts.
        var track = Regex.Match(screen, @"\[image\] Img_\w+Track sprite=track_(\w+)").Groups[1].Value;
        Assert.NotEmpty(track);
        // \S requires the country text to have at least one non-space character after the colon.
        Assert.Matches(@"\[text\] " + country + @": \S", screen);
        Assert.Equal(mode, PlayerPrefs.GetString("SelectionMode"));

        Run("click Btn_StartRace");
        Assert.Equal("LoadingScene", Scene);
        Assert.Equal(track, PlayerPrefs.GetString("TrackName"));
        // The race loading scene moves on after about 2 seconds.
        Run("wait 2.1");
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void CareerTracks_LockedAboveUnlockedLevelWithStarsAndAnOpenOneLoads()
    {
        // With MissionUnlocked set to 2, buttons up to index 2 (PipeCity) can be pressed and later
        // ones are off. A StarID of 1, 2 or 3 lights three, two or one stars.
        Saved(("MissionUnlocked", 2), ("RaceCityStarID", 1), ("AirPlaneStarID", 2), ("PipeCityStarID", 3));
        ToMainMenu();
        Run("click Btn_MainCareerMode");
        var screen = Show();
        // Matching to the line end proves PipeCity carries no "(off)" suffix.
        Assert.Contains("[button] Btn_PipeCity\n", screen.Replace("\r", ""));
        Assert.Contains("[button] Btn_RaceCircleTrack (off)", screen);
        Assert.Contains("[button] Btn_Village (off)", screen);
        string Stars(string button) => string.Join(",", Engine.AllObjects().First(g => g.name == button)
            .GetComponent<EnviromentName>().clsImagess.Stars.Select(s => s.sprite.name));
        Assert.Equal("star_shine,star_shine,star_shine", Stars("Btn_RaceCity"));
        Assert.Equal("star_shine,star_shine,star_dark", Stars("Btn_AirPlane"));
        Assert.Equal("star_shine,star_dark,star_dark", Stars("Btn_PipeCity"));
        // Locks are shown on some buttons, but the one under the open PipeCity button is hidden.
        Assert.True(Shown("Img_Lock") && !Engine.AllObjects().First(g => g.name == "Btn_PipeCity").transform.Find("Img_Lock").gameObject.activeInHierarchy);

        Run("click Btn_PipeCity");
        Assert.Equal("LoadingScene", Scene);
        Assert.Equal("PipeCity", PlayerPrefs.GetString("TrackName"));
        // Pressing a track saves its name and its button index.
        Assert.Equal(2, PlayerPrefs.GetInt("ButtonId"));
    }

    [Fact]
    public void LockedTrackButton_LoadsNothing()
    {
        Saved(("MissionUnlocked", 0));
        ToMainMenu();
        Run("click Btn_MainCareerMode", "click Btn_AirPlane");
        // A disabled button cannot be clicked, so the host reports that it found none to press and
        // nothing loads.
        Assert.Contains("no button Btn_AirPlane to press", Output.ToString());
        Assert.Equal("MainMenu", Scene);
        Assert.Equal("", PlayerPrefs.GetString("TrackName"));
        Assert.True(Shown("pnl_CareerMode"));
    }

    [Fact]
    public void Sliders_AreSavedAppliedAndReadBackOnTheNextStart()
    {
        ToMainMenu();
        // Moving a slider saves its value and sets AudioFirstChange, which stops the forced reset
        // to 1 from running again.
        Run("click Btn_Setting", "slide SoundSlider 0.3", "slide MusicSlider 0.6");
        Assert.Equal(1, PlayerPrefs.GetInt("AudioFirstChange"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("SoundSliderValue"), 3);
        Assert.Contains("volume: MusicSource 0.60", Show());

        // A second boot must read the saved values back into the sliders and audio sources.
        ToMainMenu();
        Run("click Btn_Setting");
        var screen = Show();
        Assert.Contains("[slider] SoundSlider = 0.30", screen);
        Assert.Contains("[slider] MusicSlider = 0.60", screen);
        Assert.Contains("volume: SoundSource 0.30", screen);
        Assert.Contains("volume: MusicSource 0.60", screen);
    }

    [Fact]
    public void BeforeTheFirstSliderMove_VolumesAreForcedToOneAndSaved()
    {
        // AudioFirstChange is left unset, so these saved values must be replaced.
        Saved(("SoundSliderValue", 0.2f), ("MusicSliderValue", 0.2f));
        ToMainMenu();
        Run("click Btn_Setting");
        Assert.Contains("[slider] MusicSlider = 1.00", Show());
        // While AudioFirstChange is 0 the menu forces both volumes to 1 and saves that.
        Assert.Equal(1f, PlayerPrefs.GetFloat("SoundSliderValue"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("MusicSliderValue"));
        Assert.Equal(1f, Find<AudioHandler>().MusicAudioSource.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("AudioFirstChange"));
    }

    [Fact]
    public void Links_OpenMoreGamesRateUsAndPrivacy()
    {
        ToMainMenu();
        Run("click Btn_MoreGames", "click Btn_RateUs", "click Btn_PrivacyPolicy");
        var screen = Show();
        // Each link shows up once on screen and once in the host output, and none of them changes
        // the scene.
        Assert.Equal(3, screen.Split('\n').Count(l => l.StartsWith("opened: https://")));
        Assert.Equal(3, Output.ToString().Split('\n').Count(l => l.StartsWith("open: https://")));
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void GarageFromModeSelection_ReturnsToModeSelectionOnce()
    {
        ToMainMenu();
        Run("click Btn_SinglePlayer", "click Btn_ModeGarage");
        Assert.Equal("CarSelection", Scene);
        // Leaving from mode selection saves this flag, which the main menu reads when the player
        // comes back.
        Assert.Equal(1, PlayerPrefs.GetInt("GarageModeSelection"));
        Run("click Back_Btn_GarageMainMenu", "wait 0.1");
        Assert.True(Shown("pnl_ModeSelection"));
        Assert.False(Shown("pnl_MainManu") || Shown("GarageCar"));
        // The menu reopens mode selection and resets the flag to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("GarageModeSelection"));

        // With the flag cleared, a later menu load shows the main panel again.
        Run("scene MainMenu", "wait 0.1");
        Assert.True(Shown("pnl_MainManu"));
        Assert.False(Shown("pnl_ModeSelection"));
    }

    [Fact]
    public void ContinueFlag_OpensCareerMissionsOnce()
    {
        // Left at 1 by the results' continue button just before the main menu loads.
        Saved(("ClickBtnContinue", 1));
        ToMainMenu();
        Assert.True(Shown("pnl_CareerMode"));
        Assert.False(Shown("pnl_MainManu") || Shown("GarageCar"));
        Assert.Equal("CareerMode", Find<UiManager>().CurrentSelectionMode.ToString());
        // The flag is reset after it is read, so it acts on only one load.
        Assert.Equal(0, PlayerPrefs.GetInt("ClickBtnContinue"));

        Run("click Back_Btn_MissionSelection");
        Assert.False(Shown("pnl_MissionSelection"));
        // Reloading the scene with the flag cleared shows the main panel.
        Run("click Btn_Reload", "wait 0.1");
        Assert.True(Shown("pnl_MainManu"));
        Assert.False(Shown("pnl_MissionSelection"));
    }

    [Fact]
    public void LoadingScenes_MoveOnAndCreateTheManagers()
    {
        Boot();
        Assert.Equal("SceneStart", Scene);
        Assert.NotNull(Find<AudioHandler>());
        Assert.NotNull(Find<AdsManager>());
        // The audio and ads managers exist from the first scene, but the UI manager comes only
        // with the menu.
        Assert.Null(Find<UiManager>());
        Run("wait 3.1");
        Assert.Equal("LoadingMainMenu", Scene);
        // The loading scene and the main menu both unpause the audio listener on load.
        AudioListener.pause = true;
        Run("wait 0.1");
        Assert.False(AudioListener.pause);
        Run("wait 2");
        Assert.Equal("MainMenu", Scene);
        Assert.NotNull(Find<UiManager>());
        AudioListener.pause = true;
        Run("scene MainMenu", "wait 0.1");
        Assert.False(AudioListener.pause);

        // The race loading scene goes on to the saved track; a new start runs even from a pause.
        PlayerPrefs.SetString("TrackName", "RaceCity");
        PlayerPrefs.SetString("SelectionMode", "SingleRace");
        Run("scene LoadingScene", "wait 2.1");
        Assert.Equal("GamePlay", Scene);
        // Starting again from SceneStart reaches the menu even after the race was paused.
        Run("wait 5.2", "click Btn_Paused", "wait 0.1", "scene SceneStart", "wait 5.2");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MenuScenery_TurnsAndTheTitleAndPlayButtonPulse()
    {
        ToMainMenu();
        var turntable = Engine.AllObjects().First(g => g.name == "Turntable").transform;
        var car = Find<UiManager>().ClsPanles.GarageCar.transform;
        var title = Engine.AllObjects().First(g => g.name == "txt_GameName").transform;
        var play = Engine.AllObjects().First(g => g.name == "Btn_SinglePlayer").transform;
        float turn = turntable.eulerAngles.y, spin = car.eulerAngles.y;
        var titleScales = new System.Collections.Generic.HashSet<float>();
        for (int i = 0; i < 10; i++)
        {
            Run("wait 0.2");
            titleScales.Add(title.localScale.x);
        }
        // Ten waits of 0.2 seconds give 2 seconds, and 60 degrees over that time is 30 degrees a
        // second. The double modulo keeps the difference between 0 and 360 even when the angle
        // wraps.
        Assert.Equal(60f, ((turntable.eulerAngles.y - turn) % 360 + 360) % 360, 0);
        Assert.NotEqual(spin, car.eulerAngles.y);
        // The title must take more than one scale value over the samples, and every value must
        // stay between 0.8 and 1.
        Assert.True(titleScales.Count > 1 && titleScales.All(x => x >= 0.8f && x <= 1f));
        // The play button's scale must be between 0.6 and 1 and not at rest at 1, which shows that
        // it pulses.
        Assert.InRange(play.localScale.x, 0.6f, 1f);
        Assert.NotEqual(1f, play.localScale.x);
    }

    [Fact]
    public void ReloadButton_ReloadsTheSceneItIsIn()
    {
        ToMainMenu();
        var button = Engine.AllObjects().First(g => g.name == "Btn_Reload");
        Run("click Btn_Setting");
        Assert.False(Shown("pnl_MainManu"));
        Run("click Btn_Reload", "wait 0.1");
        Assert.Equal("MainMenu", Scene);
        // Unity's == reports a destroyed object as null, so this shows that the old button went
        // away with the reload. The reference itself is not null, so Assert.Null would not see
        // this.
        Assert.True(button == null);
        // The fresh scene opens on the main panel with settings closed.
        Assert.True(Shown("pnl_MainManu"));
        Assert.False(Shown("pnl_Setting"));
    }

    [Fact]
    public void CareerStages_ShowTheStarTotals()
    {
        ToMainMenu();
        Run("click Btn_MainCareerMode");
        var screen = Show();
        // These totals come from a fresh save, as no stars are saved beforehand.
        Assert.Contains("[text] txt_Stage1Stars: 9", screen);
        Assert.Contains("[text] txt_Stage2Stars: 6", screen);
        Assert.Contains("[text] txt_Stage3Stars: 6", screen);
    }
}
