/*
 * Exercises the YYGSDK web layer, the logo and more-games links, game tiles and tab-visibility
 * handling. The static Page class records what the SDK sends it in navigated, channel and config.
 * Setting Page fields chooses the replies the SDK gets. Sdk() from the GameTest base builds the
 * SDK each check starts from.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The web SDK, through the page stand-in.
public class PageTests : GameTest
{
    /// <summary>
    /// Logo navigates only once isGD is set, and each entry reads as scene, link kind and id.
    /// Setting a distribution id makes a later LogoUICtrl hide itself.
    /// </summary>
    [Fact]
    public void LogoAndMoreGamesNavigate()
    {
        var sdk = Sdk();
        var links = Make<LogoUICtrl>();
        links._sceneName = "Menu";
        links._nameID = "7";
        Engine.Frame();
        links.Logo();
        sdk.isGD = true;
        links.Logo();
        links.More();
        Assert.Equal(new[] { "Menu game-logo 7", "Menu game-moregames 7" }, Page.navigated);
        sdk.GAMEDISTRIBUTION_ID = "1234567";
        var hidden = Make<LogoUICtrl>();
        Engine.Frame();
        Assert.False(hidden.gameObject.activeSelf);
    }

    /// <summary>
    /// The Image stays off until a thumbnail loads, then shows the sprite made from placeholder.png
    /// under dataPath.
    /// </summary>
    [Fact]
    public void TileShowsADownloadedGameAndNavigatesToIt()
    {
        Sdk();
        var tile = Make<OtherGameCtrl>(Go("Tiles").transform, typeof(Image));
        var image = tile.GetComponent<Image>();
        Engine.Frame();
        Assert.False(image.enabled);
        Engine.Run(0.1f);
        Assert.True(image.enabled);
        var game = YYGSDK.forgames.Single(g => g.sprite != null);
        Assert.Same(game.sprite, image.sprite);
        Assert.Equal(File.ReadAllBytes(Path.Combine(Application.dataPath, "placeholder.png")), game.sprite.texture.bytes);
        tile.MoreGameClick();
        Assert.Equal("GameScene game-moregames " + game.id, Page.navigated.Single());
    }

    /// <summary>
    /// Three draws give 0, 1 and 2 in some order, so no game repeats. With every thumb unreadable,
    /// the Image is enabled but has no sprite. Once a distribution id is set, it is the tile's
    /// parent that is hidden.
    /// </summary>
    [Fact]
    public void TileGamesDoNotRepeatAndAFailedThumbLeavesNoSprite()
    {
        var sdk = Sdk();
        var tile = Make<OtherGameCtrl>(Go("Tiles").transform, typeof(Image));
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 3).Select(i => tile.GetRandomIndex()).OrderBy(i => i));
        YYGSDK.forgames.ForEach(g => g.thumb = "missing.png");
        Engine.Run(0.1f);
        Assert.True(tile.GetComponent<Image>().enabled);
        Assert.Null(tile.GetComponent<Image>().sprite);
        Assert.All(YYGSDK.forgames, g => Assert.Null(g.sprite));
        sdk.GAMEDISTRIBUTION_ID = "1234567";
        var hidden = Make<OtherGameCtrl>(Go("Tiles").transform, typeof(Image));
        Engine.Frame();
        Assert.False(hidden.transform.parent.gameObject.activeSelf);
    }

    static void AssertStarted(YYGSDK sdk)
    {
        Assert.True(sdk._isFinish);
        Assert.False(sdk.transform.GetChild(0).gameObject.activeSelf);
        var black = sdk.transform.GetChild(1).GetChild(0);
        Assert.False(black.GetComponent<Image>().enabled);
        Assert.False(black.GetChild(0).gameObject.activeSelf);
    }

    /// <summary>
    /// A second YYGSDK leaves the first as Instance. Showing _adNotTip stops time on the next
    /// frame, and TipsBtnOk starts it again.
    /// </summary>
    [Fact]
    public void SdkStartsThroughThePageAndStaysAcrossScenes()
    {
        var sdk = Sdk();
        Engine.Frame();
        Make<YYGSDK>();
        Engine.Run(0.1f);
        Assert.Equal((int)EnumChannelType.BESTGAMES, Page.channel);
        Assert.Equal("{}", Page.config.Trim());
        Assert.Equal(new[] { "101", "102", "103" }, YYGSDK.forgames.Select(g => g.id));
        AssertStarted(sdk);
        SceneManager.LoadScene(1);
        Engine.Frame();
        Assert.Same(sdk, YYGSDK.Instance);
        Assert.Same(sdk, UnityEngine.Object.FindObjectsOfType<YYGSDK>().Single());
        sdk._adNotTip.SetActive(true);
        Engine.Frame();
        Assert.Equal(0f, Time.timeScale);
        sdk._adNotTip.SetActive(false);
        sdk.TipsBtnOk();
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SdkWithoutCnfJsonSkipsThePage()
    {
        Application.dataPath = Path.Combine(Path.GetTempPath(), "no-cnf");
        // Clearing config first keeps a value left by another check from passing the null
        // assertion.
        Page.config = null;
        var sdk = Sdk();
        Engine.Run(0.1f);
        Assert.Null(Page.config);
        Assert.Empty(YYGSDK.forgames);
        AssertStarted(sdk);
    }

    /// <summary>
    /// The first callback sees the ad flag set, sound muted and time stopped, and the second sees
    /// all three restored. A dismissed reward's callback still sees time at 0. A page reply of 0
    /// makes canShowReward false.
    /// </summary>
    [Fact]
    public void WebAdsFreezeAndMuteWhileShowing()
    {
        var sdk = Sdk();
        var music = Make<AudioSource>();
        Engine.Frame();
        string during = null, after = null;
        YYGSDK.showInterstitial(() => during = $"{sdk.ADisPlaying} {music.mute} {Time.timeScale}", () => after = $"{sdk.ADisPlaying} {music.mute} {Time.timeScale}");
        Assert.Equal("True True 0", during);
        Assert.Equal("False False 1", after);
        string reward = null;
        YYGSDK.showReward(() => reward = "complete", () => reward = "dismissed");
        Assert.Equal("complete", reward);
        Page.dismissReward = true;
        YYGSDK.showReward(() => reward = "complete", () => reward = "dismissed " + Time.timeScale);
        Assert.Equal("dismissed 0", reward);
        Assert.True(YYGSDK.canShowReward());
        Page.adPlatformType = 1;
        Page.canShowReward = 0;
        Assert.Equal(AdPlatformType.en_GAMEDISTRIBUTION, YYGSDK.getAdPlatformType());
        Assert.False(YYGSDK.canShowReward());
    }

    /// <summary>
    /// Hidden and prerender both stop time and pause audio. Visible restarts both and sets volume
    /// to 1. While ADisPlaying is true, hiding leaves time running.
    /// </summary>
    [Fact]
    public void TabVisibilityPausesAndResumesUnlessAnAdPlays()
    {
        var sdk = Sdk();
        sdk.gameObject.AddComponent<BrowserListening>();
        Engine.Frame();
        AudioListener.volume = 0.5f;
        Page.Visibility("hidden");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        Page.Visibility("prerender");
        Assert.Equal(0f, Time.timeScale);
        Page.Visibility("visible");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal(1f, AudioListener.volume);
        sdk.ADisPlaying = true;
        Page.Visibility("hidden");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void MidStrExTakesTheTextBetweenMarkers()
    {
        // Only the text inside the first pair of markers comes back.
        Assert.Equal("42", Sdk().MidStrEx_New("<id>42</id><id>7</id>", "<id>", "</id>"));
    }
}
