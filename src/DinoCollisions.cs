/*
 * Handles the player's collisions, counting and untagging level targets when the saved
 * "carrierMode" flag is 1, and untagging anything tagged otherwise. In counting mode the saved
 * "levelno" picks which target tag string from LevelsManager to compare against, and each hit
 * calls GamePlaymanager.checkTotalDestroyedObject to advance the level counter. Retagging a hit
 * object as "Untagged" is what stops it from being counted, or heard, a second time. Objects
 * tagged "humen" also get a death animation, a sound and a destroy after 3.5 seconds.
 */
using UnityEngine;

public class DinoCollisions : MonoBehaviour
{
    GameObject civilion;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Nothing happens unless both objects pass the checks below: the other object must still carry
    /// a tag, and this object must be tagged "Player".
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        // GetInt returns 0 when the key was never saved, so the free mode below is the default.
        if (PlayerPrefs.GetInt("carrierMode") == 1)
        {
            if (!other.gameObject.tag.Equals("Untagged"))
            {
                if (gameObject.CompareTag("Player"))
                {

                    // Levels are paired, so levels 1 and 2 share one target tag, 3 and 4 the next,
                    // and so on through 10. LevelsManager fills only the string for the current
                    // pair; the others stay empty.
                    if (PlayerPrefs.GetInt("levelno") == 1 || PlayerPrefs.GetInt("levelno") == 2)
                    {
                        if (other.gameObject.CompareTag(LevelsManager._instance.mailbox))
                        {
                            // Untagging before counting makes a repeat collision with the same
                            // object fail the outer "Untagged" check.
                            other.gameObject.tag = "Untagged";
                            Debug.Log(other.gameObject.tag + LevelsManager._instance.destroyObjectCounter);
                            GamePlaymanager._instance.checkTotalDestroyedObject();
                            SoundManager.instance.pickUpItem();
                        }
                    }
                    if (PlayerPrefs.GetInt("levelno") == 3 || PlayerPrefs.GetInt("levelno") == 4)
                    {
                        if (other.gameObject.CompareTag(LevelsManager._instance.phoneboth))
                        {
                            other.gameObject.tag = "Untagged";
                            Debug.Log(other.gameObject.tag + LevelsManager._instance.destroyObjectCounter);
                            GamePlaymanager._instance.checkTotalDestroyedObject();
                            SoundManager.instance.pickUpItem();
                        }
                    }
                    if (PlayerPrefs.GetInt("levelno") == 5 || PlayerPrefs.GetInt("levelno") == 6)
                    {
                        if (other.gameObject.CompareTag(LevelsManager._instance.tree))
                        {
                            other.gameObject.tag = "Untagged";
                            Debug.Log(other.gameObject.tag + LevelsManager._instance.destroyObjectCounter);
                            GamePlaymanager._instance.checkTotalDestroyedObject();
                            SoundManager.instance.pickUpItem();
                        }
                    }
                    if (PlayerPrefs.GetInt("levelno") == 7 || PlayerPrefs.GetInt("levelno") == 8)
                    {
                        // On levels 7 and 8 people are the counted target, so they are counted
                        // here and also killed.
                        if (other.gameObject.CompareTag(LevelsManager._instance.humen))
                        {
                            other.gameObject.tag = "Untagged";
                            SoundManager.instance.pickUpItem();
                            Debug.Log(other.gameObject.tag + LevelsManager._instance.destroyObjectCounter);
                            GamePlaymanager._instance.checkTotalDestroyedObject();
                            other.gameObject.GetComponent<Animator>().SetBool("isdead", true);
                            Destroy(other.gameObject, 3.5f);
                            SoundManager.instance.playHumenDeath();
                        }
                    }
                    if (PlayerPrefs.GetInt("levelno") == 9 || PlayerPrefs.GetInt("levelno") == 10)
                    {
                        if (other.gameObject.CompareTag(LevelsManager._instance.streetlight))
                        {
                            other.gameObject.tag = "Untagged";
                            Debug.Log(other.gameObject.tag + LevelsManager._instance.destroyObjectCounter);
                            GamePlaymanager._instance.checkTotalDestroyedObject();
                            SoundManager.instance.pickUpItem();
                        }
                    }
                    // On levels 7 and 8 the block above has already untagged a hit person, so this
                    // check fails and the person is not killed twice. On any other level a person
                    // dies here without being counted.
                    if (other.gameObject.CompareTag("humen"))
                    {
                        other.gameObject.tag = "Untagged";
                        other.gameObject.GetComponent<Animator>().SetBool("isdead", true);
                        Destroy(other.gameObject, 3.5f);
                        SoundManager.instance.playHumenDeath();
                        return;
                    }
                }
            }
        }
        else
        {
            // In this mode nothing is counted. Any tagged object is only untagged, and a person is
            // also killed.
            if (!other.gameObject.tag.Equals("Untagged"))
            {
                if (gameObject.CompareTag("Player"))
                {
                    if (other.gameObject.tag != "humen")
                    {
                        other.gameObject.tag = "Untagged";
                        SoundManager.instance.pickUpItem();
                    }
                    else
                    {
                        // This branch is reached only when the tag equals "humen", so the check
                        // always succeeds.
                        if (other.gameObject.CompareTag("humen"))
                        {
                            other.gameObject.tag = "Untagged";
                            other.gameObject.GetComponent<Animator>().SetBool("isdead", true);
                            Destroy(other.gameObject, 3.5f);
                            SoundManager.instance.playHumenDeath();
                            return;
                        }
                    }
                }
            }
        }
    }

}
