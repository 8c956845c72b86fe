/*
 * Keeps one persistent ad manager alive across scenes and routes scene changes through it. Start
 * loads a Google Mobile Ads banner and interstitial, initializes Unity Ads for rewarded video, and
 * starts the AppAche ad and icon loads. Show and ShowBack first create a loading screen and record
 * the target scene in static fields. They then either load that scene directly or show an
 * interstitial. When an interstitial is shown, the scene loads from the ad's close handler, or
 * from an AppAche listener. Firebase Analytics events record banner clicks, interstitial
 * impressions and clicks, and rewarded video starts and finishes.
 */
using UnityEngine;
 
 
 using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using Firebase.Analytics;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ADS :  MonoBehaviour
{  
    public bool FirstLoadBannerHidden;
    public string NameParentForIcon;
    public float BannerPositionX, BannerPositionY;
    public Vector2 AnchorMin, AnchorMax;
   /// <summary>
   /// Static so the nested AppAcheListener, which has no reference to the manager, can read the
   /// target scene.
   /// </summary>
   private static string nextScene = "Start";
    private InterstitialAd interstitial;
    /// <summary>
    /// Static and created once in Start; Awake's single-instance check keeps later scenes from
    /// building a second banner.
    /// </summary>
    private static BannerView bannerView;
    [Header("UnityAds")]
    public string UnityAdsId = string.Empty;
    [Header("AdMobAds")]
    public string BannerId  = string.Empty;
     public string InterstitialId=string.Empty ;
    [Header("AppacheAds")]
    public string AppacheId= string.Empty;
     public float SizeIcon = 40;
    /// <summary>
    /// Counts scene changes made without an interstitial; an ad is only offered once it exceeds 2,
    /// so at least three plain transitions separate ads.
    /// </summary>
    public static int countADS;
   
    private static string currentScene;
    /// <summary>
    /// Rewarded videos started by this instance; not saved, so the cap of 5 applies per app
    /// session.
    /// </summary>
    int watch_adv;
    /// <summary>
    /// Chooses which network ShowBack tries first; it flips only when the preferred network
    /// actually shows.
    /// </summary>
    private bool isGoogleADS;

    public GameObject Loadscreen;
    private GameObject loadingScreen;
    private const string TestDeviceID = "252834494E46B57EA9A026C57157F67A";
    private const string TestDeviceID1 = "785A6CA12CDE9989AFA355BDC7445FC1";
        private const string TestDeviceID2 = "F3544E5D304F35BE4593053D0D831B30";
        private const string TestDeviceID3 = "8C442236EE3BAC50B7828975069A90B0";
        private const string TestDeviceID4 = "6BD21AA41A0A49C8FE2797D7259749BE";
        private const string TestDeviceID5 = "98952C649F4AA6888023638C20C48A91";
            private const string TestDeviceID6 = "F12C9C4B9BF139B54084C9D0C0C2BBCC";
        private const string TestDeviceID7 = "ABE51A241F9ACF9EE5F8D6F7DE695725";
        private const string TestDeviceID8 = "6F4E4C8FC793B953671D6B0D72282DAA";
    void Awake ()
    {
        // A copy arriving with a newly loaded scene finds the persistent instance and destroys
        // itself, so the counters and ads set up below exist once.
        ADS[] objects = FindObjectsOfType<ADS > ();
        if (objects.Length > 1)
        {
            Destroy (gameObject);
            return;
        }
        countADS=0; 
        isGoogleADS = true;
        DontDestroyOnLoad(gameObject);
    }

	private void Start ()
	{
        RequestInterstitial();
             RequestBanner();
            RequestVideoAds();
            RequestAppAcheAds();
        RequestAppAcheIcon();
         
	}
     private void RequestVideoAds ()
  {
   if (Advertisement.isSupported&&!Advertisement.isInitialized) {
            Advertisement.Initialize (UnityAdsId);
        }
  }
    private void RequestBanner()
    {
          bannerView = new BannerView(BannerId, AdSize.Banner, AdPosition.BottomLeft);
 AdRequest request = new AdRequest.Builder()
 .AddTestDevice (TestDeviceID)
 .AddTestDevice (TestDeviceID1)
        .AddTestDevice (TestDeviceID2)
                .AddTestDevice (TestDeviceID3)
                        .AddTestDevice (TestDeviceID4)
                                .AddTestDevice (TestDeviceID5)
                                    .AddTestDevice (TestDeviceID6)
                                        .AddTestDevice (TestDeviceID7)
                        .AddTestDevice (TestDeviceID8)
                .Build();
          // Handlers attach before LoadAd so the first load event is not missed.
          bannerView.OnAdLoaded+= HandleOnAdLoaded;
          bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;
          bannerView.LoadAd(request);
        
    }
    public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
    {
      FirebaseAnalytics.LogEvent("Баннер", "Клик", SceneManager.GetActiveScene().name);  
    }
    public void HandleOnAdLoaded(object sender, System.EventArgs args)
   {
        // Hides the banner only after its first load, then clears the flag so later loads and
        // ShowBanner calls leave it visible.
        if(FirstLoadBannerHidden)
       {
            FirstLoadBannerHidden=false;
            bannerView.Hide();
        }
    }
    
    public void ShowBanner()
    {
       bannerView.Show();
        // Re-anchors to bottom-left on every show, matching the position used at creation.
        bannerView.SetPosition(AdPosition.BottomLeft);
    }

    public void HideBanner()
    {      
            bannerView.Hide();
    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(InterstitialId);
        AdRequest request = new AdRequest.Builder()
 .AddTestDevice (TestDeviceID)
 .AddTestDevice (TestDeviceID1)
        .AddTestDevice (TestDeviceID2)
                .AddTestDevice (TestDeviceID3)
                        .AddTestDevice (TestDeviceID4)
                                .AddTestDevice (TestDeviceID5)
                                    .AddTestDevice (TestDeviceID6)
                                        .AddTestDevice (TestDeviceID7)
                        .AddTestDevice (TestDeviceID8)
                .Build();
        // These handlers stay attached to this ad object even after Show replaces the field with a
        // fresh one, so closing the shown ad still loads the scene.
        interstitial.OnAdLeavingApplication += HandleOnAdLeftApplication;
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.LoadAd(request);
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        // When an interstitial was shown, Show or ShowBack did not load the scene; it is loaded
        // here once the ad closes.
        LoadScene();
    }

    public void HandleOnAdLeftApplication(object sender, System.EventArgs args)
    {
        FirebaseAnalytics.LogEvent("Межстраничка", "Клик", currentScene + "_" + nextScene);     
    }

    public void HandleOnAdOpened(object sender, System.EventArgs args)
    {
        FirebaseAnalytics.LogEvent("Межстраничка", "Показ", currentScene + "_" + nextScene);    
    }
    
    //AppAche
    private void RequestAppAcheAds()
    {
        AppAcheAds.LoadAd(AppacheId, this);
       // Set right after LoadAd starts; the coroutine yields on its web request before touching
       // the listener, so the listener is in place before any callback.
       AppAcheAds.Listener = new AppAcheListener();
    }
    private void RequestAppAcheIcon()
    {
        AppAcheAdsIcon.LoadAd(AppacheId, this);
    }

    //UnityAds
    public void ShowVideoAds()
    {
        // This early return shows no ad, so HandleShowResult never runs and the time scale must be
        // restored here.
        if ((!Advertisement.isInitialized)||(!Advertisement.IsReady("rewardedVideo")))
        {
                 GameObject.Find("Dont_destroy").GetComponent<ToastMessageScript>().showToastOnUiThread(Localizator.GetTextValue("connecting_no_load"));
            if (!GameObject.Find("GameOver(Clone)"))
            {
                Time.timeScale = 1;
            } 
            return;
        }
        // With watch_adv starting at 0, calls one to five show a video and the sixth and later
        // only show the limit toast.
        if(watch_adv<5)
        {watch_adv++;
   AnalyticVideoShow();
        ShowOptions options = new ShowOptions
        {
            resultCallback = HandleShowResult
        };
         Advertisement.Show ("rewardedVideo", options);
        }
        else
        { GameObject.Find("Dont_destroy").GetComponent<ToastMessageScript>().showToastOnUiThread(Localizator.GetTextValue("limit_adv")); 
            if (!GameObject.Find("GameOver(Clone)"))
            {
                Time.timeScale = 1;
            } 
        }    
    }
      void HandleShowResult(ShowResult result) {
        // Only a finished video pays out. Whatever the result, time is set back to 1 unless a
        // GameOver screen is present.
        if (!GameObject.Find("GameOver(Clone)"))
        {
            Time.timeScale = 1;
        } 
        if (result == ShowResult.Finished)
        {
            //Видео посмотрели - выдается бонус.     
      AnalyticVideoReward();
            //здесь давать какая то награда за просмотр
            Initializer.coins += 12;
            PlayerPrefs.SetInt("coins", Initializer.coins);
        }
    }
    private void AnalyticVideoReward()
    {
        FirebaseAnalytics.LogEvent("Видеореклама", "Финиш", "Монеты");
    } 
    private void AnalyticVideoShow()
    {
        FirebaseAnalytics.LogEvent("Видеореклама", "Старт", "Монеты");
    }

    
    //Меняем сцены
    public void Show(string scene)
    {
        // The loading screen is created before the ad decision because LoadScene, whether called
        // now or later from an ad close handler, uses it; the current scene needs an object named
        // Canvas.
        loadingScreen = Instantiate(Loadscreen, GameObject.Find("Canvas").transform);
        Debug.Log(scene);
        nextScene = scene;
        currentScene = SceneManager.GetActiveScene().name;
        // All four conditions must hold; otherwise the transition counts toward the next ad.
        // Example: after three plain transitions countADS is 3, so the next one from MapScreen
        // with a loaded ad shows it and resets to 0.
        if (interstitial.IsLoaded() && countADS > 2&& currentScene == "MapScreen"&&Initializer.tutorial)
        {
            interstitial.Show();
            // Starts loading the next interstitial right away so one can be ready at the next
            // eligible transition.
            RequestInterstitial();
            countADS = 0;
        }
        else
        {
            countADS++;
            LoadScene();
        }
    }

    public void ShowBack(string scene)
    {
        loadingScreen = Instantiate(Loadscreen, GameObject.Find("Canvas").transform);
        nextScene = scene;
        currentScene = SceneManager.GetActiveScene().name;
        if (countADS > 2&& currentScene == "MapScreen"&&Initializer.tutorial)
        {
            if (isGoogleADS)
            {
                if (interstitial.IsLoaded())
                {
                    interstitial.Show();
     
                    RequestInterstitial();
                    countADS = 0;
                    isGoogleADS = !isGoogleADS;
                }
                else
                {
                    // Fallback when the preferred Google ad is not ready; isGoogleADS is left
                    // unchanged, so Google stays first next time.
                    if (AppAcheAds.IsLoaded)
                    {
                        // The scene is not loaded here; AppAcheListener.onClose loads it when the
                        // AppAche panel closes.
                        AppAcheAds.Show();

                        countADS = 0;
                    }
                    else
                        LoadScene();
                }
            }
            else
            {
                // AppAche is preferred on this turn; a successful show flips the preference back
                // to Google.
                if (AppAcheAds.IsLoaded)
                {
                    AppAcheAds.Show();
                    countADS = 0;
                    isGoogleADS = !isGoogleADS;
                }
                else
                {
                    // Fallback when AppAche is not ready; the preference is not flipped.
                    if (interstitial.IsLoaded())
                    {
                        interstitial.Show();
                        RequestInterstitial();
                        countADS = 0;
                    }
                    else
                    {
                        LoadScene();
                    }
                }
            }
        }
        else
        {
            LoadScene();
            countADS++;
        }
    }

    private void LoadScene()
    {
        // Relies on loadingScreen having been set by Show or ShowBack, and on the Loadscreen
        // prefab carrying a LoadSceneAsinc component.
        loadingScreen.GetComponent<LoadSceneAsinc>().LoadScene(nextScene);
    }

    //Appache events

    public void onClose()
    {
         
        // Loads nextScene through the loading screen. The listener registered in RequestAppAcheAds
        // uses its own onClose instead.
        LoadScene();
    }

       //Ассинхронное событие для AppAche
        public class AppAcheListener : IAppAcheAdsListener 
    {
        
        /// <summary>
        /// Called when the AppAche panel closes or its download button is pressed. It loads
        /// nextScene directly with SceneManager rather than through the loading screen that
        /// ShowBack created.
        /// </summary>
        public void onClose()
        {
            ///здесь загружать сцену
            SceneManager.LoadScene(nextScene);
        }

        public void onFail()
        {       
        }

        public void onLoad()
        {            
        }
    }
} 
