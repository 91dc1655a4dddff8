/*
 * Target cube. Each cube adds itself to IconFilling's shared counter in Awake. On its first hit by
 * the boomerang or a barrel, it removes itself from the count, plays its clip unless sound is off,
 * and deactivates.
 */
using UnityEngine;

public class ImageCube : MonoBehaviour
{
    private AudioClip _audio;
    private bool enableAudio=true;
    public static float _iconFillingVariable;
    void Awake()
    {
        _iconFillingVariable = 0;
        IconFilling._countOfCubes ++;
    }

    void Start()
    {
        _audio = GetComponent<AudioSource>().clip;
    }

    private void OnTriggerEnter(Collider other)
    {

        // enableAudio is also a once-only guard, so each cube lowers the counter at most once.
        if (other.gameObject.tag == "Boomerang" && enableAudio==true ||other.gameObject.tag == "ExpBarrel" && enableAudio==true)
        {
           
            IconFilling._countOfCubes --;
            enableAudio = false;
            // MyMusic 0 means sound on, the same convention the Sound toggle uses.
            if (PlayerPrefs.GetInt("MyMusic") == 0)
            {
                AudioSource.PlayClipAtPoint(_audio, gameObject.transform.position);
            }
            
            gameObject.SetActive(false);

        }

    }
}
