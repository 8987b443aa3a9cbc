/*
 * Drives a power-up pickup that spawns just off one side of the camera view at a random height and
 * drifts across at half of Gameplay.enemySpeed per physics step. It is removed once past the far
 * side or when Gameplay.collided is set. Touching the PlayerChar applies an effect chosen by this
 * object's tag, through static fields such as Gameplay.stopTime, Gameplay.playerScore and
 * PlayerScript.power04.
 */
using UnityEngine;

public class Power01Script : MonoBehaviour
{
    GameObject point;
    int chooseSpawn;
    bool left;
    bool right;
    float boundsLeft;
    float boundsRight;

    public GameObject explosion;
    public GameObject timerParticle;

    void Start()
    {
        point = gameObject;
        // Random.Range with ints excludes the top value, so this gives 0 to 99 and each side has
        // an even chance.
        chooseSpawn = Random.Range(0, 100);
        if (chooseSpawn < 50) {
            left = true;
        } else {
            right = true;
        }
        if (left) {
            // A viewport x of -0.25 (or 1.25 below) is a quarter screen beyond the edge, and z 35
            // is the distance in front of the camera at which the point is placed.
            point.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(-0.25f, 0, 35));
            point.transform.position = new Vector3(point.transform.position.x, Random.Range(2.3f, -1.55f), point.transform.position.z);
            // x + x * -1.8 is -0.8x, the spawn point mirrored through world x = 0 and pulled in a
            // little: spawning at x = -10 gives boundsRight = 8.
            boundsRight = point.transform.position.x + (point.transform.position.x * -1.8f);
        }
        if (right) {
            point.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.25f, 0, 35));
            point.transform.position = new Vector3(point.transform.position.x, Random.Range(2.3f, -1.55f), point.transform.position.z);
            boundsLeft = point.transform.position.x + (point.transform.position.x * -1.8f);
        }
    }

    void FixedUpdate()
    {
        if (right) {
            point.transform.position = new Vector3(point.transform.position.x - Gameplay.enemySpeed * 0.5f, point.transform.position.y, point.transform.position.z);
        }
        if (left) {
            point.transform.position = new Vector3(point.transform.position.x + Gameplay.enemySpeed * 0.5f, point.transform.position.y, point.transform.position.z);
        }
        // The exit test adds another 10% of the bound, so in the example above the pickup is
        // destroyed past x = 8.8, and for a right spawn at x = 10 it is destroyed past x = -8.8.
        if (left & point.transform.position.x > (boundsRight + (boundsRight * 0.1f))) {
            Destroy(gameObject);
        }
        if (right & point.transform.position.x < (boundsLeft + (boundsLeft * 0.1f))) { 
            Destroy(gameObject);
        }
        //If collided, explode.
        if (Gameplay.collided) {
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // The player only triggers an effect; the tag on this pickup decides which one, and tags
        // other than Power01 to Power04 do nothing and leave the pickup in place.
        if (other.gameObject.tag == "PlayerChar")
        {
            if (gameObject.tag == "Power01")
            {
                //Play SFX,
                AudioManager.Instance.PlayGlassBreak();
                AudioManager.Instance.PlayTickTock();
                //stop time,
                Gameplay.stopTime = true;
                //explode particle,
                Instantiate(timerParticle, transform.position, Quaternion.identity);
                //and get rid of it.
                Destroy(gameObject);
            }
            else if (gameObject.tag == "Power02")
            {
                GameObject[] enemies = GameObject.FindGameObjectsWithTag("EnemyChar");
                // Every object tagged EnemyChar is exploded and destroyed, and the fail sound
                // plays once per enemy.
                for (int count = 0; count < enemies.Length; count++)
                {
                    //Play SFX,
                    AudioManager.Instance.PlayFail();
                    //instantiate KABOOOOOOOOOOOOOOM
                    Instantiate(explosion, enemies[count].transform.position, Quaternion.identity);
                    //and get rid of the enemy.
                    Destroy(enemies[count]);
                }
                Instantiate(explosion, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
            else if (gameObject.tag == "Power03")
            {
                AudioManager.Instance.PlayGlassBreak();
                AudioManager.Instance.PlayPointTop();
                Gameplay.playerScore += 5;
                Instantiate(explosion, transform.position, Quaternion.identity);
                Destroy(gameObject);
            }
            else
            {
                if (gameObject.tag == "Power04")
                {
                    AudioManager.Instance.PlayGlassBreak();
                    AudioManager.Instance.PlayAtomic();
                    // WallColors reads this static flag to run its fast rainbow wall effect.
                    PlayerScript.power04 = true;
                    Instantiate(explosion, transform.position, Quaternion.identity);
                    Destroy(gameObject);
                }
            }
        }
    }
}
