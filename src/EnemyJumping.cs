/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class EnemyJumping : MonoBehaviour
{
    void Start()
    {
        
    }


    void Update()
    {
        
    }
}
