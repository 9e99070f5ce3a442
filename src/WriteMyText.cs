/*
 * Types a string into a Text one character at a time. The listed buttons stay non-interactable
 * until the last character has shown and its delay has passed, and a Skip button can switch to a
 * fast per-character delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class WriteMyText : MonoBehaviour {
	public Button[] BTNs;
    public   Text obj;
	
	public   string text;
	 public float speed =2.0f;
    public bool StartInStarting=true;
    bool ChangeSpeed = false;
    public Button Skip;

    // Use this for initialization
    void Start () {
        if (StartInStarting)
        {
            StartCoroutine(writetheText(obj, text, speed));

        }
    }
 
	 
	// Update is called once per frame
	void Update () {
		
}

 public IEnumerator writetheText(Text obj,string text, float speed){
		foreach(Button pauseBTN in BTNs)
		{
			pauseBTN.interactable = false;

		}
    string gradualText = string.Empty;
		// The underscore shows until the first character replaces it. With empty text the loop
		// never runs, so the buttons stay non-interactable and the text ends empty.
		obj.text = "_";
    for (int i =0; i<text.Length; i++){
      gradualText += text[i];
      obj.text = gradualText;
            // ChangeValue sets this flag, and the new delay applies from the next character to the
            // end. For example, 20 remaining characters take 0.3 s at 0.015 s instead of 40 s at 2
            // s.
            if(ChangeSpeed)
            {
                ChangeSpeed = false;
                speed = 0.015f;
            }
            yield return new WaitForSeconds(speed);
			if(i == text.Length-1)
			{
				
				foreach(Button pauseBTN in BTNs)
				{
					pauseBTN.interactable = true;

				}
                if (Skip != null)
                {
                    Skip.gameObject.SetActive(false);
                }
			}
      }
		obj.text = text;
  }

    public void ChangeValue()
    {
        ChangeSpeed = true;
        Skip.interactable = false;
    }
}
