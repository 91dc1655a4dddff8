/*
 * Button handler that starts play. It defaults an unset level to 1, flags the next ad, clears the
 * static cube count, and loads the scene whose build index equals the level number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadCurrentLevel : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void LoadLeven()
    {
        if (PlayerPrefsManager.levelNumber == 0)
        {
            PlayerPrefsManager.levelNumber = 1;
        }
        GameDateManager.instance.isShowNextAd = true;
        // The counter is static and new cubes only add to it in Awake, so it must be cleared
        // before the scene loads.
        IconFilling._countOfCubes = 0;
        SceneManager.LoadScene(PlayerPrefsManager.levelNumber);
    }
}
