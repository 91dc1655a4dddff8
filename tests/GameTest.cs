/*
 * Base class for the game's tests. Its constructor puts back the engine, the page and ad bridge
 * settings and the game's static fields before each test, then registers an empty scene for build
 * indexes 0 to 10. The helpers build objects named after their component type, set fields by
 * reflection and hand trigger contacts to scripts with SendMessage. Parallel runs are turned off
 * for the assembly because this state is static and shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a cleared engine, prefs, ad bridge, page and game statics, with an empty
// scene registered for every build index, and drives the game as the engine does.
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Clear();
        // Open loads the native library only on its first call and returns early after that, so
        // the page's settings and records below are reset by hand.
        Page.Open(typeof(YYGSDK).Assembly);
        Page.navigated.Clear();
        Page.dismissReward = false;
        Page.adPlatformType = 0;
        Page.canShowReward = 1;
        AndroidAdapter.instance = new AndroidAdapter();
        PlayerPrefsManager.levelNumber = PlayerPrefsManager.cleared = 0;
        IconFilling._countOfCubes = 0;
        LevelManager.IsBoomerangCaught = EnemyJumpCollider.isJumping = false;
        UIMa.maskShownCount = 0;
        YYGSDK.Instance = null;
        YYGSDK.forgames = new List<ForgamesItem>();
        quanju.instance = null;
        GameDateManager.instance.isShowHomeAd = GameDateManager.instance.isShowNextAd = false;
        // usedIndexes is private and static, so it is swapped for a fresh list by reflection.
        typeof(OtherGameCtrl).GetField("usedIndexes", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new List<int>());
        for (int i = 0; i <= 10; i++)
        {
            Engine.Scene(i, () => { });
        }
    }

    protected static GameObject Go(string name, Transform parent = null, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent);
        return go;
    }

    protected static T Make<T>(Transform parent = null, params Type[] more) where T : Component
    {
        // T is appended after the extra types, so they are added to the object ahead of it.
        return Go(typeof(T).Name, parent, more.Append(typeof(T)).ToArray()).GetComponent<T>();
    }

    protected static void Set(object target, string field, object value)
    {
        // GetField returns null for an unknown name, so a misspelt field fails with a
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    // A trigger contact, as the physics would deliver it.
    protected static void Hit(Component target, GameObject other)
    {
        target.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }

    protected static GameObject Boomerang()
    {
        var boomerang = Go("Boomerang", null, typeof(BoxCollider));
        boomerang.tag = "Boomerang";
        return boomerang;
    }

    protected static ImageCube Cube()
    {
        var cube = Make<ImageCube>(null, typeof(AudioSource), typeof(BoxCollider));
        cube.GetComponent<AudioSource>().clip = new AudioClip { name = "hit" };
        return cube;
    }

    protected static int Sounds()
    {
        // Unity names the temporary object made by AudioSource.PlayClipAtPoint "One shot audio",
        // so this counts such clips whose objects still exist.
        return UnityEngine.Object.FindObjectsOfType<AudioSource>().Count(a => a.gameObject.name == "One shot audio");
    }

    // The web SDK's kept object: its canvas, the black overlay with its child, and two ad tips.
    protected static YYGSDK Sdk(string id = "0")
    {
        var sdk = Make<YYGSDK>();
        sdk.GAMEDISTRIBUTION_ID = id;
        Go("Canvas", sdk.transform);
        Go("Logo", Go("Black", Go("Overlay", sdk.transform).transform, typeof(Image)).transform);
        sdk._adNotTip = Go("AdNotTip", sdk.transform);
        sdk._adFailedTip = Go("AdFailedTip", sdk.transform);
        sdk._adNotTip.SetActive(false);
        sdk._adFailedTip.SetActive(false);
        return sdk;
    }

    // An ad bridge that records what the player could do while its ad was showing.
    protected class RecordingAdapter : AndroidAdapter
    {
        public bool buttonsEnabled, audioMuted;
        public float timeScale = -1;

        public override void showInterstitial(AdapterListener listener)
        {
            interstitials++;
            // Buttons are read before beforeShowAd runs, so they must already be disabled by the
            // caller; time scale and mute are read after it, and a timeScale still at -1 means no
            // ad ran.
            buttonsEnabled = UnityEngine.Object.FindObjectsOfType<Button>().Any(b => b.enabled);
            listener.beforeShowAd();
            timeScale = Time.timeScale;
            audioMuted = UnityEngine.Object.FindObjectsOfType<AudioSource>().All(a => a.mute);
            listener.afterShowAd();
        }
    }
}
