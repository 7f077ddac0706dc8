/*
 * Drives the hunting game's scripts through the test host: the menus, the level picker, a built
 * gameplay level with its clock, music, enemies, attacks and health, pausing, scene changes and
 * the mobile buttons. Helpers build each script's objects with the fields it reads already wired,
 * then run frames or seconds of play before checking texts, panels, sounds, saved prefs and scene
 * names. PlayerPrefs carry the chosen and unlocked level between the picker and the level, so
 * tests set them before building and read them afterwards.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HuntTests : SceneTest
{
    /// <summary>
    /// Objects built by Level() and Picker() that the tests read back.
    /// </summary>
    UI ui;
    GamePlaySound music;
    Text kills, targets, clock;
    GameObject[] levels;
    RectTransform healthBar;
    Raycast dino;
    LevelS_UI picker;

    /// <summary>
    /// Builds one gameplay scene, with the panels hidden and ten hidden level roots, and a player
    /// tagged Player. It then runs one frame so the scripts start with everything in place. The
    /// platform is set first so any platform checks in the scripts see Android.
    /// </summary>
    void Level()
    {
        Application.platform = RuntimePlatform.Android;
        Host.Make<AdsNetwork>("Ads");
        kills = Host.Make<Text>("Kills");
        targets = Host.Make<Text>("Targets");
        clock = Host.Make<Text>("Clock");
        ui = Host.Make<UI>("UI", u =>
        {
            u.gameObject.AddComponent<AudioSource>();
            u.pausePanel = Host.Empty("Pause", false);
            u.winPanel = Host.Empty("Win", false);
            u.failPanel = Host.Empty("Fail", false);
            u.pauseButton = Host.Empty("PauseButton");
            u.t_Targets = targets;
            u.targetDestroyed = kills;
            u.levelCom_Sound = new AudioClip("win");
            u.levelFail_Sound = new AudioClip("fail");
        });
        music = Host.Make<GamePlaySound>("Music", s => s.gameObject.AddComponent<AudioSource>());
        Host.Make<TimeCounter>("TimeCounter", c => c.time = clock);
        levels = Host.Empties("Level", 10, false);
        Host.Make<LevelSelections>("Levels", l => Host.SetField(l, "levels", levels));
        healthBar = Host.Make<RectTransform>("HealthBar");
        Host.Make<PlayerHealth>("Health", p => Host.SetField(p, "healthbar", healthBar));
        dino = Host.Make<Raycast>("Dino", r =>
        {
            r.gameObject.AddComponent<Animator>();
            r.gameObject.AddComponent<SimpleAllosaurusUserController>();
        }, "Player");
        Host.Frame();
    }

    /// <summary>
    /// The enemy is tagged Enemy and placed on the z axis, so z is its distance from the player at
    /// the origin. It carries its own health bar.
    /// </summary>
    static AI_Enemy Enemy(float z) => Host.Make<AI_Enemy>("Enemy", e =>
    {
        e.transform.position = new Vector3(0, 0, z);
        e.gameObject.AddComponent<Rigidbody>();
        e.gameObject.AddComponent<Animator>();
        e.gameObject.AddComponent<NavMeshAgent>();
        e.gameObject.AddComponent<Collider>();
        e.enemy = e.transform;
        e._Bar = Host.Empty("Bar");
        e.health_Bar = Host.Make<RectTransform>("EnemyBar");
    }, "Enemy");

    /// <summary>
    /// The locks already reflect PlayerPrefs when this returns, so prefs must be set before calling
    /// it.
    /// </summary>
    void Picker() => picker = Host.Make<LevelS_UI>("Picker", l =>
    {
        l.gameObject.AddComponent<AudioSource>();
        l.levels = Host.Empties("Level", 10);
        l.locks = Host.Empties("Lock", 10);
        l.unlocks = Host.Empties("Chosen", 10);
        l.popUp = Host.Empty("PopUp");
    });

    /// <summary>
    /// Counts clips played by the object's AudioSource, which is how click sounds are counted.
    /// </summary>
    static int Played(Component c) => c.GetComponent<AudioSource>().played.Count;

    /// <summary>
    /// One frame runs before the active scene is read, so a load the click asked for has taken
    /// effect.
    /// </summary>
    static string Loaded(Action click)
    {
        click();
        Host.Frame();
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void MenusDispatchOnTheButtonNameAndEscapeOpensTheExitPanel()
    {
        // The Rate, More, Restore and RemoveAids buttons are checked through the lines they write,
        // so console output is captured.
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        var menus = Host.Make<MainMenus>("Menus", m =>
        {
            m.gameObject.AddComponent<AudioSource>();
            m.ePanel = Host.Empty("Exit");
            m.mainPanel = Host.Empty("Main");
        });
        var manu = Host.Make<MainsManu>("Manu", m =>
        {
            m.exitPanel = Host.Empty("Exit");
            m.mainPanel = Host.Empty("Main");
        });
        // Both menu scripts take the same steps. Escape shows the exit panel, No returns to the
        // main panel, Yes quits and Play loads LevelSelection.
        foreach (var (click, exit, main) in new[] { ((Action<GameObject>)menus._OnSelect, menus.ePanel, menus.mainPanel), (manu._OnClick, manu.exitPanel, manu.mainPanel) })
        {
            Host.Press(KeyCode.Escape);
            Host.Run(0.04f);
            Assert.Equal((true, false), (exit.activeSelf, main.activeSelf));
            click(new GameObject("No"));
            Assert.Equal((false, true), (exit.activeSelf, main.activeSelf));
            foreach (var name in new[] { "Rate", "More", "Restore", "RemoveAids" }) click(new GameObject(name));
            click(new GameObject("Yes"));
            Assert.True(Application.quit);
            Assert.Equal("LevelSelection", Loaded(() => click(new GameObject("Play"))));
        }
        Console.SetOut(console);
        // Seven MainMenus clicks (No, the four store buttons, Yes and Play) give seven sounds.
        // Escape adds none.
        Assert.Equal(7, Played(menus));
        Assert.Equal("RateUs\nMore\nRestore...........\nRemove Aids......\nRateUs...\nMore...\nRestore...\nRemoveAids...\n", log.ToString());
    }

    [Fact]
    public void SelectionUnlocksUpToTheSavedLevelAndPicksAnUnlockedOne()
    {
        // With UnlockedLevel 2, locks 0 to 2 are hidden and LevelId starts at 2. Button names are
        // one-based, so pressing "2" stores 1 and highlights only mark 1.
        PlayerPrefs.SetInt("UnlockedLevel", 2);
        Picker();
        Assert.Equal(new[] { false, false, false, true }, picker.locks.Take(4).Select(l => l.activeSelf));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelId"));
        picker._OnLevelSelect(new GameObject("2"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelId"));
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 10).Where(i => picker.unlocks[i].activeSelf));
        Assert.Equal("Loding", Loaded(() => picker.onNextBack(new GameObject("Next"))));
        // A select plus Next gives two sounds. A fresh picker's Back gives one.
        Assert.Equal(2, Played(picker));
        Picker();
        Assert.Equal("MainMenu", Loaded(() => picker.onNextBack(new GameObject("Back"))));
        Assert.Equal(1, Played(picker));
    }

    [Fact]
    public void ALockedLevelShowsThePopUpForOneSecond()
    {
        // Nothing is unlocked, so 5 is locked. The second press at 0.6 s doesn't restart the
        // popup, which is gone 1.1 s after the first press.
        Picker();
        picker._OnLevelSelect(new GameObject("5"));
        Host.Run(0.6f);
        picker._OnLevelSelect(new GameObject("5"));
        Assert.True(picker.popUp.activeSelf);
        Host.Run(0.5f);
        Assert.False(picker.popUp.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelId"));
    }

    [Fact]
    public void PickingLevelThreePlaysItsTargetCountAndClock()
    {
        // Pressing "3" stores LevelId 2, so only root 2 shows, with five targets and a 7:00 clock.
        PlayerPrefs.SetInt("UnlockedLevel", 2);
        Picker();
        picker._OnLevelSelect(new GameObject("3"));
        Level();
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 10).Where(i => levels[i].activeSelf));
        Assert.Equal(("/ 5", "0", "7:00"), (targets.text, kills.text, clock.text));
        Host.Run(1f);
        Assert.Equal("6:59", clock.text);
    }

    [Fact]
    public void WinningTheNewestLevelUnlocksTheNextOnTheSelectionScreen()
    {
        // Four kills finish level 1 and raise UnlockedLevel to 2 at once. The win panel, one ad
        // and a near-zero time scale come after the fade, and a new picker opens and preselects
        // index 2.
        PlayerPrefs.SetInt("LevelId", 1);
        PlayerPrefs.SetInt("UnlockedLevel", 1);
        Level();
        var enemies = Enumerable.Range(0, 4).Select(i => Enemy(20 + i)).ToList();
        enemies.ForEach(e => e.Take_Damage(100));
        Host.Run(0.1f);
        Assert.False(music.Audio.isPlaying);
        Assert.Equal("win", ui.audio.played.Last().name);
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        Host.Run(2.5f);
        Assert.True(iTween.fade > 0.7f);
        Assert.Equal((true, 1, 0.000001f), (ui.winPanel.activeSelf, Advertisement.shown, Time.timeScale));
        Picker();
        Assert.False(picker.locks[2].activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelId"));
    }

    [Fact]
    public void TheClockRunningOutFailsTheLevel()
    {
        // Level 0's clock still reads 0:01 after 119.5 s and 0:00 at 120 s. The fail panel follows
        // a second later.
        Level();
        Host.Run(119.5f, step: 0.1f);
        Assert.Equal("0:01", clock.text);
        Host.Run(0.5f);
        Assert.Equal("0:00", clock.text);
        Assert.False(music.Audio.isPlaying);
        Assert.Equal("fail", ui.audio.played.Last().name);
        Host.Run(1f);
        Assert.Equal((true, 1, 0f), (ui.failPanel.activeSelf, Advertisement.shown, Time.timeScale));
    }

    [Fact]
    public void TheMusicReplaysEvery59Seconds()
    {
        Level();
        // Played once by 58.9 s, twice by 59.1 s.
        Host.Run(58.9f, step: 0.1f);
        Assert.Equal(1, Played(music));
        Host.Run(0.2f);
        Assert.Equal(2, Played(music));
    }

    [Fact]
    public void EnemiesRunWalkAndBiteByDistance()
    {
        // At 12 away, one frame gives speed 6 and a 0.12 step toward the player. At 9 a stopped
        // agent restarts. Within 2 s it halts and bites 3.5 to 4 away, and moving the player to z
        // -5 restarts it.
        Level();
        var enemy = Enemy(12);
        var agent = enemy.GetComponent<NavMeshAgent>();
        var animator = enemy.GetComponent<Animator>();
        Host.Frame();
        Assert.Equal((6f, true, 11.88f), (agent.speed, animator.GetBool("IsRunning"), (float)Math.Round(enemy.transform.position.z, 2)));
        enemy.transform.position = new Vector3(0, 0, 9);
        agent.Stop();
        Host.Frame();
        Assert.False(agent.isStopped);
        Assert.True(enemy.transform.position.z < 9);
        Host.Run(2f);
        Assert.True(agent.isStopped);
        Assert.True(animator.GetBool("IsBit"));
        Assert.InRange(enemy.Distance(), 3.5f, 4f);
        dino.transform.position = new Vector3(0, 0, -5);
        Host.Run(0.5f);
        Assert.False(agent.isStopped);
    }

    [Fact]
    public void HitsShrinkTheBarAndADeadEnemyCountsOnce()
    {
        // Bar width follows health, so 100 - 30 = 70. The fourth hit kills (120), the fifth adds
        // no second count, and the body stays put until it is destroyed between 3.9 and 4.1 s. A
        // second kill doesn't win level 0.
        Level();
        var enemy = Enemy(6);
        enemy.Take_Damage(30);
        Assert.Equal(70f, enemy.health_Bar.sizeDelta.x);
        for (int i = 0; i < 3; i++) enemy.Take_Damage(30);
        enemy.Take_Damage(30);
        Assert.False(enemy._Bar.activeSelf);
        Assert.True(enemy.GetComponent<Animator>().GetBool("IsDie"));
        Host.Run(3.9f);
        Assert.Equal((1, 6f, false), (LevelSelections.pick_Target, enemy.transform.position.z, enemy.GetComponent<Animator>().GetBool("IsBit")));
        Assert.True(enemy);
        Host.Run(0.2f);
        Assert.False(enemy);
        Enemy(30).Take_Damage(100);
        Host.Run(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
    }

    [Fact]
    public void TheAttackHitsTheEnemyAheadAndRestsBetweenHits()
    {
        // Only the enemy 3 ahead is hit, once between 0.85 and 0.95 s after the click, for 10. An
        // immediate second click does nothing, and the next takes another 10.
        Level();
        var enemy = Enemy(3);
        var beyond = Enemy(0);
        beyond.transform.position = new Vector3(0, 0, 30);
        dino.onClick();
        Assert.True(dino.GetComponent<Animator>().GetBool("Attack"));
        Host.Run(0.85f);
        Assert.Equal(0f, enemy.health_Bar.sizeDelta.x);
        Host.Run(0.1f);
        Assert.Equal(90f, enemy.health_Bar.sizeDelta.x);
        dino.onClick();
        Host.Run(1f);
        Assert.Equal(90f, enemy.health_Bar.sizeDelta.x);
        dino.onClick();
        Host.Run(1f);
        Assert.Equal(80f, enemy.health_Bar.sizeDelta.x);
        Assert.Equal(0f, beyond.health_Bar.sizeDelta.x);
    }

    [Fact]
    public void BitesLowerThePlayersHealthUntilTheLevelFails()
    {
        Level();
        var enemy = Enemy(30).gameObject;
        // Each Damage message takes 2 from 100, so the fiftieth fails the level. The fail panel
        // appears about 2 s later.
        for (int i = 1; i <= 50; i++)
        {
            enemy.SendMessage("Damage");
            Assert.Equal(100f - 2 * i, healthBar.sizeDelta.x);
        }
        Assert.False(music.Audio.isPlaying);
        Assert.Equal("fail", ui.audio.played.Last().name);
        Host.Run(1.9f);
        Assert.False(ui.failPanel.activeSelf);
        Host.Run(0.2f);
        Assert.Equal((true, 1, 0f), (ui.failPanel.activeSelf, Advertisement.shown, Time.timeScale));
    }

    [Fact]
    public void PauseStopsTimeAndMusicWithAChartboostAdAndResumeUndoesIt()
    {
        Level();
        // Resume undoes everything Pause did. Pause, Resume and Rate each play the click sound, so
        // there are three.
        ui.onPause();
        Assert.Equal((false, 0f, false, true), (music.Audio.isPlaying, Time.timeScale, ui.pauseButton.activeSelf, ui.pausePanel.activeSelf));
        Assert.Equal(1, ChartboostSDK.Chartboost.shown);
        ui.onResume();
        Assert.Equal((true, 1f, true, false), (music.Audio.isPlaying, Time.timeScale, ui.pauseButton.activeSelf, ui.pausePanel.activeSelf));
        ui.onRate();
        Assert.StartsWith("https://play.google.com/store/apps/", Application.openedURL);
        Assert.Equal(3, ui.audio.played.Count(c => c == ui.clickSound));
    }

    [Fact]
    public void LevelMenusLoadTheirScenesAndALevelEnteredAgainStartsAtNoKills()
    {
        // The hook rebuilds the level whenever GamesPlay loads. Restart resets the kill count to 0
        // and time to 1. Next moves LevelId from 0 to 1.
        Host.scenes = new[] { "Main", "GamesPlay" };
        Host.sceneLoaded = name => { if (name == "GamesPlay") Level(); };
        Loaded(() => SceneManager.LoadScene(1));
        Enemy(30).Take_Damage(100);
        Host.Run(0.1f);
        Assert.Equal("1", kills.text);
        Time.timeScale = 0f;
        Assert.Equal("GamesPlay", Loaded(ui.onRestart));
        Host.Frame();
        Assert.Equal(("0", 1f), (kills.text, Time.timeScale));
        Enemy(30).Take_Damage(100);
        Host.Run(0.1f);
        Assert.Equal("Main", Loaded(ui.onMainMenu));
        Level();
        Assert.Equal("0", kills.text);
        Assert.Equal("LevelsSelection", Loaded(ui.onNext));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelId"));
    }

    [Fact]
    public void MobileButtonsReachTheInputControlAndZoomToggles()
    {
        // Zoom toggles, so the second onZoom(true) clears both flags.
        var input = Host.Make<InputControl>("Input");
        var buttons = Host.Make<MobileInput>("Buttons");
        buttons.onJump(true);
        buttons.onFire(true);
        buttons.onGun(2);
        buttons.onRun(true);
        Assert.Equal((true, true, 2, true), (input.jumpPress, input.fireHold, input.mouseWheel, input.sprintHold));
        buttons.onZoom(true);
        Assert.True(input.zoomHold && input.zoomPress);
        buttons.onZoom(true);
        Assert.False(input.zoomHold || input.zoomPress);
    }
}
