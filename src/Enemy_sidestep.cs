/*
 * Enemy variant that can jump over the boomerang instead of catching it. Update starts the Jump
 * animation once the shared EnemyJumpCollider.isJumping flag is set, and a catch happens only
 * while that flag is still false.
 */
using UnityEngine;

public class Enemy_sidestep : MonoBehaviour
{
    Animator _anim;
    CapsuleCollider _collider;
    public GameObject _boomerang;
    public BoxCollider _jumpCollider;

    void Start()
    {
        _anim = GetComponent<Animator>();
        _collider = GetComponent<CapsuleCollider>();
        _anim.SetBool("Jump", false);
        _anim.SetBool("Caught", false);
        _anim.SetBool("Fall", false);
        _boomerang.SetActive(false);
    }

    void Update()
    {
        // The flag is static, so any jump trigger in the scene makes every sidestep enemy play
        // Jump.
        if (EnemyJumpCollider.isJumping)
        {
            _anim.SetBool("Jump", true);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        print(EnemyJumpCollider.isJumping);
        if (other.gameObject.tag == "Boomerang" && EnemyJumpCollider.isJumping == false)
        {
            print(1);
            LevelManager.IsBoomerangCaught = true;
            other.gameObject.SetActive(false);
            _anim.SetBool("Caught", true);
            _boomerang.SetActive(true);
        }

        // A barrel blast makes the enemy fall and disables its capsule and its jump box, so a
        // later boomerang can neither be caught here nor start a jump.
        if (other.gameObject.tag == "ExpBarrelCollider")
        {
            _anim.SetBool("Fall", true);
            _collider.enabled = false;
            _jumpCollider.enabled = false;
        }
    }
}
