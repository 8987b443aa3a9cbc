/*
 * Spawns an enemy off a random screen edge at a random height and steps it across by
 * Gameplay.enemySpeed each physics update while it slowly grows. It explodes with the glass-break
 * sound past a far-side bound. Its bound factor of 1.55 lets it travel further than the 1.5 factor
 * used in Enemy02Script. Gameplay.collided destroys it with an explosion and no sound.
 */
using UnityEngine;
public class Enemy05Script : MonoBehaviour {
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
		// The integer range is 0 to 99, so each side is picked half the time.
		if (chooseSpawn < 50)
			left = true;
		else
			right = true;
		if (left) {
			enemy.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-.75f, 0, 35));
			enemy.transform.position=new Vector3(enemy.transform.position.x, Random.Range(2.3f, -1.55f),enemy.transform.position.z);
			// This equals x times -0.55, so a spawn at x = -10 gives a right bound of 5.5.
			boundsRight = enemy.transform.position.x + enemy.transform.position.x*-1.55f;
		}
		if (right) {
			enemy.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.75f, 0,35));
			enemy.transform.position=new Vector3(enemy.transform.position.x, Random.Range(2.3f, -1.55f),enemy.transform.position.z);
			// A spawn at x = 10 gives a left bound of -5.5.
			boundsLeft = enemy.transform.position.x + enemy.transform.position.x*-1.55f;
		}
	}
	
	void FixedUpdate () {
		// Each axis grows by 0.00025 per physics step. At Unity's default 0.02 s fixed step that
		// is 0.0125 per second, so the growth rate follows the fixed timestep rather than real
		// time.
		gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x + .00025f, gameObject.transform.localScale.y + .00025f, gameObject.transform.localScale.z + .00025f);

		if (right) {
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
			// Destroy is deferred to the end of the update, so the sound still plays.
			Destroy(gameObject);
			AudioManager.Instance.PlayGlassBreak();
		}
		if (Gameplay.collided) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
