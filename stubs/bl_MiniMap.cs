// Stand-in for the bl_MiniMap package: the map's target and camera, and the map markers. Nothing
// is drawn; a hidden marker is a disabled bl_MiniMapItem.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
    public GameObject PlayerCamera;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public void HideItem() => enabled = false;

    public void DestroyItem(bool inmediate) => Destroy(this);
}
