using UnityEngine;

/// <summary>
/// Billboard that turns this object every frame so its face points toward the reference camera.
/// </summary>
public class CameraFacing : MonoBehaviour
{

    private Camera referenceCamera;
    public bool reverseFace;
    public enum Axis { up, down, left, right, forward, back };
    public Axis axis = Axis.up;
    /// <summary>
    /// Maps the enum to a world unit vector; up is the default case.
    /// </summary>
    public Vector3 GetAxis(Axis refAxis)
    {
        switch (refAxis)
        {
            case Axis.down:
                return Vector3.down;
            case Axis.forward:
                return Vector3.forward;
            case Axis.back:
                return Vector3.back;
            case Axis.left:
                return Vector3.left;
            case Axis.right:
                return Vector3.right;
        }

        //  default is Vector3.up
        return Vector3.up;
    }

    // Use this for initialization
    void Awake()
    {
        //  if not given a relative camera, use main camera
        if (!referenceCamera)
        {
            // referenceCamera is private and set nowhere else, so it always ends up as
            // Camera.main.
            referenceCamera = Camera.main;
        }
    }
    // Update is called once per frame
    void Update()
    {
        //  rotate to face   camera
        Vector3 targetPos = transform.position + referenceCamera.transform.rotation *
            (reverseFace ? Vector3.forward : Vector3.back);
        // Up vector follows the camera's rotation, so the chosen axis stays aligned with the
        // screen.
        Vector3 targetOrientation = referenceCamera.transform.rotation * GetAxis(axis);

        // The look point is one unit along the camera's back vector, or its forward vector when
        // reverseFace is set.
        transform.LookAt(targetPos, targetOrientation);
    }
}
