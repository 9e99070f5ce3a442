/*
 * Lets the player enter and leave a vehicle through a trigger on it. A layer 8 collider entering
 * shows RideCar and records the parent object as Car on the GameManager. RideCarAmb and
 * ToHumanBeing each start the loading tween and wait one second. They then swap cameras, UI,
 * input, physics and the minimap target between the character and the car, fire InCar or
 * HumanBeing, and toggle the tween again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using EVP;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.Events;

public class RidingVehicle : MonoBehaviour {

    #region TriggerEvents
    [SerializeField]
    public TriggerEvent InCar, HumanBeing;

    [System.Serializable]
    public class TriggerEvent : UnityEvent { };
    #endregion
    public Button RideCar;
    public GameObject PlayerUI,CarUI;
    public GameObject MiniMap;
    public GameObject CarCam;
    public GameObject Car;
    public EasyTween Loading;
    public GameManager gm;
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.layer == 8)
        {
            RideCar.gameObject.SetActive(true);
            // The trigger is a child of the vehicle, so its parent is the car being entered.
            Car = transform.parent.gameObject;
            gm = GameObject.Find("GameManager").GetComponent<GameManager>();
            gm.CurrentActiveCar = Car;
        }
            
    }
    void OnTriggerExit(Collider obj)
    {
        if (obj.gameObject.layer == 8)
        {
            RideCar.gameObject.SetActive(false);
            Car = null;
            gm = GameObject.Find("GameManager").GetComponent<GameManager>();
            gm.CurrentActiveCar = Car;
        }
    }
    public void RideCarAmb()
    {
        // RideCarAmbWait uses the Car recorded by OnTriggerEnter, so this needs a prior entry.
        Loading.gameObject.SetActive(true);
        Loading.OpenCloseObjectAnimation();
        StartCoroutine(RideCarAmbWait());
    }

    IEnumerator RideCarAmbWait()
    {
        yield return new WaitForSeconds(1);
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        CarCam.SetActive(true);
        // The first two children of this object are hidden while driving and shown again on exit.
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        gm.ThirdPersonCam.SetActive(false);
        gm.Character.SetActive(false);
        CarUI.SetActive(true);
        PlayerUI.SetActive(false);
        Car.GetComponent<VehicleStandardInput>().enabled = true;

        // The hidden character and third-person camera are parented to the car, so they travel
        // with it and are at the car's position when restored.
        gm.Character.transform.parent = Car.transform;
        gm.ThirdPersonCam.transform.parent = Car.transform;
        Car.GetComponent<Rigidbody>().isKinematic = false;
        MiniMap.GetComponent<bl_MiniMap>().m_Target = Car;
        MiniMap.GetComponent<bl_MiniMap>().PlayerCamera = CarCam;
        // Minimap zoom goes to 20 while driving and back to 5 on foot.
        MiniMap.transform.GetChild(0).GetComponent<Camera>().orthographicSize = 20f;
        gameObject.GetComponentInParent<AudioSource>().enabled = true;
        InCar.Invoke();
        Loading.OpenCloseObjectAnimation();
    }
    public void ToHumanBeing()
    {
        Loading.gameObject.SetActive(true);
        Loading.OpenCloseObjectAnimation();
        StartCoroutine(ToHumanBeingWait());
    }
    /// <summary>
    /// Relies on gm being set by an earlier trigger entry or ride, since it is not looked up again
    /// here. Each step of RideCarAmbWait is reversed, and the character and camera are unparented
    /// at their new place.
    /// </summary>
    IEnumerator ToHumanBeingWait()
    {
        yield return new WaitForSeconds(1);
        CarCam.SetActive(false);
        CarUI.SetActive(false);
        PlayerUI.SetActive(true);
        gm.ThirdPersonCam.SetActive(true);
        gm.Character.SetActive(true);
        gm.Character.transform.parent = null;
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(true);
        gm.ThirdPersonCam.transform.parent = null;
        Car.GetComponent<VehicleStandardInput>().enabled = false;
        Car.GetComponent<Rigidbody>().isKinematic = true;
        MiniMap.GetComponent<bl_MiniMap>().m_Target = gm.Character;
        MiniMap.GetComponent<bl_MiniMap>().PlayerCamera = gm.ThirdPersonCam;
        MiniMap.transform.GetChild(0).GetComponent<Camera>().orthographicSize = 5f;
        gameObject.GetComponentInParent<AudioSource>().enabled = false;
        HumanBeing.Invoke();
        Loading.OpenCloseObjectAnimation();
    }
}
