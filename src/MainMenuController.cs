using UnityEngine;

/// <summary>
/// Menu-scene component holding what survives between scenes: the level being played and how the
/// menu opens when it loads again.
/// </summary>
public class MainMenuController : MonoBehaviour
{
    public static int currentLevel;
    /// <summary>
    /// Set before the menu loads after a won level's Next; the menu then opens straight at level
    /// selection, through the same path as UIController.BackFromGame.
    /// </summary>
    public static bool DirectLS;
    public static bool isSecondLoad;

    void Start()
    {
        if (DirectLS)
        {
            DirectLS = false;
            UIController.BackFromGame = true;
        }
    }
}
