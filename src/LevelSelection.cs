/*
 * On Awake, before any Start runs, places the player at p_SpawnPoint's position and rotation.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {
    public Transform  p_SpawnPoint;   //player
    public Transform player;

    void Awake () {
        player.transform.position = p_SpawnPoint.transform.position;  //player
        player.transform.rotation = p_SpawnPoint.transform.rotation; //player
    }

    void Start () {
		
    }
	
	void Update () {
		
	}
}
