// Stand-in for the mobile ads SDK (no network, no real ads): an ad loads when it has an ad unit id,
// showing or hiding one prints a line, and a show that finds no ad loaded reports a failed load.
using System;

namespace GoogleMobileAds.Api
{
	public class MobileAd
	{
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnUserEarnedReward;
		readonly string kind, adUnitId;
		bool loaded;

		public MobileAd (string kind, string adUnitId)
		{
			this.kind = kind;
			this.adUnitId = adUnitId;
		}

		public void LoadAd () { loaded = !string.IsNullOrEmpty(adUnitId); }

		public void Show ()
		{
			if (!loaded)
			{
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no " + kind + " ad loaded" });
				return;
			}
			Console.WriteLine("Ads: " + kind + " shown");
			OnUserEarnedReward?.Invoke(this, EventArgs.Empty);
		}

		public void Hide () { Console.WriteLine("Ads: " + kind + " hidden"); }
	}
}
