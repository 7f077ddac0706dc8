/*
 * Drives the game's menu, mode-selection, level, timer and sound scripts through Host-built scenes
 * and checks what they show, store and play. Helpers build each object and set the fields a scene
 * would set; Level writes the level and mode to PlayerPrefs first and then builds the ads, sounds,
 * UI, player, manager, spawn points and levels objects before running one frame. Hit makes a
 * tagged target and sends the player's scripts OnCollisionEnter, as a physics contact would.
 * Loaded and LinksOpen run a button handler and read back the scene loaded or the store link
 * opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each helper overwrites these fields with the objects it builds, so they always refer to the most
/// recent build.
/// </summary>
public class CityTests : SceneTest
{
    SoundManager sounds;
    MainMenuManager menu;
    GamePlayUI ui;
    GameObject player;
    Text counter;

    /// <summary>
    /// Clicks go to their own source and game sounds to the other; the tests compare the clip names
    /// given here.
    /// </summary>
    void Sounds() => sounds = Host.Make<SoundManager>("Sounds", s =>
    {
        s.soundManagerAudioSource = s.gameObject.AddComponent<AudioSource>();
        s.generalButtonAudioSource = s.gameObject.AddComponent<AudioSource>();
        s.generalButtonClip = new AudioClip("click");
        s.typewriter = new AudioClip("typewriter");
        s.pickUp = new AudioClip("pickUp");
        s.humanDeath = new AudioClip("death");
    });

    /// <summary>
    /// Android, so that the ads object loads its networks.
    /// </summary>
    void Ads()
    {
        Application.platform = RuntimePlatform.Android;
        Host.Make<AdsNetwork>("Ads");
    }

    /// <summary>
    /// Only the main panel starts active; the ten lock images stand for the ten levels.
    /// </summary>
    void Menu() => menu = Host.Make<MainMenuManager>("Menu", m =>
    {
        m.mainMenuPanel = Host.Empty("Main");
        m.garagePanel = Host.Empty("Garage", false);
        m.exitPanel = Host.Empty("Exit", false);
        m.levelSelectionPanel = Host.Empty("Levels", false);
        m.modePanel = Host.Empty("Modes", false);
        m.loading = Host.Empty("Loading", false);
        m.lockImgs = Host.Empties("Lock", 10);
    });

    void UI() => ui = Host.Make<GamePlayUI>("UI", u =>
    {
        u.successPanel = Host.Empty("Success", false);
        u.failPanel = Host.Empty("Fail", false);
        u.rateUsPanel = Host.Empty("Rate", false);
        u.pausePanel = Host.Empty("Pause", false);
        u.objectivPanel = Host.Empty("Objective");
        u.timer = Host.Empty("Timer", false);
    });

    /// <summary>
    /// PlayerPrefs are written before any object is built, so the scripts already see the level and
    /// mode when they start.
    /// </summary>
    LevelsManager Level(int levelno, bool carrier = true)
    {
        PlayerPrefs.SetInt("levelno", levelno);
        PlayerPrefs.SetInt("carrierMode", carrier ? 1 : 0);
        Ads();
        Sounds();
        UI();
        player = Host.Make<DinoCollisions>("Dino", tag: "Player").gameObject;
        counter = Host.Make<Text>("Counter");
        Host.Make<GamePlaymanager>("Manager", g =>
        {
            g.character = player;
            g._text = counter;
        });
        // Spawn point i sits at x = i, so the player's x tells which point was used: level 3 puts
        // the player at x 2.
        var spawns = Host.Empties("Spawn", 10);
        for (int i = 0; i < 10; i++) spawns[i].transform.position = new Vector3(i, 0, 0);
        var levels = Host.Make<LevelsManager>("Levels", l => l.characterSpawnPoint = spawns);
        Host.Frame();
        return levels;
    }

    /// <summary>
    /// The target gets an Animator because the civilian test reads the isdead bool from it.
    /// </summary>
    GameObject Hit(string tag)
    {
        var target = Host.Empty(tag);
        target.tag = tag;
        target.AddComponent<Animator>();
        player.SendMessage("OnCollisionEnter", new Collision(target));
        return target;
    }

    /// <summary>
    /// Counts every clip the button source played, not only distinct clips.
    /// </summary>
    int Clicks => sounds.generalButtonAudioSource.played.Count;

    /// <summary>
    /// A load takes effect only at the end of a frame, so one frame runs before the active scene's
    /// name is read.
    /// </summary>
    static string Loaded(Action click)
    {
        click();
        Host.Frame();
        return SceneManager.GetActiveScene().name;
    }

    /// <summary>
    /// Calls every public method of handlers whose name contains romotion, or is rateUS or moreAps,
    /// with no arguments. Each call must open a Play Store address, and count is the number of
    /// distinct addresses opened.
    /// </summary>
    static void LinksOpen(object handlers, int count)
    {
        var links = new HashSet<string>();
        foreach (var m in handlers.GetType().GetMethods().Where(m => m.Name.Contains("romotion") || m.Name == "rateUS" || m.Name == "moreAps"))
        {
            Application.openedURL = null;
            m.Invoke(handlers, null);
            Assert.StartsWith("https://play.google.com/store/apps/", Application.openedURL);
            links.Add(Application.openedURL);
        }
        Assert.Equal(count, links.Count);
    }

    [Fact]
    public void PlayClicksAsksForAnAdmobAdAndLoadsModeSelection()
    {
        Ads();
        Sounds();
        Menu();
        Host.Frame();
        Assert.Equal("ModeSelection", Loaded(menu.play));
        Assert.Equal(1, GoogleMobileAds.Api.InterstitialAd.shown);
        Assert.Equal("click", sounds.generalButtonAudioSource.clip.name);
        Assert.Equal(1, Clicks);
    }

    [Fact]
    public void EscapeOpensTheExitPanelOnceWithAUnityAdAndNoClosesItYesQuits()
    {
        Ads();
        Menu();
        // Escape is pressed in two frames, yet the exit panel stays open and the unity ad is shown
        // only once.
        for (int press = 0; press < 2; press++)
        {
            Host.Press(KeyCode.Escape);
            Host.Frame();
        }
        Assert.True(menu.exitPanel.activeSelf);
        Assert.Equal(1, Advertisement.shown);
        menu.no();
        Assert.False(menu.exitPanel.activeSelf);
        menu.yes();
        Assert.True(Application.quit);
    }

    [Fact]
    public void MenuLinksGarageAndBackButtons()
    {
        Sounds();
        Menu();
        Host.Frame();
        LinksOpen(menu, 26);
        menu.goToItems();
        Assert.True(menu.garagePanel.activeSelf);
        Assert.False(menu.mainMenuPanel.activeSelf);
        menu.selectItem();
        menu.nextItem();
        menu.previousItem();
        menu.restore();
        menu.removeAds();
        // The 26 link calls plus the six calls after them each play one click.
        Assert.Equal(26 + 6, Clicks);
        Assert.Equal("ModeSelection", Loaded(menu.backItemSelection));
        Menu();
        Assert.Equal("ModeSelection", Loaded(menu.backLevelSelection));
    }

    [Fact]
    public void LevelListScreenHidesUnlockedLocksCapsAtTenAndOpensTheListOnlyWhenAsked()
    {
        // Index 2 is ModeSelection, and the menu is rebuilt after every load, so menu always
        // refers to the newest scene's object.
        Host.scenes = new[] { "Main", "GamesPlay", "ModeSelection" };
        Host.sceneLoaded = _ => Menu();
        // Three unlocked levels hide the first three locks but not the fourth; a levelselection of
        // 1 opens the level list and is reset to 0.
        PlayerPrefs.SetInt("totallevels", 3);
        PlayerPrefs.SetInt("levelselection", 1);
        Loaded(() => SceneManager.LoadScene(2));
        Host.Frame();
        Assert.Equal(new[] { false, false, false, true }, menu.lockImgs.Take(4).Select(l => l.activeSelf));
        Assert.True(menu.levelSelectionPanel.activeSelf);
        Assert.False(menu.modePanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("levelselection"));

        // Twelve is capped to 10, which hides every lock; with levelselection now 0, the mode
        // panel opens instead of the list.
        PlayerPrefs.SetInt("totallevels", 12);
        Loaded(() => SceneManager.LoadScene(2));
        Host.Frame();
        Assert.Equal(10, PlayerPrefs.GetInt("totallevels"));
        Assert.All(menu.lockImgs, l => Assert.False(l.activeSelf));
        Assert.False(menu.levelSelectionPanel.activeSelf);
        Assert.True(menu.modePanel.activeSelf);
    }

    /// <summary>
    /// Panel 0 belongs to the free mode and panel 1 to the carrier mode.
    /// </summary>
    modeSelection Modes() => Host.Make<modeSelection>("Modes", m =>
    {
        m._next = Host.Make<Button>("Next");
        m.nextPanel = new[] { Host.Empty("Free", false), Host.Empty("Carrier", false) };
    });

    [Fact]
    public void ModeSelectionEnablesNextOnAKnownModeAndOpensItsPanel()
    {
        var modes = Modes();
        Assert.False(modes._next.interactable);
        // The handler goes by the button's name: hunt leaves Next disabled and carrier enables it.
        modes._OnModeHandler(Host.Make<Button>("hunt"));
        Assert.False(modes._next.interactable);
        modes._OnModeHandler(Host.Make<Button>("carrier"));
        Assert.True(modes._next.interactable);
        modes._OnNext();
        Assert.True(modes.nextPanel[1].activeSelf);
        Assert.False(modes.nextPanel[0].activeSelf);
        // Turning the object off and on again disables Next once more.
        modes.gameObject.SetActive(false);
        modes.gameObject.SetActive(true);
        Assert.False(modes._next.interactable);
    }

    [Fact]
    public void PickingFreeAfterCarrierGivesTheFreePanelAndFreeRules()
    {
        var modes = Modes();
        modes._OnModeHandler(Host.Make<Button>("carrier"));
        modes._OnModeHandler(Host.Make<Button>("free"));
        modes._OnNext();
        Assert.True(modes.nextPanel[0].activeSelf);
        Assert.False(modes.nextPanel[1].activeSelf);
        // The later pick wins, and onFreeMode called after onCarrierMode again leaves carrierMode
        // at 0.
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("carrierMode"), PlayerPrefs.GetInt("freeMode")));
        modes.onCarrierMode();
        modes.onFreeMode();
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("carrierMode"), PlayerPrefs.GetInt("freeMode")));

        // In free mode the hit mailbox loses its tag and plays the pick-up sound, but the counter
        // stays at 0/2 and the level is not completed.
        var levels = Level(1, carrier: PlayerPrefs.GetInt("carrierMode") == 1);
        var box = Hit("mailbox");
        Host.Run(3f);
        Assert.Equal("Untagged", box.tag);
        Assert.Equal("pickUp", sounds.soundManagerAudioSource.clip.name);
        Assert.Equal("0/2", counter.text);
        Assert.False(ui.successPanel.activeSelf);
    }

    [Fact]
    public void ModeButtonsLoadTheirScenesAndSetTheirFlags()
    {
        Host.scenes = new[] { "Main" };
        var modes = Modes();
        // Only Main is in the scene list, but the loads by name still report the other scene
        // names.
        Assert.Equal("Main", Loaded(modes._OnBack));
        Assert.Equal("LevelsSelection", Loaded(Modes().onChallengesMode));
        Assert.Equal("Loding1", Loaded(Modes().onFreeMode));
        Assert.Equal(1, PlayerPrefs.GetInt("freeMode"));
        Assert.Equal("LevelSelection", Loaded(Modes().onCarrierMode));
        Assert.Equal(1, PlayerPrefs.GetInt("carrierMode"));
    }

    [Fact]
    public void LevelPickStoresTheButtonsLevelAndNextShowsLoading()
    {
        Sounds();
        Menu();
        menu.levelSelectionPanel.SetActive(true);
        // The level comes from the button object's name: 3 is stored, while 11 leaves the stored 3
        // in place.
        menu.currentLevelNo(new GameObject("3"));
        Assert.Equal(3, PlayerPrefs.GetInt("levelno"));
        menu.currentLevelNo(new GameObject("11"));
        Assert.Equal(3, PlayerPrefs.GetInt("levelno"));
        PlayerPrefs.SetInt("levelno", 0);
        // Next with level 0 stores level 1, hides the list and shows the loading panel.
        menu.Next();
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
        Assert.False(menu.levelSelectionPanel.activeSelf);
        Assert.True(menu.loading.activeSelf);
    }

    [Fact]
    public void CarrierLevelCountsEachTargetOnceAndCompletesTheLevel()
    {
        // Level 1 wants two mailboxes and starts at spawn point 0. The same box hit twice counts
        // once, and a tree is not a target here.
        Level(1);
        Assert.Equal(0f, player.transform.position.x);
        var box = Hit("mailbox");
        player.SendMessage("OnCollisionEnter", new Collision(box));
        Hit("tree");
        Host.Frame();
        Assert.Equal("1/2", counter.text);
        Assert.Equal("pickUp", sounds.soundManagerAudioSource.clip.name);
        Hit("mailbox");
        // The success panel appears between 2.4 and 2.6 seconds after the second mailbox, together
        // with the rate panel.
        Host.Run(2.4f);
        Assert.False(ui.successPanel.activeSelf);
        Host.Run(0.2f);
        Assert.True(ui.successPanel.activeSelf);
        Assert.True(ui.rateUsPanel.activeSelf);
        Assert.Equal((2, 2), (PlayerPrefs.GetInt("levelno"), PlayerPrefs.GetInt("totallevels")));
        // 0.3 seconds later a unity ad has been shown and time has been slowed almost to a stop.
        Host.Run(0.3f);
        Assert.Equal(1, Advertisement.shown);
        Assert.Equal(0.000001f, Time.timeScale);
        Assert.Equal("2/2", counter.text);
    }

    [Fact]
    public void EachLevelSetsItsTargetLimitAndSpawnPoint()
    {
        // Both tables are indexed by level minus one: level 4 wants phoneboth with a limit of 9
        // and starts at x 3. Exactly one target field of LevelsManager is non-empty for each
        // level.
        string[] targets = { "mailbox", "mailbox", "phoneboth", "phoneboth", "tree", "tree", "humen", "humen", "streetlight", "streetlight" };
        int[] limits = { 2, 4, 5, 9, 8, 12, 4, 7, 8, 15 };
        for (int n = 1; n <= 10; n++)
        {
            // Each level is built in a fresh host, so nothing from the previous level remains.
            Host.Reset();
            var levels = Level(n);
            var names = new[] { levels.mailbox, levels.phoneboth, levels.tree, levels.humen, levels.streetlight };
            Assert.Equal(new[] { targets[n - 1] }, names.Where(t => t != ""));
            Assert.Equal(limits[n - 1], levels.destroyObjectLimit);
            Assert.Equal(n - 1, player.transform.position.x);
        }
    }

    [Fact]
    public void CiviliansDieAndCountOnlyInLevelsSevenAndEight()
    {
        // A civilian counts toward the target in level 7 (1/4) but not in level 1 (0/2).
        foreach (var (levelno, counted) in new[] { (7, "1/4"), (1, "0/2") })
        {
            Host.Reset();
            Level(levelno);
            var civilian = Hit("humen");
            Host.Frame();
            Assert.Equal(counted, counter.text);
            // In both levels the civilian's isdead bool is set and the death sound plays; the
            // civilian is destroyed between 3.4 and 3.6 seconds later.
            Assert.True(civilian.GetComponent<Animator>().GetBool("isdead"));
            Assert.Equal("death", sounds.soundManagerAudioSource.clip.name);
            Host.Run(3.4f);
            Assert.True(civilian);
            Host.Run(0.2f);
            Assert.False(civilian);
        }
    }

    [Fact]
    public void TotalLevelsNeverFallAndTheRatePanelSkipsOtherLevels()
    {
        // Five levels are already unlocked. Completing level 2 moves levelno to 3 but leaves
        // totallevels at 5, and at level 2 the rate panel stays hidden.
        PlayerPrefs.SetInt("totallevels", 5);
        Level(2);
        for (int i = 0; i < 4; i++) Hit("mailbox");
        Host.Run(3f);
        Assert.True(ui.successPanel.activeSelf);
        Assert.False(ui.rateUsPanel.activeSelf);
        Assert.Equal((3, 5), (PlayerPrefs.GetInt("levelno"), PlayerPrefs.GetInt("totallevels")));
    }

    [Fact]
    public void MissionTextTypesOneCharacterATenthOfASecondWithTheTypewriter()
    {
        // Level 2's mission is "Destroy 4 Mail Boxes.", 21 characters long: the first frame types
        // D, 0.45 seconds later five characters are shown, and after two more seconds the whole
        // line is shown.
        PlayerPrefs.SetInt("levelno", 2);
        Sounds();
        var mission = Host.Make<Text>("Mission", t => t.gameObject.AddComponent<UITextTypeWriter>());
        Host.Frame();
        Assert.Equal("D", mission.text);
        Host.Run(0.45f);
        Assert.Equal("Destr", mission.text);
        Assert.Equal(("typewriter", 0.5f), (sounds.soundManagerAudioSource.clip.name, sounds.soundManagerAudioSource.volume));
        Host.Run(2f);
        Assert.Equal("Destroy 4 Mail Boxes.", mission.text);
    }

    [Fact]
    public void TimerCountsDownAndFailsTheLevelOnceAtZero()
    {
        Level(1);
        var clock = Host.Make<Text>("Clock");
        Host.Make<Timer>("Timer", t =>
        {
            // The clock starts at 1 minute 2 seconds, and the first frame already shows 1:01.
            t.minutes = 1;
            t.seconds = 2;
            t.timerTxt = clock;
        });
        Host.Frame();
        Assert.Equal("1:01", clock.text);
        Host.Run(2f);
        Assert.Equal("0:59", clock.text);
        // After another 58.9 seconds the level has not failed; 0.4 seconds later the clock shows
        // 0:00 and the fail panel, one unity ad and the near-zero time scale have all appeared.
        Host.Run(58.9f);
        Assert.False(ui.failPanel.activeSelf);
        Host.Run(0.4f);
        Assert.Equal("0:00", clock.text);
        Assert.True(ui.failPanel.activeSelf);
        Assert.Equal(1, Advertisement.shown);
        Assert.Equal(0.000001f, Time.timeScale);
    }

    [Fact]
    public void PauseNearlyStopsTimeAndResumeRestoresIt()
    {
        UI();
        ui.pause();
        Assert.True(ui.pausePanel.activeSelf);
        // Pausing sets the time scale to a tiny value rather than to 0.
        Assert.Equal(0.000001f, Time.timeScale);
        ui.resume();
        Assert.False(ui.pausePanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LevelMenusReloadOrLeaveTheLevelAtNormalSpeed()
    {
        // GamePlay is at index 3, and the UI is rebuilt after every load, so ui refers to the
        // newest scene's object.
        Host.scenes = new[] { "Main", "GamesPlay", "ModeSelection", "GamePlay" };
        Host.sceneLoaded = _ => UI();
        PlayerPrefs.SetInt("levelno", 4);
        Loaded(() => SceneManager.LoadScene("GamePlay"));
        // Both restarts keep level 4 and set time back to normal speed, even though it was nearly
        // stopped before each one.
        foreach (var restart in new Action[] { () => ui.pauseRestart(), () => ui.levelFailRestart() })
        {
            Time.timeScale = 0.000001f;
            Assert.Equal("GamePlay", Loaded(restart));
            Assert.Equal((4, 1f), (PlayerPrefs.GetInt("levelno"), Time.timeScale));
        }
        Assert.Equal("GamePlay", Loaded(ui.levelCompRestart));
        // Restarting from the completion panel lowers the stored level by one, from 4 to 3.
        Assert.Equal(3, PlayerPrefs.GetInt("levelno"));
        Assert.Equal("Main", Loaded(ui.pauseMainMenu));
        // The UI is built inside the click, so these handlers run on a fresh object.
        Assert.Equal("Main", Loaded(() => { UI(); ui.levelEndMainMenu(); }));
        Assert.Equal("LevelSelection", Loaded(() => { UI(); ui.next(); }));
    }

    [Fact]
    public void ObjectiveRatePromptAndLinksWorkWithoutASoundManager()
    {
        // No SoundManager is built in this test, so these handlers run without one.
        UI();
        ui.skipObjective();
        Assert.False(ui.objectivPanel.activeSelf);
        Assert.True(ui.timer.activeSelf);
        ui.rateUsPanel.SetActive(true);
        ui.rateUS();
        Assert.False(ui.rateUsPanel.activeSelf);
        ui.rateUsPanel.SetActive(true);
        ui.no();
        Assert.False(ui.rateUsPanel.activeSelf);
        // The UI opens 23 distinct store links.
        LinksOpen(ui, 23);
    }

    [Fact]
    public void SoundManagerPlaysClicksApartAndGameSoundsAtTheirVolumes()
    {
        Sounds();
        // One frame passes before SoundManager.instance is used.
        Host.Frame();
        SoundManager.instance.playGenralButtonSound();
        Assert.Equal("click", sounds.generalButtonAudioSource.clip.name);
        var source = sounds.soundManagerAudioSource;
        SoundManager.instance.playTypeWriter();
        // The typewriter plays at half volume, and the next game sound brings the volume back to
        // 1.
        Assert.Equal(0.5f, source.volume);
        SoundManager.instance.pickUpItem();
        Assert.Equal(("pickUp", 1f), (source.clip.name, source.volume));
        SoundManager.instance.playTypeWriter();
        SoundManager.instance.playHumenDeath();
        Assert.Equal(("death", 1f), (source.clip.name, source.volume));
        Assert.True(source.isPlaying);
    }
}
