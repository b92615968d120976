/*
 * While started, darkens one of three red or blue ball images at a time and moves the dark spot to
 * the next image every 0.1 seconds, wrapping after the third.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallDispFlash : MonoBehaviour 
{
	/*
	 * Mode = 赤玉 0
	 * Mode = 青玉 1 
	 */
	public int mode;
    private float nowTime;
    private int flash_position;
    private bool isStart;
	private Image[] panel = new Image[3];


	void Start () {
        isStart = false;
        nowTime = 0;
        flash_position = 0;

		if (mode == 0) {
			for (int i = 0; i < 3; i++) {
				panel[i] = GameObject.Find ("RedBall-disp-" + (i + 1)).GetComponent<Image> ();
			}
		}
		if (mode == 1) {
			for (int i = 0; i < 3; i++) {
				panel[i] = GameObject.Find ("BlueBall-disp-" + (i + 1)).GetComponent<Image> ();
			}
		}
	}

	void Update()
	{
		if (isStart) {
			nowTime += Time.deltaTime;
			if (nowTime > 0.1f) {
				// Subtracting keeps the leftover time so steps stay 0.1 s apart; at most one step
				// happens per frame.
				nowTime -= 0.1f;
				// Re-shows the current image before hiding the next, so exactly one image is dark
				// at a time.
				panel [flash_position].enabled = true;
				flash_position++;
				if (flash_position > 2) {
					flash_position = 0;
				}
				panel [flash_position].enabled = false;
			}
		}
	}

    public void start_flash()
    {
        isStart = true;
        nowTime = 0;
        flash_position = 0;
        panel[0].enabled = false;
    }

    public void end_flash()
    {
        isStart = false;
        for (int i = 0; i < 3; i++)
        {
            panel[i].enabled = false;
        }
    }
}
