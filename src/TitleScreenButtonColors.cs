/*
 * Blends every button sprite 3% of the way toward one shared target color each frame, and picks a
 * new random target from colors about every two seconds.
 */
using UnityEngine;

public class TitleScreenButtonColors : MonoBehaviour {

    public Color[] colors;
    public static Color currentColor;
    public Transform[] buttons;
    /// <summary>
    /// Starting at 2 makes the first Update pick a new target straight away, replacing the one
    /// chosen in Start.
    /// </summary>
    float changeTimer = 2.0f;
    void Start()
    {
        currentColor = colors[Random.Range(0, colors.Length)];
    }
    void Update()
    {
        changeTimer += Time.deltaTime;
        //For all of the buttons, lerp all of the buttons together.
        foreach (var item in buttons)
        {
            item.GetComponent<SpriteRenderer>().color = Color.Lerp(item.GetComponent<SpriteRenderer>().color, currentColor, 0.03f); 
        }
        if (changeTimer > 2)
        {
            currentColor = colors[Random.Range(0, colors.Length)];
            changeTimer = 0;
        }
    }
}
