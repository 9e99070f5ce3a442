// Stand-in for the standard assets' image effects: a depth of field that can only be enabled or
// disabled, since there is no renderer.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class DepthOfField : MonoBehaviour { }
}
