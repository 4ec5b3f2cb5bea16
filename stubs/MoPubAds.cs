// Stand-in for the MoPub ads plug-in, not the plug-in: it keeps which banner and interstitials are
// loaded or showing and prints each ad it shows. No ad network is reached.
using System;
using System.Collections.Generic;

public enum MoPubAdPosition
{
	TopLeft,
}

public static class MoPubAds
{
	public static string _bannerAdUnitId = "banner";
	public static string _interstitialOnExit = "interstitial-exit";
	public static string _interstitialOnGpEndId = "interstitial-gameplay-end";
	public static string _interstitialOnSelectionId = "interstitial-selection";

	static string banner;
	static bool bannerShowing;
	static readonly HashSet<string> loaded = new HashSet<string> ();

	public static void initBanner (string adUnitId, MoPubAdPosition position)
	{
		banner = adUnitId + " at " + position;
	}

	public static void showBanner ()
	{
		if (banner != null && !bannerShowing)
			Console.WriteLine ("ad: banner " + banner + " shown");
		bannerShowing = banner != null;
	}

	public static void hideBanner ()
	{
		if (bannerShowing)
			Console.WriteLine ("ad: banner hidden");
		bannerShowing = false;
	}

	public static void loadAd (string adUnitId)
	{
		loaded.Add (adUnitId);
	}

	/// <summary>An interstitial shows only once loaded, and must be loaded again after.</summary>
	public static void showAd (string adUnitId)
	{
		if (loaded.Remove (adUnitId))
			Console.WriteLine ("ad: interstitial " + adUnitId + " shown");
	}
}
