using UnityEngine;

public class SWSWheelRotation : MonoBehaviour 
{
    float speed;

    // Use this for initialization
    void Start () 
    {	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Turns 500 degrees per second of frame time.
        gameObject.transform.Rotate(Time.deltaTime * 500, 0, 0);
	}
}
