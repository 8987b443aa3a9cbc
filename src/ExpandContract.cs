/*
 * Pulses this object's scale between lowScale and highScale, stepping all three axes by speed each
 * frame; the grow and shrink flags form a two-state switch that starts on grow.
 */
using UnityEngine;

public class ExpandContract : MonoBehaviour
{
    GameObject thingToShrink;
    bool grow;
    bool shrink;
    public float lowScale;
    public float highScale;
    public float speed = 0.002f;

    void Start()
    {
        thingToShrink = gameObject;
        grow = true;
    }

    void Update()
    {
        if (grow)
        {
            // Only y is tested, and one extra step is allowed: with lowScale 1, highScale 2 and
            // speed 0.5, y goes 1, 1.5, 2, 2.5, then turns.
            if (thingToShrink.transform.localScale.y <= highScale)
            {
                thingToShrink.transform.localScale = new Vector3(thingToShrink.transform.localScale.x + speed, thingToShrink.transform.localScale.y + speed, thingToShrink.transform.localScale.z + speed);
            }
            else
            {
                grow = false;
                shrink = true;
            }
        }
        // This runs after the grow block, so the frame that flips to shrink also shrinks one step.
        if (shrink)
        {
            if (thingToShrink.transform.localScale.y >= lowScale)
            {
                thingToShrink.transform.localScale = new Vector3(thingToShrink.transform.localScale.x - speed, thingToShrink.transform.localScale.y - speed, thingToShrink.transform.localScale.z - speed);
            }
            else
            {
                grow = true;
                shrink = false;
            }
        }
    }
}
