using UnityEngine;

public class ArrowPointing : MonoBehaviour {

    float pt = 0;
    bool flag = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        pt += Time.deltaTime;
        // Drifts only during the first second after it appears, then stays put while pt keeps
        // counting.
        if (pt < 1)
        {              
               transform.Translate(-transform.up * Time.deltaTime);
        }
    }
}
