/*
 * Spins its object around the local z axis while isStart is set, at 15 degrees per second
 * normally, with 5-second bursts at 45 degrees per second.
 */
using UnityEngine;

public class ChallengeBase : MonoBehaviour 
{
	public bool isStart;
    private int status;
    private float boost_time;
    private float boost_time_wait;

    void Start () 
	{
        status = 0;
        boost_time = 5;
        boost_time_wait = 45;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isStart) {
            if (status == 0)
            {
                transform.Rotate(0, 0, 15f*Time.deltaTime);
                boost_time_wait -= Time.deltaTime;
                if(boost_time_wait <= 0)
                {
                    status = 1;
                    // After the first 45-second wait, the gaps between bursts are 20 seconds, so
                    // the cycle runs 45 s slow, 5 s fast, then 20 s slow, 5 s fast, repeating.
                    boost_time_wait = 20;
                }
            }else if(status == 1)
            {
                transform.Rotate(0, 0, 45f * Time.deltaTime);
                boost_time -= Time.deltaTime;
                if(boost_time <= 0)
                {
                    status = 0;
                    boost_time = 5;
                }
            }
		}
	}

    public void reset_roll()
    {
        status = 0;
        boost_time = 5;
        boost_time_wait = 90;
    }



}
