/*
 * After howLong seconds, fades this object's material alpha from 1 toward 0, pausing while
 * Gameplay.stopTime is set, then destroys the object once alpha goes below zero.
 */
using UnityEngine;

public class FadeAfterTime : MonoBehaviour
{
    public GameObject border;
    Color color;
    bool goDown;
    float timer;
    public float howLong;
    public float speed = 1.0f;
    bool done;

    void Start()
    {
        border = gameObject;
        color = border.GetComponent<Renderer>().material.color;
        color.a = 1;
    }

    void Update()
    {
        if (!done)
        {
            timer += Time.deltaTime;
            border.GetComponent<Renderer>().material.color = color;
            if (timer >= howLong)
            {
                goDown = true;
            }
            if (goDown && !Gameplay.stopTime)
            {
                // speed is the number of seconds a full fade takes: with speed 2 the alpha falls
                // 0.5 per second and is gone in about 2 s.
                color.a -= Time.deltaTime / speed;
            }
            if (color.a < 0)
            {
                done = true;
            }
        }
        if (done)
        {
            Destroy(border);
        }
    }
}
