/*
 * Catch zone that identifies incoming objects by clone name, credits red balls, blue balls or
 * coins to MainGame with a sound, and destroys everything that enters.
 */
using UnityEngine;

public class ballcatch : MonoBehaviour
{
    private MainGame maingame;

    public AudioClip audioClip1;
    public AudioClip audioClip2;

    private AudioSource audioSource1;
    private AudioSource audioSource2;

    // Use this for initialization
    void Start()
    {
        maingame = GameObject.Find("MainGame").GetComponent<MainGame>();

        // Needs at least two AudioSource components on this object. The first plays the ball sound
        // and the second plays the coin sound.
        AudioSource[] audio = GetComponents<AudioSource>();
        audioSource1 = audio[0];
        audioSource1.clip = audioClip1;

        audioSource2 = audio[1];
        audioSource2.clip = audioClip2;
    }

    private void OnTriggerEnter(Collider collision)
    {
        // The names match objects created by Instantiate, which adds "(Clone)" to the prefab name.
        if (collision.name == "ball_red(Clone)")
        {
            maingame.redball_add();
            audioSource1.PlayOneShot(audioClip1);
        }
        if (collision.name == "ball_blue(Clone)")
        {
            maingame.blueball_add();
            audioSource1.PlayOneShot(audioClip1);
        }
        if (collision.name == "coin 1(Clone)")
        {
            maingame.coin_add();
            audioSource2.PlayOneShot(audioClip2);
        }
        // Runs for every collider, so objects that match no name are also removed without credit.
        Destroy(collision.gameObject);
    }
}
