/*
 * Connects Tapjoy and Google Mobile Ads and exposes them through static members. Start connects
 * Tapjoy if needed and subscribes to its connect, currency and placement events, after which the
 * coin balance is fetched on connect and when the app pauses. The interstitial and the banner each
 * live in one static field, and requesting again destroys the old instance first. After an
 * interstitial closes or fails to load during a restart, play resumes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Security.Cryptography.X509Certificates;

using GoogleMobileAds.Api;
using System;
using UnityEngine.UI;
using TapjoyUnity;
public class AdsManager : MonoBehaviour
{
    private static TJPlacement offerWall;
    public static InterstitialAd interstitial;
    static BannerView bannerView;
    void Start()
    {
        if (!Tapjoy.IsConnected)
        {
            Debug.Log("Tapjoy 1");
            Tapjoy.Connect("YOUR_TAPJOY_SDK_KEY");
        }
        else
        {
            Debug.Log("Tapjoy 2");
        }

        Tapjoy.OnConnectSuccess += Tapjoy_OnConnectSuccess;
        Tapjoy.OnConnectFailure += Tapjoy_OnConnectFailure;
        Tapjoy.OnEarnedCurrency += Tapjoy_OnEarnedCurrency;
        TJPlacement.OnRequestSuccess += TJPlacement_OnRequestSuccess;
        TJPlacement.OnRequestFailure += TJPlacement_OnRequestFailure;
        TJPlacement.OnContentReady += TJPlacement_OnContentReady;
    }

    /// <summary>
    /// Earned currency goes straight into the saved total, e.g. 100 coins plus an amount of 25
    /// gives 125. Home.instance is refreshed only when the active scene has build index 1.
    /// </summary>
    void Tapjoy_OnEarnedCurrency(string currencyName, int amount)
    {
        PlayerDataFile.TotalCoins += amount;
        GCM.ShowToast("You have been rewarded " + amount + " coins");
        if (SceneManager.GetActiveScene().buildIndex == 1)
            Home.instance.OnShow();
    }

    void Tapjoy_OnConnectFailure()
    {

    }

    void Tapjoy_OnConnectSuccess()
    {
        Tapjoy.GetCurrencyBalance();
    }

    /// <summary>
    /// flag is true when the app goes to the background, so the balance is requested again then,
    /// not on resume.
    /// </summary>
    void OnApplicationPause(bool flag)
    {
        if (flag)
        {
            Tapjoy.GetCurrencyBalance();
        }
    }

    /// <summary>
    /// The placement is held only locally. The static OnContentReady handler shows it as soon as
    /// its content is ready, and failures reach the user as toasts.
    /// </summary>
    public static void RequestOfferWall()
    {
        TJPlacement tJPlacement = TJPlacement.CreatePlacement("InsufficientCurrency");
        tJPlacement.RequestContent();
    }

    static void ShowTapjoyOffers()
    {
        if (offerWall != null)
        {
            offerWall.ShowContent();
        }
        else
        {
            GCM.ShowToast("Offers not available!!");
        }
    }

    private static void TJPlacement_OnContentReady(TJPlacement placement)
    {
        placement.ShowContent();
    }

    /// <summary>
    /// A successful request may still carry no content, so that case gets the toast too.
    /// </summary>
    private static void TJPlacement_OnRequestSuccess(TJPlacement placement)
    {
        if (!placement.IsContentAvailable())
        {
            GCM.ShowToast("Offers not available!!");
        }
        Debug.Log("Placement Success");
    }

    private static void TJPlacement_OnRequestFailure(TJPlacement placement, string error)
    {
        GCM.ShowToast("Offers not available!!");
        Debug.Log("Placement failed " + error);
    }

    public static void RequestInterstitial()
    {
        // A loaded ad is reused. Otherwise any old instance is destroyed and a new one is created,
        // subscribed to close and load-failure events, then loaded.
        if (interstitial == null || !interstitial.IsLoaded())
        {
            string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

            if (interstitial != null)
                interstitial.Destroy();
            // Initialize an InterstitialAd.
            interstitial = new InterstitialAd(adUnitId);
            // Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();
            interstitial.OnAdClosed += Interstitial_OnAdClosed;
            interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
            // Load the interstitial with the request.
            interstitial.LoadAd(request);
        }
    }

    public static void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    /// <summary>
    /// A load failure resumes play exactly like a close, so a restart waiting on the ad does not
    /// stall: the home popup hides, then the state becomes RUNNING and gameplay shows.
    /// </summary>
    private static void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {

        if (PlayerMovement.state == GameState.RESTART)
        {
            PopUpManager.HidePopUp(PopUp.HOME, true, () =>
            {
                PlayerMovement.instance.ChangeState(GameState.RUNNING);
                PopUpManager.ShowPopUp(PopUp.GAMEPLAY, true);
            }, true);
        }
    }

    private static void Interstitial_OnAdClosed(object sender, System.EventArgs e)
    {

        if (PlayerMovement.state == GameState.RESTART)
        {
            PopUpManager.HidePopUp(PopUp.HOME, true, () =>
            {
                PlayerMovement.instance.ChangeState(GameState.RUNNING);
                PopUpManager.ShowPopUp(PopUp.GAMEPLAY, true);
            }, true);
        }
    }

    /// <summary>
    /// The earlier banner is destroyed first, so repeated calls keep a single top banner of
    /// standard size.
    /// </summary>
    public static void RequestBanner1()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        if (bannerView != null)
            bannerView.Destroy();
        // Create an empty ad request.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        // Load the banner with the request.
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    public static void ShowBannerAd()
    {
        if (bannerView != null)
        {
            bannerView.Show();
        }
    }

    public static void HideBannerAd()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }
}
