/*
 * Trigger that reports each entering coin clone to MainGame through slot_add.
 */
using UnityEngine;

public class inbox : MonoBehaviour
{
    private MainGame maingame;

    // Use this for initialization
    void Start()
    {
        maingame = GameObject.Find("MainGame").GetComponent<MainGame>();
    }

    private void OnTriggerEnter(Collider collision)
    {
        // The coin is not destroyed here and keeps moving after it is counted.
        if (collision.name == "coin 1(Clone)")
        {
            maingame.slot_add();
        }
    }
}
