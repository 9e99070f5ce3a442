/*
 * Unlocks the level-selection buttons from the saved progress, once after the object starts, and
 * replays the selection buttons' tweens on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionAnimate : MonoBehaviour
{
    public GameObject[] LevelCompletion;
    public GameObject[] LevelSelectionBtn;
    public GameObject MainCam;
    /// <summary>
    /// One-shot guard so FixedUpdate touches the buttons only on its first step.
    /// </summary>
    bool LevelUpdate = true;

    void OnEnable()
    {

    }
    void Start()
    {
        LevelUpdate = true;
        // The buttons follow the saved progress, the levels unlocked so far.
        PlayerPrefs.SetInt("LevelsComplete", PlayerPrefs.GetInt("LevelsUnlocked", 1));
    }

    public void LevelSelectionAnimation()
    {
        foreach (var btn in LevelSelectionBtn)
        {
            btn.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
    }
    void FixedUpdate()
    {
        if (LevelUpdate)
        {
            // With LevelsUnlocked 3, Start stores 3 here, and the loop below enables
            // LevelCompletion[0] and [1].
            int Count_LevelUnlocked = PlayerPrefs.GetInt("LevelsComplete");
            // Enables the first Count_LevelUnlocked - 1 buttons, no more than LevelCompletion holds.
            for (int i = 0; i < Count_LevelUnlocked - 1 && i < LevelCompletion.Length; i++)
            {
                LevelCompletion[i].GetComponent<Button>().interactable = true;
            }
            LevelUpdate = false;
        }
    }
}
