/*
 * Keeps the first instance alive across scene loads; any later copy, such as one from a reloaded
 * scene, destroys itself.
 */
using UnityEngine;

public class quanju : MonoBehaviour
{
    public static quanju instance;
    void Start()
    {
        if (instance==null)
        {
            instance=this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }
    void Update()
    {
        
    }
}
