/*
 * Acts as a drop slot for DragMe items and highlights while a draggable sprite hovers over it. On
 * a drop whose DragMe imageID matches requiredImageID, it shows the dragged sprite in
 * receivingImage, makes its own Image opaque and reports the fill to the GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DropMe : MonoBehaviour, IDropHandler , IPointerEnterHandler, IPointerExitHandler


{
    public Color highlightColor = Color.yellow;
    public int requiredImageID;

    public Image containerImage;
    public Image receivingImage;
    
    private Color normalColor;
    public GameManager gm;

    public void OnEnable()
    {
        if (containerImage != null)
            normalColor = containerImage.color;
        // Looks up the object named GameManager on every enable, replacing any inspector value;
        // without that object this throws.
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

   public void OnDrop(PointerEventData data)
    {
        // The highlight is cleared before any check, so a rejected drop also restores the slot's
        // colour.
        if (containerImage != null)
            containerImage.color = normalColor;

        if (receivingImage == null)
            return;

        Sprite dropSprite = GetDropSprite(data);

        // A drag without DragMe or Image yields -1, so a requiredImageID of -1 would also count
        // such drops. A slot that already shows the dropped sprite is filled and counts nothing.
        if (GetDropSpriteID(data) == requiredImageID && receivingImage.sprite != dropSprite)
        {

            if (dropSprite != null)
            {

                // Only alpha changes, so a slot kept transparent in the scene becomes visible in
                // its own colour.
                Image Img = this.gameObject.GetComponent<Image>();
                Color imageColor = Img.color;
                imageColor.a = 1f;
                Img.color = imageColor;
                receivingImage.sprite = dropSprite;

            }
            // Counted even when the dragged sprite is null, unless the slot shows no sprite either.
            gm.BoxesIncrement();

        }



    }
    public void OnPointerEnter(PointerEventData data)
    {
        if (containerImage == null)
            return;

        Sprite dropSprite = GetDropSprite(data);
        // Hovering without dragging a DragMe object whose Image has a sprite leaves the colour
        // unchanged.
        if (dropSprite != null)
            containerImage.color = highlightColor;
    }

    public void OnPointerExit(PointerEventData data)
    {
        if (containerImage == null)
            return;

        containerImage.color = normalColor;
    }
    Sprite GetDropSprite(PointerEventData data)
    {
        var originalObj = data.pointerDrag;
        if (originalObj == null)
            return null;

        var drag = originalObj.GetComponent<DragMe>();
        if (drag == null)
            return null;

        var srcImage = originalObj.GetComponent<Image>();
        if (srcImage == null)
            return null;

        return srcImage.sprite;
    }

    /// <summary>
    /// Runs the same checks as GetDropSprite, so both reject the same objects, but here the ID
    /// comes from DragMe rather than from the sprite.
    /// </summary>
    int GetDropSpriteID(PointerEventData data)
    {
        var originalObj = data.pointerDrag;
        if (originalObj == null)
            return -1;

        var drag = originalObj.GetComponent<DragMe>();
        if (drag == null)
            return -1;

        var srcImage = originalObj.GetComponent<Image>();
        if (srcImage == null)
            return -1;

        return drag.imageID;
    }
}
