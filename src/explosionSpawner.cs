using UnityEngine;

public class explosionSpawner : MonoBehaviour
{
    public GameObject explosion;
    float timer;
    float nextExplosion;
    void Start()
    {
        nextExplosion = Random.Range(1f, 6.5f);
    }
    void Update()
    {
        timer += Time.deltaTime;
        //Every X time,
        if (timer > nextExplosion)
        {
            //Instantiate an explosion in an area around the explosion spawner.
            float xPos = Random.Range(2f, -2f);
            float yPos = Random.Range(3.5f, -3.5f);
            // World position centred on the origin, not offset by the spawner's own position.
            Instantiate(explosion, new Vector3(xPos, yPos, 0), Quaternion.identity);
            timer = 0;
            nextExplosion = Random.Range(1f, 6.5f);
        }
    }
}
