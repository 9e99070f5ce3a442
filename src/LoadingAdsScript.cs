/*
 * On start, finds the UI and game managers by object name, restores normal time for the engine and
 * the character, then calls Continue after 6 real seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingAdsScript : MonoBehaviour
{

    public UIController UC;
    public GameManager gm;
    // Start is called before the first frame update
    void Start()
    {
        UC = GameObject.Find("UIController").GetComponent<UIController>();
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        Time.timeScale =1;
        gm.Character.GetComponent<Invector.CharacterController.vThirdPersonController>().timeScale = 1f;
        StartCoroutine(ContinueWait());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator ContinueWait()
    {
        // Real-time wait, so the delay is not affected by Time.timeScale.
        yield return new WaitForSecondsRealtime(6);
        UC.Continue();
    }
}
