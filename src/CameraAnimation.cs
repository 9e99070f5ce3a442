/*
 * Drives a timed intro sequence from Start. GameBegin_Trigger fires at once and
 * GameBetween_Trigger after one second. Loading is toggled after a further TimerToCam seconds, and
 * one second later it is toggled back and GameFinish_Trigger fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CameraAnimation : MonoBehaviour {

    [System.Serializable]
    public class TriggerEvent : UnityEvent { }

    [SerializeField]
    public TriggerEvent GameBegin_Trigger;
    [SerializeField]
    public TriggerEvent GameFinish_Trigger;
    [SerializeField]
    public TriggerEvent GameBetween_Trigger;

    public EasyTween Loading;
    public GameObject[] Tyres;
    public float TimerToCam = 8;
    // Use this for initialization
    void Start () {
        Time.timeScale = 1;
        GameBegin_Trigger.Invoke();

        StartCoroutine(CameraWait());
    }

    private void Update()
    {
        // Setting timeScale every frame undoes any pause set elsewhere, which keeps the scaled
        // WaitForSeconds delays in this chain running.
        Time.timeScale = 1;
    }

    IEnumerator CameraWait()
    {
        

        yield return new WaitForSeconds(1f);
        GameBetween_Trigger.Invoke();
        StartCoroutine(CameraEnd());
    }
    IEnumerator CameraEnd()
    {
        yield return new WaitForSeconds(TimerToCam);

        if (Loading != null)
        {
            Loading.OpenCloseObjectAnimation();
        }
        StartCoroutine(LoadingEnd());
    }
    IEnumerator LoadingEnd()
    {
        yield return new WaitForSeconds(1f);

        if (Loading != null)
        {
            Loading.OpenCloseObjectAnimation();
        }
        GameFinish_Trigger.Invoke();
    }


    public void PlayTween()
    {

        // Each tyre must carry a TweenRotation; one without it throws and stops the loop.
        foreach (GameObject Tyre in Tyres)
        {
            Tyre.GetComponent<TweenRotation>().enabled = true;
        }




    }

}
