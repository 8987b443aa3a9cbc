/*
 * Moves an enemy in from a random screen side at a random height by Gameplay.enemySpeed each
 * physics step. Past its far-side bound it explodes, is destroyed and plays the glass-break sound.
 * When Gameplay.collided is set it explodes and is destroyed without sound.
 */
using UnityEngine;
public class Enemy04Script : MonoBehaviour {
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
		// Random.Range(0, 100) yields 0 to 99, giving each side a 50% chance.
		if (chooseSpawn < 50)
			left = true;
		else
			right = true;
		if (left) {
			enemy.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-.75f, 0, 35));
			enemy.transform.position=new Vector3(enemy.transform.position.x, Random.Range(2.3f, -1.55f),enemy.transform.position.z);
			// This equals x times -0.5, so a spawn at x = -8 gives a right bound of 4.
			boundsRight = enemy.transform.position.x + enemy.transform.position.x*-1.5f;
		}
		if (right) {
			enemy.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.75f, 0,35));
			enemy.transform.position=new Vector3(enemy.transform.position.x, Random.Range(2.3f, -1.55f),enemy.transform.position.z);
			// A spawn at x = 8 gives a left bound of -4.
			boundsLeft = enemy.transform.position.x + enemy.transform.position.x*-1.5f;
		}
	}
	
	void FixedUpdate () {

		if (right) {
			// The distance per second depends on the physics timestep, because the step is not
			// multiplied by time.
			enemy.transform.position=new Vector3(enemy.transform.position.x - Gameplay.enemySpeed, enemy.transform.position.y, enemy.transform.position.z);
		}
		if (left) {
			enemy.transform.position=new Vector3(enemy.transform.position.x + Gameplay.enemySpeed, enemy.transform.position.y, enemy.transform.position.z);
		}

		if (left & enemy.transform.position.x > boundsRight) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
			AudioManager.Instance.PlayGlassBreak();
		}
		if (right & enemy.transform.position.x < boundsLeft) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			// Destroy is deferred until after this update, so the sound call below still runs.
			Destroy(gameObject);
			AudioManager.Instance.PlayGlassBreak();
		}
		if (Gameplay.collided) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
