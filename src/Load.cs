/*
 * Runs the loading screen's delay each time it is enabled: after 6 seconds it either shows level
 * selection or loads a gameplay scene chosen from the saved Level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Load : MonoBehaviour
{
    public GameObject LevelSelection;
    public GameObject Loading;
    public GameObject mainmenu;
    public bool loading;

    /// <summary>
    /// Set by MainMenuAnimate just before this object is activated, so OnEnable picks the
    /// level-selection branch.
    /// </summary>
    public bool PlayPress;
    private void OnEnable()
    {
        if (PlayPress)
        {
            StartCoroutine(PlayWait());
            // Cleared so the next activation loads a scene instead.
            PlayPress = false;
        }
        else
        {

            StartCoroutine(LevelSelectionWait());
        }

    }
    void Update()
    {
      

    }


    IEnumerator PlayWait()
    {
        yield return new WaitForSeconds(6);


         LevelSelection.SetActive(true);
        mainmenu.SetActive(false);

        LevelSelection.GetComponent<EasyTween>().OpenCloseObjectAnimation();

        // Loading stays visible for 1 second after level selection opens.
        StartCoroutine(LoadingDestroyWait());
    }

    IEnumerator LoadingDestroyWait()
    {
        yield return new WaitForSeconds(1);

        Loading.SetActive(false);
    }

    IEnumerator LevelSelectionWait()
    {
        yield return new WaitForSeconds(6);

        // An unset Level reads as 0, which falls to scene 2.
        int Level = PlayerPrefs.GetInt("Level");

        // Levels 1, 5, 6 and 10 load build index 1; every other value loads build index 2.
        if (Level == 1 || Level == 5 || Level == 6 || Level == 10)
        {
            SceneManager.LoadScene(1);
        }
        else
        {
            SceneManager.LoadScene(2);
        }
        StartCoroutine(LoadingEndWait());
    }

    IEnumerator LoadingEndWait()
    {
        yield return new WaitForSeconds(3);
        Loading.SetActive(false);
    }

}
