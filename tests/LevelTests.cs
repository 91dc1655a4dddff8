/*
 * Tests of the level scripts: each builds only the objects a script reaches for, wires their
 * fields directly or by reflection, advances the engine with Engine.Frame or Engine.Run and checks
 * the outcome. They cover a level's start, how cubes, enemies, barrels and the boomerang answer
 * trigger contacts, when a win or loss comes and with how many interstitials, and how the buttons
 * move between build indexes 0 to 10 and update the saved "Level" key.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The levels and the rules they rest on.
public class LevelTests : GameTest
{
    /// <summary>
    /// Every public Animator field gets its own animator so the asserts can read the bools the
    /// manager sets. Each grid entry is a child of the manager with a Number text at child 0 and a
    /// Stars holder of three images at child 1, the layout the grid test reads by index.
    /// </summary>
    static LevelManager Manager(int items = 0)
    {
        var manager = Make<LevelManager>();
        foreach (var field in typeof(LevelManager).GetFields().Where(f => f.FieldType == typeof(Animator)))
        {
            field.SetValue(manager, Go(field.Name, null, typeof(Animator)).GetComponent<Animator>());
        }
        manager.skip = Go("skip", null, typeof(Button));
        manager.home = Go("home", null, typeof(Button));
        manager.refresh = Go("refresh", null, typeof(Button));
        for (int i = 0; i < items; i++)
        {
            var item = Go("LevelItem", manager.transform, typeof(LevelItem), typeof(Button));
            Go("Number", item.transform, typeof(Text));
            var stars = Go("Stars", item.transform);
            for (int s = 0; s < 3; s++)
            {
                Go("Star", stars.transform, typeof(Image));
            }
        }
        return manager;
    }

    /// <summary>
    /// True if any of the three buttons is still active; after a win or a loss all three are
    /// expected hidden.
    /// </summary>
    static bool Shown(LevelManager manager)
    {
        return manager.skip.activeSelf || manager.home.activeSelf || manager.refresh.activeSelf;
    }

    [Fact]
    public void LevelStartResetsShowsButtonsAndOneAd()
    {
        PlayerPrefsManager.levelNumber = 3;
        GameDateManager.instance.isShowNextAd = true;
        LevelManager.IsBoomerangCaught = true;
        LevelManager manager = null;
        Text label = null;
        Engine.Scene(3, () =>
        {
            manager = Manager();
            Cube();
            Make<UIManager>();
            label = Make<levelText>(null, typeof(Text)).GetComponent<Text>();
        });
        SceneManager.LoadScene(3);
        Engine.Frame();
        Assert.True(manager.skip.activeSelf && manager.home.activeSelf && manager.refresh.activeSelf);
        Assert.False(LevelManager.IsBoomerangCaught);
        Assert.False(manager._victoryBackgroundAnimator.GetBool("IsLevelCompleted"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, AndroidAdapter.instance.interstitials);
        Assert.False(GameDateManager.instance.isShowNextAd);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("关卡 3", label.text);
    }

    [Fact]
    public void SkipIsHiddenAtLevel10AndNoAdWithoutItsFlag()
    {
        PlayerPrefsManager.levelNumber = 10;
        var manager = Manager();
        Cube();
        Make<UIManager>();
        Engine.Frame();
        Assert.False(manager.skip.activeSelf);
        Assert.True(manager.home.activeSelf);
        Assert.Equal(0, AndroidAdapter.instance.interstitials);
    }

    [Fact]
    public void CubeHitCountsDownPlaysItsClipAndHides()
    {
        var cube = Cube();
        Cube();
        Engine.Frame();
        Assert.Equal(2, IconFilling._countOfCubes);
        Hit(cube, Boomerang());
        Assert.Equal(1, IconFilling._countOfCubes);
        Assert.False(cube.gameObject.activeSelf);
        var sound = GameObject.Find("One shot audio").GetComponent<AudioSource>();
        Assert.Equal("hit", sound.clip.name);
    }

    [Fact]
    public void CubeCountsDownOnceAndIsSilentWithSoundOff()
    {
        PlayerPrefs.SetInt("MyMusic", 1);
        var cube = Cube();
        Cube();
        Engine.Frame();
        var blast = Go("Blast", null, typeof(SphereCollider));
        blast.tag = "ExpBarrel";
        Hit(cube, blast);
        Hit(cube, Boomerang());
        Assert.Equal(1, IconFilling._countOfCubes);
        Assert.Equal(0, Sounds());
    }

    [Fact]
    public void ProgressIconFillsAndPulses()
    {
        var icon = Make<IconFilling>(null, typeof(Image), typeof(IconFillingAnimation));
        var pulse = icon.GetComponent<IconFillingAnimation>();
        Set(pulse, "_animationTimer", 1f);
        Set(pulse, "_animationTimer2", 1f);
        Set(pulse, "_intermediateTimer", 1f);
        var cubes = Enumerable.Range(0, 4).Select(i => Cube()).ToArray();
        Engine.Frame();
        Hit(cubes[0], Boomerang());
        Engine.Frame();
        Assert.Equal(0.25f, icon.GetComponent<Image>().fillAmount);
        Assert.Equal(1.1f, icon.transform.localScale.x, 3);
        Engine.Frame();
        Assert.Equal(1f, icon.transform.localScale.x, 3);
    }

    [Fact]
    public void CatchLosesAfterOneSecondWithOneAd()
    {
        var adapter = new RecordingAdapter();
        AndroidAdapter.instance = adapter;
        var manager = Manager();
        Cube();
        var enemy = Make<Enemy>(null, typeof(Animator), typeof(CapsuleCollider));
        enemy._boomerang = Go("Held");
        var boomerang = Boomerang();
        Engine.Frame();
        Assert.False(enemy._boomerang.activeSelf);
        Hit(enemy, boomerang);
        Assert.False(boomerang.activeSelf);
        Assert.True(enemy._boomerang.activeSelf);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Caught"));
        Assert.True(LevelManager.IsBoomerangCaught);
        Engine.Run(0.9f);
        Assert.False(manager._lossTextAnimator.GetBool("IsLevelLoss"));
        Engine.Run(1.5f);
        Assert.True(manager._lossTextAnimator.GetBool("IsLevelLoss"));
        Assert.True(manager._retryButtonAnimator.GetBool("IsLevelLoss"));
        Assert.False(manager._nextButtonAnimator.GetBool("IsLevelCompleted"));
        Assert.Equal(1, adapter.interstitials);
        Assert.False(adapter.buttonsEnabled);
        Assert.Equal(0f, adapter.timeScale);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown(manager));
        Assert.True(manager.home.GetComponent<Button>().enabled);
    }

    [Fact]
    public void BlastMakesEnemiesFall()
    {
        var enemy = Make<Enemy>(null, typeof(Animator));
        enemy._boomerang = Go("Held");
        var sidestep = Make<Enemy_sidestep>(null, typeof(Animator), typeof(CapsuleCollider));
        sidestep._boomerang = Go("Held");
        sidestep._jumpCollider = Go("JumpBox", null, typeof(BoxCollider)).GetComponent<BoxCollider>();
        var blast = Go("Blast", null, typeof(BoxCollider));
        blast.tag = "ExpBarrelCollider";
        Engine.Frame();
        Hit(enemy, blast);
        Hit(sidestep, blast);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Fall"));
        Assert.True(sidestep.GetComponent<Animator>().GetBool("Fall"));
        Assert.False(sidestep.GetComponent<CapsuleCollider>().enabled);
        Assert.False(sidestep._jumpCollider.enabled);
    }

    [Fact]
    public void EnemyJumpsOverTheBoomerang()
    {
        var sidestep = Make<Enemy_sidestep>(null, typeof(Animator), typeof(CapsuleCollider));
        sidestep._boomerang = Go("Held");
        var jump = Make<EnemyJumpCollider>(null, typeof(BoxCollider));
        jump._enemyCollider = sidestep.GetComponent<CapsuleCollider>();
        sidestep._jumpCollider = jump.GetComponent<BoxCollider>();
        var boomerang = Boomerang();
        EnemyJumpCollider.isJumping = true;
        Engine.Frame();
        Assert.False(EnemyJumpCollider.isJumping);
        Hit(jump, boomerang);
        Assert.True(EnemyJumpCollider.isJumping);
        Assert.False(jump.GetComponent<BoxCollider>().enabled);
        Assert.False(sidestep.GetComponent<CapsuleCollider>().enabled);
        Engine.Frame();
        Assert.True(sidestep.GetComponent<Animator>().GetBool("Jump"));
        Hit(sidestep, boomerang);
        Assert.False(LevelManager.IsBoomerangCaught);
        Assert.True(boomerang.activeSelf);
    }

    [Fact]
    public void BarrelExplodesOnceAndHides()
    {
        var barrel = Make<ExplosionBarrel>(null, typeof(MeshRenderer), typeof(AudioSource), typeof(BoxCollider));
        barrel.GetComponent<AudioSource>().clip = new AudioClip { name = "boom" };
        barrel._explosion = Go("Blast", barrel.transform, typeof(SphereCollider)).GetComponent<SphereCollider>();
        barrel._explosionForEnemies = Go("BlastForEnemies", barrel.transform, typeof(BoxCollider)).GetComponent<BoxCollider>();
        barrel._explosionFX = Go("FX", barrel.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        Set(barrel, "_explosionRadius", 3f);
        var boomerang = Boomerang();
        Engine.Frame();
        Assert.Equal(3f, barrel._explosion.radius);
        Assert.False(barrel._explosion.enabled || barrel._explosionForEnemies.enabled);
        Hit(barrel, boomerang);
        Hit(barrel, boomerang);
        Assert.False(barrel.GetComponent<MeshRenderer>().enabled);
        Assert.True(barrel._explosion.enabled && barrel._explosionForEnemies.enabled);
        Assert.True(barrel._explosionFX.isPlaying);
        Assert.Equal(1, Sounds());
        Engine.Run(4.9f);
        Assert.True(barrel.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(barrel.gameObject.activeSelf);
    }

    [Fact]
    public void WinAfterOneSecondWithOneAdAndNoLaterLoss()
    {
        PlayerPrefsManager.levelNumber = 3;
        var manager = Manager();
        var cube = Cube();
        var enemy = Make<Enemy>(null, typeof(Animator));
        enemy._boomerang = Go("Held");
        Engine.Frame();
        Hit(cube, Boomerang());
        Engine.Run(1.1f);
        Assert.True(manager._victoryTextAnimator.GetBool("IsLevelCompleted"));
        Assert.True(manager._nextButtonAnimator.GetBool("IsLevelCompleted"));
        Assert.False(Shown(manager));
        Assert.Equal(3, PlayerPrefsManager.cleared);
        Hit(enemy, Boomerang());
        Engine.Run(2);
        Assert.False(manager._lossTextAnimator.GetBool("IsLevelLoss"));
        Assert.Equal(1, AndroidAdapter.instance.interstitials);
    }

    [Fact]
    public void SlowMotionOnceNoCubeIsLeft()
    {
        var slow = Make<SlowMotionEffect>();
        Set(slow, "_slowMotionTimer", 1f);
        // The editor validates the component after each inspector edit; the timer must survive it.
        slow.gameObject.SendMessage("OnValidate");
        var cube = Cube();
        Engine.Run(0.5f);
        Assert.Equal(1f, Time.timeScale);
        Hit(cube, Boomerang());
        Engine.Frame();
        Assert.Equal(0.25f, Time.timeScale);
        Assert.Equal(0.005f, Time.fixedDeltaTime, 5);
        Engine.Run(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime, 5);
    }

    [Fact]
    public void NextButtonAdvancesSavesAndLoads()
    {
        PlayerPrefsManager.levelNumber = 3;
        Make<UIManager>().NextButton();
        Engine.Frame();
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        Assert.True(GameDateManager.instance.isShowNextAd);
    }

    [Fact]
    public void NextButtonWrapsFrom10To1WithoutLoweringLevel()
    {
        PlayerPrefsManager.levelNumber = 10;
        PlayerPrefs.SetInt("Level", 10);
        Make<UIManager>().NextButton();
        Engine.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(10, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void ReplayAndHomeButtons()
    {
        PlayerPrefsManager.levelNumber = 5;
        var ui = Make<UIManager>();
        ui.ReplayButton();
        Engine.Frame();
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        Assert.True(GameDateManager.instance.isShowNextAd);
        ui = Make<UIManager>();
        ui.HomeButton();
        Engine.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(5, PlayerPrefsManager.levelNumber);
        Assert.True(GameDateManager.instance.isShowHomeAd);
    }

    [Fact]
    public void HomeAdvancesAndCountsClearedOnlyBelow10()
    {
        PlayerPrefsManager.levelNumber = 9;
        Make<UIManager>().Home();
        Engine.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(10, PlayerPrefsManager.levelNumber);
        Assert.Equal(1, PlayerPrefsManager.cleared);
        Assert.Equal(10, PlayerPrefs.GetInt("Level"));
        Assert.True(GameDateManager.instance.isShowHomeAd);
        Make<UIManager>().Home();
        Assert.Equal(1, PlayerPrefsManager.levelNumber);
        Assert.Equal(1, PlayerPrefsManager.cleared);
    }

    [Fact]
    public void SkipAdvancesAfterItsAd()
    {
        var adapter = new RecordingAdapter();
        AndroidAdapter.instance = adapter;
        PlayerPrefsManager.levelNumber = 2;
        Make<UIManager>(null, typeof(Button), typeof(AudioSource)).SKIP();
        Assert.False(adapter.buttonsEnabled);
        Assert.True(adapter.audioMuted);
        Engine.Frame();
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void LevelGridOpensSavedLevelsWithStarsAndLoadsOnClick()
    {
        PlayerPrefs.SetInt("Level", 2);
        PlayerPrefs.SetInt("1", 2);
        var manager = Manager(3);
        Engine.Frame();
        var items = Enumerable.Range(0, 3).Select(i => manager.transform.GetChild(i)).ToArray();
        Assert.Equal("3", items[2].GetChild(0).GetComponent<Text>().text);
        Assert.True(items[1].GetComponent<Button>().interactable);
        Assert.False(items[2].GetComponent<Button>().interactable);
        var stars = items[0].GetChild(1);
        Assert.Equal(Color.yellow, stars.GetChild(1).GetComponent<Image>().color);
        Assert.Equal(Color.white, stars.GetChild(2).GetComponent<Image>().color);
        // A cube left standing in this level must not count in the next one.
        Cube();
        Engine.Frame();
        // Scene 2 holds one cube, so hitting it must fill the icon to 1 of 1; if the cube left
        // here still counted, the fill would be 1 of 2, 0.5.
        Engine.Scene(2, () => { Make<IconFilling>(null, typeof(Image)); Cube(); });
        items[1].GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(GameDateManager.instance.isShowNextAd);
        Hit(UnityEngine.Object.FindObjectOfType<ImageCube>(), Boomerang());
        Engine.Frame();
        Assert.Equal(1f, UnityEngine.Object.FindObjectOfType<IconFilling>().GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void EffectsSpinFollowRecolourHideAndExpire()
    {
        var propeller = Make<Propeller>();
        var target = Go("Target");
        target.transform.position = new Vector3(2, 1, 0);
        var follow = Make<SmoothFollow>();
        follow.target = target.transform;
        var system = Go("Particles", null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        var gradient = new Gradient();
        Make<particleColorChanger>().colorChangeList = new[] { new particleColorChanger.colorChange { colored_ParticleSystem = new[] { system }, customer_Gradient = gradient } };
        var label = Make<TextSet>(Go("Panel").transform, typeof(Text));
        var off = Make<TimeToOff>();
        Make<destroyMe>().deathtimer = 1;
        Engine.Frame();
        // The bounds are 1500/60 and 2500/60, so the first frame's angle must lie between 25 and
        // about 41.7 degrees.
        Assert.InRange(propeller.transform.eulerAngles.z, 1500 / 60f, 2500 / 60f);
        Assert.Same(gradient, system.colorOverLifetime.color);
        label.GetComponent<Text>().color = new Color(1, 1, 1, 0.3f);
        // After 5.1 seconds the follower sits 5 above and 10 behind the target at (2, 1, 0), at
        // (2, 6, -10) with yaw 0; the faded label has hidden its panel, and destroyMe, found by
        // its type name, is gone.
        Engine.Run(5.1f);
        Assert.Equal(6f, follow.transform.position.y, 1);
        Assert.Equal(-10f, follow.transform.position.z, 1);
        Assert.Equal(2f, follow.transform.position.x, 1);
        Assert.Equal(0f, follow.transform.eulerAngles.y, 1);
        Assert.False(label.transform.parent.gameObject.activeSelf);
        Assert.False(off.gameObject.activeSelf);
        Assert.Null(GameObject.Find("destroyMe"));
    }
}
