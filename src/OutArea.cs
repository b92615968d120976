/*
 * Destroys any collider that enters this trigger and adds one to a MainGame counter through
 * sjp_add.
 */
using UnityEngine;

public class OutArea : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    private void OnTriggerEnter(Collider collision)
    {
        Destroy(collision.gameObject);
        GameObject.Find("MainGame").GetComponent<MainGame>().sjp_add();
    }
}
