/*
 * Box trigger that makes an enemy jump over the boomerang: its first boomerang contact sets the
 * static isJumping flag read by Enemy_sidestep and disables both colliders so the boomerang passes
 * through.
 */
using UnityEngine;

public class EnemyJumpCollider : MonoBehaviour
{
    BoxCollider _collider;
    /// <summary>
    /// Static, so one value is shared by every instance; Start resets it on each scene load.
    /// </summary>
    public static bool isJumping;
    public CapsuleCollider _enemyCollider;
    void Start()
    {
        isJumping = false;
        _collider = GetComponent<BoxCollider>();
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Boomerang")
        {

            isJumping = true;
            _collider.enabled = false;
            _enemyCollider.enabled = false;
        }
    }
}
