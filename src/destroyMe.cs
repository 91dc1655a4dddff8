/*
 * Destroys its own object after deathtimer seconds of scaled time, 10 by default; a time scale of
 * 0 halts the count.
 */
using UnityEngine;

public class destroyMe : MonoBehaviour
{
    public float deathtimer = 10f;
    float timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= deathtimer)
        {
            Destroy(gameObject);
        }
    }
}
