/*
 * Handles the in-level buttons: next, replay, skip and two routes home. The level number runs from
 * 1 to 10 and is also the scene build index to load. Handlers set flags on GameDateManager before
 * loading a scene, and the next scene's Start reads them to decide whether to show an
 * interstitial. While an ad is requested, every Button is disabled, and the adapter's callbacks
 * later unfreeze time and re-enable them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIManager : MonoBehaviour
{
    private void Start()
    {
        // Set by NextButton, ReplayButton or a level-select click just before this scene loaded.
        if (GameDateManager.instance.isShowNextAd)
        {
            // Disabling the Button components rather than their objects keeps them visible but
            // ignores clicks while the ad is pending.
            foreach (var button in FindObjectsOfType<Button>())
            {
                button.enabled = false;
            }
            AndroidAdapter.instance.showInterstitial(new AdapterListener().setBeforeShowAd(()=> {
                Time.timeScale = 0;
            }).setAfterShowAd(()=> {
                Time.timeScale = 1;
                foreach (var button in FindObjectsOfType<Button>())
                {
                    button.enabled = true;
                }
                
                // Only this callback clears the flag; the reward-complete and dismissed callbacks
                // just re-enable buttons.
                GameDateManager.instance.isShowNextAd = false;
            }).setRewardComplete(()=> {
                foreach (var button in FindObjectsOfType<Button>())
                {
                    button.enabled = true;
                }
            }).setewardDismissed(()=> {
                foreach (var button in FindObjectsOfType<Button>())
                {
                    button.enabled = true;
                }
            }));
            Time.timeScale = 1;
        }
    }

    public void NextButton()
    {
        // Levels wrap, so 3 becomes 4 but 10 goes back to 1.
        if (PlayerPrefsManager.levelNumber < 10)
        {
            PlayerPrefsManager.levelNumber++;
        }
        else
        {
            PlayerPrefsManager.levelNumber = 1;
        }
        IconFilling._countOfCubes = 0;
        // Called after the number changes, and the same number then picks the scene by build
        // index.
        PlayerPrefsManager.UpdateLevelNumber();
        GameDateManager.instance.isShowNextAd = true;
        SceneManager.LoadScene(PlayerPrefsManager.levelNumber);
    }

    public void ReplayButton()
    {
        IconFilling._countOfCubes = 0;
        GameDateManager.instance.isShowNextAd = true;

        SceneManager.LoadScene(PlayerPrefsManager.levelNumber);
    }

    public void Home()
    {
        GameDateManager.instance.isShowHomeAd=true;
        // Unlike NextButton, cleared grows only on levels 1 to 9; finishing level 10 wraps to 1
        // without counting.
        if (PlayerPrefsManager.levelNumber < 10)
        {
            PlayerPrefsManager.levelNumber++;
            PlayerPrefsManager.cleared++;
        }
        else
        {
            PlayerPrefsManager.levelNumber = 1;
        }
        IconFilling._countOfCubes = 0;
        PlayerPrefsManager.UpdateLevelNumber();
        // Build index 0 is the home scene, which shows the home ad when isShowHomeAd is set.
        SceneManager.LoadScene(0);
    }

    public void HomeButton()
    {
        // Goes home with an ad but leaves the level number untouched.
        GameDateManager.instance.isShowHomeAd=true;
        SceneManager.LoadScene(0);
    }

    public void SKIP()
    {
        foreach (var button in FindObjectsOfType<Button>())
        {
            button.enabled = false;
        }
        // The level advances only inside the after-show callback, so the skip takes effect once
        // the ad closes; the reward-complete and dismissed callbacks re-enable buttons without
        // moving on.
        AndroidAdapter.instance.showInterstitial(new AdapterListener().setBeforeShowAd(()=> {
            Time.timeScale = 0;
            // Audio is muted here and unmuted after the ad, on top of freezing time.
            foreach (var audio in FindObjectsOfType<AudioSource>())
            {
                audio.mute = true;
            }
        }).setAfterShowAd(()=> {
            Time.timeScale = 1;
            foreach (var audio in FindObjectsOfType<AudioSource>())
            {
                audio.mute = false;
            }
            foreach (var button in FindObjectsOfType<Button>())
            {
                button.enabled = true;
            }

            if (PlayerPrefsManager.levelNumber < 10)
            {
                PlayerPrefsManager.levelNumber++;
            }
            else
            {
                PlayerPrefsManager.levelNumber = 1;
            }
            IconFilling._countOfCubes = 0;
            PlayerPrefsManager.UpdateLevelNumber();

            SceneManager.LoadScene(PlayerPrefsManager.levelNumber);
        }).setRewardComplete(()=> {
            foreach (var button in FindObjectsOfType<Button>())
            {
                button.enabled = true;
            }
        }).setewardDismissed(()=> {
            foreach (var button in FindObjectsOfType<Button>())
            {
                button.enabled = true;
            }
        }));
    }
}
