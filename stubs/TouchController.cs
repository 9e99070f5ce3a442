// Stand-in for the on-screen joystick package: the stick's axis values, which the host sets.
using System.Collections.Generic;
using UnityEngine;

public class TouchController : MonoBehaviour
{
    readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

    public void SetAxis(string axisName, float value) => axes[axisName] = value;
}
