/*
 * Turns this object about its vertical axis each frame to face a target, which can be replaced at
 * run time.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{

	public GameObject target;

	void Start()
	{
	}

	void Update()
	{
		if (target != null)
		{
            // Using this object's own height keeps the rotation to yaw only, with no tilt.
            Vector3 targetPosition = new Vector3(target.transform.position.x, this.transform.position.y, target.transform.position.z);
            this.transform.LookAt(targetPosition);
		}
	}

	public void ChangeLookAt( GameObject other)
	{
		target = other;
	}
}
