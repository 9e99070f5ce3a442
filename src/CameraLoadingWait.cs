/*
 * Runs a timer each time its object is enabled. With InteractableChange set, it enables and
 * reveals SkipBtn after WaitingTime seconds. Otherwise it toggles Loading after two seconds and,
 * if closeObject is set, deactivates its own object one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraLoadingWait : MonoBehaviour {


    public EasyTween Loading;
    
    public Button SkipBtn;
    public bool closeObject = true, InteractableChange = false;
    public float WaitingTime = 5;

    void OnEnable()
    {
        if (InteractableChange == true)
        {
            StartCoroutine(OpenButton());

        }
        else
        {
            StartCoroutine(CameraLoadingEnd());
        }
      
    }

    // Update is called once per frame
    void Update () {
		
	}
    IEnumerator CameraLoadingEnd()
    {
        yield return new WaitForSeconds(2);
        Loading.OpenCloseObjectAnimation();
        StartCoroutine(End());
    }
    IEnumerator End()
    {

        yield return new WaitForSeconds(1);
        if (closeObject == true)
        {
            // Deactivating the object stops its coroutines, and enabling it again restarts the
            // chosen timer through OnEnable.
            this.gameObject.SetActive(false);
        }
        
    }

    IEnumerator OpenButton()
    {
        yield return new WaitForSeconds(WaitingTime);

        SkipBtn.interactable = true;
        SkipBtn.gameObject.GetComponent<Image>().enabled = true;

        if (SkipBtn.GetComponentInChildren<Text>() != null)
        {

            SkipBtn.GetComponentInChildren<Text>().enabled = true;
        }

    }
}
