/*
 * Spawns an enemy off a random screen edge at a random height and steps it across by
 * Gameplay.enemySpeed each physics update. It explodes with the glass-break sound once it is 10%
 * beyond its far-side bound. It explodes silently when Gameplay.collided is set.
 */
using UnityEngine;
public class Enemy03Script : MonoBehaviour {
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
		// Values 0 to 49 pick left and 50 to 99 pick right.
		if (chooseSpawn < 50)
			left=true;
		else
			right=true;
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

		if (right) {
			enemy.transform.position=new Vector3(enemy.transform.position.x - Gameplay.enemySpeed, enemy.transform.position.y, enemy.transform.position.z);
		}
		if (left) {
			enemy.transform.position=new Vector3(enemy.transform.position.x + Gameplay.enemySpeed, enemy.transform.position.y, enemy.transform.position.z);
		}

		// Adding 10% of the bound pushes the trigger further out: with boundsRight at 5, the enemy
		// explodes only past x = 5.5.
		if (left & enemy.transform.position.x > boundsRight + boundsRight*.1f) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
			AudioManager.Instance.PlayGlassBreak();
		}
		// With boundsLeft at -5, the threshold is -5.5.
		if (right & enemy.transform.position.x < boundsLeft + boundsLeft*.1f) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
			AudioManager.Instance.PlayGlassBreak();
		}
		// This check ignores position, so the enemy is removed wherever it is, without the glass
		// sound.
		if (Gameplay.collided) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
