using UnityEngine;

/// <summary>
/// Keeps the camera distance units behind the target and height above it, easing toward the
/// target's heading. Yaw comes from LookAt, but pitch is fixed by viewAngle.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public Transform target;
    public float angle = 0;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
    public float viewAngle = 24;
    public float rotateSensitivity = 1.0f;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Early out if we don't have a target
		if (!target)
			return;
			
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y + angle;
		// angle offsets the follow heading; 180 places the camera in front of the target instead
		// of behind.
		float wantedHeight = target.position.y + height;
		
		// Lerp clamps its factor, so damping times deltaTime of 1 or more snaps straight to the
		// goal.
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Steps back along the damped heading rather than the target's exact facing, which gives
		// the lagging swing.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);

        // Replaces the pitch and roll LookAt produced, keeping only its yaw.
        transform.localEulerAngles = new Vector3(viewAngle, transform.localEulerAngles.y,0);
	}
}
