/*
 * Makes the Image on its object blink while the object is active. After the first wait it
 * alternates between one second hidden and 0.05 seconds shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;

public class DisableMe : MonoBehaviour {


   public  bool destroy;
   public float time = 0.5f;

	void Start ()
    {
		
	}

    void OnEnable()
    {
      
       StartCoroutine(Disable());
    }

   
    void Update ()
    {
			
	}

    IEnumerator Disable ()
    {
        yield return new WaitForSeconds(time);

        if (this.gameObject.GetComponent<Image>().enabled == true)
        {
            time = 1f;
            this.gameObject.GetComponent<Image>().enabled = false;

        }
        else if (this.gameObject.GetComponent<Image>().enabled == false)
        {

            this.gameObject.GetComponent<Image>().enabled = true;
            time = 0.05f;

        }

        // Each pass starts the next one. Because time keeps its last value, a re-enabled object
        // begins with that delay rather than 0.5.
        StartCoroutine(Disable());
        
    }

}
