/*
 * Slides an image from a start position to an end position while fading it in over 0.8 seconds, or
 * fades it out in place; start_animation and end_animation pick the mode and Update advances it
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class catmove : MonoBehaviour 
{
	private Image thisimage;
	public float start_x;
	public float start_y;
	public float end_x;
	public float end_y;
	float end_time = 0.8f;
	float now_time;

	int mode;

	// Use this for initialization
	void Start () 
	{
		thisimage = GetComponent<Image> ();
		mode = 0;

	}

	void Update () 
	{
		if (mode == 1) {
			now_time += Time.deltaTime;
			// Clamping holds the final pose and alpha while Update keeps rewriting them every
			// frame.
			if (now_time > end_time) {
				now_time = end_time;
			}
			// Progress is linear: at 0.4 s the image is halfway along and its alpha is 0.5.
			thisimage.rectTransform.transform.localPosition = new Vector3 (start_x + (end_x - start_x) * now_time / end_time, start_y + (end_y - start_y) * now_time / end_time, thisimage.rectTransform.transform.localPosition.z);
			thisimage.color = new Color ( thisimage.color.r, thisimage.color.g, thisimage.color.b, now_time / end_time);
		}

		if (mode == 2) {
			now_time += Time.deltaTime;
			if (now_time > end_time) {
				now_time = end_time;
			}
			thisimage.color = new Color ( thisimage.color.r, thisimage.color.g, thisimage.color.b, 1 - now_time / end_time);
		}
	}

	public void start_animation(){
		mode = 1;
		now_time = 0;
		thisimage.rectTransform.transform.localPosition = new Vector3 (start_x, start_y, thisimage.rectTransform.transform.localPosition.z);
		thisimage.color = new Color ( thisimage.color.r, thisimage.color.g, thisimage.color.b, 0);
	}

	public void end_animation(){
		mode = 2;
		now_time = 0;
	}

}
