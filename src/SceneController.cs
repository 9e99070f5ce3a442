/*
 * On enable, hides every child and then shows only the one named Level plus
 * MainMenuController.currentLevel, such as Level 3 for level 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneController : MonoBehaviour {
    void OnEnable()
    {
        for(int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).gameObject.SetActive(false);
        }
        gameObject.transform.FindChild("Level " + MainMenuController.currentLevel).gameObject.SetActive(true);
    }
	// Update is called once per frame
	void Update () {
		
	}
}
