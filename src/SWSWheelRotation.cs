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
        // transform.rotation.x is a quaternion component, not an angle. The amount added each
        // frame is that value plus 500 degrees per second of frame time.
        gameObject.transform.Rotate((transform.rotation.x) + Time.deltaTime * 500, 0, 0);
	}
}
