using UnityEngine;

public class RotateLoading : MonoBehaviour {
    public float speed;
	// Update is called once per frame
	void Update () {
        // Spins around z at speed/75 degrees per frame, so the rate depends on frame rate.
        transform.Rotate(0f, 0f, speed / 75);

    }
}
