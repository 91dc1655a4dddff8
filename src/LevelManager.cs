/*
 * Runs a level's win/loss flow. Start resets the panel animators and ad flags, shows home, refresh
 * and (below level 10) skip, creates the saved Level key and initialises the LevelItem children.
 * Each frame, Update checks two shared statics. If IconFilling._countOfCubes reaches zero with the
 * boomerang uncaught, it starts a win; if IsBoomerangCaught is set, it starts a loss. After one
 * second, the matching coroutine raises the panel animations, shows one interstitial ad with time
 * frozen and audio muted, and hides the in-game buttons. levelCompleted records a detected win so a
 * later catch cannot also start the loss.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public Animator _victoryBackgroundAnimator;
    public Animator _victoryTextAnimator;
    public Animator _lossTextAnimator;
    public Animator _nextButtonAnimator;
    public Animator _retryButtonAnimator;
    public Animator _homeButtonAnimator;
    public Animator _homeButtonAnimator1;
    /// <summary>
    /// Set by enemies when they catch the boomerang; static, so Start must reset it for each scene.
    /// </summary>
    public static bool IsBoomerangCaught;
    public GameObject skip;
    public GameObject home;
    public GameObject refresh;
    /// <summary>
    /// Becomes 1 once the win condition is seen and from then on blocks the loss branch.
    /// </summary>
    int levelCompleted = 0;

    /// <summary>
    /// Update starts a new coroutine on every frame while a condition holds, so these flags keep
    /// each outcome to a single ad request.
    /// </summary>
    bool isShowWinad;
    bool isShowLostad;
    void Start()
    {
        skip.SetActive(false);
        IsBoomerangCaught = false;
        isShowWinad = true;
        isShowLostad = true;
        _victoryBackgroundAnimator.SetBool("IsLevelCompleted", false);
        _victoryTextAnimator.SetBool("IsLevelCompleted", false);
        _lossTextAnimator.SetBool("IsLevelLoss", false);
        _nextButtonAnimator.SetBool("IsLevelCompleted", false);
        _retryButtonAnimator.SetBool("IsLevelLoss", false);
        _homeButtonAnimator.SetBool("IsLevelLoss", false);
        _homeButtonAnimator1.SetBool("IsLevelCompleted", false);
        // Skip is offered only for levels below 10.
        if (PlayerPrefsManager.levelNumber < 10)
        {
            skip.SetActive(true);
        }
        home.SetActive(true);
       refresh.SetActive(true);
        // Creates the Level key on first launch so later reads find a stored value.
        if (!PlayerPrefs.HasKey("Level"))
        {
            PlayerPrefs.SetInt("Level", 1);
        }
        LoadLevel();
    }

    // Update is called once per frame
    void Update()
    {

        // Raises cleared by one per frame until it reaches the selected levelNumber, so playing a
        // level marks it and every lower level as cleared.
        if(PlayerPrefsManager.cleared < PlayerPrefsManager.levelNumber )
        {
            PlayerPrefsManager.cleared+=1;
        }

        // Both conditions stay true across frames, so a coroutine starts every frame; the isShow
        // flags are what limit the ad to one.
        if (IconFilling._countOfCubes == 0 && IsBoomerangCaught == false)
        {
            StartCoroutine(LevelCompleted());
            levelCompleted=1;
        }
        // A catch before any win is detected starts Loss; after a win, levelCompleted keeps it from
        // doing so.
        if(IsBoomerangCaught ==true&& levelCompleted!=1)
        {
            StartCoroutine(Loss());
        }

    }
    IEnumerator LevelCompleted()
    {
        // Waits one second of scaled time, so slow motion stretches this delay.
        yield return new WaitForSeconds(1f);
        _victoryBackgroundAnimator.SetBool("IsLevelCompleted", true);
        _victoryTextAnimator.SetBool("IsLevelCompleted", true);
        _nextButtonAnimator.SetBool("IsLevelCompleted", true);
        _homeButtonAnimator1.SetBool("IsLevelCompleted", true);
        if (isShowWinad)
        {
            isShowWinad = false;
            // Buttons are disabled before the ad request and re-enabled by each listener callback,
            // so the player cannot navigate while the ad is pending.
            foreach (var item in  GameObject.FindObjectsOfType<Button>())
            {
                item.enabled = false;
            }
            AndroidAdapter.instance.showInterstitial(new AdapterListener()
                .setBeforeShowAd(() =>
                {

                    // Freezing timeScale also pauses physics and scaled waits until setAfterShowAd
                    // sets it back to 1.
                    Time.timeScale = 0;
                    foreach (var item in GameObject.FindObjectsOfType<AudioSource>())
                    {
                        item.mute = true;
                    }

                })
                .setAfterShowAd(() =>
                {

                    Time.timeScale = 1;
                    foreach (var item in GameObject.FindObjectsOfType<AudioSource>())
                    {
                        item.mute = false;
                    }
                    foreach (var item in GameObject.FindObjectsOfType<Button>())
                    {
                        item.enabled = true;
                    }
                })
                .setRewardComplete(() =>
                {
                    foreach (var item in GameObject.FindObjectsOfType<Button>())
                    {
                        item.enabled = true;
                    }
                })
                 .setewardDismissed(() =>
                 {
                     foreach (var item in GameObject.FindObjectsOfType<Button>())
                     {
                         item.enabled = true;
                     }
                 })
                );
        }
        // Runs at the end of every started coroutine, hiding the in-game buttons once the panel is
        // shown.
        skip.SetActive(false);
        home.SetActive(false);
        refresh.SetActive(false);
    }

    /// <summary>
    /// Same flow as LevelCompleted but with the loss animations; the victory background animator is
    /// reused as the panel backdrop.
    /// </summary>
    IEnumerator Loss()
    {
        yield return new WaitForSeconds(1f);
        _victoryBackgroundAnimator.SetBool("IsLevelCompleted", true);
        _lossTextAnimator.SetBool("IsLevelLoss", true);
        _retryButtonAnimator.SetBool("IsLevelLoss", true);
        _homeButtonAnimator.SetBool("IsLevelLoss", true);
        if (isShowLostad)
        {
            isShowLostad = false;
            foreach (var item in GameObject.FindObjectsOfType<Button>())
            {
                item.enabled = false;
            }
            AndroidAdapter.instance.showInterstitial(new AdapterListener()
                .setBeforeShowAd(() =>
                {

                    Time.timeScale = 0;
                    foreach (var item in GameObject.FindObjectsOfType<AudioSource>())
                    {
                        item.mute = true;
                    }

                })
                .setAfterShowAd(() =>
                {

                    Time.timeScale = 1;
                    foreach (var item in GameObject.FindObjectsOfType<AudioSource>())
                    {
                        item.mute = false;
                    }
                    foreach (var item in GameObject.FindObjectsOfType<Button>())
                    {
                        item.enabled = true;
                    }
                })
                .setRewardComplete(() =>
                {
                    foreach (var item in GameObject.FindObjectsOfType<Button>())
                    {
                        item.enabled = true;
                    }
                })
                 .setewardDismissed(() =>
                 {
                     foreach (var item in GameObject.FindObjectsOfType<Button>())
                     {
                         item.enabled = true;
                     }
                 })
                );
        }
        skip.SetActive(false);
        home.SetActive(false);
        refresh.SetActive(false);
    }

    /// <summary>
    /// Child i stands for level i + 1: children up to the saved Level receive true and later ones
    /// false; for example, Level 3 gives true to children 0, 1 and 2.
    /// </summary>
    private void LoadLevel()
    {
        int level = PlayerPrefs.GetInt("Level", 1);
        for(int i = 0; i < transform.childCount; i++)
        {
            if (i + 1 > level)
            {
                transform.GetChild(i).GetComponent<LevelItem>().Init(i + 1, false);
            }
            else
            {
                transform.GetChild(i).GetComponent<LevelItem>().Init(i + 1, true);
            }

        }
        return;
    }
}
