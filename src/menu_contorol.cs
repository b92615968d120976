/*
 * Fades the attached image in or out at 0.6 alpha per second, so a full fade takes about 1.7
 * seconds; disp and hide only choose the direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class menu_contorol : MonoBehaviour 
{

    int mode;


    void Update()
    {
        if (mode == 1)
        {
            Color nextColor = GetComponent<Image>().color;
            nextColor.a = nextColor.a + 0.6f * Time.deltaTime;
            GetComponent<Image>().color = nextColor;
            // Fading stops once alpha reaches 1; calling hide during a fade-in reverses from the
            // current alpha.
            if (GetComponent<Image>().color.a >= 1)
            {
                mode = 0;
            }
        }

        if (mode == 2)
        {
            Color nextColor = GetComponent<Image>().color;
            nextColor.a = nextColor.a - 0.6f * Time.deltaTime;
            GetComponent<Image>().color = nextColor;
            if (GetComponent<Image>().color.a <= 0)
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
