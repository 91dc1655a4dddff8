/*
 * Animates a row of loading dots. Start spaces the children 48.9 units apart on x, and Update
 * bounces one dot at a time before moving to the next, looping forever. Each bounce lasts twice
 * _duration, rising in the first half and falling in the second.
 */
using UnityEngine;

public class Loadding : MonoBehaviour
{
    float _spacing = 48.9f;
    public float _upDistance = 20;
    public float _duration = 0.3f;
    /// <summary>
    /// 计时
    /// </summary>
    float _timer;
    /// <summary>
    /// 指定要运动的图片
    /// </summary>
    int _index = 0;
    /// <summary>
    /// 每个图片
    /// </summary>
    RectTransform[] _childRects;
    /// <summary>
    /// 每一个点
    /// </summary>
    Vector3[] _childStartPos;
    // Start is called before the first frame update
    void Start()
    {
        // When GAMEDISTRIBUTION_ID is longer than six characters the object is deactivated, but
        // the rest of Start still lays out the dots.
        if (YYGSDK.Instance.GAMEDISTRIBUTION_ID.Length > 6)
        {
            gameObject.SetActive(false);
        }
        _childRects = new RectTransform[transform.childCount];
        _childStartPos = new Vector3[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            _childRects[i] = transform.GetChild(i) as RectTransform;
            if (transform.childCount % 2 == 1)
            {
                // Odd count example: 3 children sit at -48.9, 0 and 48.9.
                _childStartPos[i] = Vector3.right * (-(transform.childCount / 2 - i) * _spacing);
            }
            else
            {
                // Even count example: 4 children sit at -73.35, -24.45, 24.45 and 73.35.
                _childStartPos[i] = Vector3.right * (-((transform.childCount / 2 - i) * _spacing) + 0.5f * _spacing);
            }
            _childRects[i].localPosition = _childStartPos[i];
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Uses scaled time, so the animation stops whenever timeScale is 0.
        _timer += Time.deltaTime;
        //先理清小球的位置状态，而后再进行位置设置
        //判断是否运动完毕
        if (_timer >= _duration * 2)
        {
            //把当前的小球放回原来的位置
            _childRects[_index].localPosition = _childStartPos[_index];
            //把下一个小球的下标递增
            _index++;
            if (_index > transform.childCount - 1)
            {
                _index = 0;
            }
            //复位计时器为0
            _timer = 0;

        }
        else if (_timer >= _duration)
        {
            //用差值计算设置的小球的位置
            _childRects[_index].localPosition = Vector3.Lerp(_childStartPos[_index] + Vector3.up * _upDistance, _childStartPos[_index], (_timer - _duration) / _duration);
        }
        else
        {//当未超过一个运动的那段时间的话//使用插值来算出小球的一个位置并将其设置为当前小球的位置
            // Example with _duration 0.3 and _upDistance 20: at _timer 0.15 the dot is 10 units
            // up, and at 0.45 the falling branch above puts it 10 units up again.
            _childRects[_index].localPosition = Vector3.Lerp(_childStartPos[_index], _childStartPos[_index] + Vector3.up * _upDistance, _timer / _duration);
        }
    }
}
