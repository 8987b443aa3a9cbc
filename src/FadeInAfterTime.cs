/*
 * After howLong seconds, raises this object's material alpha from 0 by Time.deltaTime / speed per
 * frame and stops once it passes max; unlike the fade-out, it ignores Gameplay.stopTime and never
 * destroys the object.
 */
using UnityEngine;

public class FadeInAfterTime : MonoBehaviour
{
    public GameObject border;
    Color color;
    bool goDown;
    float timer;
    public float howLong;
    bool done;
    public float max;
    public float speed = 1.0f;

    void Start()
    {
        border = gameObject;
        color = border.GetComponent<Renderer>().material.color;
        color.a = 0;
    }

    void Update()
    {
        if (!done)
        {
            timer += Time.deltaTime;
            // The write happens before the increment, so the last alpha applied is the value from
            // before it crossed max, never above it.
            border.GetComponent<Renderer>().material.color = color;
            if (timer >= howLong)
            {
                goDown = true;
            }

            if (goDown)
            {
                color.a += Time.deltaTime / speed;
            }
            if (color.a > max)
            {
                done = true;
            }
        }
    }
}
