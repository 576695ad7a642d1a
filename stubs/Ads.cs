// Stand-ins for the two ad networks, Vungle and Unity Ads (UnityEngine.Advertisements). No ad is
// shown: an ad is ready once the network is initialised, and playing one ends a second of game time
// later in a completed view, reported through the callbacks the game listens to. With the setting
// SPINNER_NO_VUNGLE=1 Vungle never has an ad, so the game falls back to Unity Ads.
using System;
using System.Collections;
using UnityEngine;

public class AdFinishedEventArgs
{
    public double TimeWatched { get; set; }
    public double TotalDuration { get; set; }
    public bool IsCompletedView { get; set; }
}

public static class Vungle
{
    static bool initialised;
    public static event Action onAdStartedEvent;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<bool> adPlayableEvent;

    public static void init(string androidAppId, string iosAppId, string winAppId = "")
    {
        initialised = true;
        if (adPlayableEvent != null) adPlayableEvent(isAdvertAvailable());
    }

    public static bool isAdvertAvailable()
    {
        return initialised && Environment.GetEnvironmentVariable("SPINNER_NO_VUNGLE") != "1";
    }

    public static void playAd(bool soundEnabled = true)
    {
        Debug.Log("[Vungle] playing an ad");
        if (onAdStartedEvent != null) onAdStartedEvent();
        Runner.Run(Finish());
    }

    static IEnumerator Finish()
    {
        yield return new WaitForSeconds(1f);
        if (onAdFinishedEvent != null)
            onAdFinishedEvent(new AdFinishedEventArgs { TimeWatched = 15, TotalDuration = 15, IsCompletedView = true });
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId = null) { return true; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("[Unity Ads] playing " + placementId);
            Runner.Run(Finish(showOptions));
        }

        static IEnumerator Finish(ShowOptions options)
        {
            yield return new WaitForSeconds(1f);
            if (options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
