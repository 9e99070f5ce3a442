/*
 * Drives the player's hands-on tasks: carrying objects, talking, and timed cleaning, painting and
 * planting actions. Collisions with layer 15 objects while the hands are free show CarBTN and
 * record CurrentBox. PickObjectAnimation then plays a pickup animation and copies that object into
 * PickedBox, and ObjectPicked either attaches it to the hand or drops it, alternating on
 * PickOption. Entering a ToiletSeat trigger shows the Spray button and locks movement. The task
 * methods below disable Spray while their self-restarting coroutines change sprite or image alpha
 * once per tick, and they restore it when the run ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using Invector.CharacterController;
using UnityEngine.Events;

public class PickObjects : MonoBehaviour
{

    #region TriggerEvents
    [SerializeField]
    public TriggerEvent Talk, Anim_Finish, Object_Picked, Wash_Trigger, Puzzle_Invoke;

    [System.Serializable]
    public class TriggerEvent : UnityEvent { };
    #endregion
    public GameManager gm;
    public Button CarBTN;
    /// <summary>
    /// CurrentBox is the object in reach or, once picked up, the one being carried. Several methods
    /// dereference it without a null check, so it must be set before they are called.
    /// </summary>
    public GameObject CurrentBox;
    public GameObject RightHand;
    /// <summary>
    /// FinalPoints and SummaryPoints are indexed by gm.BoxesDelivered in ObjectPicked, so both need
    /// an entry for every delivery count reached.
    /// </summary>
    public GameObject[] FinalPoints;
    /// <summary>
    /// PickOption true means the next ObjectPicked picks up; false means something is held and the
    /// next call drops it.
    /// </summary>
    public bool PickOption = true;
    /// <summary>
    /// HandsFree gates the layer 15 collision handlers, so while carrying, touching or leaving
    /// other objects does not replace CurrentBox.
    /// </summary>
    private bool HandsFree = true;
    public string[] SummaryPoints;
    public Text SummaryText;
    public GameObject Arrow;
    public GameObject Trash;
    public GameObject WorkSound;
    private GameObject PickedBox;
    //HouseCleaning
    public int count;
    public Image WallPaint;
    public Button Spray;
    /// <summary>
    /// limit is the number of 0.1 alpha steps each PaintWall press adds. count tracks the steps of
    /// the current press and returns to 0 when it reaches limit.
    /// </summary>
    public int limit = 5;
    /// <summary>
    /// While true, WashCarWait cleans: dirt fades and foam grows. The first completed run sets it
    /// false and nothing here sets it true again, so later runs only rinse the foam.
    /// </summary>
    private bool WashOrDry = true;
    public SpriteRenderer[] Dirt;
    public SpriteRenderer[] Foam;
    /// <summary>
    /// The tick counter for both VacuumCleanerWait and WashCarWait; VacuumCleaner and WashCar each
    /// reset it to 0 before starting.
    /// </summary>
    private int washcount;
    public GameObject Bubbles;
    void Start()
    {
        // GameManager is looked up by object name, so an object called GameManager carrying that
        // component must exist when this starts.
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnCollisionEnter(Collision obj)
    {
        // Only objects on layer 15 are offered, and only while nothing is carried.
        if (obj.gameObject.layer == 15 && HandsFree)
        {
            CarBTN.gameObject.SetActive(true);
            
            CurrentBox = obj.gameObject;
        }

        if (obj.gameObject.tag == "Talk")
        {
            if (obj.gameObject.GetComponent<Animator>() != null)
            {
                obj.gameObject.GetComponent<Animator>().SetTrigger("InfTalk");
            }
            // The target keeps the NPC's own y, so LookAt turns it only about the vertical axis
            // toward the player instead of tilting it.
            Vector3 newpos = new Vector3(gameObject.transform.position.x,obj.gameObject.transform.position.y, gameObject.transform.position.z);
            obj.gameObject.transform.LookAt(newpos);
            // Movement is locked before Talk fires, so its listeners run with the player held in
            // place.
            gameObject.GetComponent<vTopDownController>().LockMovement = true;
            Talk.Invoke();
        }
    }
    void OnCollisionExit(Collision obj)
    {
        // Clearing happens only while the hands are free, so walking past objects while carrying
        // keeps CurrentBox pointing at the carried one.
        if (obj.gameObject.layer == 15 && HandsFree)
        {
            CarBTN.gameObject.SetActive(false);
            CurrentBox = null;
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "ToiletSeat")
        {
            // Trash holds the seat object whose child sprite VacuumCleanerWait fades, so it must
            // stay set until that coroutine ends.
            Trash = obj.gameObject;
            Spray.gameObject.SetActive(true);
            gameObject.GetComponent<vTopDownController>().LockMovement = true;
        }
    }
    void OnTriggerExit(Collider obj)
    {
        if (obj.tag == "ToiletSeat")
        {
            Trash = null;
            Spray.gameObject.SetActive(false);
            // Leaving the seat trigger unlocks movement and hides Spray even if a task coroutine
            // is still running.
            gameObject.GetComponent<vTopDownController>().LockMovement = false;
        }
    }
    public void VacuumCleaner()
    {
        // Spray stays disabled until VacuumCleanerWait finishes. washcount restarts at 0, so every
        // run takes the full time.
        Spray.interactable = false;
        gameObject.GetComponent<Animator>().SetBool("Vacuum", true);
        washcount = 0;
        if (WorkSound != null)
            WorkSound.SetActive(true);
        StartCoroutine(VacuumCleanerWait());
    }

    /// <summary>
    /// Each tick waits one second and fades the seat's first child sprite by 0.1 alpha, then either
    /// finishes or starts a fresh copy of itself. washcount is incremented after StartCoroutine,
    /// yet the increment still lands before the new copy checks it, because that copy waits first.
    /// Starting at 0, ticks run at counts 0 through 11: twelve ticks, about twelve seconds and 1.2
    /// alpha in total, before the count exceeds 10.
    /// </summary>
    IEnumerator VacuumCleanerWait()
    {
        yield return new WaitForSeconds(1f);
        Color trashColor = Trash.GetComponentInChildren<SpriteRenderer>().color;
        trashColor.a -= 0.1f;
        Trash.GetComponentInChildren<SpriteRenderer>().color = trashColor;
        if (washcount > 10)
        {
            gameObject.GetComponent<Animator>().SetBool("Vacuum", false);
            gameObject.GetComponent<vTopDownController>().LockMovement = false;
            Spray.interactable = true;
            Spray.gameObject.SetActive(false);
            CarBTN.interactable = true;
            if (WorkSound != null)
                WorkSound.SetActive(false);
            Wash_Trigger.Invoke();
        }
        else
        {  
            StartCoroutine(VacuumCleanerWait());
            washcount++;
        }
    }


    public void ObjectsNull()
    {
        CarBTN.gameObject.SetActive(false);
        PickedBox = null;
        PickOption = true;
        // Needs CurrentBox set. The box is unparented from the hand before being hidden, and
        // PickOption and HandsFree return to the empty-handed state so the next collision can
        // offer another object.
        CurrentBox.transform.parent = null;
        CurrentBox.SetActive(false);
        CurrentBox = null;
        HandsFree = true;
        gameObject.GetComponent<Animator>().SetBool("PickTable", false);
        CarBTN.gameObject.SetActive(false);
        gameObject.GetComponent<Animator>().SetTrigger("Normal");
    }

    /// <summary>
    /// Chooses the pickup animation from the box's PickType; ObjectPicked is expected to run
    /// afterwards, which is when PickedBox is used.
    /// </summary>
    public void PickObjectAnimation()
    {

        if (CurrentBox.GetComponent<PickType>().C_Type == PickType.CarType.OnGround)
        {
            gameObject.GetComponent<Animator>().SetTrigger("PickGround");
        }
        else
        if (CurrentBox.GetComponent<PickType>().C_Type == PickType.CarType.OnTable)
        {
            gameObject.GetComponent<Animator>().SetBool("PickTable", true);
        }

        gameObject.GetComponent<vTopDownController>().LockMovement = true;
        CarBTN.gameObject.SetActive(false);
        // PickedBox keeps the box even if CurrentBox is cleared by a collision exit before the
        // animation finishes.
        PickedBox = CurrentBox;

    }
    public void ObjectPicked()
    {
        // On pickup (PickOption true) the body becomes kinematic and its collider is turned off,
        // so it follows the hand without colliding. On drop both are reversed. These flags are
        // written before PickOption flips below.
        PickedBox.GetComponent<Rigidbody>().isKinematic = PickOption;
        PickedBox.GetComponent<BoxCollider>().enabled = !PickOption;

        if (PickOption)
        {
            PickOption = false;
            HandsFree = false;
            // The player turns toward the box on the horizontal plane, keeping its own height for
            // y.
            Vector3 newpos = new Vector3(PickedBox.transform.position.x, gameObject.transform.position.y, PickedBox.transform.position.z);
            gameObject.transform.LookAt(newpos);
            // The box is parented to the hand's parent, not the hand itself, and the local offsets
            // below are relative to that parent.
            PickedBox.transform.parent = RightHand.transform.parent;
            // Matching is by name: plate and planter match anywhere in the name, tray only as the
            // whole name. Anything else gets a default position and keeps its rotation.
            if (PickedBox.name.Contains("plate"))
            {
                PickedBox.transform.localPosition = new Vector3(0.069f, 0.673f, -0.025f);
                PickedBox.transform.localRotation = Quaternion.Euler(-1.88559f, -170.1572f, -79.25116f);
            }
            else
            if (PickedBox.name.Contains("planter"))
            {
                PickedBox.transform.localPosition = new Vector3(-0.044f, 0.591f, -0.053f);
                PickedBox.transform.localRotation = Quaternion.Euler(-17.27518f, -115.4759f, -160.6783f);
                PickedBox.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
            }
            else
            if (PickedBox.name == "tray")
            {
                PickedBox.transform.localPosition = new Vector3(0.092f, 0.515f, 0.193f);
                PickedBox.transform.localRotation = Quaternion.Euler(-24.84839f, -78.90747f, -154.6802f);
            }
            else
            {
                PickedBox.transform.localPosition = new Vector3(0.034f, 0.549f, -0.011f);
            }
            gameObject.GetComponent<Animator>().SetBool("PickTable", false);
            CurrentBox = PickedBox;
            // CanTrigger arms the carried box's PickType, which then reacts to the next collision
            // the box has.
            CurrentBox.GetComponent<PickType>().CanTrigger = true;
            if (FinalPoints.Length != 0)
            {
                // gm.BoxesDelivered selects the next drop point, arrow target and summary line.
                // For example, with two boxes delivered, index 2 of each array is used.
                FinalPoints[gm.BoxesDelivered].SetActive(true);
                Arrow.GetComponent<LookAt>().target = FinalPoints[gm.BoxesDelivered];
                SummaryText.text = SummaryPoints[gm.BoxesDelivered];
            }
            CarBTN.gameObject.SetActive(true);
            Object_Picked.Invoke();
        }
        else
        {
            // Dropping leaves CurrentBox set but unparented; HandsFree true lets the layer 15
            // handlers replace or clear it again.
            PickOption = true;
            HandsFree = true;
            CurrentBox.transform.parent = null;
            gameObject.GetComponent<Animator>().SetBool("PickTable", false);
            CarBTN.gameObject.SetActive(false);
        }
        // Runs in both branches, releasing the lock set in PickObjectAnimation.
        gameObject.GetComponent<vTopDownController>().LockMovement = false;
    }


    //CleaningHouse
    public void PuzzleGame()
    {
        Puzzle_Invoke.Invoke();
    }
    public void WashCar()
    {
        // CarBTN is also disabled for the run; WashCarWait re-enables it together with Spray when
        // done.
        washcount = 0;
        gameObject.GetComponent<Animator>().SetBool("Wash", true);
        Spray.interactable = false;
        CarBTN.interactable = false;
        if (WorkSound != null)
            WorkSound.SetActive(true);
        StartCoroutine(WashCarWait());
    }

    /// <summary>
    /// Uses the same twelve one-second ticks as VacuumCleanerWait. In clean mode each tick lowers
    /// every Dirt alpha and raises every Foam alpha by 0.1, so each changes by 1.2 over the run. In
    /// rinse mode only Foam is lowered. The count is checked after the alpha change, so the last
    /// tick still changes colours.
    /// </summary>
    IEnumerator WashCarWait()
    {
        yield return new WaitForSeconds(1f);
        if (WashOrDry)
        {
            Bubbles.SetActive(true);
            foreach (SpriteRenderer sprite in Dirt)
            {
                Color color = sprite.color;
                color.a -= 0.1f;
                sprite.color = color;
            }
            foreach (SpriteRenderer sprite in Foam)
            {
                Color color = sprite.color;
                color.a += 0.1f;
                sprite.color = color;
            }
        }
        else
        {
            foreach (SpriteRenderer sprite in Foam)
            {
                Color color = sprite.color;
                color.a -= 0.1f;
                sprite.color = color;
            }
            Bubbles.SetActive(false);
        }

        if (washcount > 10)
        {
            gameObject.GetComponent<Animator>().SetBool("Wash", false);
            gameObject.GetComponent<vTopDownController>().LockMovement = false;
            Spray.interactable = true;
            Spray.gameObject.SetActive(false);
            CarBTN.interactable = true;
            WashOrDry = false;
            if (WorkSound != null)
                WorkSound.SetActive(false);
            Wash_Trigger.Invoke();

        }
        else
        {

            StartCoroutine(WashCarWait());
            washcount++;
        }
    }

    public void PaintWall()
    {
        // Each press starts one ColorFillWait chain. Spray stays disabled until the chain resets
        // count, so presses through this button cannot overlap.
        gameObject.GetComponent<Animator>().SetTrigger("Punch");
        Spray.interactable = false;
        StartCoroutine(ColorFillWait());
    }

    /// <summary>
    /// Adds 0.1 alpha every half second, limit times per press. With limit 5 that is +0.5, so two
    /// presses reach alpha 1 and advance the mission; further presses keep adding past 1, uncounted.
    /// </summary>
    IEnumerator ColorFillWait()
    {
        yield return new WaitForSeconds(0.5f);
        if (count < limit)
        {
            Color color = WallPaint.color;
            color.a += 0.1f;
            WallPaint.color = color;

            count++;
            StartCoroutine(ColorFillWait());
        }
        else
        {
            count = 0;
            Spray.interactable = true;
            // The mission increments only on the press that takes alpha from below 1 to 1 or above,
            // so later presses on the full wall do not count it again.
            if (WallPaint.color.a >= 1.0f && WallPaint.color.a - 0.1f * limit < 1.0f)
            {
                gm.MissionIncrement();
            }
        }
    }
    //Tree Anim
    int countAnim;
    public void DigHole()
    {
        Spray.interactable = false;
        // countAnim is raised only on the first press and never lowered here. The first press
        // therefore opens the hole, and every later press plants and fires Anim_Finish.
        if (countAnim == 0)
        {
            gameObject.GetComponent<Animator>().SetTrigger("HammerOpen");
            countAnim++;
            StartCoroutine(DigHoleWait());
        }
        else
        {
            gameObject.GetComponent<Animator>().SetTrigger("plant");
            StartCoroutine(DigHoleWaitFinish());
        }
    }

    IEnumerator DigHoleWait()
    {
        yield return new WaitForSeconds(2f);
        Spray.interactable = true;
        SummaryText.text = "Bow Seeds";
    }
    IEnumerator DigHoleWaitFinish()
    {
        yield return new WaitForSeconds(2f);
        Spray.interactable = true;
        Anim_Finish.Invoke();
        
    }

    public void PickObjectsWithClick()
    {
        // Runs only while something is carried (PickOption false) and needs CurrentBox set. It
        // releases the object in place or, for Car-tagged objects, throws it.
        if (!PickOption)
        {
        PickOption = true;
        gameObject.GetComponentInParent<Animator>().SetFloat("PickCar", 0);
        if (CurrentBox.tag == "Car")
        {
            
            gameObject.GetComponentInParent<Animator>().SetBool("PickCar", false);
            // VelocityChange adds speed directly, ignoring mass: 2 units per second upward and 7
            // forward along the player's facing.
            CurrentBox.GetComponent<Rigidbody>().AddForce(transform.up * 2, ForceMode.VelocityChange);
            CurrentBox.GetComponent<Rigidbody>().AddForce(transform.forward * 7, ForceMode.VelocityChange);
        }
        else
        {
            gameObject.GetComponentInParent<Animator>().SetFloat("PickCrate", 0);
        }
        if (CurrentBox.GetComponent<Rigidbody>() != null)
        {
            CurrentBox.GetComponent<Rigidbody>().isKinematic = false;
            CurrentBox.GetComponent<Rigidbody>().useGravity = true;
        }
        CurrentBox.transform.parent = null;
        // The released object is set upright with the player's yaw, dropping any tilt it had while
        // carried.
        CurrentBox.transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        if (CurrentBox.GetComponent<BoxCollider>() != null)
        {
            CurrentBox.GetComponent<BoxCollider>().enabled = true;
        }

        // Human and Thief objects also get their own Animator reset, turning off root motion and
        // leaving the Pick pose.
        if (CurrentBox.tag == "Human" || CurrentBox.tag == "Thief" )
        {
            CurrentBox.GetComponent<Animator>().applyRootMotion = false;
            CurrentBox.GetComponent<Animator>().SetBool("Pick",false);
        }
        HandsFree = true;
        Object_Picked.Invoke();
        CarBTN.gameObject.SetActive(false);

        }
    }
    //Look At Target Function;
    public void LookAtObject(GameObject item)
    {

        // Uses the player's own y, so the turn stays on the horizontal plane.
        Vector3 newpos = new Vector3(item.transform.position.x, gameObject.transform.position.y, item.transform.position.z);
        gameObject.transform.LookAt(newpos);

    }
    public void MovePlayer()
    {

    }
}
