/*
 * Countdown that deactivates its object after _timeToOff seconds (5 by default). It counts in
 * FixedUpdate, where deltaTime is the fixed step.
 */
using UnityEngine;

public class TimeToOff : MonoBehaviour
{
    [SerializeField]
    private float _timeToOff=5;

    public float timeToOff
    {
        get { return _timeToOff; }
    }

    private void FixedUpdate()
    {
        if (_timeToOff > 0)
        {
            _timeToOff -= Time.deltaTime;
        }
        // The countdown is never restored, so a re-enabled object switches off again at its next
        // fixed step.
        if (_timeToOff <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
