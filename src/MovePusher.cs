/*
 * Drives a Rigidbody along z. Start pushes it toward positive z, and once isMove is set, Update
 * reverses its velocity at z -5 and at z -6, so it shuttles between those two positions.
 */
using UnityEngine;

public class MovePusher : MonoBehaviour
{
    Vector3 moveS = new Vector3(0f, 0f, -0.45f);
    Vector3 moveR = new Vector3(0f, 0f, 0.45f);
    [SerializeField]
    public bool isMove;

    // Use this for initialization
    void Start()
    {
        GetComponent<Rigidbody>().velocity = moveR;
    }

    // Update is called once per frame
    void Update()
    {
        if (isMove)
        {
            // Between -6 and -5 neither branch runs, so the current velocity is kept until the
            // next bound is reached.
            if (transform.position.z >= -5f)
            {
                GetComponent<Rigidbody>().velocity = moveS;
            }
            else if (transform.position.z <= -6f)
            {
                GetComponent<Rigidbody>().velocity = moveR;
            }
        }
    }

    private void setMove()
    {
        isMove = true;
    }
}
