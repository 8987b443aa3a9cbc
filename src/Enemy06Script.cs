/*
 * Brings an enemy in from a random screen side at a random height and steps it by
 * Gameplay.enemySpeed each physics update. When it first reaches x between -0.03 and 0.03, it
 * halts, spins for about half a second, then carries on. Past its far-side bound it explodes with
 * the glass-break sound. Gameplay.collided destroys it silently.
 */
using UnityEngine;
public class Enemy06Script : MonoBehaviour {
	private GameObject enemy;
	public GameObject explosion;
	int chooseSpawn;
	private bool left;
	private bool right;
	/// <summary>
	/// paused stops movement, and unPaused marks the single pause as used so it never happens
	/// again.
	/// </summary>
	private bool paused = false;
	private bool unPaused = false;
	/// <summary>
	/// This counts the seconds spent paused at centre.
	/// </summary>
	private float pausedTimer = 0;
	private float boundsLeft;
	private float boundsRight;

	// Use this for initialization
	void Start () {
		
		enemy = gameObject;		
		chooseSpawn = Random.Range(0, 100);
		if (chooseSpawn < 50)
			left = true;
		else
			right = true;
		if (left) {
			enemy.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-.75f, 0, 35));
			enemy.transform.position=new Vector3(enemy.transform.position.x, Random.Range(2.3f, -1.55f),enemy.transform.position.z);
			// This equals x times -0.5, so a spawn at x = -10 gives a right bound of 5.
			boundsRight = enemy.transform.position.x + enemy.transform.position.x*-1.5f;
		}
		if (right) {
			enemy.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.75f, 0,35));
			enemy.transform.position=new Vector3(enemy.transform.position.x, Random.Range(2.3f, -1.55f),enemy.transform.position.z);
			boundsLeft = enemy.transform.position.x + enemy.transform.position.x*-1.5f;
		}
	}
	
	void FixedUpdate () {

		if (right && !paused) {
			enemy.transform.position=new Vector3(enemy.transform.position.x - Gameplay.enemySpeed, enemy.transform.position.y, enemy.transform.position.z);
		}
		if (left && !paused) {
			enemy.transform.position=new Vector3(enemy.transform.position.x + Gameplay.enemySpeed, enemy.transform.position.y, enemy.transform.position.z);
		}
		// The pause starts when a step lands x within 0.03 of centre, a window wider than the 0.05
		// step, so no step passes over it.
		if (enemy.transform.position.x >=-.03f && enemy.transform.position.x <= .03f && !unPaused) {
			paused = true;
			// Inside FixedUpdate, Time.deltaTime returns the fixed timestep. At 0.02 s the pause
			// therefore lasts about 26 steps, or roughly 100 degrees of spin at 4 degrees per
			// step.
			pausedTimer+=Time.deltaTime;
			enemy.gameObject.transform.Rotate(0, 0, 4);
			if (pausedTimer > .5f) {
				// Setting unPaused disables this window for good, so the next step moves the enemy
				// even though x is still inside it; the rotation it gained stays.
				unPaused = true;
				paused = false;
			}
		}
		if (left & enemy.transform.position.x > boundsRight) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
			AudioManager.Instance.PlayGlassBreak();
		}
		if (right & enemy.transform.position.x < boundsLeft ) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
			AudioManager.Instance.PlayGlassBreak();
		}
		// This fires regardless of the pause or position, and plays no sound.
		if (Gameplay.collided) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
