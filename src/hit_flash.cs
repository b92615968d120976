/*
 * Blinks the attached image on and off every 0.1 seconds between start_flash and end_flash, and
 * leaves it hidden when stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class hit_flash : MonoBehaviour 
{
    private Image hitpanel;
    private float turn_time;
    private float turn_time_now;
    private bool isFlashStart;
    private bool isFlash;


	// Use this for initialization
	void Start () 
	{
        hitpanel = GetComponent<Image>();
        turn_time = 0.1f;
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (isFlashStart)
        {
            turn_time_now += Time.deltaTime;
            if (turn_time_now >= turn_time)
            {
                turn_time_now -= turn_time;
                // isFlash true means the image is hidden; start_flash leaves it false, so the
                // first toggle at 0.1 s keeps the image hidden and it first shows at 0.2 s.
                if (isFlash)
                {
                    isFlash = false;
                    hitpanel.enabled = true;
                }
                else
                {
                    isFlash = true;
                    hitpanel.enabled = false;
                }
            }
        }
	}

    public void start_flash()
    {
        isFlash = false;
        isFlashStart = true;
        turn_time_now = 0f;
        hitpanel.enabled = false;
    }

    public void end_flash()
    {
        isFlash = false;
        isFlashStart = false;
        turn_time_now = 0;
        hitpanel.enabled = false;
    }
}
