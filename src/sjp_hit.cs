/*
 * Passes this trigger's configured number to sjp_controll.hit_check on sjp_base when anything
 * enters.
 */
using UnityEngine;

public class sjp_hit : MonoBehaviour
{
    public int number;

    private void OnTriggerEnter(Collider collision)
    {
        GameObject.Find("sjp_base").GetComponent<sjp_controll>().hit_check(number);
    }
}
