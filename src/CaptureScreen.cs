using UnityEngine;

public class CaptureScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // The counter persists, so new screenshots never reuse earlier file names across sessions.
        num = PlayerPrefs.GetInt("Screenshot", 1);


    }

    int num;
    public int SuperSize = 4;
	// Update is called once per frame
	void Update () {
	
        if (Input.GetKeyDown(KeyCode.K))
        {
            Application.CaptureScreenshot("Screenshot"+ num++ +".png", SuperSize);
            PlayerPrefs.SetInt ("Screenshot", num);
        }
	}
}
