/*
 * Spawns the enemy just off the left or right screen edge at a random height and slides it across
 * by Gameplay.enemySpeed each physics step. It is destroyed with an explosion once it passes a
 * bound on the far side, or as soon as Gameplay.collided is set. Passing the bound also plays the
 * glass-break sound; the collided case does not.
 */
using UnityEngine;
public class Enemy01Script : MonoBehaviour {

	private GameObject enemy;
	public GameObject explosion;
	int chooseSpawn;
	private bool left;
	private bool right;
	private float boundsLeft;
	private float boundsRight;

	// Use this for initialization
	void Start () {
		
		enemy = gameObject;		
		chooseSpawn = Random.Range(0, 100);
		// Random.Range(0, 100) returns 0 to 99, so each side has a 50% chance.
		if (chooseSpawn < 50)
			left=true;
		else
			right=true;
		if (left) {
			enemy.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-.75f, 0, 35));
			enemy.transform.position=new Vector3(enemy.transform.position.x, Random.Range(2.3f, -1.55f),enemy.transform.position.z);
			// This works out to x times -0.45, so a spawn at x = -10 gives a right bound of 4.5.
			boundsRight = enemy.transform.position.x + enemy.transform.position.x*-1.45f;
		}
		if (right) {
			enemy.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.75f, 0,35));
			enemy.transform.position=new Vector3(enemy.transform.position.x, Random.Range(2.3f, -1.55f),enemy.transform.position.z);
			boundsLeft = enemy.transform.position.x + enemy.transform.position.x*-1.45f;
		}
	}
	
	void FixedUpdate () {

		if (right) {
			// The step is a fixed amount per physics update and is not scaled by elapsed time.
			enemy.transform.position=new Vector3(enemy.transform.position.x - Gameplay.enemySpeed, enemy.transform.position.y, enemy.transform.position.z);
		}
		if (left) {
			enemy.transform.position=new Vector3(enemy.transform.position.x + Gameplay.enemySpeed, enemy.transform.position.y, enemy.transform.position.z);
		}

		if (left & enemy.transform.position.x > boundsRight) {
			AudioManager.Instance.PlayGlassBreak();
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
		if (right & enemy.transform.position.x < boundsLeft) {
			AudioManager.Instance.PlayGlassBreak();
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
		if (Gameplay.collided) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
