/*
 * Runs the jackpot challenge: ready_jp clears the eight slot flags, turns challenge_core to a
 * random angle with red or blue lights attached and starts both rotators, and start_jp spawns two
 * red or four blue balls. Slot triggers report through hit_add and hit_del; once as many slots are
 * filled as balls were spawned, the result goes to MainGame and the rotators stop.
 * reset_jp_challenge destroys the objects of the mode it is given and rewinds the rotators. Mode 0
 * is the red game and mode 1 the blue game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class jpchallenge_controll : MonoBehaviour 
{
    public GameObject JP_Red_Ball_1;
    public GameObject JP_Red_Ball_2;
    public GameObject JP_Blue_Ball_1;
    public GameObject JP_Blue_Ball_2;
	public GameObject JP_Blue_Ball_3;
    public GameObject JP_Blue_Ball_4;
    public GameObject red_light;
    public GameObject blue_light_1;
    public GameObject blue_light_2;


    public GameObject made_red_light;
    public GameObject made_blue_light_1;
    public GameObject made_blue_light_2;
    public GameObject made_ball_1;
    public GameObject made_ball_2;
	public GameObject made_ball_3;
    public GameObject made_ball_4;

    int jp_mode;

    /// <summary>
    /// One flag per slot, indexed by HitArea_check.number; a number outside 0 to 7 throws
    /// IndexOutOfRangeException.
    /// </summary>
    bool[] hit_number = new bool[8];


    void Start () 
	{
        // Needs at least one AudioSource on this object; the first one plays the win sound.
        AudioSource[] audioSource = GetComponents<AudioSource>();
        audioSource1 = audioSource[0];
        audioSource1.clip = audioClip1;
	}

	void Update () 
	{
	}

    public void ready_jp(int mode)
    {
        jp_mode = mode;
        for (int i = 0; i < 8; i++)
        {
            hit_number[i] = false;
        }
        // The fixed orientation is set first so the random z offset below always starts from the
        // same pose.
        GameObject.Find("challenge_core").transform.localRotation = Quaternion.Euler(325.4799f, 176.3688f, 357.0153f);
        if (mode == 0)
        {
            made_red_light = Instantiate(red_light);
            // Parenting to the core makes the lights turn with it, and the random rotation applied
            // afterward also moves them.
            made_red_light.transform.parent = GameObject.Find("challenge_core").transform;
        }
        if(mode == 1)
        {
            made_blue_light_1 = Instantiate(blue_light_1);
            made_blue_light_1.transform.parent = GameObject.Find("challenge_core").transform;
            made_blue_light_2 = Instantiate(blue_light_2);
            made_blue_light_2.transform.parent = GameObject.Find("challenge_core").transform;
        }
        // Random.Range with integers excludes the maximum, so the offset is 0 to 359 degrees.
        GameObject.Find("challenge_core").transform.eulerAngles += new Vector3(0, 0, Random.Range(0, 360));
        GameObject.Find("challenge_core").GetComponent<ChallengeBase>().isStart = true;
        GameObject.Find("challenge_base").GetComponent<ChallengeBase>().isStart = true;
    }

    public void start_jp(int mode)
    {
        if (mode == 0)
        {
            made_ball_1 = Instantiate(JP_Red_Ball_1);
            made_ball_2 = Instantiate(JP_Red_Ball_2);
        }
        if (mode == 1)
        {
            made_ball_1 = Instantiate(JP_Blue_Ball_1);
            made_ball_2 = Instantiate(JP_Blue_Ball_2);
			made_ball_3 = Instantiate(JP_Blue_Ball_3);
            made_ball_4 = Instantiate(JP_Blue_Ball_4);
        }
    }

    int jp_count()
    {
        int tmp = 0;
        for (int i = 0; i < 8; i++)
        {
            if (hit_number[i] == true) tmp++;
        }
        return tmp;
    }

    public void hit_del(int num)
    {
        hit_number[num] = false;
    }

    public void hit_add(int num)
    {
        hit_number[num] = true;

        if (jp_mode == 0)
        {
            // Two is the red ball count; two balls in one slot set only one flag, so no result
            // comes until they sit in separate slots.
            if (jp_count() == 2)
            {
                // Red wins when either ball sits in slot 0, for example with slots 0 and 3 filled.
                if (hit_number[0])
                {
                    StartCoroutine("sound_start");
                    GameObject.Find("MainGame").GetComponent<MainGame>().jpchallenge_end(1);
                }
                else
                {
                    GameObject.Find("MainGame").GetComponent<MainGame>().jpchallenge_end(0);
                }
                GameObject.Find("challenge_core").GetComponent<ChallengeBase>().isStart = false;
                GameObject.Find("challenge_base").GetComponent<ChallengeBase>().isStart = false;
            }
        }
        else if (jp_mode == 1)
        {
            if (jp_count() == 4)
            {
                // Blue wins only when slots 0 and 4 are both among the four filled.
                if (hit_number[0] && hit_number[4])
                {
                    StartCoroutine("sound_start");
                    GameObject.Find("MainGame").GetComponent<MainGame>().jpchallenge_end(1);
                }
                else
                {
                    GameObject.Find("MainGame").GetComponent<MainGame>().jpchallenge_end(0);
                }
                GameObject.Find("challenge_core").GetComponent<ChallengeBase>().isStart = false;
                GameObject.Find("challenge_base").GetComponent<ChallengeBase>().isStart = false;
            }

        }


    }

    AudioSource audioSource1; // 1つめの AudioSource コンポーネント格納用
    public AudioClip audioClip1; 

    /// <summary>
    /// Plays the clip, waits 2.6 seconds and plays it again, running on after hit_add has returned.
    /// </summary>
    IEnumerator sound_start()
    {

        audioSource1.PlayOneShot(audioClip1);
        yield return new WaitForSeconds(2.6f);
        audioSource1.PlayOneShot(audioClip1);

        yield break;
    }

    public void reset_jp_challenge(int mode)
    {
        // reset_roll makes the next burst wait 90 seconds rather than the 45 used after Start.
        GameObject.Find("challenge_core").GetComponent<ChallengeBase>().reset_roll();
        GameObject.Find("challenge_base").GetComponent<ChallengeBase>().reset_roll();

        if (mode == 0)
        {
            Destroy(made_red_light);
            Destroy(made_ball_1);
            Destroy(made_ball_2);
        }
        if (mode == 1)
        {
            Destroy(made_blue_light_1);
            Destroy(made_blue_light_2);
            Destroy(made_ball_1);
            Destroy(made_ball_2);
            Destroy(made_ball_3);
            Destroy(made_ball_4);
        }

    }
}
