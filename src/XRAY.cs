/*
 * Moves this UI element's local y down and up by 2 units per frame between 240 and -245, counting
 * each arrival at the top. After three sweeps it makes one last descent while shifting fill from
 * Skin to Skeleton, then hides its own Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class XRAY : MonoBehaviour {

    bool GoingDown,GoingUp;
    int FValue = 240, LValue = -245;
    public int count =0;
    public Image Skeleton,Skin;
	// Use this for initialization
	void Start () {
        GoingDown = true;
        GoingUp = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (count < 3)
        {
            if (GoingDown)
            {
                if (transform.localPosition.y > LValue)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 2f, transform.localPosition.z);
                }
                else
                {
                    GoingUp = true;
                    GoingDown = false;
                }
            }
            else
            {
                if (transform.localPosition.y < FValue)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 2f, transform.localPosition.z);
                }
                else
                {
                    GoingUp = false;
                    GoingDown = true;
                    count++;
                }
            }
        }
        else
            if (transform.localPosition.y > LValue)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 2f, transform.localPosition.z);
                // Movement and fill change per frame, not per second. A descent from 240 takes 243
                // frames, and 243 × 0.0042 ≈ 1.02, so Skin goes from full to empty; fillAmount
                // stays clamped to 0–1.
                Skin.fillAmount = Skin.fillAmount - 0.0042f;
                Skeleton.fillAmount = Skeleton.fillAmount + 0.0042f;
            }
            else
            {
                gameObject.GetComponent<Image>().enabled = false;
            }
	}
}
