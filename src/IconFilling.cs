/*
 * Progress icon: fills its Image in proportion to the cubes destroyed, using the static counter
 * that ImageCube raises in Awake and lowers on each hit.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconFilling : MonoBehaviour
{
    public static Image _image;
    public static int _countOfCubes;
    int _startCountOfCubes;
    void Start()
    {
        _image = GetComponent<Image>();
        _startCountOfCubes = _countOfCubes;
        print("_startCountOfCubes  " + _startCountOfCubes);
    }

    void Update()
    {
        // Example: 8 cubes at Start with 2 left gives (8 - 2) / 8 = 0.75.
        _image.fillAmount = (float)(_startCountOfCubes - _countOfCubes) / _startCountOfCubes;

    }
}
