/*
 * Fades the attached text in or out at 0.6 alpha per second, so a full fade takes about 1.7
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class menu_text_contorol : MonoBehaviour 
{
    /// <summary>
    /// Stays zero until disp or hide is called, so nothing fades on its own.
    /// </summary>
    int mode;


	void Update () 
	{
		if (mode == 1)
		{
			Color nextColor = GetComponent<Text>().color;
			nextColor.a = nextColor.a + 0.6f * Time.deltaTime;
			GetComponent<Text>().color = nextColor;
			if (GetComponent<Text>().color.a >= 1)
			{
				mode = 0;
			}
		}

		if (mode == 2)
		{
			Color nextColor = GetComponent<Text>().color;
			nextColor.a = nextColor.a - 0.6f * Time.deltaTime;
			GetComponent<Text>().color = nextColor;
			if (GetComponent<Text>().color.a <= 0)
			{
				mode = 0;
			}
		}
	}

	public void disp()
	{
			mode = 1;
	}

	public void hide()
	{
			mode = 2;
	}
}
