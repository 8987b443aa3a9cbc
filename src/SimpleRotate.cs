using UnityEngine;

public class SimpleRotate : MonoBehaviour {

	/// <summary>
	/// Degrees around z per frame, so the turn rate follows the frame rate.
	/// </summary>
	public float speed;
	void Start ()
	{
	
	}
	void Update ()
	{
        //Rotate the gameobject the script is on by one of the speed.
        gameObject.transform.Rotate(0, 0, speed);
	}
}
