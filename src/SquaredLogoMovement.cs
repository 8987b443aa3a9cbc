/*
 * Moves this object around a rectangle in local space at speed units per frame: right to xMax, up
 * to yMax, left to xMin, down to yMin, and repeat. Every half second it also nudges each logo
 * sprite toward its own randomly chosen color.
 */
using UnityEngine;

public class SquaredLogoMovement : MonoBehaviour
{
    public float speed;
    public float xMin;
    public float yMin;
    public float xMax;
    public float yMax;
    bool goLeft;
    bool goUp;
    bool goDown;
    bool goRight = true;
    public Color[] colors;
    Color currentColor;
    public Transform[] logos;
    float changeTimer;
    void Start()
    {

    }
    void Update()
    {
        //0 -> 1 -> 2 -> going up
        if (goRight)
        {
            // The walk starts wherever the object is placed; if it begins right of xMax, it snaps
            // straight to xMax in the first frame.
            if (transform.localPosition.x < xMax)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + speed, transform.localPosition.y, transform.localPosition.z);
            }
            else
            {
                // Clamping to the corner keeps overshoot from building up, and because the next
                // direction's block runs later in this same method, the object already steps up in
                // the frame it reaches the corner.
                transform.localPosition = new Vector3(xMax, transform.localPosition.y, transform.localPosition.z);
                goRight = false;
                goUp = true;
            }
        }
        if (goUp)
        {
            if (transform.localPosition.y < yMax)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + speed, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x, yMax, transform.localPosition.z);
                goUp = false;
                goLeft = true;
            }
        }
        if (goLeft)
        {
            if (transform.localPosition.x > xMin)
            {
                transform.localPosition = new Vector3(transform.localPosition.x - speed, transform.localPosition.y, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(xMin, transform.localPosition.y, transform.localPosition.z);
                goLeft = false;
                goDown = true;
            }
        }
        if (goDown)
        {
            if (transform.localPosition.y > yMin)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - speed, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x, yMin, transform.localPosition.z);
                goDown = false;
                goRight = true;
            }
        }
        changeTimer += Time.deltaTime;
        if (changeTimer > 0.5f)
        {
            foreach (var item in logos)
            {
                // A new color is drawn for each logo, so logos generally differ; colors must not
                // be empty, since Random.Range(0, 0) returns 0 and index 0 would not exist.
                currentColor = colors[Random.Range(0, colors.Length)];
                // A lerp at 0.75 covers three quarters of the gap each change: a red channel at 0
                // heading to 1 becomes 0.75, then 0.9375 if the same color comes up again.
                item.GetComponent<SpriteRenderer>().color = Color.Lerp(item.GetComponent<SpriteRenderer>().color, currentColor, 0.75f);
            }
            changeTimer = 0;
        }
    }
}
