using UnityEngine;

/// <summary>
/// Mirrors WallColors by index into a parallel array, so entries must line up and this array must
/// cover every index WallColors reports.
/// </summary>
public class WallColors2 : MonoBehaviour
{
    //We want two colors at the same time, and we want them to be separate, but they should be the same colors.
    //However, we need to know what colors are in the array.
    public Color[] colors;
    public static Color currentColor2;
    float currentColor;
    public Transform[] walls;
    public static bool changeColor2;
    void Start()
    {
        // Reads the index WallColors holds at this point, which is 0 until it sets one.
        currentColor2 = colors[WallColors.currentColorNumber];
    }
    void Update()
    {
        // WallColors clears this flag in its own Update, so whether this block runs depends on
        // which script updates first.
        if (WallColors.setColor)
        {
            currentColor2 = colors[WallColors.currentColorNumber];
            foreach (var item in walls)
            {
                item.GetComponent<SpriteRenderer>().color = currentColor2;
            }
        }
        if (WallColors.changeColor)
        {
            //ChangeColor is when the border color changes.
            currentColor2 = colors[WallColors.currentColorNumber];
            foreach (var item in walls)
            {
                // Same 5% per frame rate as the main walls' normal change.
                item.GetComponent<SpriteRenderer>().color = Color.Lerp(item.GetComponent<SpriteRenderer>().color, currentColor2, 0.05f);
            }
        }
        if (!Gameplay.gameOn)
        {
            foreach (var item in walls)
            {
                //Uses the same color number as the first border.
                currentColor2 = colors[WallColors.currentColorNumber];
                item.GetComponent<SpriteRenderer>().color = currentColor2;
            }
        }
    }
}
