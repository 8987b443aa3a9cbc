/*
 * Handles the player's death and a timed power-up. Touching an EnemyChar without power04 sets the
 * static explode flag, and the next Update plays the fail sound, sets Gameplay.collided, spawns an
 * explosion and destroys the player; with power04 the enemy is destroyed instead.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
	
	public GameObject explosion;
	public static bool explode;
	public static bool power04;
	private float powerTimer;
	public GameObject atomic;
	
	// Use this for initialization
	void Start () {
	power04 = false;
	atomic.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (explode)
		{
			AudioManager.Instance.PlayFail();
			explode = false;
            Gameplay.collided = true;
			Instantiate(explosion,transform.position,Quaternion.identity);
			Destroy (gameObject);

		}
		
		if(power04)
		{
			powerTimer = powerTimer + Time.deltaTime;
			atomic.gameObject.SetActive(true);
			// After 4 s Gameplay.slowBackMusic is set every frame; after 5 s the power ends and
			// the timer resets.
			if (powerTimer > 4)
			{
				Gameplay.slowBackMusic = true;
			}
			if (powerTimer > 5)
			{
				atomic.gameObject.SetActive(false);
				power04 = false;
				powerTimer = 0;
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
    {
		if (other.gameObject.tag == "EnemyChar" && !power04)
			{
			explode = true;
			}
		if (other.gameObject.tag == "EnemyChar" && power04)
			{
			Destroy (other.gameObject);
			Instantiate(explosion,transform.position,Quaternion.identity);
			}
    }
}
