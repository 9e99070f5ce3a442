/*
 * When a CubeDrop-tagged object enters this trigger, records the delivery: it notifies
 * PickObjects, levels this object, untags both, removes the minimap item, raises Cube_Drop and
 * hides the dropped object.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectDelivered : MonoBehaviour
{

    [System.Serializable]
    public class TriggerEvent : UnityEvent { };

    [SerializeField]
    public TriggerEvent Cube_Drop;
    public GameObject PickObjectsObject;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "CubeDrop")
        {
            PickObjectsObject.GetComponent<PickObjects>().ObjectsNull();

            // Keeps only the yaw, so this object sits level again.
            this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
            this.gameObject.tag = "Untagged";
            // Untagging the dropped object stops it from matching the CubeDrop check again.
            obj.gameObject.tag = "Untagged";
            obj.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            Cube_Drop.Invoke();
            obj.gameObject.SetActive(false);
            enabled = false;
        }

    }
}
