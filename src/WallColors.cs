/*
 * Sets the wall sprite colors through static flags: setColor paints the walls once and queues the
 * next color, changeColor blends toward a new color over about half a second, PlayerScript.power04
 * runs a fast rainbow, and while Gameplay.gameOn is false the walls flash random colors. Each pick
 * also stores the chosen color's index in currentColorNumber, which WallColors2 uses to index its
 * own colors array so the second set of walls follows the same slot.
 */
using UnityEngine;

public class WallColors : MonoBehaviour
{
    public Color[] colors;
    public static Color currentColor;
    public Transform[] walls;
    public Color white;
    public static bool changeColor;
    public static int currentColorNumber;
    public static bool setColor;
    float changeTimer;
    void Start()
    {
        // colors needs at least nine entries, since every pick below compares against colors[0] to
        // colors[8].
        currentColor = colors[Random.Range(0, colors.Length)];
    }
    void Update()
    {
        // The walls take the color already queued, and only then is the next one drawn, so a later
        // changeColor blends toward the color chosen here.
        if (setColor)
        {
            //When it's first called, say the board has just started,
            //set the walls, and then for the next page, have it chose a color to go with but not set it.
            //Only run once.
            foreach (var item in walls)
            {
                item.GetComponent<SpriteRenderer>().color = currentColor;
            }
            currentColor = colors[Random.Range(0, colors.Length)];
            // The index is recovered by comparing colors, so if two entries are equal the later
            // index wins; a pick beyond colors[8] that matches none of them leaves the number
            // unchanged.
            if (currentColor == colors[0])
            {
                currentColorNumber = 0;
            }
            if (currentColor == colors[1])
            {
                currentColorNumber = 1;
            }
            if (currentColor == colors[2])
            {
                currentColorNumber = 2;
            }
            if (currentColor == colors[3])
            {
                currentColorNumber = 3;
            }
            if (currentColor == colors[4])
            {
                currentColorNumber = 4;
            }
            if (currentColor == colors[5])
            {
                currentColorNumber = 5;
            }
            if (currentColor == colors[6])
            {
                currentColorNumber = 6;
            }
            if (currentColor == colors[7])
            {
                currentColorNumber = 7;
            }
            if (currentColor == colors[8])
            {
                currentColorNumber = 8;
            }
            // Clearing the flag makes this block run once per request.
            setColor = false;
        }
        if (PlayerScript.power04)
        {
            //rainbow effect.
            changeTimer += Time.deltaTime;
            // The walls move 15% of the remaining gap each frame toward a target that is replaced
            // about every 0.15 s.
            foreach (var item in walls)
            {
                item.GetComponent<SpriteRenderer>().color = Color.Lerp(item.GetComponent<SpriteRenderer>().color, currentColor, 0.15f);
            }
            if (changeTimer > 0.15f)
            {
                currentColor = colors[Random.Range(0, colors.Length)];
                if (currentColor == colors[0])
                {
                    currentColorNumber = 0;
                }
                if (currentColor == colors[1])
                {
                    currentColorNumber = 1;
                }
                if (currentColor == colors[2])
                {
                    currentColorNumber = 2;
                }
                if (currentColor == colors[3])
                {
                    currentColorNumber = 3;
                }
                if (currentColor == colors[4])
                {
                    currentColorNumber = 4;
                }
                if (currentColor == colors[5])
                {
                    currentColorNumber = 5;
                }
                if (currentColor == colors[6])
                {
                    currentColorNumber = 6;
                }
                if (currentColor == colors[7])
                {
                    currentColorNumber = 7;
                }
                if (currentColor == colors[8])
                {
                    currentColorNumber = 8;
                }
                // Clearing changeColor here drops any pending normal change, so once power04 ends,
                // no blend from before it carries on.
                changeColor = false;
                changeTimer = 0;
            }
        }
        if (changeColor && !PlayerScript.power04)
        {
            //If the score is over X, or you get a power up,
            //change the colors of the walls.
            changeTimer += Time.deltaTime;
            foreach (var item in walls)
            {
                // Blending 5% per frame at 60 frames per second, the walls cover about 79% of the
                // gap in the half second before the next target is drawn, since 0.95^30 is about
                // 0.21.
                item.GetComponent<SpriteRenderer>().color = Color.Lerp(item.GetComponent<SpriteRenderer>().color, currentColor, 0.05f);
            }
            // After the half second, the next target is drawn and stored and changeColor is
            // cleared, so each request gives one blend, and the new target is the one the next
            // setColor or changeColor uses.
            if (changeTimer > 0.5f)
            {
                currentColor = colors[Random.Range(0, colors.Length)];
                if (currentColor == colors[0])
                {
                    currentColorNumber = 0;
                }
                if (currentColor == colors[1])
                {
                    currentColorNumber = 1;
                }
                if (currentColor == colors[2])
                {
                    currentColorNumber = 2;
                }
                if (currentColor == colors[3])
                {
                    currentColorNumber = 3;
                }
                if (currentColor == colors[4])
                {
                    currentColorNumber = 4;
                }
                if (currentColor == colors[5])
                {
                    currentColorNumber = 5;
                }
                if (currentColor == colors[6])
                {
                    currentColorNumber = 6;
                }
                if (currentColor == colors[7])
                {
                    currentColorNumber = 7;
                }
                if (currentColor == colors[8])
                {
                    currentColorNumber = 8;
                }
                changeColor = false;
                changeTimer = 0;
            }
        }
        if (!Gameplay.gameOn)
        {
            //Stop changing colors if the game isn't on.
            changeColor = false;
            // While the game is off the timer keeps running: counting from zero, the first flash
            // comes after 2.15 s, and resetting to 1.71 makes each later flash come about 0.44 s
            // after the one before.
            changeTimer += Time.deltaTime;
            if (changeTimer > 1.7f)
            {
                if (changeTimer > 2.15f)
                {
                    foreach (var item in walls)
                    {
                        // Each wall gets its own random color at once, without blending, and
                        // currentColorNumber ends on the last wall's pick, which WallColors2 then
                        // uses.
                        currentColor = colors[Random.Range(0, colors.Length)];
                        if (currentColor == colors[0])
                        {
                            currentColorNumber = 0;
                        }
                        if (currentColor == colors[1])
                        {
                            currentColorNumber = 1;
                        }
                        if (currentColor == colors[2])
                        {
                            currentColorNumber = 2;
                        }
                        if (currentColor == colors[3])
                        {
                            currentColorNumber = 3;
                        }
                        if (currentColor == colors[4])
                        {
                            currentColorNumber = 4;
                        }
                        if (currentColor == colors[5])
                        {
                            currentColorNumber = 5;
                        }
                        if (currentColor == colors[6])
                        {
                            currentColorNumber = 6;
                        }
                        if (currentColor == colors[7])
                        {
                            currentColorNumber = 7;
                        }
                        if (currentColor == colors[8])
                        {
                            currentColorNumber = 8;
                        }
                        item.GetComponent<SpriteRenderer>().color = currentColor;
                    }
                    changeTimer = 1.71f;
                }
            }
        }
    }
}
