/*
 * Spins about local z at a random 1500–2500 degrees per second, re-rolled each frame.
 */
using UnityEngine;

public class Propeller : MonoBehaviour
{
    public void Update()
    {
        this.transform.Rotate(0, 0, Random.Range(1500, 2500) * Time.deltaTime);
    }
}
