// Stand-in of the AdinCube ad SDK (outside code): a plain ad network that always has an ad to show. Nothing is shown; each call logs one line and raises the SDK's events at once.
using System;
using UnityEngine;

public static class AdinCube
{
	static bool interstitialCached;

	public static void SetAndroidAppKey(string key) { Debug.Log("+++ AdinCube SetAndroidAppKey " + key); }

	public static class Interstitial
	{
		public static void Init()
		{
			Debug.Log("+++ AdinCube Interstitial.Init");
			interstitialCached = true;
			AdinCubeInterstitialEventManager.OnAdCached?.Invoke();
		}
		public static bool IsReady() => interstitialCached;
		public static void Show()
		{
			Debug.Log("+++ AdinCube Interstitial.Show");
			interstitialCached = false;
			AdinCubeInterstitialEventManager.OnAdShown?.Invoke();
			AdinCubeInterstitialEventManager.OnAdHidden?.Invoke();
		}
	}

	public static class Rewarded
	{
		public static void Fetch()
		{
			Debug.Log("+++ AdinCube Rewarded.Fetch");
			AdinCubeRewardedEventManager.OnAdFetched?.Invoke();
		}
		public static void Show()
		{
			Debug.Log("+++ AdinCube Rewarded.Show");
			AdinCubeRewardedEventManager.OnAdShown?.Invoke();
			AdinCubeRewardedEventManager.OnAdCompleted?.Invoke();
			AdinCubeRewardedEventManager.OnAdHidden?.Invoke();
		}
	}

	public static class UserConsent
	{
		public static void Ask()
		{
			Debug.Log("+++ AdinCube UserConsent.Ask");
			AdinCubeUserConsentEventManager.OnAccepted?.Invoke();
		}
	}

	// For the host: forget the cached ad and every subscriber.
	internal static void Reset()
	{
		interstitialCached = false;
		AdinCubeInterstitialEventManager.OnAdCached = AdinCubeInterstitialEventManager.OnAdShown = AdinCubeInterstitialEventManager.OnAdClicked = AdinCubeInterstitialEventManager.OnAdHidden = null;
		AdinCubeInterstitialEventManager.OnError = null;
		AdinCubeRewardedEventManager.OnAdCompleted = AdinCubeRewardedEventManager.OnAdFetched = AdinCubeRewardedEventManager.OnAdShown = AdinCubeRewardedEventManager.OnAdClicked = AdinCubeRewardedEventManager.OnAdHidden = null;
		AdinCubeRewardedEventManager.OnError = null;
		AdinCubeUserConsentEventManager.OnAccepted = AdinCubeUserConsentEventManager.OnDeclined = null;
		AdinCubeUserConsentEventManager.OnError = null;
	}
}

public static class AdinCubeInterstitialEventManager
{
	public static Action OnAdCached, OnAdShown, OnAdClicked, OnAdHidden;
	public static Action<string> OnError;
}

public static class AdinCubeRewardedEventManager
{
	public static Action OnAdCompleted, OnAdFetched, OnAdShown, OnAdClicked, OnAdHidden;
	public static Action<string> OnError;
}

public static class AdinCubeUserConsentEventManager
{
	public static Action OnAccepted, OnDeclined;
	public static Action<string> OnError;
}
