/*
 * Adapts the layout to the screen shape once at start. CalculateAspectRatio picks a factor from
 * the camera aspect and the per-aspect fields, then Start multiplies the x scale of toScale and
 * the x position of toReposition and toCenter by it.
 */
using UnityEngine;

public class ResolutionManager : MonoBehaviour 
{
	public Transform[] toScale;
	public Transform[] toReposition;
	public Transform[] toCenter;

	public float scale4x5;
    public float scale3x4;
    public float scale2x3;
    public float scale10x16;
    public float scale9x16;
    public float scale16x9;
	public float scale3x5;
	public float scaleNOOKTablet;
	public float scaleNOOKTablet2;
	
	private float scaleFactor;
	

	void Start () 
	{
		
		// Must run before the loops, since scaleFactor stays 0 until it is set and would flatten
		// every x to 0.
		CalculateAspectRatio();
			
        foreach (Transform t in toScale)
        {
            // Only x changes: with a factor of 1.2, a localScale x of 2 becomes 2.4 while y and z
            // stay.
            t.localScale = new Vector3(t.localScale.x * scaleFactor, t.localScale.y, t.localScale.z);
        }
		
        foreach (Transform t in toReposition)
        {
            t.position = new Vector3(t.position.x * scaleFactor, t.position.y, t.position.z);
        }
        foreach (Transform t in toCenter)
        {
            // Centered items get the same x multiplication as toReposition, so an x of 0 stays at
            // 0.
            t.position = new Vector3(t.position.x * scaleFactor, t.position.y, t.position.z);
        }
	}
	
	void Update () 
	{
	}
	
	/// <summary>
	/// Checks in order and takes the first aspect within 0.01, so order matters where the ranges
	/// overlap; 2x3 leaves to .6586621 the aspects nearer to it. An aspect that matches nothing
	/// falls back to a factor of 1.5.
	/// </summary>
	void CalculateAspectRatio()
	{
        if (Mathf.Abs(Camera.main.aspect - .8003731f) < .01f)	//4x5
        {
            scaleFactor = scale4x5;
        }
        else if (Mathf.Abs(Camera.main.aspect - .75f) < .01f) //3x4
        {
            scaleFactor = scale3x4;
        }
        else if (Mathf.Abs(Camera.main.aspect - .6660448f) < .01f && Mathf.Abs(Camera.main.aspect - .6660448f) < Mathf.Abs(Camera.main.aspect - .6586621f)) //2x3
        {
            scaleFactor = scale2x3;
        }
        else if (Mathf.Abs(Camera.main.aspect - .625f) < .01f) //10x16
        {
            scaleFactor = scale10x16;
        }
        else if (Mathf.Abs(Camera.main.aspect - .5634328f) < .01f) //9x16
        {
            scaleFactor = scale9x16;
        }
        else if (Mathf.Abs(Camera.main.aspect - 1.777778f) < .01f) //16x9
        {
            scaleFactor = scale16x9;
        }
        else if (Mathf.Abs(Camera.main.aspect - .6007463f) < .01f) //216x360
        {
            scaleFactor = scale3x5;
        }
        else if (Mathf.Abs(Camera.main.aspect - .5858209f) < .01f)
        {
            scaleFactor = scaleNOOKTablet;
        }
        else if (Mathf.Abs(Camera.main.aspect - .5391791f) < .01f)
        {
            scaleFactor = scaleNOOKTablet2;
        }
        else if (Mathf.Abs(Camera.main.aspect - .6586621f) < .01f)
        {
            // An aspect near .6586621 that the 2x3 test passed over uses the 10x16 factor.
            scaleFactor = scale10x16;
        }
        else if (Mathf.Abs(Camera.main.aspect - .6486486f) < .01f)
        {
            // An aspect near .6486486 uses the 3x5 factor.
            scaleFactor = scale3x5;
        }
        else
        {
            Debug.Log("Aspect Ratio not found");
            scaleFactor = 1.5f;
        }
	}
}
