/*
 * Enemy that reacts to trigger contacts through Animator bools: catching the boomerang, or falling
 * when a barrel blast reaches it.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    Animator _anim;
    CapsuleCollider _collider;
    public GameObject _boomerang;
    void Start()
    {
        _anim = GetComponent<Animator>();
        _anim.SetBool("Caught", false);
        _anim.SetBool("Fall", false);
        _boomerang.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        // A catch raises the static IsBoomerangCaught flag, which LevelManager.Update turns into a
        // loss, and swaps the thrown boomerang for the held copy.
        if (other.gameObject.tag == "Boomerang")
        {
            LevelManager.IsBoomerangCaught = true;
            other.gameObject.SetActive(false);
            _anim.SetBool("Caught", true);
            _boomerang.SetActive(true);
        }

        if (other.gameObject.tag == "ExpBarrelCollider")
        {
            _anim.SetBool("Fall", true);
        }
    }
}
