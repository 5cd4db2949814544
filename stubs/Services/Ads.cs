// Stand-ins for the ad services: Google Mobile Ads (interstitial and banner) and Unity Ads
// (rewarded video). Nothing is fetched: an ad loads at once unless Fill is off, and when shown it
// closes (interstitial) or ends with Result (video, Finished unless set otherwise).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class InterstitialAd
	{
		/// <summary>Whether a requested ad loads; off, every load fails.</summary>
		public static bool Fill = true;
		readonly string adUnitId;
		bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }
		public bool IsLoaded () => loaded;
		public void Destroy () => loaded = false;

		public void LoadAd (AdRequest request)
		{
			loaded = Fill;
			if (!loaded && OnAdFailedToLoad != null) OnAdFailedToLoad (this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		public void Show ()
		{
			if (!loaded) return;
			loaded = false;
			Debug.Log ("[ad] interstitial " + adUnitId + " shown and closed");
			if (OnAdClosed != null) OnAdClosed (this, EventArgs.Empty);
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ();
	}

	public enum AdPosition { Top, Bottom }

	public class BannerView
	{
		public static bool Showing { get; private set; }
		public BannerView (string adUnitId, AdSize size, AdPosition position) { }
		public void LoadAd (AdRequest request) => Showing = true;
		public void Destroy () => Showing = false;
		public void Show () { if (!Showing) Debug.Log ("[ad] banner shown"); Showing = true; }
		public void Hide () { if (Showing) Debug.Log ("[ad] banner hidden"); Showing = false; }
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool Ready = true;
		/// <summary>How the next video ends, as its viewer would choose.</summary>
		public static ShowResult Result = ShowResult.Finished;
		public static bool isShowing { get; private set; }
		public static bool IsReady (string placement = null) => Ready;

		public static void Show (string placement, ShowOptions options)
		{
			Debug.Log ("[ad] video shown: " + Result);
			options?.resultCallback?.Invoke (Result);
		}
	}
}
