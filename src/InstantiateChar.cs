/*
 * Cycles between two character prefabs on a nine-second loop. Each pass destroys the previous
 * spawn, then spawns either Character[0] at Pos1, turned 180 degrees about y, or Character[1] at
 * pos2, unrotated, with characterSelect flipping each time.
 */
using UnityEngine;
using System.Collections;

public class InstantiateChar : MonoBehaviour {
	public GameObject[] Character;
   	public GameObject Pos1;
    public GameObject pos2;
	GameObject currentCharacter;

    bool characterSelect = true;

	void Start () {
		StartCoroutine(AnimateWait());
	}

	void Update () {
	}

    IEnumerator AnimateWait()
    {
		if (currentCharacter != null) {
			Destroy (currentCharacter);
		}

        if (characterSelect)
        {
            characterSelect = false;
			currentCharacter = Instantiate(Character[0], Pos1.transform.position, Quaternion.Euler(new Vector3(0, 180, 0)));
			currentCharacter.SetActive (true);
        }
        else
        {
            characterSelect = true;
			currentCharacter = Instantiate(Character[1], pos2.transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
			currentCharacter.SetActive (true);

        }
        
        yield return new WaitForSeconds(9f);
        
        // Restarting itself after the wait keeps the cycle going while the component stays active.
        StartCoroutine(AnimateWait());
        
    }
}
