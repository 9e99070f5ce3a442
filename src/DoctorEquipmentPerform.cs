/*
 * Controls a scanner animation and the operate button around it. MRIScan plays the AnimName clip
 * forward on the first pass and backward once AnimationComplete has marked the scan done.
 * AnimationCompleteEnd or XRAYDone then freezes the clip, locks the button and toggles Loading.
 * After two seconds Loading is toggled back and Next_Mission fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DoctorEquipmentPerform : MonoBehaviour {


    [System.Serializable]
    public class TriggerEvent : UnityEvent { }

    [SerializeField]
    public TriggerEvent Next_Mission;

    public Animation animation;
    public string AnimName = "MRIMove";
    bool DoneMRI;

    public Button operate;
    public EasyTween Loading;

    void Start()
    {
        // Replaces whatever Animation was assigned in the inspector with the one on this object.
        animation = GetComponent<Animation>();
    }

    void Update()
    {

    }

    public void MRIScan()
    {
        if (!DoneMRI)
        {
            animation.CrossFade(AnimName);
            animation[AnimName].speed = 1;
        }
        else
        {
            // Reverses the clip in place without CrossFade, so the state already playing runs back
            // toward its start.
            animation[AnimName].speed = -1;
        }
    }

    public void Stop()
    {

        animation[AnimName].speed = 0;

    }

    public  void AnimationComplete ()
    {
        print ("Hello");
        // Only the first call acts: it freezes the clip at its current frame and locks the button
        // for three seconds through OperateWait.
        if (DoneMRI == false)
        {
            DoneMRI = true;
            operate.interactable = false;
            operate.GetComponent<Image>().raycastTarget = false;
            animation[AnimName].speed = 0;
            StartCoroutine(OperateWait());

        }
    }

    public void AnimationCompleteEnd()
    {
        if (DoneMRI == true)

        {
            animation[AnimName].speed = 0;
            operate.interactable = false;
            operate.GetComponent<Image>().raycastTarget = false;
            if (Loading != null)
            {
                Loading.OpenCloseObjectAnimation();
            }
            StartCoroutine(WaitLoading());
        }
    }

    IEnumerator OperateWait ()

    {
        yield return new WaitForSeconds(3);
        operate.interactable = true;
        operate.GetComponent<Image>().raycastTarget = true;
    }

    /// <summary>
    /// Unlike AnimationCompleteEnd, this does not check DoneMRI, so it ends the mission on either
    /// pass of the clip.
    /// </summary>
    public void XRAYDone()
    {
        animation[AnimName].speed = 0;
        operate.interactable = false;
        operate.GetComponent<Image>().raycastTarget = false;

        if (Loading != null)
        {
            Loading.OpenCloseObjectAnimation();
        }
        StartCoroutine(WaitLoading());
    }

    IEnumerator WaitLoading()
    {
        yield return new WaitForSeconds(2);
        if (Loading != null)
        {
            Loading.OpenCloseObjectAnimation();
        }
        Next_Mission.Invoke();
    }


    public void HumanAnimationPlay(GameObject obj)

    {

        obj.GetComponent < Animator >().SetBool("Work" , true);
    }

    public void HumanAnimationEnd(GameObject obj)

    {

        obj.GetComponent<Animator>().SetBool("Work", false);
    }
}
