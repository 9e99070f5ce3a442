/*
 * Marks an object as carriable, with a ground or table pickup style, and judges where it lands
 * once armed. CanTrigger is set by the carrier after pickup. While it is set and this object is on
 * layer 15, touching a layer 0 collider starts the game-over sequence and disarms it. Touching a
 * layer 16 collider counts a delivery, fires Success and removes this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Invector.CharacterController;

public class PickType : MonoBehaviour
{
    #region TriggerEvents
    [SerializeField]
    public TriggerEvent Success;

    [System.Serializable]
    public class TriggerEvent : UnityEvent { };
    #endregion
    GameManager gm;
    public enum CarType
    {
        OnTable,
        OnGround
    }
    public CarType C_Type;
    public bool CanTrigger;
    public GameObject Character,PlayerUI;

    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision other)
    {

        if (CanTrigger)
        {
            if (gameObject.layer == 15 && other.gameObject.layer == 0)
            {
                Character.GetComponent<Animator>().SetTrigger("GameOver");
                CanTrigger = false;
                Character.GetComponent<vTopDownController>().LockMovement = false;
                PlayerUI.SetActive(false);
                StartCoroutine(GameFail());
            }
            else
            {
                if (gameObject.layer == 15 && other.gameObject.layer == 16)
                {
                    gm.BoxesIncrement();
                    Success.Invoke();
                    // Only this component is destroyed, so the object stays but no longer reacts
                    // to collisions.
                    Destroy(this);
                }
            }
        }

    }

    IEnumerator GameFail()
    {
        yield return new WaitForSeconds(4f);
        gm.GameOverIncrement();
    }
    public void ChangeTypeEnum()
    {
        if (C_Type == CarType.OnGround)
        {
            C_Type = CarType.OnTable;
        }
        else
        {
            C_Type = CarType.OnGround;
        }
    }
}
