using UnityEngine;

/// <summary>
/// The draggable medicine image; DropMe accepts it when imageID equals its requiredImageID.
/// </summary>
public class DragMe : MonoBehaviour
{
    public int imageID;
}
