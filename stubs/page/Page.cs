/*
 * Stand-in for the WebGL page and its ad SDK, behind page.c's exports. Open joins "__Internal"
 * to the C library; the page then answers as the browser would, sending its messages to the
 * game's objects with SendMessage. Its settings and records are for the start and the tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using UnityEngine;

public static class Page
{
    delegate int Handler(int call, int number, IntPtr a, IntPtr b, IntPtr c);

    [DllImport("__Internal")]
    static extern void PageOpen(Handler handler);

    static readonly Handler handler = Handle;
    static IntPtr library;
    static bool listening;
    public static int channel;
    public static string config;
    public static int adPlatformType = 0, canShowReward = 1;
    public static bool dismissReward;
    public static List<string> navigated = new List<string>();

    public static void Open(Assembly game)
    {
        if (library != IntPtr.Zero)
        {
            return;
        }
        library = NativeLibrary.Load(Path.Combine(AppContext.BaseDirectory, "libpage.so"));
        foreach (var assembly in new[] { game, typeof(Page).Assembly })
        {
            NativeLibrary.SetDllImportResolver(assembly, (name, from, path) => name == "__Internal" ? library : IntPtr.Zero);
        }
        PageOpen(handler);
    }

    // The tab's visibility changed: "hidden" or "visible".
    public static void Visibility(string state)
    {
        if (!listening)
        {
            return;
        }
        foreach (var go in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Select(b => b.gameObject).Distinct().ToArray())
        {
            go.SendMessage("onVisibilitychange", state);
        }
    }

    static void Send(string message, string value = null)
    {
        GameObject.Find("YYGSDK")?.SendMessage(message, value);
    }

    static int Handle(int call, int number, IntPtr a, IntPtr b, IntPtr c)
    {
        switch (call)
        {
            case 0:
                listening = true;
                break;
            case 1:
                channel = number;
                config = Marshal.PtrToStringUTF8(a);
                Send("onStartupComplete");
                break;
            // Cases 2 and 3 send their before and after messages back to back with no ad shown
            // between them, and case 3 takes its outcome from dismissReward instead of from a
            // player.
            case 2:
                Send("beforeShowAd");
                Send("afterShowAd");
                break;
            case 3:
                Send("beforeShowAd");
                Send(dismissReward ? "rewardDismissed" : "rewardComplete");
                Send("afterShowAd");
                break;
            case 4:
                Send("onForgames", File.ReadAllText(Path.Combine(Application.dataPath, "forgames.json")));
                break;
            case 5:
                // Only logs and records the three strings instead of opening anything.
                string opened = Marshal.PtrToStringUTF8(a) + " " + Marshal.PtrToStringUTF8(b) + " " + Marshal.PtrToStringUTF8(c);
                Debug.Log("Page: would open " + opened);
                navigated.Add(opened);
                break;
            case 6:
                return adPlatformType;
            case 7:
                return canShowReward;
        }
        return 0;
    }
}
