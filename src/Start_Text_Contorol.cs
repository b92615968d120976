/*
 * Makes the renderer's material alpha pulse down and up at 0.8 per second and destroys the object
 * after a countdown.
 */
using UnityEngine;

public class Start_Text_Contorol : MonoBehaviour
{
    /// <summary>
    /// 1 lowers alpha and 0 raises it. Each branch switches the mode when alpha passes 0 or 1.
    /// </summary>
    public int fade_mode = 1;
    /// <summary>
    /// Remaining lifetime in seconds. A full fade from 1 to 0 takes 1.25 s, so the default 5 s
    /// covers two out-and-back cycles.
    /// </summary>
    public float time = 5;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        time -= Time.deltaTime;
        if (time <= 0)
        {
            Destroy(gameObject);
        }

        if (fade_mode == 1)
        {
            Color color = GetComponent<Renderer>().material.color;
            color.a -= 0.8f * Time.deltaTime;
            GetComponent<Renderer>().material.color = color;
            if (GetComponent<Renderer>().material.color.a <= 0)
            {
                fade_mode = 0;
            }
        }
        else
        {
            Color color = GetComponent<Renderer>().material.color;
            color.a += 0.8f * Time.deltaTime;
            GetComponent<Renderer>().material.color = color;
            if (GetComponent<Renderer>().material.color.a >= 1)
            {
                fade_mode = 1;
            }
        }

    }
}
