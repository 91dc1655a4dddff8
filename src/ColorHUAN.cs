/*
 * Highlights the chosen level in a level-select list. Each of the ten button handlers first resets
 * all ten labels to opaque black through HUANYUAN, then stores its own level number in the shared
 * PlayerPrefsManager.levelNumber and paints its label pure red, so at most one label is red at a
 * time. Start runs the same reset so every label begins black. The stored number is later read by
 * LoadCurrentLevel.LoadLeven to choose which scene to load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class ColorHUAN : MonoBehaviour
{
    /// <summary>
    /// Ten labels in level order; every one must be assigned in the Inspector, because HUANYUAN
    /// writes to all ten on every call.
    /// </summary>
    public Text _one;
    public Text _two;
    public Text _three;
    public Text _four;
    public Text _five;
    public Text _six;
    public Text _seven;
    public Text _eight;
    public Text _nine;
    public Text _ten;
    void Start()
    {
        HUANYUAN();
    }

    /// <summary>
    /// Shared reset run before every selection so the previously chosen label loses its red.
    /// </summary>
    public void HUANYUAN()
    {
        _one.color = Color.black;
        _two.color = Color.black;
        _three.color = Color.black;
        _four.color = Color.black;
        _five.color = Color.black;
        _six.color = Color.black;
        _seven.color = Color.black;
        _eight.color = Color.black;
        _nine.color = Color.black;
        _ten.color = Color.black;
    }
    
    void Update()
    {
       
    }

    /// <summary>
    /// One through Ten all follow this pattern: reset, store the level index, then colour their own
    /// label red.
    /// </summary>
    public void One()
    {
        HUANYUAN();
        PlayerPrefsManager.levelNumber = 1;
        _one.color = Color.red;
    }
    public void Two()
    {
        HUANYUAN();
        PlayerPrefsManager.levelNumber = 2;
        _two.color = Color.red;
    }
    public void Three()
    {
        HUANYUAN();
        PlayerPrefsManager.levelNumber = 3;
        _three.color = Color.red;
    }
    public void Four()
    {
        HUANYUAN();
        PlayerPrefsManager.levelNumber = 4;
        _four.color = Color.red;
    }
    public void Five()
    {
        HUANYUAN();
        PlayerPrefsManager.levelNumber = 5;
        _five.color = Color.red;
    }
    public void Six()
    {
        HUANYUAN();
        PlayerPrefsManager.levelNumber = 6;
        _six.color = Color.red;
    }
    public void Seven()
    {
        HUANYUAN();
        PlayerPrefsManager.levelNumber = 7;
        _seven.color = Color.red;
    }
    public void Eight()
    {
        HUANYUAN();
        PlayerPrefsManager.levelNumber = 8;
        _eight.color = Color.red;
    }
    public void Nine()
    {
        HUANYUAN();
        PlayerPrefsManager.levelNumber = 9;
        _nine.color = Color.red;
    }
    public void Ten()
    {
        HUANYUAN();
        PlayerPrefsManager.levelNumber = 10;
        _ten.color = Color.red;
    }


}
