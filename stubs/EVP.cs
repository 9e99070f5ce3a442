// Stand-in for the EVP vehicle physics package: the car's input component, which the game
// enables while driving, and its manual reset. Nothing drives the car here.
using UnityEngine;

namespace EVP
{
    public class VehicleStandardInput : MonoBehaviour
    {
        /// <summary>Sets the car upright, keeping its heading, and stops its Rigidbody.</summary>
        public void ResetVehcileManual()
        {
            transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
            if (GetComponent<Rigidbody>() != null) GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
}
