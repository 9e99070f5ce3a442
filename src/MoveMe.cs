/*
 * Moves and spins an object each frame, with optional joystick-driven rotation, and flips its
 * forward travel whenever it enters a PillarLimit trigger.
 */
using UnityEngine;

public class MoveMe : MonoBehaviour {

	public bool translate = false;

	public enum WhichRotate
	{
		rotateY = 0,
		rotateX = 1,
		rotateZ = 2
	};

	public Vector3 translation;

	public bool rotate = false;
	public Vector3 rotation;
	public TouchController horsejoystick;
	public WhichRotate Rotated;

	/// <summary>
	/// Sign applied to z travel only; OnTriggerEnter flips it between 1 and -1.
	/// </summary>
	public float direction = 1;
	public float speed = 180.0f;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Movement runs only when Time.timeScale is exactly 1, so a paused or slowed clock stops
		// it.
		if (translate && Time.timeScale == 1) {
			transform.Translate (translation.x * Time.deltaTime, translation.y * Time.deltaTime, translation.z * direction * Time.deltaTime);
		}
			
		if (rotate) {
      
			if (horsejoystick != null) {
				if (Rotated == WhichRotate.rotateY)
				{
					// Overwrites only the chosen axis each frame; with an axis value of 0.5 and
					// speed 180, rotation.y becomes 16200 degrees per second.
					rotation.y = horsejoystick.GetAxis("Vertical") * 180 * speed;
				}

				if (Rotated == WhichRotate.rotateX)
				{
					rotation.x = horsejoystick.GetAxis("Vertical") * 180 * speed;
				}
				if (Rotated == WhichRotate.rotateZ)
				{
					rotation.z = horsejoystick.GetAxis("Vertical") * 180 * speed;
				}

			}
            if (Time.timeScale == 1)
            {

                // Axes not driven by the joystick keep their inspector values.
                transform.Rotate(rotation.x * Time.deltaTime, rotation.y * Time.deltaTime, rotation.z * Time.deltaTime);

            }
		}

	}

    void OnTriggerEnter(Collider col)
	{
        if (col.gameObject.CompareTag ("PillarLimit")) {
			direction = -direction;
		}
	}
}
