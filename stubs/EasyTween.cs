// Stand-in for the EasyTween UI package: no animation, the panel just opens and closes.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    /// <summary>Closed at start.</summary>
    bool open;

    /// <summary>Flips the panel: open activates its GameObject, closed deactivates it.</summary>
    public void OpenCloseObjectAnimation()
    {
        open = !open;
        gameObject.SetActive(open);
    }
}
