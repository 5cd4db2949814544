/*
 * Connects the Unity game to Android native code, Google Play Games and Unity IAP from one
 * component that is kept across scenes. Awake stores the instance and starts purchasing setup for
 * six products. Start caches the current Android activity, builds the native helper object and
 * activates Play Games. The dialog and network helpers do nothing when no activity is cached.
 * Offer-wall tracking stores each opened package in PlayerPrefs as "points#false", and
 * RewardOnOfferWall changes it to "true" and credits the coins once that package is found
 * installed. Purchase callbacks turn product ids into coin grants or the no-ads flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Purchasing;
using GooglePlayGames;
using System.Security.Cryptography;

public class AndroidInterface : MonoBehaviour, IStoreListener
{


	/// <summary>
	/// Set in Start on Android and again by CheckPackageAppIsPresent; it stays null on other
	/// platforms, so the dialog helpers do nothing there.
	/// </summary>
	static AndroidJavaObject activity;
	/// <summary>
	/// Values are appended to dialog payloads by name; OnQuit and OnLater match public methods on
	/// this component.
	/// </summary>
	public enum CallBacks
	{
		OnQuit,
		OnQuitCancel,
		OnOkKeyNotEnough,
		OnRateUs,
		OnLater
	}

	public static AndroidJavaObject Activity
	{
		get
		{
			return activity;
		}
	}
	public static AndroidJavaObject BasicAndroidUnity;
	public static AndroidJavaObject OfferWallActivity;
	public static bool IsLoggedIn;
	public static AndroidInterface instance;

	/// <summary>
	/// Opens the quit confirmation, pairing the positive button with OnQuit and the negative one
	/// with OnQuitCancel.
	/// </summary>
	public void OnLater()
	{

        ShowAlertPopUpWithTwoButtons("Quit ?", "Do you want to exit ?", "Yes", "No", CallBacks.OnQuit, CallBacks.OnQuitCancel);

    }
	public void OnQuit()
	{
		Application.Quit();
	}
	public static void ShowPopUp(string message)
	{
		if(activity != null) {
			BasicAndroidUnity.Call("showAlert", new object[] { message });
		}
	}
	public static void ShowAlertPopUpWithTwoButtons(string title, string msg, string positiveMsg, string negativeMsg, CallBacks positiveCallBack, CallBacks negativeCallBack)
	{
		// All fields go into one string separated only by '_', e.g. "Quit ?_Do you want to exit
		// ?_Yes_No_OnQuit_OnQuitCancel".
		string p = title + "_" + msg + "_" + positiveMsg + "_" + negativeMsg + "_" + positiveCallBack + "_" + negativeCallBack;

		if(activity != null) {
			BasicAndroidUnity.Call("showAlertDialogWithTwoButtons", new object[] { p });
		}
	}
	public static void ShowAlertPopUpWithOneButton(string title, string msg, string neutralMsg, CallBacks neutralCallBack)
	{
		string p = title + "_" + msg + "_" + neutralMsg + "_" + neutralCallBack;

		if(activity != null) {
			BasicAndroidUnity.Call("showAlertDialogWithOneButton", new object[] { p });
		}

	}
	public static void ShowToast(string text, bool IsShort)
	{
	}
	public static bool IsNetworkAvailable(bool showPopUp)
	{
		// True only when an activity exists and the native side reports a connection; otherwise
		// the optional popup also needs the activity, so off Android it just returns false.
		if(activity != null && BasicAndroidUnity.Call<bool>("isNetworkConnected")) {
			return true;
		}
		if(showPopUp) {
			ShowPopUp("Network not available.");
		}
		return false;
	}

	public static void SetLoadingBar(bool show)
	{
	}
	// Code For Offer Wall
	public void StartOfferWall()
	{
		Debug.Log("StartOfferWall");

		AndroidJavaClass AndroidPluginClass = new AndroidJavaClass("offerwal.veldelix.com.offerwall.Offer_activity");

		// Unlike the dialog helpers, this passes the cached activity without checking it.
		AndroidPluginClass.CallStatic("call",activity);

	}

	/// <summary>
	/// Expects "package#points#url", such as "a#50#b"; fewer than three parts throws
	/// IndexOutOfRangeException before the URL opens or anything is saved.
	/// </summary>
	public void OpenURL(string msg)
	{
		Debug.Log("OpenURL on click " + msg);
		string[] datas = msg.Split('#');
		string packageName = datas[0];
		string point = datas[1];
		Application.OpenURL(datas[2]);

		// Only the first open of a package is recorded: PackageCount goes from 0 to 1, "APP_1"
		// stores the package and the package key stores "50#false", so reopening it changes
		// nothing.
		if (string.IsNullOrEmpty(PlayerPrefs.GetString(packageName, string.Empty)))
		{
			PlayerDataFile.PackageCount++;
			PlayerPrefs.SetString("APP_"+PlayerDataFile.PackageCount, packageName);
			PlayerPrefs.SetString(packageName, point + "#" + "false");
			Debug.Log(packageName+" Saved Package Data : " + PlayerPrefs.GetString(packageName));
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Walks "APP_1" through "APP_" + PackageCount and tries a reward for each; RewardOnOfferWall
	/// skips packages already paid or not installed, so calling this repeatedly is harmless.
	/// </summary>
	public void GetInstalledAppsDetails()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass AndroidPluginClass = new AndroidJavaClass("offerwal.veldelix.com.offerwall.Offer_activity");

			if (AndroidPluginClass != null)
			{
				for (int i = 0; i < PlayerDataFile.PackageCount; i++)
				{
					string installedPackage = PlayerPrefs.GetString("APP_" + (i + 1));
					Debug.Log("Installed package: " + installedPackage);
					RewardOnOfferWall(installedPackage);
					


				}
			}
		}
	}

	void Start()
	{
		GoogleAnalyticsV3.instance.StartSession();

		name = "AndroidCallbacks"; // notice , we have to name it , so that we can send message back to it from android plugin

		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			BasicAndroidUnity = new AndroidJavaObject("com.unity3d.plugin.BasicAndroidUnity", activity);
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();
            // Set as soon as Play Games is activated, before the Authenticate callback reports
            // success or failure.
            IsLoggedIn = true;

            Social.localUser.Authenticate((bool success) => {
				// handle success or failure
			});

			

		}




	}
	/// <summary>
	/// Posts to a fixed leaderboard id only while IsLoggedIn; the outcome is only logged.
	/// </summary>
	public static void PostScoreGPS_LB(long score)
	{
		if (IsLoggedIn)
		{
            Social.ReportScore(score, "CgkIw4vx16YOEAIQBw", (bool status) =>
            {
                Debug.Log("Score Posted " + status);
            });
		}
		else
		{
			Debug.Log("Not Logged In");
		}
	}

    /// <summary>
    /// Refreshes the static activity from UnityPlayer, then scans
    /// PackageManager.getInstalledPackages(0) one entry at a time, with a native call per entry,
    /// until a packageName compares equal; false when there is no activity or no match.
    /// </summary>
    public static bool CheckPackageAppIsPresent(string package)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        if (activity != null)
        {
            AndroidJavaObject pm = activity.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject listOfInstalledPackages = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
            int packageCount = listOfInstalledPackages.Call<int>("size");
            for (int i = 0; i < packageCount; i++)
            {
                AndroidJavaObject app = listOfInstalledPackages.Call<AndroidJavaObject>("get", i);
                string packageName = app.Get<string>("packageName");
                if (packageName.CompareTo(package) == 0)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only the part before the first '#' is used as the package name.
    /// </summary>
    public void appInstall(string data)
    {
        Debug.Log(" ################################### appInstall " + data);
        string packageName = data.Split('#')[0];
        RewardOnOfferWall(packageName);
    }

    /// <summary>
    /// Reads the "points#flag" value saved by OpenURL; a package never recorded gives an empty
    /// string, one split part, and datas[1] throws.
    /// </summary>
    void RewardOnOfferWall(string packageName)
    {
        Debug.Log(packageName+" Package Data : " + PlayerPrefs.GetString(packageName));
        string[] datas = PlayerPrefs.GetString(packageName).Split('#');

		// The flag is parsed before the points, so a malformed flag fails first.
		bool isReward = bool.Parse(datas[1]);
		int points = int.Parse(datas[0]);

		AndroidJavaClass AndroidPluginClass = new AndroidJavaClass
	 ("offerwal.veldelix.com.offerwall.Offer_activity");
     // Example: "50#false" with the package installed is rewritten "50#true", adds 50 coins,
     // refreshes Home and shows a toast; a later call sees "true" and pays nothing, so each
     // package pays once.
     if (!isReward)
		{
			Debug.Log("Rewarded 1 : " + points+" package "+packageName);
            if (CheckPackageAppIsPresent(packageName))
            {
                PlayerPrefs.SetString(packageName, points + "#" + "true");
                PlayerDataFile.TotalCoins += points;
                Home.instance.OnShow();
                GCM.ShowToast("You got " + points);
				if (IsLoggedIn)
				{
					GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent("YOUR_OFFERWALL_REWARD_EVENT_ID", 1);
				}
                Debug.Log("Rewarded " + points + " package " + packageName);
                // When a continue request is pending, the reward also closes the continue popup
                // and resumes play in the hide callback.
                if (Continue.continueRequest)
                {
                    PopUpManager.HidePopUp(PopUp.CONTINUE, true,delegate 
                    {
                        PlayerMovement.instance.ContinueGame();
						if (IsLoggedIn)
						{

							GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent("YOUR_CONTINUE_EVENT_ID", 1);
						}
                    }, true);
                }
            }
        }

	}

	void OnDestroy()
	{
		// Closes the analytics session opened in Start.
		GoogleAnalyticsV3.instance.StopSession();

    }

    #region In App purchases
    /// <summary>
    /// Null until OnInitialized runs; Purchase before then throws NullReferenceException.
    /// </summary>
    private IStoreController m_Controller;
    /// <summary>
    /// Blocks overlapping purchases; cleared by both ProcessPurchase and OnPurchaseFailed.
    /// </summary>
    private bool m_PurchaseInProgress;
    /// <summary>
    /// "coins_1" is the non-consumable tied to INAPP_KEYS[0] and acts as the no-ads product;
    /// "coins_2" to "coins_6" are consumables. Initialize later calls OnInitialized or
    /// OnInitializeFailed on this object.
    /// </summary>
    public void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        builder.AddProduct("coins_1", ProductType.NonConsumable, new IDs { { GameConstants.INAPP_KEYS[0], GooglePlay.Name } })
            .AddProduct("coins_2", ProductType.Consumable, new IDs { { GameConstants.INAPP_KEYS[1], GooglePlay.Name } })
            .AddProduct("coins_3", ProductType.Consumable, new IDs { { GameConstants.INAPP_KEYS[2], GooglePlay.Name } })
            .AddProduct("coins_4", ProductType.Consumable, new IDs { { GameConstants.INAPP_KEYS[3], GooglePlay.Name } })
            .AddProduct("coins_5", ProductType.Consumable, new IDs { { GameConstants.INAPP_KEYS[4], GooglePlay.Name } })
            .AddProduct("coins_6", ProductType.Consumable, new IDs { { GameConstants.INAPP_KEYS[5], GooglePlay.Name } });
        UnityPurchasing.Initialize(this, builder);

    }
    /// <summary>
    /// Logs purchasable items; an unavailable item whose store id is INAPP_KEYS[0] is taken as
    /// already owned and disables ads.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_Controller = controller;

        Debug.Log("Available items:");
        foreach (var item in controller.products.all)
        {
            if (item.availableToPurchase)
            {
                Debug.Log(string.Join(" - ", new[]
                    {
                        item.metadata.localizedTitle,
                        item.metadata.localizedDescription,
                        item.metadata.isoCurrencyCode,
                        item.metadata.localizedPrice.ToString(),
                        item.metadata.localizedPriceString
                    }));
            }
            else
            {
                if (item.definition.storeSpecificId == GameConstants.INAPP_KEYS[0])
                {
                    GameConstants.AdsDisabled = true;

                }
            }
        }

        var productNoAds = controller.products.WithStoreSpecificID(GameConstants.INAPP_KEYS[0]);

        // A receipt on the no-ads product restores the flag on every launch, even if no purchase
        // happens this session.
        if (productNoAds != null && productNoAds.hasReceipt)
        {
            GameConstants.AdsDisabled = true;
        }
    }

    /// <summary>
    /// This will be called after a call to IStoreController.InitiatePurchase(productId).
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
        Debug.Log("Receipt: " + e.purchasedProduct.receipt);
        Debug.Log("ID : " + e.purchasedProduct.definition.storeSpecificId);

        m_PurchaseInProgress = false;
		if (IsLoggedIn)
		{
			GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent("YOUR_PURCHASE_COMPLETE_EVENT_ID", 1);
		}

        // "coins_2" to "coins_6" map to INAPP_COINS[0] to [4], so "coins_4" adds INAPP_COINS[2];
        // any other id grants nothing but is still completed.
        switch (e.purchasedProduct.definition.id)
        {
            case "coins_1":
                GameConstants.AdsDisabled = true;

                PopUpManager.HidePopUp(PopUp.NO_ADS, true, null, true);
              // If the player is on the restart screen, Home is hidden and play switches to
              // RUNNING with the gameplay popup.
              if(PlayerMovement.state == GameState.RESTART)
                {
                    PopUpManager.HidePopUp(PopUp.HOME, true, () =>
                    {
                        PlayerMovement.instance.ChangeState(GameState.RUNNING);
                        PopUpManager.ShowPopUp(PopUp.GAMEPLAY);
                    }, true);
                }
                GCM.ShowToast("Ads Disabled");
                break;
            case "coins_2":
                PlayerDataFile.TotalCoins += GameConstants.INAPP_COINS[0];
                break;
            case "coins_3":
                PlayerDataFile.TotalCoins += GameConstants.INAPP_COINS[1];

                break;
            case "coins_4":
                PlayerDataFile.TotalCoins += GameConstants.INAPP_COINS[2];

                break;
            case "coins_5":
                PlayerDataFile.TotalCoins += GameConstants.INAPP_COINS[3];

                break;
            case "coins_6":
                PlayerDataFile.TotalCoins += GameConstants.INAPP_COINS[4];

                break;
        }
       // Refreshes Home so the new coin total shows.
       if(Home.instance.gameObject != null)
        {
            Home.instance.OnShow();
        }
        // Complete tells Unity IAP the purchase is finished, so it is not delivered again and
        // consumables can be bought again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        Debug.Log("Purchase failed: " + item.definition.id);
        Debug.Log(r);
        // Clearing the flag lets Purchase be tried again.
        m_PurchaseInProgress = false;

    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {

        Debug.Log("Billing failed to initialize!");
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                Debug.Log("Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                Debug.Log("No products available for purchase!");
                break;
        }

    }
    /// <summary>
    /// The index picks from controller.products.all by position, not by product id; calls made
    /// while a purchase is in progress are ignored.
    /// </summary>
    public void Purchase(int index)
    {
        Debug.Log("Testing In App Init");
        if (m_PurchaseInProgress == true)
        {
            return;
        }

		if (IsLoggedIn)
		{
			GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent("YOUR_PURCHASE_START_EVENT_ID", 1);
		}

        m_PurchaseInProgress = true;
        Debug.Log("Purchase " + index);
        m_Controller.InitiatePurchase(m_Controller.products.all[index]);
    }
    #endregion
    /// <summary>
    /// Android only; passes the cached activity and the given id to the native registration call.
    /// </summary>
    public static void SendUserData(string gcmID)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass AndroidPluginClass = new AndroidJavaClass("offerwal.veldelix.com.offerwall.Offer_activity");

            if (AndroidPluginClass != null)
            {
                AndroidPluginClass.CallStatic("sendUserReg", activity, gcmID);

            }

        }
    }

    /// <summary>
    /// Off Android a fixed "temp" is returned instead of calling the native side.
    /// </summary>
    public static string GetLocation()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass AndroidPluginClass = new AndroidJavaClass("offerwal.veldelix.com.offerwall.Offer_activity");
            return AndroidPluginClass.CallStatic<string>("getLocation", activity);
        }
        else
        {
            return "temp";
        }
    }
}
