using UnityEngine;

public class SmoothFollowCSharp : MonoBehaviour
{

    // The target we are following
    public Transform target;
    public GameObject tempObj;

    // The distance in the x-z plane to the target
    public float distance = 6.0f;
    // the height we want the camera to be above the target
    public float height = 2.5f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    [AddComponentMenu("Camera-Control/Smooth Follow")]
    void Start()
    {
    }

    /// <summary>
    /// Runs in LateUpdate so the truck has already moved this frame.
    /// </summary>
    void LateUpdate()
    {
        // The target is looked up again each frame, so the camera follows whichever object is
        // tagged cam right now.
        tempObj = GameObject.FindGameObjectWithTag("cam");
        target = tempObj ? tempObj.transform : null;

        // Early out if we don't have a target
        if (!target)
            return;
        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y + .05f;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // The offset uses the damped yaw, not the target's yaw, so the camera swings behind the
        // truck gradually.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target);
    }
}
