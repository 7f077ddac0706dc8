// The start: it plays the engine's part for the game's scripts and no more. For each scene on the
// way it builds the objects the scripts need (inactive, fields set, then active), runs frames,
// calls the handlers a player's clicks call, delivers collisions and prints what the game did.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Build reassigns menu in both "Main" and "ModeSelection", so after a scene switch this field
    /// refers to the MainMenuManager of the scene loaded last; every static here is likewise
    /// replaced whenever Build runs its scene's case again.
    /// </summary>
    static MainMenuManager menu;
    static modeSelection modes;
    static Image bar;
    static GameObject player, mailbox1, mailbox2;
    static GamePlayUI cityUI;
    static Text counter, kills, targets;
    static LevelS_UI levelPicker;
    static Raycast attack;
    static UI huntUI;

    static void Main()
    {
        // The array is in build order, so LoadScene(0) asks for "Main"; from then on Host calls
        // Build with the name of each scene it switches to.
        Host.scenes = new[] { "Main", "GamesPlay", "ModeSelection", "GamePlay", "LevelSelection", "Loding" };
        // Build has to be registered before the first load, since Host.Load calls sceneLoaded
        // right after it kills the old scene's objects.
        Host.sceneLoaded = Build;
        SceneManager.LoadScene(0);
        // Host switches scenes only at the end of a frame and runs Start only in a later frame, so
        // the second frame is the first in which the new scene's scripts have started.
        Host.Frame();
        Host.Frame();

        Console.WriteLine("== City game: main menu, Play");
        menu.play();
        Host.Run(0.1f);
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // The handler gets a freshly made Button named "carrier" standing for the one clicked; it
        // is not one of the Images Build put in modes.modeButton.
        modes._OnModeHandler(Host.Make<Button>("carrier"));
        modes._OnNext();
        // A bare GameObject named "1" stands for the clicked level button.
        menu.currentLevelNo(new GameObject("1"));
        menu.Next();
        // Frames stop as soon as "GamePlay" is active, so the bar's fillAmount printed next is its
        // value in the frame of the switch, at most 10 s of game time later.
        Host.Run(10f, () => SceneManager.GetActiveScene().name == "GamePlay");
        Console.WriteLine("loading bar at the switch: " + bar.fillAmount + ", scene: " + SceneManager.GetActiveScene().name);
        // A tenth of a second is five frames of 0.02 s, which lets the scripts Build made for
        // "GamePlay" run Start before the collisions arrive.
        Host.Run(0.1f);
        // SendMessage stands in for the engine's contact report. Both mailboxes carry the tag
        // "mailbox", which Build sets on them.
        player.SendMessage("OnCollisionEnter", new Collision(mailbox1));
        player.SendMessage("OnCollisionEnter", new Collision(mailbox2));
        // Results are read only after three more seconds, so work the scripts put off through
        // Invoke or coroutines within that time has already run.
        Host.Run(3f);
        Console.WriteLine("counter: " + counter.text + ", success panel shown: " + cityUI.successPanel.activeSelf);
        Console.WriteLine("levelno: " + PlayerPrefs.GetInt("levelno") + ", totallevels: " + PlayerPrefs.GetInt("totallevels"));

        Console.WriteLine("== Hunt game: level selection, level 1, Next");
        cityUI.next();
        Host.Run(0.1f);
        levelPicker._OnLevelSelect(new GameObject("1"));
        levelPicker.onNextBack(new GameObject("Next"));
        Host.Run(2f, () => SceneManager.GetActiveScene().name == "GamesPlay");
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // Each attack press is followed by up to 2.5 s of frames that stop early once kills reads
        // "2", and the loop ends on that too; at most 40 presses means at most 100 s of game time.
        for (int press = 0; press < 40 && kills.text != "2"; press++)
        {
            attack.onClick();
            Host.Run(2.5f, () => kills.text == "2");
        }
        Console.WriteLine("kills: " + kills.text + " " + targets.text);
        Host.Run(3f);
        Console.WriteLine("win panel shown: " + huntUI.winPanel.activeSelf);
    }

    /// <summary>
    /// Host kills every object before calling this, so each case builds its whole scene afresh; a
    /// scene name without a case gets no objects.
    /// </summary>
    static void Build(string scene)
    {
        switch (scene)
        {
            case "Main":
                // A new SoundManager is made for each of these scenes, since the one from the
                // previous scene is killed on the switch.
                Sounds();
                menu = Host.Make<MainMenuManager>("MainMenu", m =>
                {
                    m.mainMenuPanel = Host.Empty("MainPanel");
                    m.exitPanel = Host.Empty("ExitPanel", false);
                    m.lockImgs = Host.Empties("Lock", 10);
                });
                break;
            case "ModeSelection":
                Sounds();
                // This one panel object serves as both the menu's levelSelectionPanel and the
                // second entry of modes.nextPanel.
                var levelList = Host.Empty("LevelSelectionPanel", false);
                bar = Host.Make<Image>("Bar");
                menu = Host.Make<MainMenuManager>("MainMenu", m =>
                {
                    m.levelSelectionPanel = levelList;
                    m.modePanel = Host.Empty("ModePanel");
                    m.exitPanel = Host.Empty("ExitPanel", false);
                    m.lockImgs = Host.Empties("Lock", 10);
                    // The Loading script's bar is the same Image held in the static bar, so Main
                    // can read its fill. The Loading object is left inactive, and menu.loading
                    // takes its GameObject, not the script.
                    m.loading = Host.Make<Loading>("Loading", l => l.bar = bar, active: false).gameObject;
                });
                modes = Host.Make<modeSelection>("Modes", m =>
                {
                    m._next = Host.Make<Button>("Next");
                    m.nextPanel = new[] { Host.Empty("FreePanel", false), levelList };
                    m.modeButton = new[] { Host.Make<Image>("carrier"), Host.Make<Image>("free") };
                });
                break;
            case "GamePlay":
                Sounds();
                cityUI = Host.Make<GamePlayUI>("GamePlayUI", u =>
                {
                    u.successPanel = Host.Empty("SuccessPanel", false);
                    u.failPanel = Host.Empty("FailPanel", false);
                    u.rateUsPanel = Host.Empty("RateUsPanel", false);
                });
                // The dinosaur is tagged "Player"; its GameObject is kept so collisions can be
                // sent to it.
                player = Host.Make<DinoCollisions>("Dino", tag: "Player").gameObject;
                counter = Host.Make<Text>("Counter");
                Host.Make<GamePlaymanager>("GamePlayManager", g =>
                {
                    g.character = player;
                    g._text = counter;
                });
                // Empties numbers names from 1, giving Spawn1 to Spawn10.
                Host.Make<LevelsManager>("LevelsManager", l => l.characterSpawnPoint = Host.Empties("Spawn", 10));
                mailbox1 = Host.Empty("Mailbox1", true);
                mailbox2 = Host.Empty("Mailbox2", true);
                mailbox1.tag = mailbox2.tag = "mailbox";
                break;
            case "LevelSelection":
                levelPicker = Host.Make<LevelS_UI>("LevelSelection", l =>
                {
                    // Components added inside the set callback exist before Make activates the
                    // object.
                    l.gameObject.AddComponent<AudioSource>();
                    l.levels = Host.Empties("Level", 10);
                    l.locks = Host.Empties("Lock", 10);
                    l.unlocks = Host.Empties("Selected", 10, false);
                    l.popUp = Host.Empty("PopUp", false);
                });
                break;
            case "Loding":
                Host.Make<AsynchLoading>("Loading");
                break;
            case "GamesPlay":
                kills = Host.Make<Text>("Kills");
                targets = Host.Make<Text>("Targets");
                huntUI = Host.Make<UI>("UI", u =>
                {
                    u.gameObject.AddComponent<AudioSource>();
                    u.pausePanel = Host.Empty("PausePanel", false);
                    u.winPanel = Host.Empty("WinPanel", false);
                    u.failPanel = Host.Empty("FailPanel", false);
                    u.pauseButton = Host.Empty("PauseButton");
                    u.t_Targets = targets;
                    u.targetDestroyed = kills;
                    u.levelCom_Sound = new AudioClip("levelComplete");
                });
                Host.Make<GamePlaySound>("Music", s =>
                {
                    s.gameObject.AddComponent<AudioSource>();
                    s.Sound = new AudioClip("music");
                });
                Host.Make<TimeCounter>("Clock", c => c.time = Host.Make<Text>("Time"));
                // Host.SetField finds these fields by reflection whether or not they are public.
                Host.Make<LevelSelections>("Levels", l => Host.SetField(l, "levels", Host.Empties("Level", 10, false)));
                Host.Make<PlayerHealth>("PlayerHealth", p => Host.SetField(p, "healthbar", Host.Make<RectTransform>("HealthBar")));
                // The third argument is Make's tag, so this object is tagged "Player"; its
                // Animator, controller and Collider are added while it is still inactive.
                attack = Host.Make<Raycast>("Dino", r =>
                {
                    r.gameObject.AddComponent<Animator>();
                    r.gameObject.AddComponent<SimpleAllosaurusUserController>();
                    r.gameObject.AddComponent<Collider>();
                }, "Player");
                // Two enemies stand straight ahead along z, 7 and 9 units from the origin.
                Enemy(7f);
                Enemy(9f);
                break;
        }
    }

    static void Enemy(float distance)
    {
        // Each enemy is tagged "Enemy", has a Collider of radius 1, and its enemy field points at
        // its own transform.
        Host.Make<AI_Enemy>("Enemy", e =>
        {
            e.transform.position = new Vector3(0, 0, distance);
            e.gameObject.AddComponent<Rigidbody>();
            e.gameObject.AddComponent<Animator>();
            e.gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>();
            e.gameObject.AddComponent<Collider>().radius = 1f;
            e.enemy = e.transform;
            e._Bar = Host.Empty("Bar");
            e.health_Bar = Host.Make<RectTransform>("HealthBar");
        }, "Enemy");
    }

    static void Sounds()
    {
        Host.Make<SoundManager>("SoundManager", s =>
        {
            // Both sources are separate AudioSources on the same object.
            s.soundManagerAudioSource = s.gameObject.AddComponent<AudioSource>();
            s.generalButtonAudioSource = s.gameObject.AddComponent<AudioSource>();
        });
    }
}
