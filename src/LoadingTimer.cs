/*
 * Shows a slider's value as a two-digit percentage each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingTimer : MonoBehaviour
{

    public Slider Bar;
    public Text Timer;
    void Start()
    {
        Timer.text = "0";
    }

    // Update is called once per frame
    void Update()
    {
        var percentage = Bar.value * 100;
        // A value of 0.42 shows "42" and 0.05 shows "05".
        Timer.text = percentage.ToString("00");
    }

}
