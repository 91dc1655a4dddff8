/*
 * Once every cube is gone, runs the game at quarter speed until _slowMotionTimer is spent, then
 * returns to normal speed. fixedDeltaTime is scaled with timeScale so physics keeps stepping at
 * the same rate relative to game time.
 */
using UnityEngine;

public class SlowMotionEffect : MonoBehaviour
{
    [SerializeField]
    private float _slowMotionTimer;

    public float SlowMotionTimer
    {
        get { return _slowMotionTimer; }
    }

    private void OnValidate()
    {
        _slowMotionTimer = Mathf.Max(0, _slowMotionTimer);
    }

    
    void Update()
    {
        if (IconFilling._countOfCubes == 0)
        {
            if (_slowMotionTimer > 0)
            {

                Time.timeScale = 0.25F;
                Time.fixedDeltaTime = 0.02f * Time.timeScale;
                // deltaTime is already scaled, so at 0.25 a timer of 1 lasts 1 / 5.5 ≈ 0.18 scaled
                // seconds, about 0.73 real seconds.
                _slowMotionTimer -= Time.deltaTime * 5.5f;
            }
            else
            {
                Time.timeScale = 1F;
                Time.fixedDeltaTime = 0.02f * Time.timeScale;

            }
        }
    }
}
