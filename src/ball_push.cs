/*
 * Moves a launched jackpot ball: it orbits the challenge_core position and is pushed outward until
 * it comes within 0.78 units of that point, after which only physics and collisions move it.
 */
using UnityEngine;

public class ball_push : MonoBehaviour 
{
	public float angle = 30.0f;

	private Vector3 targetPos;
	private Transform target;
    float start_rotation;
    float start_repulsion;
    bool isNear;
	
	void Start () 
	{
        isNear = false;
        // Integer arithmetic: a roll of 70 gives -35 and a roll of 130 gives -65 degrees per
        // second.
        start_rotation = (-50) * Random.Range(70, 131) / 100;


        // Ranges from 2.8 to 4.0.
        start_repulsion = 4 * Random.Range(70, 101) / 100.0f;
		target = GameObject.Find("challenge_core").transform;
		targetPos = target.position;
    }

	void Update () 
	{

        float kyori = Vector3.Distance(transform.position,targetPos);

        // isNear latches: once it is set, the orbit and the push never resume.
        if (kyori < 0.78f && (!isNear))
        {
            isNear = true;
        }

        if (!isNear)
        {
            transform.RotateAround(targetPos, target.forward, start_rotation  * Time.deltaTime);
            // Adding a positive amount slows the negative orbit speed over time.
            start_rotation = start_rotation + Time.deltaTime * 0.1f * Random.Range(70, 131) / 100;
            transform.RotateAround(transform.position, transform.forward, start_rotation * Time.deltaTime);

            GetComponent<Rigidbody>().AddForce(Vector3.Normalize(transform.position - targetPos) * start_repulsion);
            // The push weakens by about 0.07 per second; once it passes zero, the force points
            // toward the core.
            start_repulsion = start_repulsion - Time.deltaTime * 0.07f * Random.Range(70, 131) / 100;
        }
	}

    void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.name == "HitArea")
        {
            Debug.Log("Goal!");
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        if (c.gameObject.name == "challenge_core")
        {
        }
    }

    void OnCollisionExit(Collision c)
    {

        if (c.gameObject.name == "HitArea")
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
        if (c.gameObject.name == "challenge_core")
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
}
