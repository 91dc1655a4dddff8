/*
 * Stand-in for the Android ad bridge (AndroidAdapter, AdapterListener). It shows no ad: an
 * interstitial runs the listener's before-show, then its after-show callback, as a closed ad
 * would, and is counted; the more-games page is logged and counted.
 */
using System;
using UnityEngine;

public class AdapterListener
{
    public Action beforeShowAd, afterShowAd, rewardComplete, rewardDismissed;

    public AdapterListener setBeforeShowAd(Action callback)
    {
        beforeShowAd = callback;
        return this;
    }

    public AdapterListener setAfterShowAd(Action callback)
    {
        afterShowAd = callback;
        return this;
    }

    public AdapterListener setRewardComplete(Action callback)
    {
        rewardComplete = callback;
        return this;
    }

    // The callers' spelling.
    public AdapterListener setewardDismissed(Action callback)
    {
        rewardDismissed = callback;
        return this;
    }
}

public class AndroidAdapter
{
    public static AndroidAdapter instance = new AndroidAdapter();
    public int interstitials, leisureSubjects;

    public virtual void showInterstitial(AdapterListener listener)
    {
        interstitials++;
        listener.beforeShowAd?.Invoke();
        listener.afterShowAd?.Invoke();
    }

    public void jumpLeisureSubject()
    {
        leisureSubjects++;
        Debug.Log("AndroidAdapter: the more-games page would open");
    }
}
