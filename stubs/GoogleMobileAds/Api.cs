// Stand-in for the Google Mobile Ads kit (not the kit itself): there is no ad service, so a load
// succeeds at once with a blank ad, and a show raises opening, rewarded (rewarded video only) and
// closed in turn. Handlers on destroyed objects are dropped.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class Reward : EventArgs { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	static class AdEvents
	{
		public static void Raise<T>(ref EventHandler<T> handler, object sender, T args)
		{
			if (handler == null) return;
			foreach (EventHandler<T> d in handler.GetInvocationList())
			{
				UnityEngine.Object owner = d.Target as UnityEngine.Object;
				if (d.Target is UnityEngine.Object && owner == null) { handler -= d; continue; }
				d(sender, args);
			}
		}
	}

	/// <summary>A full-screen ad.</summary>
	public class InterstitialAd
	{
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;

		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) { loaded = true; AdEvents.Raise(ref OnAdLoaded, this, EventArgs.Empty); }
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			AdEvents.Raise(ref OnAdOpening, this, EventArgs.Empty);
			AdEvents.Raise(ref OnAdClosed, this, EventArgs.Empty);
		}
		public void Destroy() { loaded = false; }
	}

	/// <summary>A banner; nothing is drawn, so showing and hiding it change nothing.</summary>
	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string adUnitId, AdSize size, AdPosition position) { }
		public void LoadAd(AdRequest request) { AdEvents.Raise(ref OnAdLoaded, this, EventArgs.Empty); }
		public void Show() { }
		public void Hide() { }
		public void Destroy() { }
	}

	/// <summary>The shared rewarded video.</summary>
	public class RewardBasedVideoAd
	{
		static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();
		public static RewardBasedVideoAd Instance { get { return instance; } }

		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		public bool IsLoaded() { return loaded; }
		public void LoadAd(AdRequest request, string adUnitId) { loaded = true; AdEvents.Raise(ref OnAdLoaded, this, EventArgs.Empty); }
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			AdEvents.Raise(ref OnAdOpening, this, EventArgs.Empty);
			AdEvents.Raise(ref OnAdRewarded, this, new Reward());
			AdEvents.Raise(ref OnAdClosed, this, EventArgs.Empty);
		}
	}
}
