/*
 * Keeps a single ad controller alive across scene loads and holds ad unit IDs, banner placement,
 * availability flags and completion callbacks set from outside. Other code reaches it through the
 * static instance. Showing an interstitial is passed on to the linked Example component, which
 * must be set before that call.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdmobInterface : MonoBehaviour
{
    public static AdmobInterface instance;
    public string bannerID, fullID, videoID;
    public BannerPosition bannerPosition;
    public Example example;

    /// <summary>
    /// TOP_LEFT starts at 1, so the nine placements run from 1 to 9, and ABSOLUTE takes 0.
    /// </summary>
    public enum BannerPosition
    {
        TOP_LEFT = 1,
        TOP_CENTER,
        TOP_RIGHT,

        MIDDLE_LEFT,
        MIDDLE_CENTER,
        MIDDLE_RIGHT,

        BOTTOM_LEFT,
        BOTTOM_CENTER,
        BOTTOM_RIGHT,
        ABSOLUTE = 0
    };

    //admob
    public bool IsBannerAvailable = false;

    [Header("Action")] public bool IsRewardVideoAvailable = true;

    public bool IsVideoAdsAvailable = true;
    public bool IsFullScreenAvailable = true;
    [HideInInspector] public Action OnCompletedRewardVideo;
    [HideInInspector] public Action OnFailedRewardVideo;
    [HideInInspector] public Action OnCompletedFullScreen;
    public int AdOnVideo = 0;
    public int AdOnFial = 2;
    bool IsRemoveAds = false;

    /// <summary>
    /// The first copy becomes the instance and survives scene changes. Any later copy destroys its
    /// own object, so only one remains.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(transform.gameObject);
        }
    }

    /// <summary>
    /// Assigns rather than adds, so handlers set by an earlier call are dropped.
    /// </summary>
    public void RegisterEvent(Action OnCompleted, Action OnFailed)
    {
        OnCompletedRewardVideo = null;
        OnFailedRewardVideo = null;

        OnCompletedRewardVideo = OnCompleted;
        OnFailedRewardVideo = OnFailed;
    }

    public void RegisterEventFullScreen(Action OnCompleted, Action OnFailed)
    {
        OnCompletedFullScreen = OnCompleted;
    }

    public void ShowInterstitialIE()
    {
        example.ShowFullScreenVideoAd();
    }

    public void ShowBanner()
    {
    }

    public void RemoveBanner()
    {
    }

    public void onInterstitialEvent(string eventName, string msg)
    {
        print("onInterstitialEvent");
    }

    Coroutine maskCoroutine;
    GameObject loadingMask;

    public GameObject LoadingMask
    {
        get
        {
            return loadingMask;
        }
    }

    bool isFinished = false;

    public void ShowRewardVideo()
    {
    }

    /// <summary>
    /// Only waits four seconds and then ends.
    /// </summary>
    IEnumerator ShowMask()
    {
        yield return new WaitForSeconds(4f);
    }

    private void onRewardedVideoEvent(string eventName, string msg)
    {
    }
}
