// Stand-in for the Invector third-person controller package: only the state the game's scripts
// set on the player's controller. Nothing moves the character here.
using UnityEngine;

namespace Invector.CharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
        public bool LockMovement;
        public float timeScale = 1f;
    }

    /// <summary>The player carries this one; GameManager reads it as vThirdPersonController.</summary>
    public class vTopDownController : vThirdPersonController { }
}
