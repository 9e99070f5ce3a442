/*
 * Destroys its own GameObject eight seconds after Start, so every instance lives for a fixed time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyItem : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        StartCoroutine(DestroyWait());
	}
	
    IEnumerator DestroyWait()
    {
        yield return new WaitForSeconds(8);
        Destroy(this.gameObject);
        
    }
}
