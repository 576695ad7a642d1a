/*
 * Plays rewarded video ads and grants the matching reward when one is watched to the end.
 * TouchShowVideo stores the requested reward kind in adtype. It then plays a Vungle ad if one is
 * available, or else falls back to the Unity Ads "rewardedVideo" placement. Whichever network
 * played the ad reports back through onAdFinishedEvent or HandleShowResult, and both read adtype
 * to pick the reward. VideoReadyCheck publishes whether either network has an ad into
 * GLOBAL.bAdReady, and Vungle callbacks stay attached only while the component is enabled.
 */
using UnityEngine;
using ELNOVO.Global;
using ELNOVO.Manager;
using UnityEngine.Advertisements;


using SP.Game;
using SP.UI;
using SP.Popup;


public class AdsMgr : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so other scripts must not use it before this component has woken.
    /// </summary>
    public static AdsMgr Inst = null;

    public string IOS_ID;
    public string AND_ID;

    /// <summary>
    /// Kept from TouchShowVideo until the completion callback runs; a second request made before
    /// the first ad ends overwrites it.
    /// </summary>
    private DEFINE.AD adtype;


    void Awake()
    {
        Inst = this;
        // Unity assigns inspector values before Awake, so AND_ID and IOS_ID are already filled
        // when Init passes them on.
        Init();
    }

    public void Init()
    {
        Vungle.init(AND_ID, IOS_ID,string.Empty);
    }


   /// <summary>
   /// These handlers are subscribed here and removed in OnDisable, so a disabled or destroyed
   /// manager gets no Vungle callbacks and is not subscribed twice.
   /// </summary>
   void OnEnable()
   {
        Vungle.onAdStartedEvent += onAdStartedEvent;
        Vungle.onAdFinishedEvent += onAdFinishedEvent;
        Vungle.adPlayableEvent += adPlayableEvent;

    }

    void OnDisable()
    {
        Vungle.onAdStartedEvent -= onAdStartedEvent;
        Vungle.onAdFinishedEvent -= onAdFinishedEvent;
        Vungle.adPlayableEvent -= adPlayableEvent;
    }

    void onAdStartedEvent()
    {
        Debug.Log("onAdStartedEvent");
    }

    void onAdFinishedEvent(AdFinishedEventArgs arg)
    {
        Debug.Log("onAdFinishedEvent. watched: " + arg.TimeWatched + ", length: " + arg.TotalDuration + ", isCompletedView: " + arg.IsCompletedView);

        // Only a completed view pays out; a partial view just logs.
        if(arg.IsCompletedView)
        {
            if (adtype == DEFINE.AD.AD_COIN)
            {
                LevelMgr.Inst.GetReward();
            }
            else if (adtype == DEFINE.AD.AD_RESULT)
            {
                GameObject.Find("PopupMgr").GetComponentInChildren<ResultPopup>().GetReward();
            }
            else if (adtype == DEFINE.AD.AD_LOGIN)
            {
                GameObject.Find("PopupMgr").GetComponentInChildren<LoginPopup>().GetReward();
            }
            else
            {
                GameObject.Find("GameController").GetComponent<GameController>().SetFever();
            }
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Applies the same reward routing as onAdFinishedEvent, for ads that came from Unity
            // Ads.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (adtype == DEFINE.AD.AD_COIN)
                {
                    LevelMgr.Inst.GetReward();
                }
                else if (adtype == DEFINE.AD.AD_RESULT)
                {
                    GameObject.Find("PopupMgr").GetComponentInChildren<ResultPopup>().GetReward();
                }
                else if (adtype == DEFINE.AD.AD_LOGIN)
                {
                    GameObject.Find("PopupMgr").GetComponentInChildren<LoginPopup>().GetReward();
                }
                else
                {
                    GameObject.Find("GameController").GetComponent<GameController>().SetFever();
                }
                break;
            case ShowResult.Skipped:
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    void adPlayableEvent(bool playable)
    {
        Debug.Log("adPlayableEvent: " + playable);
    }

    public void TouchShowVideo(DEFINE.AD _adtype)
    {
        adtype = _adtype;

        // Vungle is tried first; if neither network is ready, nothing plays and no reward is
        // given, but adtype has still been updated.
        if (Vungle.isAdvertAvailable())
        {
            Vungle.playAd(soundEnabled: true);
        }
        else if(Advertisement.IsReady())
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo",options);
        }
    }

	public void VideoReadyCheck()
	{
        // The short-circuit skips the Unity Ads check when Vungle already has an ad.
        if (VideoReadyCheckVungle() || VideoReadyCheckUnityAds())
        {
            GLOBAL.bAdReady = true;


        }
        else
        {
            GLOBAL.bAdReady = false;

        }

    }


    bool VideoReadyCheckVungle()
    {
        return Vungle.isAdvertAvailable();
    }


    bool VideoReadyCheckUnityAds()
    {
        return Advertisement.IsReady("rewardedVideo");
    }
}
