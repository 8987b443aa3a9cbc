/*
 * Pulses this object's material alpha between 0.5 and 1 forever, starting at 1 and going down; at
 * 1/5 per second, each half-swing takes about 2.5 seconds.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour
{
    public GameObject border;
    Color color;
    bool goUp;
    bool goDown = true;

    void Start()
    {
        border = gameObject;
        color = border.GetComponent<Renderer>().material.color;
        color.a = 1;
    }

    void Update()
    {
        border.GetComponent<Renderer>().material.color = color;
        if (color.a <= 0.5)
        {
            goDown = false;
            goUp = true;
        }
        if (color.a >= 1)
        {
            goUp = false;
            goDown = true;
        }
        if (goDown)
        {
            color.a -= Time.deltaTime / 5;
        }
        if (goUp)
        {
            color.a += Time.deltaTime / 5;
        }
    }
}
