using UnityEngine;

public class sjp_ball_move : MonoBehaviour
{
    bool isStart;

    // Use this for initialization
    void Start()
    {
        isStart = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            GetComponent<Rigidbody>().AddForce(transform.up * 5f * Time.deltaTime);
        }
    }

    public void start_move()
    {
        isStart = true;
    }

    public void stop_move()
    {
        isStart = false;
    }
}
