using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    float timer;
    void Start()
    {

    }
    void Update()
    {
        // Uses scaled time, so a zero time scale holds the object indefinitely.
        timer += Time.deltaTime;
        //Just destroys it after two seconds, because I don't care enough to properly get rid of it.
        if (timer > 2.0f)
        {
            Destroy(gameObject);
        }
    }
}
