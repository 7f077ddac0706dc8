/*
 * On Start, moves the player to the spawn point's position and rotation.
 */
using UnityEngine;

public class LevelManagers : MonoBehaviour {
    public GameObject player;
    public GameObject playerSpwanPoint;

    void Start () {
        player.transform.position = playerSpwanPoint.transform.position;
        player.transform.rotation = playerSpwanPoint.transform.rotation;
    }
	
	void Update () {
		
	}
}
