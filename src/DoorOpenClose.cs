/*
 * Swings a door, the parent of this trigger, around its Y axis with the parent's TweenRotation
 * when an object with one of TagsToTrigger enters. Five seconds later it swings the door back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorOpenClose : MonoBehaviour {

    public int ValueA, ValueB;
    public string []TagsToTrigger;
    /// <summary>
    /// Cleared while a swing is in progress, so entries during the five seconds are ignored.
    /// </summary>
    bool checkTrigger = true;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter(Collider obj)
    {
        foreach (string Tag in TagsToTrigger)
        {
            if (obj.tag == Tag && checkTrigger == true)
            {
                checkTrigger = false;
                this.gameObject.GetComponentInParent<TweenRotation>().ResetToBeginning();

                // Only Y changes; the parent's current X and Z angles are kept at both ends of the
                // tween.
                this.gameObject.GetComponentInParent<TweenRotation>().from = new Vector3(this.gameObject.transform.parent.eulerAngles.x, ValueA, this.gameObject.transform.parent.eulerAngles.z);
                this.gameObject.GetComponentInParent<TweenRotation>().to = new Vector3(this.gameObject.transform.parent.eulerAngles.x, ValueB, this.gameObject.transform.parent.eulerAngles.z);
                this.gameObject.GetComponentInParent<TweenRotation>().enabled = true;
                StartCoroutine(TriggerWait());
            }
        }
    }

    IEnumerator TriggerWait()
    {
        yield return new WaitForSeconds(5);

        this.gameObject.GetComponentInParent<TweenRotation>().ResetToBeginning();

        this.gameObject.GetComponentInParent<TweenRotation>().from = new Vector3(this.gameObject.transform.parent.eulerAngles.x,ValueB, this.gameObject.transform.parent.eulerAngles.z);
        this.gameObject.GetComponentInParent<TweenRotation>().to = new Vector3(this.gameObject.transform.parent.eulerAngles.x,ValueA, this.gameObject.transform.parent.eulerAngles.z);
        this.gameObject.GetComponentInParent<TweenRotation>().enabled = true;
        checkTrigger = true;
        // ValueB flips after the return tween is set up, and any value other than 180 becomes 180.
        // With ValueA 90 and ValueB 180, the first entry swings 90 to 180, and the next swings 90
        // to 0.
        if (ValueB == 180)
        {
            ValueB = 0;

        }
        else
        {
            ValueB = 180;

        }
    }
}
