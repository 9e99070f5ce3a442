/*
 * Fills a bomb-planting bar while a press is held, from BombPress until BombNotPress. The first
 * time the bar is full, it stops the character's Work animation, hides the bar and fires
 * Bomb_Trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BombBar : MonoBehaviour

{
    [System.Serializable]
    public class TriggerEvent : UnityEvent { }

    [SerializeField]
    public TriggerEvent Bomb_Trigger;


    bool PlantBomb ;
    public Image BombPlantBar;
    public GameObject Character;
    bool BombPending = true;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

        // The B key counts only on the frame it goes down, adding one frame's worth of fill. At
        // 0.05 per second, a held press needs 20 seconds to fill.
        if (PlantBomb == true || Input.GetKeyDown(KeyCode.B))
        {
            BombPlantBar.fillAmount += 0.05f * Time.deltaTime;
           
            // Image.fillAmount is clamped to 1, so this equality is reached, and BombPending keeps
            // later frames from firing again.
            if (BombPlantBar.fillAmount == 1 && BombPending == true)
            {
                BombPending = false;
                Character.GetComponent<Animator>().SetBool("Work", false);
                Bomb_Trigger.Invoke();
                BombPlantBar.gameObject.SetActive(false);
            }
          
        }




    }

    public void BombPress()
    {
        PlantBomb = true;
        BombPlantBar.gameObject.SetActive(true);
        Character.GetComponent<Animator>().SetBool("Work", true);

    }

    public void BombNotPress ()

    {
        PlantBomb = false;
        BombPlantBar.gameObject.SetActive(false);
        Character.GetComponent<Animator>().SetBool("Work", false);

    }

}
