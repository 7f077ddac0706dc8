/*
 * Start and Update are empty, so this component adds no behavior.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
