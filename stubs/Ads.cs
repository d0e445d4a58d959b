// Stand-ins for the two ad networks' plug-ins, Adunion4Unity and Appflood's
// com.dev.util.advertising.Advertisement: each logs the call and keeps whether its banner and its
// full-screen ad are showing.
using UnityEngine;

public class Adunion4Unity
{
	public static readonly Adunion4Unity Instance = new Adunion4Unity();
	public bool bannerShowing, fullscreenShowing;

	public void preloadInterstitialAd() { Debug.Log("Adunion: preload full-screen ad"); }
	public void preloadBannerAd() { Debug.Log("Adunion: preload banner"); }

	/// <summary>
	/// Only sets the flag and logs; the plug-in would show the ad.
	/// </summary>
	public void showInterstitialAd(string type)
	{
		fullscreenShowing = true;
		Debug.Log("Adunion: show full-screen ad " + type);
	}

	public void showBannerAd(int position)
	{
		bannerShowing = true;
		Debug.Log("Adunion: show banner at " + position);
	}

	public void closeBannerAd()
	{
		bannerShowing = false;
		Debug.Log("Adunion: close banner");
	}
}

namespace com.dev.util.advertising
{
	public static class Advertisement
	{
		public static bool bannerShowing, fullscreenShowing;

		public static void requestFullscreenAd() { Debug.Log("Appflood: request full-screen ad"); }
		public static void requestBanner() { Debug.Log("Appflood: request banner"); }

		public static void setFullscreenAdVisibility(bool visible)
		{
			fullscreenShowing = visible;
			Debug.Log("Appflood: full-screen ad " + (visible ? "shown" : "hidden"));
		}

		public static void setBannerVisibility(bool visible)
		{
			bannerShowing = visible;
			Debug.Log("Appflood: banner " + (visible ? "shown" : "hidden"));
		}
	}
}
