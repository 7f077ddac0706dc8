/*
 * Sets up the level chosen by the saved "levelno" when the gameplay scene starts. It sets how many
 * objects must be hit, fills one target tag string, and moves GamePlaymanager's character to a
 * spawn point. DinoCollisions compares collisions against these tag strings. GamePlaymanager
 * increments destroyObjectCounter and compares it with destroyObjectLimit.
 */
using UnityEngine;
using minimap;
using UnityEngine.SceneManagement;

public class LevelsManager : MonoBehaviour
{

    /// <summary>
    /// Assigned in Start rather than Awake. Scripts reading it from their own Awake may find it
    /// unset or left from an earlier instance.
    /// </summary>
    public static LevelsManager _instance;
    public GameObject[] levels, characterSpawnPoint;

    /// <summary>
    /// The counter starts at its serialized value. Only GamePlaymanager.checkTotalDestroyedObject
    /// increments it.
    /// </summary>
    public int destroyObjectLimit, destroyObjectCounter;

    bl_MiniMapItem[] mmi;

    /// <summary>
    /// Only the current level's string gets a tag name. The others stay empty.
    /// </summary>
    public string mailbox, phoneboth, tree, humen, streetlight;

    void Awake()
    {
    }

    void Start()
    {
        _instance = this;



        mailbox = phoneboth = tree = humen = streetlight = "";

        // loadLevel reads GamePlaymanager._instance. That is set in Awake, which runs before any
        // Start in the scene.
        loadLevel();

    }

    void loadLevel()
    {
        // This is 0 if it was never saved, which falls to the default case.
        int levelno = PlayerPrefs.GetInt("levelno");
        switch (levelno)
        {

            case 1:
                destroyObjectLimit = 2;

                mailbox = "mailbox";


                Debug.Log(characterSpawnPoint[0].gameObject.name);
                // From level 3 on, level n spawns at index n−1. Level 1 uses index 0 and level 2
                // uses index 1, so at least ten spawn points are needed.
                GamePlaymanager._instance.character.transform.position = characterSpawnPoint[0].transform.position;

                break;
            case 2:
                destroyObjectLimit = 4;

                mailbox = "mailbox";


                Debug.Log(characterSpawnPoint[0].gameObject.name);
                GamePlaymanager._instance.character.transform.position = characterSpawnPoint[1].transform.position;

                break;

            case 3:
                destroyObjectLimit = 5;

                phoneboth = "phoneboth";
                GamePlaymanager._instance.character.transform.position = characterSpawnPoint[2].transform.position;

                break;
            case 4:
                destroyObjectLimit = 9;

                phoneboth = "phoneboth";
                GamePlaymanager._instance.character.transform.position = characterSpawnPoint[3].transform.position;

                break;
            case 5:
                destroyObjectLimit = 8;

                tree = "tree";
                GamePlaymanager._instance.character.transform.position = characterSpawnPoint[4].transform.position;

                break;
            case 6:
                destroyObjectLimit = 12;

                tree = "tree";
                GamePlaymanager._instance.character.transform.position = characterSpawnPoint[5].transform.position;

                break;
            case 7:
                destroyObjectLimit = 4;

                humen = "humen";
                GamePlaymanager._instance.character.transform.position = characterSpawnPoint[6].transform.position;

                break;
            case 8:
                destroyObjectLimit = 7;

                humen = "humen";
                GamePlaymanager._instance.character.transform.position = characterSpawnPoint[7].transform.position;

                break;
            case 9:
                destroyObjectLimit = 8;
                streetlight = "streetlight";
                GamePlaymanager._instance.character.transform.position = characterSpawnPoint[8].transform.position;

                break;
            case 10:
                destroyObjectLimit = 15;
                streetlight = "streetlight";
                GamePlaymanager._instance.character.transform.position = characterSpawnPoint[9].transform.position;

                break;
            // Any other level number leaves the limit at its serialized value, every tag string
            // empty and the character where it was placed.
            default:
                break;
        }
    }

}
