using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using State = PlayerController.PlayerState;

/// <summary>
/// One test for each job the game offers, through the scenes that the start builds, driven as the start
/// drives them.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new GameTests for each test, so each test's captured text starts empty; tests
    /// that check only later text clear its builder first.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// A fresh engine and, for a first launch, no PlayerPrefs file; then the boot scene up to the drawn menu.
    /// </summary>
    void Boot(bool firstLaunch = true)
    {
        // A second Boot points Console at the same writer again, so text from both launches piles
        // up unless it is cleared.
        Console.SetOut(output);
        Engine.Reset();
        if (firstLaunch)
            File.Delete("PlayerPrefs.txt");
        Scenes.Register();
        Engine.Load(0);
        Engine.Run(3);
    }

    /// <summary>
    /// Play on the menu, then Play on track 1, up to the run's first frame.
    /// </summary>
    void StartTrack()
    {
        Boot();
        Click("Play");
        Engine.Run(1);
        Click("Play");
        // Two frames, not one: after the first the screen still shows Loading..., as the track-one
        // test checks, and after the second the run is live.
        Engine.Run(2);
    }

    static void Click(string text, int nth = 0)
    {
        // ElementAt throws, failing the test, when fewer than nth+1 buttons carry that text; the
        // unlabelled arrow buttons all share the empty text and are told apart by nth.
        Rect r = Engine.Drawn.Where(d => d.Button && d.Text == text).ElementAt(nth).Rect;
        // Presses the rect's centre, so x 10 and width 100 give 60; the last argument 1 is the
        // short press that the jump test sets against 20 for a held one.
        Engine.Press(r.x + r.width / 2, r.y + r.height / 2, 1);
    }

    static bool Shows(string text) => Engine.Drawn.Any(d => d.Text == text);

    static PlayerController Runner => GameObject.Find("Player").GetComponent<PlayerController>();

    static void RunUntil(Func<bool> done)
    {
        // The 3000-frame limit is 50 seconds of scaled time at 60 frames a second; while timeScale
        // is 0 no scaled time passes at all.
        for (int i = 0; i < 3000 && !done(); i++)
            Engine.Step();
        // Checked again so that hitting the limit without the condition fails the test instead of
        // going on.
        Assert.True(done());
    }

    /// <summary>
    /// The menu test pairs these by index with Zip, so it relies on Engine.Objects keeping the
    /// stick men in the same order between calls.
    /// </summary>
    static float[] StickMenX() => Engine.Objects.Where(o => o.name == "StickMan").Select(o => o.transform.position.x).ToArray();

    /// <summary>
    /// Looks only at the first StickMan that Find returns.
    /// </summary>
    static bool StickMenShown() => GameObject.Find("StickMan").GetComponent<SpriteRenderer>().enabled;

    [Fact]
    public void LaunchCreatesTheProfileOnceAndLoadsItLater()
    {
        Boot();
        // A default of -1 tells a missing key from a stored 0; a first launch must store 1 for
        // Sound, Music, LevelCleared and PlayCount and 0 for BestRun.
        Assert.Equal(new[] { 1, 1, 0, 1, 1 }, new[] { "Sound", "Music", "BestRun", "LevelCleared", "PlayCount" }.Select(k => PlayerPrefs.GetInt(k, -1)));
        Assert.Contains("sound: AudioManager plays music (loop)", output.ToString());
        Assert.Equal(new[] { "Play", "Option", "Tutorial", "MoreGames" }, Engine.Drawn.Select(d => d.Text));
        Assert.Equal(1f, DeviceInfo.Xfact);

        PlayerPrefs.SetInt("BestRun", 42);
        // Keeping the file makes this a second launch: PlayCount goes from 1 to 2, and the stored
        // 42 becomes the best run.
        Boot(firstLaunch: false);
        Assert.Equal(2, PlayerPrefs.GetInt("PlayCount"));
        Assert.Equal(42, GameManager.BestRun);
    }

    [Fact]
    public void MenuRunsStickMenAndShowsAds()
    {
        Boot();
        Assert.Contains("interstitial", output.ToString());
        float[] start = StickMenX();
        Engine.Run(30);
        // Every stick man must be further right after the 30 frames.
        Assert.All(StickMenX().Zip(start), x => Assert.True(x.First > x.Second));

        Click("MoreGames");
        Assert.EndsWith("ad: Chartboost interstitial at Main Menu shown" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void OptionArrowsTurnSoundAndMusicOffForThisAndTheNextLaunch()
    {
        Boot();
        Click("Option");
        Engine.Run(1);
        Assert.False(StickMenShown());
        // On this screen the empty-text arrow at index 0 toggles sound and the one at index 2
        // toggles music, each written to PlayerPrefs straight away.
        Click("", 0);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(Shows("Sound Off"));
        Click("", 2);
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.EndsWith("sound: AudioManager stops" + Environment.NewLine, output.ToString());

        Click("Back");
        Engine.Run(1);
        Assert.True(Shows("Play"));
        Assert.True(StickMenShown());

        // Cleared so the checks below see only the second launch, whose profile now holds Sound 0
        // and Music 0.
        output.GetStringBuilder().Clear();
        Boot(firstLaunch: false);
        Assert.False(GameManager.SoundFlag);
        Assert.DoesNotContain("plays music", output.ToString());
    }

    [Fact]
    public void TutorialShowsTwoPagesThenRestoresTheMenu()
    {
        Boot();
        SpriteRenderer background = GameObject.Find("Background").GetComponent<SpriteRenderer>();
        Sprite menuBackground = background.sprite;
        Click("Tutorial");
        Engine.Run(1);
        Assert.Null(GameObject.Find("Title"));
        Assert.Equal("tutorial page 1", background.sprite.name);

        Click("Next");
        Engine.Run(1);
        Assert.Equal("tutorial page 2", background.sprite.name);
        Click("Back");
        Engine.Run(1);
        Assert.Same(menuBackground, background.sprite);
        Assert.NotNull(GameObject.Find("Title"));
        Assert.True(StickMenShown());
        Assert.True(Shows("Play"));
    }

    [Fact]
    public void TrackSelectStopsAtTheEndsAndNeverLoadsALockedTrack()
    {
        Boot();
        Click("Play");
        Engine.Run(1);
        // A left click on track 1 must leave it at track 1.
        Click("", 0);
        Assert.True(Shows("Track 1"));
        // From track 1, eight right clicks reach 9, so the ninth shows that the upper end holds;
        // seven left clicks then bring it down to 2.
        for (int i = 0; i < 9; i++)
            Click("", 1);
        Assert.True(Shows("Track 9"));
        for (int i = 0; i < 7; i++)
            Click("", 0);
        Assert.True(Shows("Track 2"));
        // A fresh profile has LevelCleared 1, so track 2 is locked and its Play button is drawn
        // disabled; the click below still lands on it and must load nothing.
        Assert.False(Engine.Drawn.Single(d => d.Text == "Play").Enabled);

        Click("Play");
        Engine.Run(3);
        Assert.Null(GameObject.Find("Player"));
        Assert.True(Shows("Track 2"));
    }

    [Fact]
    public void PlayOnTrackOneStartsTheRunAndPlatformsScrollLeft()
    {
        Boot();
        Click("Play");
        Engine.Run(1);
        Click("Play");
        Engine.Run(1);
        Assert.True(Shows("Loading..."));
        Engine.Run(1);
        Assert.Equal(1, GameManager.CurrentLevel.LevelID);
        Assert.Equal(GamePlayState.running, GameManager.CurrentGameState);
        Assert.Contains("particles: Clouds play", output.ToString());

        // The second object tagged Platform, taken by its index in Engine.Objects.
        Transform generated = Engine.Objects.Where(o => o.tag == "Platform").ElementAt(1).transform;
        float x = generated.position.x;
        Engine.Run(60);
        // More than 7 units to the left in 60 frames, which is one second at the default rate.
        Assert.True(generated.position.x < x - 7);
        Assert.True(GameManager.CurrentRun > 0);
        Assert.True(Shows(GameManager.CurrentRun.ToString()));
    }

    [Fact]
    public void AHeldPressJumpsHigherThanATapAndTheRunnerLandsAgain()
    {
        StartTrack();
        Transform runner = GameObject.Find("Player").transform;
        // Each press waits for the grounded state, so both jumps start from the same height.
        RunUntil(() => Runner.state == State.grounded);
        float ground = runner.position.y;
        Engine.Press(20, 20, 1);
        float tapped = runner.position.y;
        RunUntil(() => Runner.state == State.grounded);
        // Both heights are read straight after Press, so each is where that press left the runner:
        // under 0.5 above the ground for the tap, over 2 for the 20-frame press.
        Engine.Press(20, 20, 20);
        float held = runner.position.y;
        Assert.True(held - ground > 2 && tapped - ground < 0.5f);
        Assert.Contains("sound: Player plays once jump", output.ToString());

        RunUntil(() => Runner.state == State.grounded);
        Assert.Equal(ground, runner.position.y, 0.2f);
    }

    [Fact]
    public void ARunWithNoTapsEndsOnTheBaseAndGameOverComesThreeSecondsLater()
    {
        StartTrack();
        RunUntil(() => Runner.state == State.fallOff);
        Assert.Contains("sound: Player plays once dead", output.ToString());
        // Game over must not be shown 170 frames after the fall, 2.83 seconds at 60 a second, but
        // must be shown by 190 frames, 3.17 seconds.
        Engine.Run(170);
        Assert.False(Shows("Personal best : "));
        Engine.Run(20);
        int run = GameManager.CurrentRun;
        Assert.True(run > 0);
        // The distance text, with its two spaces, appears twice on this screen; the fresh
        // profile's BestRun of 0 makes this run the stored best.
        Assert.Equal(2, Engine.Drawn.Count(d => d.Text == run + "  meters"));
        Assert.Equal(run, PlayerPrefs.GetInt("BestRun"));

        Click("Replay");
        Engine.Run(3);
        Assert.Equal(GamePlayState.running, GameManager.CurrentGameState);
        Assert.Equal(1, GameManager.CurrentLevel.LevelID);
        // With no taps the replayed run ends the same way, which brings the Main Menu button back.
        RunUntil(() => Shows("Main Menu"));
        Click("Main Menu");
        Engine.Run(3);
        Assert.True(Shows("MoreGames"));
    }

    [Fact]
    public void TheGuardCarriesTheRunnerForThePowerTimeThenDropsIt()
    {
        StartTrack();
        // At 30 frames a second the guard steps 0.13 a frame, and it must still halt at -2.62.
        Engine.FrameRate = 30;
        GameObject.Find("Base").SetActive(false);
        RunUntil(() => GameObject.Find("Guard")?.transform.position.x == -2.62f);
        // Back to 60 a second, so the frame counts below measure time as they do in the other
        // tests.
        Engine.FrameRate = 60;
        Assert.Contains("sound: Guard plays guard", output.ToString());

        Transform runner = GameObject.Find("Player").transform;
        // Placing the runner on the Plane for one frame must make it hang at y 4.3; placing it on
        // the Car must make it ride.
        runner.position = GameObject.Find("Plane").transform.position;
        Engine.Run(1);
        Assert.Equal(State.hanging, Runner.state);
        Assert.Equal(4.3f, runner.position.y);
        runner.position = GameObject.Find("Car").transform.position;
        Engine.Run(1);
        Assert.Equal(State.riding, Runner.state);

        // 240 frames are four seconds and the runner must still ride; the drop comes only once the
        // guard moves right of -2.62 again.
        Engine.Run(240);
        Assert.Equal(State.riding, Runner.state);
        RunUntil(() => GameObject.Find("Guard").transform.position.x > -2.62f);
        Assert.Equal(State.inAir, Runner.state);
        float y = runner.position.y;
        Engine.Run(5);
        // Five frames after the drop the runner must be lower, so it is falling.
        Assert.True(runner.position.y < y);
    }

    [Fact]
    public void At314MetresTheTrackIsCompleteAndNextTrackStartsTheNextOne()
    {
        StartTrack();
        // With Base active the tapless run ends in fallOff; with it inactive the run goes on to
        // the 314 metre mark.
        GameObject.Find("Base").SetActive(false);
        RunUntil(() => Shows("Track Complete!"));
        Assert.Equal(314, GameManager.CurrentRun);
        // Clearing track 1 raises LevelCleared from 1 to 2, which unlocks track 2.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelCleared"));

        Click("Next Track");
        Engine.Run(3);
        Assert.Equal(2, GameManager.CurrentLevel.LevelID);
        Assert.Equal(6f, GameManager.CurrentLevel.speed);
        Assert.Equal(GamePlayState.running, GameManager.CurrentGameState);
    }

    [Fact]
    public void CompletingALowerTrackUnlocksNothingAndTrack9HasNoEnd()
    {
        StartTrack();
        // Set to 2 in memory, so clearing track 1 is not new: LevelCleared stays 2 and Next Track
        // is not offered.
        GameManager.LevelCleared = 2;
        GameObject.Find("Base").SetActive(false);
        RunUntil(() => Shows("Track Complete!"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelCleared"));
        Assert.True(Shows("Replay") && !Shows("Next Track"));

        // Set in memory only, to unlock track 9 on the select screen; eight right clicks then go
        // from track 1 to track 9.
        GameManager.LevelCleared = 9;
        Click("Main Menu");
        Engine.Run(3);
        Click("Play");
        Engine.Run(1);
        for (int i = 0; i < 8; i++)
            Click("", 1);
        Click("Play");
        Engine.Run(2);
        Assert.Equal(9, GameManager.CurrentLevel.LevelID);
        GameObject.Find("Base").SetActive(false);
        // Past 314 metres, track 9 must still be running with no Track Complete.
        RunUntil(() => GameManager.CurrentRun > 314);
        Assert.Equal(GamePlayState.running, GameManager.CurrentGameState);
        Assert.False(Shows("Track Complete!"));
    }

    [Fact]
    public void PauseFreezesTheRunAndItsOverlayReplaysOrLeaves()
    {
        StartTrack();
        Engine.Run(60);
        Engine.SendToAll("OnApplicationPause", true);
        Engine.Run(1);
        int run = GameManager.CurrentRun;
        Assert.Equal(GamePlayState.pause, GameManager.CurrentGameState);
        // timeScale 0 makes deltaTime 0, so the next 60 frames must add nothing to the run.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shows("Personal best : ") && Shows(run + "  meters"));
        Engine.Run(60);
        Assert.Equal(run, GameManager.CurrentRun);

        Click("Replay");
        Engine.Run(3);
        Assert.Equal(GamePlayState.running, GameManager.CurrentGameState);
        // Replay must set timeScale back to 1.
        Assert.Equal(1f, Time.timeScale);
        Engine.SendToAll("OnApplicationPause", true);
        Engine.Run(1);
        Click("Main Menu");
        Engine.Run(2);
        Assert.True(Shows("MoreGames"));
        Engine.SendToAll("OnApplicationPause", true);
        // A pause on the menu must draw no overlay.
        Engine.Run(1);
        Assert.False(Shows("Replay"));
    }

    [Fact]
    public void WithSoundOffClicksJumpsFallsAndTheGuardAreSilent()
    {
        Boot();
        Click("Option");
        Engine.Run(1);
        Click("", 0);
        // Cleared after the sound toggle, so the toggle's own log does not count against the
        // checks below.
        output.GetStringBuilder().Clear();
        Click("Back");
        Engine.Run(1);
        Click("Play");
        Engine.Run(1);
        Click("Play");
        Engine.Run(2);
        RunUntil(() => Runner.state == State.grounded);
        // A 10-frame press makes a jump, which would log a plays once line if sound were on.
        Engine.Press(20, 20, 10);
        RunUntil(() => Runner.state == State.fallOff);
        RunUntil(() => GameObject.Find("Guard") != null);
        Assert.DoesNotContain("plays once", output.ToString());
        Assert.DoesNotContain("Guard plays", output.ToString());
    }

    [Fact]
    public void GameOverShowsAnInterstitialAndFreeGameShowsAChartboostOne()
    {
        StartTrack();
        output.GetStringBuilder().Clear();
        RunUntil(() => Shows("Free Game!"));
        Assert.Contains("interstitial", output.ToString());
        Click("Free Game!");
        // Checked straight after the click, with no Engine.Run in between.
        Assert.EndsWith("ad: Chartboost interstitial at Game Over shown" + Environment.NewLine, output.ToString());
    }
}
