/*
 * Runs a rotating target wheel and the ball launched at it. ready_sjp starts the spin from a
 * random angle, and start_sjp spawns the ball and starts its push. When the ball hits a sjp_hit
 * trigger, hit_check freezes the ball, plays a sound, reports the hit number to MainGame.sjp_end
 * and stops the spin. reset_sjp removes the ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class sjp_controll : MonoBehaviour
{
    public bool isStart;
    public GameObject ball;
    private GameObject ball_made;

    public AudioClip audioClip1;
    public AudioClip audioClip2;

    private AudioSource audioSource1;
    private AudioSource audioSource2;

    private float down_time;

    // Use this for initialization
    void Start()
    {
        isStart = false;

        AudioSource[] audio = GetComponents<AudioSource>();
        audioSource1 = audio[0];
        audioSource1.clip = audioClip1;

        audioSource2 = audio[1];
        audioSource2.clip = audioClip2;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            // down_time grows by 1/20 per second and is capped at 8 after 160 s. The spin rate
            // therefore eases from -25 to -17 degrees per second. For example, after 40 s
            // down_time is 2, giving -23 degrees per second.
            down_time += Time.deltaTime / 20f;
            if (down_time > 8f)
            {
                down_time = 8f;
            }
            gameObject.transform.Rotate(0f, 0f, (-25f + down_time) * Time.deltaTime);
        }
    }

    public void ready_sjp()
    {
        isStart = true;
        down_time = 0;
        // With integer arguments, Random.Range returns 0 to 359, so the wheel starts at a
        // whole-degree offset.
        gameObject.transform.eulerAngles += new Vector3(0f, 0f, Random.Range(0, 360));
    }
    public void start_sjp()
    {
        // Each call replaces ball_made, and reset_sjp destroys only the latest ball.
        ball_made = Instantiate(ball);
        ball_made.GetComponent<sjp_ball_move>().start_move();
    }

    public void reset_sjp()
    {
        Destroy(ball_made);
    }

    /// <summary>
    /// Expects start_sjp to have run so that ball_made exists. Turning off gravity and zeroing
    /// velocity leave the ball stuck where it hit.
    /// </summary>
    public void hit_check(int number)
    {
        ball_made.GetComponent<Rigidbody>().useGravity = false;
        ball_made.GetComponent<Rigidbody>().velocity = Vector3.zero;
        ball_made.GetComponent<sjp_ball_move>().stop_move();
        if (number == 4)
        {
            // Hit number 4 plays clip1 three times, 2 s apart. Every other number plays clip2
            // once.
            StartCoroutine("sound_start");
        }
        else
        {
            audioSource2.PlayOneShot(audioClip2);
        }
        GameObject.Find("MainGame").GetComponent<MainGame>().sjp_end(number);
        isStart = false;
    }

    IEnumerator sound_start()
    {
        audioSource1.PlayOneShot(audioClip1);
        yield return new WaitForSeconds(2f);
        audioSource1.PlayOneShot(audioClip1);
        yield return new WaitForSeconds(2f);
        audioSource1.PlayOneShot(audioClip1);
        yield break;
    }
}
