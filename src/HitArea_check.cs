/*
 * Reports its slot number to the jackpot controller whenever any collider enters or leaves this
 * trigger.
 */
using UnityEngine;

public class HitArea_check : MonoBehaviour 
{
    public int number;


    void OnTriggerEnter(Collider collision)
    {
            GameObject.Find("JackpotChallenge").GetComponent<jpchallenge_controll>().hit_add(number);
    }


    void OnTriggerExit(Collider collision)
    {
            GameObject.Find("JackpotChallenge").GetComponent<jpchallenge_controll>().hit_del(number);
    }
}
