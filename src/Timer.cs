/*
 * Counts Level_clockTime down by frame time while allowTimer is set, writes it into timerText as
 * MM:SS, and invokes Time_Over once it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{

    [System.Serializable]
    public class TriggerEvent : UnityEvent { }
    [SerializeField]
    public TriggerEvent Time_Over;

    public Text timerText;
	public float  Level_clockTime; 
	public bool allowTimer=true;
    bool canshow = true;

	// Use this for initialization
	void  Start (){
      
		
	}
  

    
	
	public void LevelTimer()
	{
		
		if(Level_clockTime>0)
		{
			Level_clockTime -= Time.deltaTime;
		}
		// The cast applies before % and /, so 125.7 gives 5 seconds and 2 minutes, shown as 02:05.
		// A small negative value truncates to 0 and shows 00:00.
		int seconds = (int)Level_clockTime % 60;
		int minutes = (int)Level_clockTime / 60;
	timerText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
	}
    

	// Update is called once per frame
	void Update (){
		if(allowTimer)
		{
			LevelTimer();
			if(Level_clockTime<=0)
			{
                Time_Over.Invoke();
                if (canshow)
                {
                    canshow = false;
                }
                // Clearing allowTimer stops the countdown and the display, so Time_Over fires only
                // once.
                allowTimer=false;
				
			}
			
		}
		
	}
	
}
