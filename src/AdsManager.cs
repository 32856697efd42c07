/*
 * Sets up Appodeal ads and shows them at start, on pause and on request, through one instance that
 * survives scene loads. Start initializes the SDK and registers this object for interstitial
 * callbacks. Update shows one interstitial per pause, and a start ad asked for before loading is
 * shown later from onInterstitialLoaded.
 */
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

public class AdsManager : MonoBehaviour, IInterstitialAdListener
{
    /// <summary>
    /// Bit flags: 1 | 2 | 128 gives 131, the value passed to initialize.
    /// </summary>
    private const int InterstitialAd = 1;
    private const int SkippableVideoAd = 2;
    private const int RewardedVideoAd = 128;

    public string AppKey;

    private bool adLoaded;
   

    public static AdsManager Instance { get; set; }


    private void Awake()
    {
        // The first instance is kept across scenes; any later copy destroys its own GameObject.
        if (!Instance)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
       Appodeal.initialize(AppKey, InterstitialAd | SkippableVideoAd | RewardedVideoAd);
       Appodeal.setInterstitialCallbacks(this);
     
    }

    
    private bool _interstitialShownInPause;
    private bool _startAd;
    
    void Update()
    {
        // The flag allows one ad per pause and is cleared once the pause ends.
        if (MApplication.instance.pause && !_interstitialShownInPause)
        {
            _interstitialShownInPause = true;
            
            ShowInterstitial();
        }

        if (!MApplication.instance.pause)
            _interstitialShownInPause = false;
    }

    public void ShowAtStart()
    {
        if (Appodeal.isLoaded(InterstitialAd))
        {
            Appodeal.show(InterstitialAd);
            Debug.Log("SHOW START AD");
        }
        else
        {
            _startAd = true;
            Debug.Log("START AD");   
        }
    }

    public void ShowInterstitial()
    {
        int adType;
        int fallbackAdType;
        // Integer Range excludes the upper bound, so this is 0 or 1, choosing which type is tried
        // first.
        int randomShow = UnityEngine.Random.Range(0, 2);
        
        
        if (randomShow == 0)
        {
            adType = InterstitialAd;
            fallbackAdType = SkippableVideoAd;

        }
        else
        {
            adType = SkippableVideoAd;
            fallbackAdType = InterstitialAd;

        }

        if (Appodeal.isLoaded(adType))
        {
            Appodeal.show(adType);

        }
            else
            {
                // If neither type is loaded, nothing is shown.
                if (Appodeal.isLoaded(fallbackAdType))
                {
                    Appodeal.show(fallbackAdType);

                }
            }
    }

    public void ShowRewardedVideo()
    {
        // The skippable video is shown here without checking whether it has loaded.
        if (!Appodeal.isLoaded(RewardedVideoAd))
        {
            Appodeal.show(SkippableVideoAd);
        }
        else
        {
            Appodeal.show(RewardedVideoAd);   
        }
    }
    
    
    public void onInterstitialLoaded()
    {
        // The start ad asked for before the interstitial had loaded is shown now, once.
        if (_startAd)
        {
            _startAd = false;
            ShowAtStart();
        }
    }

    public void onInterstitialFailedToLoad()
    {
    }

    public void onInterstitialShown()
    {
    }

    public void onInterstitialClosed()
    {
    }

    public void onInterstitialClicked()
    {
    }
}
