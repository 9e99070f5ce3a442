/*
 * Turns this object into a one-shot checkpoint. A collider with one of the listed tags starts
 * PointWait, which half a second later fires Point_Invoke and deactivates the object. With
 * DestroyItem set, the minimap marker is hidden and the box collider disabled at once, so no
 * second entry retriggers during the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class PointsScript : MonoBehaviour {

    #region TriggerEvents
    [SerializeField]
    public TriggerEvent Point_Invoke;

    [System.Serializable]
    public class TriggerEvent : UnityEvent { };
    #endregion
    GameObject CurrentObj;
    public string[] TagsToTrigger;
    public EasyTween Loading;
    public bool AllowLoading;
    public bool DestroyItem = true;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter(Collider obj)
    {

        // Every matching entry starts its own PointWait, so a tag listed twice fires Point_Invoke
        // twice.
        foreach (string s in TagsToTrigger)
        {
            if (obj.tag == s)
            {
                if (AllowLoading && Loading != null)
                {
                    Loading.OpenCloseObjectAnimation();
                }
                CurrentObj = obj.gameObject;
                if (DestroyItem)
                {
                    //Minimap
                    if (gameObject.GetComponent<bl_MiniMapItem>() != null)
                        gameObject.GetComponent<bl_MiniMapItem>().HideItem();
                    GetComponent<BoxCollider>().enabled = false;
                }
                StartCoroutine(PointWait());
            }
        }

    }
    IEnumerator PointWait()
    {
        yield return new WaitForSeconds(0.5f);
        Point_Invoke.Invoke();
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
    public void AnimationPlay(string item)
    {
        // CurrentObj comes from the last matching trigger entry, and the object turns toward it on
        // the horizontal plane before the trigger fires.
        Vector3 newpos = new Vector3(CurrentObj.transform.position.x, gameObject.transform.position.y, CurrentObj.transform.position.z);
        gameObject.transform.LookAt(newpos);
        gameObject.GetComponent<Animator>().SetTrigger(item);
    }
}
