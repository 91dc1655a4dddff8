/*
 * Pulses the progress icon whenever a cube falls. Each frame it compares the shared cube count
 * with the count seen on the previous frame. On a drop it grows the icon by a factor of 1.1, up to
 * 1.25 times its starting scale. On every other frame it shrinks the icon back toward its start.
 * The serialized timers are budgets that grow and shrink steps spend, so the pulse only runs until
 * they reach zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconFillingAnimation : MonoBehaviour
{
    
    Vector3 _startIconScale;
    /// <summary>
    /// Set once in Start to 1.25 times the starting scale; the icon stops growing once its x
    /// reaches this.
    /// </summary>
    Vector3 _requiredSize;
    [SerializeField]
    private float _animationTimer;
    [SerializeField]
    private float _animationTimer2;
    [SerializeField]
    private float _intermediateTimer;

    /// <summary>
    /// Count from the previous frame; it starts at 0, so the icon never grows on the first frame.
    /// </summary>
    float _previousCountOfCubes;
    public float AnimationTimer
    {
        get { return _animationTimer; }
    }
    public float AnimationTimer2
    {
        get { return _animationTimer2; }
    }

    public float IntermediateTimer
    {
        get { return _intermediateTimer; }
    }

    void Start()
    {
        _requiredSize.x = gameObject.transform.localScale.x * 1.25f;
        _requiredSize.y = gameObject.transform.localScale.y * 1.25f;
        _requiredSize.z = gameObject.transform.localScale.z * 1.25f;

        _startIconScale = gameObject.transform.localScale;
    }

    void Update()
    {
        // A count drop is seen only for a single frame, so each fallen cube grows the icon at most
        // once; _intermediateTimer only ever increases, so it gates solely by its initial sign.
        if (_previousCountOfCubes > IconFilling._countOfCubes && _intermediateTimer > 0)
        {
            _intermediateTimer += 0.1f;
            if (_animationTimer > 0)
            {
                if (gameObject.transform.localScale.x < _requiredSize.x)
                {
                    gameObject.transform.localScale = gameObject.transform.localScale * 1.1f;
                    // Each grow step spends one frame's deltaTime; once _animationTimer reaches
                    // zero the icon no longer grows in this scene.
                    _animationTimer -= Time.deltaTime;
                }
            }
        }
        else
        {
            // Shrinks by dividing by 1.1 each frame while x is above its start value; example: an
            // icon at 1.21 times its start needs two frames to get back.
            if (_animationTimer2 > 0)
            {

                if (gameObject.transform.localScale.x > _startIconScale.x)
                {
                    gameObject.transform.localScale = gameObject.transform.localScale / 1.1f;
                    _animationTimer2 -= Time.deltaTime;
                }
            }
        }

        // Recorded after both branches so the next frame compares against this frame's count.
        _previousCountOfCubes = IconFilling._countOfCubes;
    
    }
}
