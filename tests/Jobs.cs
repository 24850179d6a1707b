/*
 * Runs the game from a fresh start for each test and drives it with the same typed commands a
 * player would use, through Game.Do. Console output is captured, and checks read the loaded scene,
 * whether named objects are shown, static flags, the saved prefs file and printed lines. Start
 * resets the statics left over from earlier tests, because the engine and the game keep state in
 * statics within one process. Race puts the game straight into a running race scene.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using admob;
using Assets.Scripts;
using RGSK;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so the tests run one at a time: the engine is static.
public class Jobs
{
    /// <summary>
    /// Replaced by each Start, so Count sees only the output since the latest start or race.
    /// </summary>
    StringWriter output = new StringWriter();

    // A new start of the game, with its statics as a new process has them, on a clean prefs file
    // unless the saved progress is kept.
    void Start(bool keepPrefs = false)
    {
        // Deleting a missing file does not throw, so a first run works too; keepPrefs leaves saved
        // unlocks in place for tests that restart.
        if (!keepPrefs) File.Delete("PlayerPrefs.txt");
        // These static fields outlive a scene and a test, so they are set back to the values a new
        // process would have.
        Loading.LeveltoLoad = 1;
        ModeSelection.begin = ModeSelection.med = ModeSelection.dif = false;
        // A drag stays in place until it is overwritten, so the touchpad axis is cleared as well.
        InputManager.SetAxis("Touchpad", "Mouse X", 0);
        Console.SetOut(output = new StringWriter());
        Game.Start();
    }

    static void Play(params string[] commands)
    {
        foreach (var command in commands) Game.Do(command);
    }

    void Race(string mode = "Begginer", string level = "Level1", bool keepPrefs = false)
    {
        Start(keepPrefs);
        // "wait 5" passes the loading screen to the menu, "Play" opens mode selection, the mode
        // and level buttons go back through loading, the second "wait 5" reaches the race, and
        // "wait 0.1" (6 frames) lets the race scripts run Start and Update.
        Play("wait 5", "Play", mode, level, "wait 5", "wait 0.1");
    }

    /// <summary>
    /// Single throws unless exactly one component of that type exists in the scene.
    /// </summary>
    static T Find<T>() => SceneManager.components.OfType<T>().Single();

    /// <summary>
    /// Finds the first object with that name and reports only its own active flag; First throws
    /// when no object has that name.
    /// </summary>
    static bool Shown(string name) => SceneManager.components.Select(c => c.gameObject).First(o => o.name == name).activeSelf;

    /// <summary>
    /// Escaping makes the dots and question marks in store addresses match literally.
    /// </summary>
    int Count(string text) => Regex.Matches(output.ToString(), Regex.Escape(text)).Count;

    [Fact]
    public void LoadingBarFillsAndAfterFiveSecondsTheBannerGoesAndTheChosenSceneOpens()
    {
        Start();
        Play("wait 2.5");
        // 150 frames at 0.0035 each gives 0.525, checked to three decimals.
        Assert.Equal(0.0035f * 150, Find<Image>().fillAmount, 3);
        Play("wait 2.4");
        // After 4.9 s the bar is full but the loading scene stays; the next 0.1 s opens scene 1.
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Find<Image>().fillAmount);
        Play("wait 0.1");
        Assert.Equal(1, Application.loadedLevel);

        Play("Play", "Begginer", "Level3", "wait 5");
        // The banner must be removed just before scene 9 loads.
        Assert.Contains("banner defaultBanner removed" + Environment.NewLine + "scene 9 scene3 loaded", output.ToString());
    }

    [Fact]
    public void MainMenuShowsTheTopBannerAndPlayRemovesItForModeSelection()
    {
        Start();
        // The extra 0.1 s lets the menu's Start run after the scene load.
        Play("wait 5", "wait 0.1");
        Assert.Contains("banner defaultBanner shown: Banner at TOP_LEFT", output.ToString());
        Play("Play");
        Assert.DoesNotContain("defaultBanner", Admob.Instance().banners);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void RateUsAndMoreGamesOpenTheStoreOnTheMenuAndInARace()
    {
        Race();
        Play("RateUs", "MoreGames", "MainMenu", "wait 5", "RateUs", "MoreGames");
        // The rate link counts 2 because it is pressed once in the race and once on the menu; each
        // scene has its own developer page.
        Assert.Equal(2, Count("open https://play.google.com/store/apps/details?id=com.example.drag.bike.city.racing.apps"));
        Assert.Equal(1, Count("open https://play.google.com/store/apps/developer?id=ExampleGameStudio&hl=en"));
        Assert.Equal(1, Count("open https://play.google.com/store/apps/developer?id=ExampleStudio&hl=en"));
    }

    [Fact]
    public void ShowcaseCameraOrbitsTheBikeAndADragTurnsAndZoomsIt()
    {
        Start();
        Play("wait 5", "wait 1");
        var camera = Camera.main;
        // The camera's angle about the bike in the x-z plane, 0 at the start position (0, 1, -5),
        // because Atan2(0, 5) is 0.
        double Angle() => Math.Atan2(camera.transform.position.x, -camera.transform.position.z) * 180 / Math.PI;
        // After one second the camera has turned 5 degrees either way and stays 5 units from the
        // bike.
        Assert.Equal(5, Math.Abs(Angle()), 2);
        Assert.Equal(5, Math.Sqrt(Math.Pow(camera.transform.position.x, 2) + Math.Pow(camera.transform.position.z, 2)), 3);
        Assert.Equal(60, camera.fieldOfView);

        Play("drag 0.5", "wait 0.1");
        // The expected angle is 5 + 0.5 + 0.3 + 9 = 14.8 degrees after 6 more frames with drag
        // 0.5.
        Assert.Equal(5 + 0.5 + 0.3 + 6 * 0.5 * 3, Math.Abs(Angle()), 2);
        var zoomed = camera.fieldOfView;
        Assert.InRange(zoomed, 40, 59);
        Play("drag 0", "wait 1");
        // After the drag is released, the field of view must widen by at least one degree within a
        // second, without going past 60.
        Assert.InRange(camera.fieldOfView, zoomed + 1, 60);
    }

    [Fact]
    public void ModeSelectionClearsTheFlagsAndEachModeSetsOneAndOpensItsLevelSelection()
    {
        Start();
        // The flags are set before the scene opens so the test can check that mode selection
        // clears them.
        ModeSelection.begin = ModeSelection.dif = true;
        Play("wait 5", "Play", "wait 0.1");
        Assert.Contains("banner defaultBanner shown: MediumRectangle at MIDDLE_LEFT", output.ToString());
        Assert.False(ModeSelection.begin || ModeSelection.med || ModeSelection.dif);
        Play("Back");
        Assert.Equal(1, Application.loadedLevel);

        Play("Play", "Medium");
        Assert.Equal((false, true, false), (ModeSelection.begin, ModeSelection.med, ModeSelection.dif));
        Assert.Equal(5, Application.loadedLevel);
    }

    [Theory]
    [InlineData("Begginer", 4, "E", "Level1", 7)]
    [InlineData("Medium", 5, "M", "Level2", 8)]
    [InlineData("Difficult", 6, "D", "Level3", 9)]
    public void LevelSelectionLocksFollowProgressAndButtonsGoThroughTheLoadingScreen(string mode, int scene, string key, string level, int race)
    {
        Start();
        // Marking level 1 of this mode as done should unlock level 2, whose lock Level02L is
        // hidden, and keep level 3 locked.
        PlayerPrefs.SetInt("Level01" + key, 1);
        Play("wait 5", "Play", mode, "wait 0.1");
        Assert.Equal(scene, Application.loadedLevel);
        Assert.False(Shown("Level02L"));
        Assert.True(Shown("Level03L"));

        Play("Back");
        // Back goes through the loading screen, which opens the menu 5 s later.
        Assert.Equal(0, Application.loadedLevel);
        Play("wait 5");
        Assert.Equal(1, Application.loadedLevel);
        Play("Play", mode, level);
        Assert.Equal(0, Application.loadedLevel);
        Play("wait 5");
        Assert.Equal(race, Application.loadedLevel);
    }

    [Theory]
    [InlineData("Begginer", false, false)]
    [InlineData("Medium", true, false)]
    [InlineData("Difficult", true, true)]
    public void RaceStartsUnpausedWithLabelsHiddenAndNosMarkersForTheMode(string mode, bool nos1, bool nos2)
    {
        Race(mode);
        Assert.Equal("scene1", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("defaultBanner", Admob.Instance().banners);
        // The label is passed as the message so a failure names the object that was shown.
        foreach (var label in new[] { "PausePanel", "PerfectShift", "GoodShift", "SlowShift", "ShiftgearText", "Nos" }) Assert.False(Shown(label), label);
        Assert.Equal((nos1, nos2), (Shown("Nos1"), Shown("Nos2")));
    }

    [Fact]
    public void ShiftPromptShowsInTheShiftWindowsAndTopSpeedIsCappedPerGear()
    {
        Race();
        foreach (var (speed, prompt) in new[] { (20f, false), (20.5f, true), (40f, true), (41f, false), (60f, true), (85f, true), (90f, false), (100f, true), (135f, true), (136f, false) })
        {
            // 0.02 s rounds to one frame (0.02 × 60 = 1.2), so each speed is checked after a
            // single Update.
            Play("speed " + speed, "wait 0.02");
            Assert.True(prompt == Shown("ShiftgearText") && prompt == Shown("Nos"), "at " + speed);
        }

        var bike = Find<Motorbike_Controller>();
        Play("speed 10", "wait 0.02");
        // The top speed expected for gears 1, 2 and 3 is 35, 80 and 130, each checked after
        // ShiftGear moves up a gear.
        Assert.Equal(35, bike.topSpeed);
        Play("ShiftGear", "speed 50", "wait 0.02");
        Assert.Equal(80, bike.topSpeed);
        Play("ShiftGear", "speed 70", "wait 0.02");
        Assert.Equal(130, bike.topSpeed);
    }

    [Fact]
    public void GearShiftShowsItsRatingForThreeSecondsAndMovesUpAGear()
    {
        Race();
        // The shift runs in its own frame, so the gear is already 2 before any wait.
        Play("speed 22", "ShiftGear");
        Assert.Equal(2, Find<Motorbike_Controller>().currentGear);
        // The rating is still shown at 2.9 s and hidden once 3 s have passed.
        Play("wait 2.9");
        Assert.True(Shown("PerfectShift"));
        Play("wait 0.1");
        Assert.False(Shown("PerfectShift"));

        Play("Gearincrease");
        Assert.Equal(3, Find<Motorbike_Controller>().currentGear);
    }

    [Theory]
    [InlineData(22, "PerfectShift")]
    [InlineData(27, "GoodShift")]
    [InlineData(33, "SlowShift")]
    [InlineData(37.5, "PerfectShift")]
    [InlineData(50, "GoodShift")]
    [InlineData(70, "SlowShift")]
    [InlineData(105, "PerfectShift")]
    [InlineData(115, "GoodShift")]
    [InlineData(130, "SlowShift")]
    public void ShiftIsRatedBySpeed(double speed, string label)
    {
        Race();
        Play("speed " + speed, "ShiftGear");
        // Exactly one rating may be shown, the one that matches the speed.
        foreach (var rating in new[] { "PerfectShift", "GoodShift", "SlowShift" }) Assert.Equal(rating == label, Shown(rating));
    }

    [Fact]
    public void FinishSavesTheUnlockForLaterAndEachRaceEndShowsOneVideoAd()
    {
        Race();
        Play("finish", "lose", "wait 1");
        // A finish and a loss in the same race still give only one ad.
        Assert.Equal(1, Count("video ad shown"));
        Race("Medium", "Level2", keepPrefs: true);
        Play("lose", "wait 1");
        // Race calls Start, which resets output, so this count covers only the second race.
        Assert.Equal(1, Count("video ad shown"));

        // Restarting with the saved prefs checks that the unlock from the first race's finish is
        // still there.
        Start(keepPrefs: true);
        Play("wait 5", "Play", "Begginer", "wait 0.1");
        Assert.False(Shown("Level02L"));
        Assert.True(Shown("Level03L"));
    }

    [Theory]
    [InlineData("Begginer", "Level1", "Level01E")]
    [InlineData("Begginer", "Level2", "Level02E")]
    [InlineData("Medium", "Level1", "Level01M")]
    [InlineData("Medium", "Level2", "Level02M")]
    [InlineData("Difficult", "Level1", "Level01D")]
    [InlineData("Difficult", "Level2", "Level02D")]
    [InlineData("Difficult", "Level3", null)]
    public void FinishSavesOnlyTheKeyOfThatSceneAndMode(string mode, string level, string key)
    {
        Race(mode, level);
        Play("wait 1");
        // Start deleted the file and nothing saves during the race, so the file is still absent.
        Assert.False(File.Exists("PlayerPrefs.txt"));
        Play("finish", "wait 0.1");
        // Finishing Difficult level 3 saves nothing, so no file is written and the expected
        // content is empty.
        Assert.Equal(key == null ? new string[0] : new[] { key + "=1" }, File.Exists("PlayerPrefs.txt") ? File.ReadAllLines("PlayerPrefs.txt") : new string[0]);
    }

    [Fact]
    public void PauseFreezesTimeWithAVideoAdAndResumeLetsItRun()
    {
        Race();
        Play("Pause");
        Assert.True(Shown("PausePanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count("video ad shown"));

        Play("Resume");
        Assert.False(Shown("PausePanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RestartReplayNextAndMainMenuLeaveTheRace()
    {
        Race("Begginer", "Level2");
        Play("Pause", "Restart", "wait 0.1");
        // The count is 2 because Race already loaded scene 8 once; Restart loads it again, and
        // Replay makes 3.
        Assert.Equal(2, Count("scene 8 scene2 loaded"));
        Assert.Equal(1, Time.timeScale);
        Play("Replay");
        Assert.Equal(3, Count("scene 8 scene2 loaded"));

        Play("Next");
        Assert.Equal(0, Application.loadedLevel);
        Play("wait 5");
        Assert.Equal(8, Application.loadedLevel);

        Play("wait 0.1", "Pause", "MainMenu");
        Assert.Equal(0, Application.loadedLevel);
        // The extra 0.1 s covers the loading frames before the menu opens.
        Play("wait 5.1");
        Assert.Equal(1, Application.loadedLevel);
        // Time runs normally again after leaving a race that was paused.
        Assert.Equal(1, Time.timeScale);
    }
}
