/*
 * Runs the main menu, level picker, sound toggle, loading dots and kept singletons through xUnit
 * checks, using Make, Go and Sdk from the GameTest base. Each check builds its objects and wires
 * their public fields before the first Engine.Frame, so nothing that frame reads is left unset.
 * The PlayerPrefs key IsOnce chooses between the first-launch policy flow and later launches. A
 * RecordingAdapter put into AndroidAdapter.instance records the state it was handed when an ad is
 * asked for, and Engine.Run advances the clock for timed effects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The menu, the kept objects and the rules they rest on.
public class MenuTests : GameTest
{
    /// <summary>
    /// Each public GameObject field of UIMa gets a fresh object named after it and carrying a
    /// Button, so checks can read both activeSelf and Button.enabled. YinsiBtn is an array rather
    /// than a GameObject, so the loop skips it and it is filled by hand.
    /// </summary>
    static UIMa Menu()
    {
        var ui = Make<UIMa>();
        foreach (var field in typeof(UIMa).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            field.SetValue(ui, Go(field.Name, null, typeof(Button)));
        }
        ui.YinsiBtn = new[] { Go("YinsiBtn", null, typeof(Button)) };
        return ui;
    }

    /// <summary>
    /// With IsOnce unset, the policy opens with Agree and time stops. Agreeing stores IsOnce as 1,
    /// restarts time and shows the main panel. Reopening the policy later shows CloseBtn instead of
    /// Agree.
    /// </summary>
    [Fact]
    public void FirstLaunchShowsThePolicyUntilAgreed()
    {
        var ui = Menu();
        Engine.Frame();
        Assert.True(ui.yinsi.activeSelf && ui.Agree.activeSelf);
        Assert.False(ui.mask.activeSelf || ui.CloseBtn.activeSelf || ui.YinsiBtn[0].activeSelf);
        Assert.Equal(0f, Time.timeScale);
        ui.AgreeThis();
        Assert.Equal(1, PlayerPrefs.GetInt("IsOnce"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(ui.yinsi.activeSelf || ui.Agree.activeSelf);
        Assert.True(ui._mainPanel.activeSelf);
        ui.yinsiShow();
        Assert.True(ui.yinsi.activeSelf && ui.CloseBtn.activeSelf);
        Assert.False(ui.Agree.activeSelf || ui.YinsiBtn[0].activeSelf);
        ui.YinsiClose();
        Assert.True(ui.YinsiBtn[0].activeSelf);
    }

    [Fact]
    public void LaterLaunchesSkipThePolicyAndRefusingQuits()
    {
        PlayerPrefs.SetInt("IsOnce", 1);
        var ui = Menu();
        Engine.Frame();
        Assert.False(ui.yinsi.activeSelf || ui.Agree.activeSelf);
        Assert.True(ui.CloseBtn.activeSelf && ui._mainPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed before asserting, so it cannot fire during later checks.
        Application.quitting += onQuit;
        ui.NoAgreeThis();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    /// <summary>
    /// The mask is still up at 1.9 s and gone by 2.1 s, which puts the delay near two seconds.
    /// Agreeing again after StartBtn brings back PlayBtn and the panel, but the mask stays down.
    /// </summary>
    [Fact]
    public void MenuMaskLiftsAfterTwoSecondsOnlyTheFirstTime()
    {
        PlayerPrefs.SetInt("IsOnce", 1);
        var ui = Menu();
        Engine.Frame();
        Assert.True(ui.mask.activeSelf);
        Assert.False(ui.PlayBtn.activeSelf || ui.YinsiBtn[0].activeSelf || ui._SelectLevel.activeSelf);
        Engine.Run(1.9f);
        Assert.True(ui.mask.activeSelf);
        Engine.Run(0.2f);
        Assert.False(ui.mask.activeSelf);
        Assert.True(ui.PlayBtn.activeSelf && ui.YinsiBtn[0].activeSelf);
        ui.StartBtn();
        Assert.False(ui._mainPanel.activeSelf);
        ui.PlayBtn.SetActive(false);
        ui.AgreeThis();
        Assert.True(ui.PlayBtn.activeSelf && ui._mainPanel.activeSelf);
        Assert.False(ui.mask.activeSelf);
    }

    /// <summary>
    /// The adapter's fields show the state at the interstitial: buttons off, audio muted, time at
    /// 0, one ad. Afterwards the Button, the music and the time scale are all back to normal.
    /// </summary>
    [Fact]
    public void LevelSelectSwapsPanelsAroundOneAd()
    {
        var adapter = new RecordingAdapter();
        AndroidAdapter.instance = adapter;
        PlayerPrefs.SetInt("IsOnce", 1);
        var ui = Menu();
        var music = Make<AudioSource>();
        Engine.Frame();
        ui.SelectLevelBtn();
        Assert.False(ui._mainPanel.activeSelf || ui._BJ.activeSelf);
        Assert.True(ui._SelectLevel.activeSelf && ui._SelectLevelBJ.activeSelf);
        Assert.False(adapter.buttonsEnabled);
        Assert.True(adapter.audioMuted);
        Assert.Equal(0f, adapter.timeScale);
        Assert.Equal(1, adapter.interstitials);
        Assert.True(ui._SelectLevel.GetComponent<Button>().enabled);
        Assert.False(music.mute);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// A menu built without isShowHomeAd asks for no ad. With the flag set, it asks for exactly one
    /// and clears the flag.
    /// </summary>
    [Fact]
    public void HomeAdOnlyWithItsFlagWhichItClears()
    {
        Menu();
        Engine.Frame();
        Assert.Equal(0, AndroidAdapter.instance.interstitials);
        GameDateManager.instance.isShowHomeAd = true;
        var ui = Menu();
        Engine.Frame();
        Assert.Equal(1, AndroidAdapter.instance.interstitials);
        Assert.False(GameDateManager.instance.isShowHomeAd);
        Assert.True(ui.Agree.GetComponent<Button>().enabled);
    }

    [Fact]
    public void MoreGamesOpensTheLeisurePage()
    {
        Menu().MoreGame();
        Assert.Equal(1, AndroidAdapter.instance.leisureSubjects);
    }

    /// <summary>
    /// Level n colours label n-1, so choosing Three then Seven leaves only index 6 red and returns
    /// the earlier label to black. Nine black labels means ten Text fields.
    /// </summary>
    [Fact]
    public void ChosenLevelLabelAloneIsRed()
    {
        var colors = Make<ColorHUAN>();
        var labels = typeof(ColorHUAN).GetFields().Where(f => f.FieldType == typeof(Text)).Select(f =>
        {
            var label = Go(f.Name, null, typeof(Text)).GetComponent<Text>();
            f.SetValue(colors, label);
            return label;
        }).ToArray();
        Engine.Frame();
        colors.Three();
        colors.Seven();
        Assert.Equal(7, PlayerPrefsManager.levelNumber);
        Assert.Equal(new[] { 6 }, Enumerable.Range(0, 10).Where(i => labels[i].color.Equals(Color.red)));
        Assert.Equal(9, labels.Count(l => l.color.Equals(Color.black)));
    }

    /// <summary>
    /// With no level chosen, LoadLeven picks level 1, loads build index 1, resets the cube count
    /// from 4 to 0 and sets the next-level ad flag.
    /// </summary>
    [Fact]
    public void PlayLoadsTheChosenLevelOrTheFirst()
    {
        IconFilling._countOfCubes = 4;
        Make<LoadCurrentLevel>().LoadLeven();
        Engine.Frame();
        Assert.Equal(1, PlayerPrefsManager.levelNumber);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, IconFilling._countOfCubes);
        Assert.True(GameDateManager.instance.isShowNextAd);
    }

    [Fact]
    public void ClearedLevelsHideTheirLocks()
    {
        PlayerPrefsManager.cleared = 2;
        var locks = Make<JIESUO>();
        locks.Imagenum = Enumerable.Range(0, 4).Select(i => Go("Lock")).ToArray();
        Engine.Frame();
        Assert.Equal(new[] { false, false, true, true }, locks.Imagenum.Select(i => i.activeSelf));
    }

    /// <summary>
    /// A MyMusic value of 0 means the on sprite. A Sound created while the pref is 1 starts with
    /// the off sprite.
    /// </summary>
    [Fact]
    public void SoundToggleFlipsSpriteAndPref()
    {
        var sound = Make<Sound>();
        sound.SoundOff = Go("SoundBtn", null, typeof(Image)).GetComponent<Image>();
        sound.on = new Sprite { name = "on" };
        sound.off = new Sprite { name = "off" };
        Engine.Frame();
        Assert.Same(sound.on, sound.SoundOff.sprite);
        sound.SoundBtn();
        Assert.Same(sound.off, sound.SoundOff.sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("MyMusic"));
        sound.SoundBtn();
        Assert.Same(sound.on, sound.SoundOff.sprite);
        Assert.Equal(0, PlayerPrefs.GetInt("MyMusic"));
        PlayerPrefs.SetInt("MyMusic", 1);
        var later = Make<Sound>();
        later.SoundOff = sound.SoundOff;
        later.off = sound.off;
        Engine.Frame();
        Assert.Same(sound.off, sound.SoundOff.sprite);
    }

    static Loadding Dots(int count)
    {
        var dots = Make<Loadding>();
        for (int i = 0; i < count; i++)
        {
            Go("Dot", dots.transform, typeof(RectTransform));
        }
        return dots;
    }

    /// <summary>
    /// Rounding to two places keeps float noise from breaking exact array matches.
    /// </summary>
    static float[] Xs(Loadding dots)
    {
        return Enumerable.Range(0, dots.transform.childCount).Select(i => (float)Math.Round(dots.transform.GetChild(i).localPosition.x, 2)).ToArray();
    }

    /// <summary>
    /// Dots sit 48.9 apart and centred, with dot i at (i-(n-1)/2)*48.9. For four dots, dot 0 is at
    /// -1.5*48.9 = -73.35. At 0.15 s the first dot is raised while the second rests, and by 0.75 s
    /// the second is up while the others rest.
    /// </summary>
    [Fact]
    public void LoadingDotsCentredAndBounceOneAtATime()
    {
        Application.dataPath = Path.Combine(Path.GetTempPath(), "no-cnf");
        Sdk();
        var three = Dots(3);
        var four = Dots(4);
        var two = Dots(2);
        Engine.Frame();
        Assert.Equal(new[] { -48.9f, 0, 48.9f }, Xs(three));
        Assert.Equal(new[] { -73.35f, -24.45f, 24.45f, 73.35f }, Xs(four));
        Assert.Equal(new[] { -24.45f, 24.45f }, Xs(two));
        Engine.Run(0.15f);
        Assert.InRange(three.transform.GetChild(0).localPosition.y, 5, 15);
        Assert.Equal(0f, three.transform.GetChild(1).localPosition.y);
        Engine.Run(0.6f);
        Assert.Equal(0f, three.transform.GetChild(0).localPosition.y);
        Assert.True(three.transform.GetChild(1).localPosition.y > 0);
        Assert.Equal(0f, three.transform.GetChild(2).localPosition.y);
        YYGSDK.Instance.GAMEDISTRIBUTION_ID = "1234567";
        var hidden = Dots(3);
        Engine.Frame();
        Assert.False(hidden.gameObject.activeSelf);
    }

    class Keeper : Singleton<Keeper>
    {
    }

    /// <summary>
    /// Duplicates are removed, so the first instances stay. After scene 1 loads, quanju keeps its
    /// first instance, while Keeper goes with the scene and is no longer initialized.
    /// </summary>
    [Fact]
    public void KeptObjectsHoldTheirFirstInstance()
    {
        var first = Make<quanju>();
        Make<quanju>();
        var keeper = Make<Keeper>();
        Make<Keeper>();
        Engine.Frame();
        Assert.Same(keeper, Keeper.Instance);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Keeper>());
        SceneManager.LoadScene(1);
        Engine.Frame();
        Assert.Same(first, quanju.instance);
        Assert.Same(first, UnityEngine.Object.FindObjectsOfType<quanju>().Single());
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Keeper>());
        Assert.False(Keeper.IsInitialized);
    }
}
