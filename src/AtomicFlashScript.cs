/*
 * While PlayerScript.power04 is set, eases each wall's sprite colour toward a random entry of
 * colors held in the static currentColor, and picks a new target once more than 0.15 s has passed.
 */
using UnityEngine;
public class AtomicFlashScript : MonoBehaviour {

    public Color[] colors;



    public static Color currentColor;
    public Transform[] walls;
    private float changeTimer = 0;
	void Start () {
        currentColor = colors[Random.Range(0, colors.Length)];
	}
	
	// Update is called once per frame
	void Update () {

        if (PlayerScript.power04)
        {
            changeTimer += Time.deltaTime;
            foreach( Transform wall in walls)
            {
                // Each frame closes 15% of the remaining gap, so how fast the colour fades depends
                // on frame rate.
                wall.GetComponent<SpriteRenderer>().color = Color.Lerp(wall.GetComponent<SpriteRenderer>().color, currentColor, .15f);
            }
            if (changeTimer > .15f)
            {
                currentColor = colors[Random.Range(0, colors.Length)];
                changeTimer = 0;
            }
        }
	}
}
