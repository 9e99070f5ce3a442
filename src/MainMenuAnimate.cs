/*
 * Plays the main menu button tweens and, on Play, locks the buttons and hands over to the loading
 * screen after 4 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuAnimate : MonoBehaviour
{
    public GameObject[] MainMenuBtn;
    public GameObject LevelSelection;
    public GameObject Loading;
    public GameObject MainCam;

    public bool Starter = true;
    private void OnEnable()
    {
        // Depth of field is switched off on MainCam every time the menu is enabled.
        MainCam.GetComponent<UnityStandardAssets.ImageEffects.DepthOfField>().enabled = false;
    }
    void Start()
    {
        // Starter is serialized, so an instance saved with it false skips the opening tween.
        if (Starter)
        {
            foreach (var btn in MainMenuBtn)
            {
                btn.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            }
            Starter = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void MainMenuAnimation()
    {
        foreach (var btn in MainMenuBtn)
        {
           
            btn.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
    }

    public void PlayGame()
    {
        foreach (var btn in MainMenuBtn)
        {
            btn.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            // Some menu entries have no Button, so only those with one are locked.
            if(btn.GetComponent<Button>() != null)
            btn.GetComponent<Button>().interactable = false;
        }
        StartCoroutine(PlayGameWait());


  
    }

    IEnumerator PlayGameWait()
    {

        yield return new WaitForSeconds(4f);
        foreach (var btn in MainMenuBtn)
        {
            if(btn.GetComponent<Button>() != null)
            btn.GetComponent<Button>().interactable = true;
        }
        // The flag must be set before activation, because Load reads PlayPress in OnEnable.
        Loading.GetComponent<Load>().PlayPress = true;
        Loading.SetActive(true);
      
    }

}
