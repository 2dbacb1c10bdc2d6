/*
 * Fronts rewarded videos and interstitial ads through a persistent singleton. Static entry points
 * store the reward id, two parameters and a completion callback on the instance. Ad SDK events
 * only set flags, and Update consumes those flags on the next frame, calls the callback once and
 * saves the reward time through ObscuredPrefs. Each frame StepLoadAds starts loading an ad once
 * its cooldown has under 60 seconds left. Cooldowns come from GameConfig and are reread whenever
 * new config values are downloaded; until Awake has run, the static calls only log and return.
 */
using System;

using UnityEngine;
using UnityEngine.SocialPlatforms;
using CodeStage.AntiCheat.ObscuredTypes;

class AdsManager : MonoBehaviour
{
	/// <summary>
	/// Shared dialog for reward messages; ShowRewardWindow sets its text and chooses either Yes/No
	/// or Close buttons.
	/// </summary>
	public	GameObject	rewardWindow;
	public	TextMesh	rewardWindowText;

	public	GameObject	rewardWindowButtonYes;
	public	GameObject	rewardWindowButtonNo;
	public	GameObject	rewardWindowButtonClose;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; the static entry points check it before touching the
	/// instance.
	/// </summary>
	private	static	AdsManager	instance;

	/// <summary>
	/// When true, both cooldowns become 60 seconds and the saved reward time is ignored.
	/// </summary>
	private	static	bool	testMode = false;

	private	bool			isSupported;
	private	bool			initialized;

	/// <summary>
	/// Request details kept for the pending rewarded video and passed back unchanged to
	/// finishedRewardCallback.
	/// </summary>
	private	eRewardType		showReward;
	private int				showRewardParam1;
	private int				showRewardParam2;
	private	Action<bool, eRewardType, int, int>	finishedRewardCallback;

	/// <summary>
	/// Stops Fetch from being called every frame; it is cleared when a reward completes, fails or
	/// is hidden.
	/// </summary>
	private bool			rewardedVideoRequested;
	/// <summary>
	/// Written by SDK event handlers and read and reset in Update, so the callback runs from Update
	/// rather than inside the event.
	/// </summary>
	private bool			rewardedVideoClosed;
	private bool			rewardedVideoCompleted;
	private bool			rewardedVideoMissionFinished;

	private bool			interstitialDisplayed;
	private bool			interstitialRequested;
	/// <summary>
	/// Makes the "can show" log appear once per interstitial cycle; it is reset after each show.
	/// </summary>
	private	bool			interstitialCanShowLogged;

	/// <summary>
	/// Default of 600 seconds between rewarded videos, replaced by config or test mode in
	/// InitFromConfig.
	/// </summary>
	private int				showRewardDelaySec = 60 * 10;
	/// <summary>
	/// Starts a day in the past so the reward cooldown has already expired at launch.
	/// </summary>
	private DateTime		lastShowRewardTime = DateTime.Now.AddDays(-1);

	private int				showInterstitialDelaySec = 60 * 12;
	/// <summary>
	/// Starts at creation time, so the first interstitial waits the full delay: with 720 seconds it
	/// becomes eligible 12 minutes after creation, and on supported devices StepLoadAds starts
	/// loading it at 11 minutes.
	/// </summary>
	private DateTime		lastInterstitialTime = DateTime.Now;


	//------------------------------------------------------------------------

	public	static	void	ShowRewardedVideo(eRewardType id, int param1, int param2, Action<bool, eRewardType, int, int> finishedCallback)
	{
		Log("Ads: ShowRewardedVideo " + id + " " + param1 + " " + param2);
		if(!instance)
		{
			Log("Ads: ShowRewardedVideo -> !instance");
			return;
		}

		// Kept so Update can report the result when an AdinCube reward event closes a video.
		instance.showReward = id;
		instance.showRewardParam1 = param1;
		instance.showRewardParam2 = param2;
		instance.finishedRewardCallback = finishedCallback;

		// Plays the video through Adunion4Unity without checking the cooldown; the callback
		// registered with AdVedioCallBack calls finishedCallback with success fixed to true.
		Adunion4Unity.Instance.ShowVideoAd("24");
		AdVedioCallBack.Instance.SetCallback(() =>
		{
			finishedCallback(true, id, param1, param2);
		});
	}

	public	static	void	ShowRewardedVideoWithConfirmMessage(string msg, eRewardType id, int param1, int param2, Action<bool, eRewardType, int, int> finishedCallback)
	{
		Log("Ads: ShowRewardedVideoWithConfirmMessage " + id + " " + param1 + " " + param2);
		if(!instance)
		{
			Log("Ads: ShowRewardedVideoWithConfirmMessage -> !instance");
			return;
		}

		instance.showReward = id;
		instance.showRewardParam1 = param1;
		instance.showRewardParam2 = param2;
		instance.finishedRewardCallback = finishedCallback;

		// The video starts only after the player presses Yes; pressing No drops the stored
		// callback, so the caller is never told.
		instance.ShowRewardWindow(msg, true);
	}

	public	static	void	ShowVideoRewardedMessage(string msg)
	{
		Log("Ads: ShowVideoRewardedMessage");
		if(!instance)
		{
			Log("Ads: ShowVideoRewardedMessage -> !instance");
			return;
		}

		// Plain notice: only the Close button is shown and no video follows.
		instance.ShowRewardWindow(msg, false);
	}


	/// <summary>
	/// Returns true for every id, whatever the cooldown or ad state.
	/// </summary>
	public	static	bool	CanShowRewardedVideo(eRewardType id)
	{
		return true;
	}


	public	static	void	FinishedMission()
	{
		if(!instance)
			return;
		
		instance.OnFinishedMission();
	}


	public	static	void 	ShowFullScreenAd()
	{
		Log("Ads: ShowFullScreenAd");
		if(!instance)
		{
			Log("Ads: ShowFullScreenAd -> !instance");
			return;
		}
		
		instance.ShowInterstitial();
	}
	
	public	static	DateTime GetLastFullScreenAdTime()
	{
		// Before any interstitial has been shown in this session, this reports a day ago instead
		// of lastInterstitialTime, which still holds the creation time.
		if(!instance || !instance.interstitialDisplayed)
			return DateTime.Now.AddDays(-1);

		return instance.lastInterstitialTime;
	}

	

	public	static	void	Log(string msg)
	{
		Debug.Log("+++ " + msg);
	}


	//------------------------------------------------------------------------

	void Awake()
	{
		// Keeps the manager across scene loads; a later AdsManager's Awake would replace instance.
		DontDestroyOnLoad(gameObject);

		instance = this;
	}

	void Start()
	{
		Initialize();

		// Config downloads after startup reapply the delays through OnGameConfigUpdated; OnDestroy
		// removes this registration.
		GameConfig.RegisterConfigValuesDownloadedCallback(OnGameConfigUpdated);
	}

	void OnDestroy()
	{
		instance = null;

		GameConfig.UnregisterConfigValuesDownloadedCallback(OnGameConfigUpdated);
	}

	void Update()
	{
		// Runs on the frame after the SDK reports a closed video.
		if(rewardedVideoClosed)
		{
			rewardedVideoClosed = false;
			if(rewardedVideoCompleted)
			{
				// Only a completed video restarts the reward cooldown; a skipped video leaves it
				// unchanged.
				lastShowRewardTime = DateTime.Now;

				// Saved in the sortable "s" format (yyyy-MM-ddTHH:mm:ss) so InitFromConfig can
				// parse it back at the next launch.
				ObscuredPrefs.SetString("RewardedVideoLastTime", lastShowRewardTime.ToString("s"));
				ObscuredPrefs.Save();

				rewardedVideoMissionFinished = false;
			}

			if(finishedRewardCallback != null)
			{
				Log("Ads: Update -> rewardedVideoClosed, completed=" + rewardedVideoCompleted + " -> callback");
				finishedRewardCallback(rewardedVideoCompleted, showReward, showRewardParam1, showRewardParam2);
				// Cleared so the callback fires at most once per request; a later hidden event
				// then finds nothing to call.
				finishedRewardCallback = null;
			}
			
			// Reset so the next close counts as not completed unless OnAdinCubeRewardCompleted
			// sets it again.
			rewardedVideoCompleted = false;
		}

		StepLoadAds();
	}


	/// <summary>
	/// Moves the reward time a day back and saves it, so a rewarded video is available at once.
	/// </summary>
	public	static	void	DevTestResetVideoRewardTimer()
	{
		if(!instance)
			return;
		
		instance.lastShowRewardTime = DateTime.Now.AddDays(-1);
		
		ObscuredPrefs.SetString("RewardedVideoLastTime", instance.lastShowRewardTime.ToString("s"));
		ObscuredPrefs.Save();
	}

	//------------------------------------------------------------------------

	void Initialize()
	{
		// Set first; the load and show checks require it.
		initialized = true;
		Log("Ads: Initialize");

		// Interstitials and ad loading need Android or iOS.
		isSupported = Platform.android || Platform.iOS;

		AdinCube.SetAndroidAppKey("YOUR_ADINCUBE_ANDROID_APP_KEY");
		
		// События показа полноэкранной рекламы
		AdinCubeInterstitialEventManager.OnAdCached += OnAdinCubeInterstitialCached;
		AdinCubeInterstitialEventManager.OnAdShown += OnAdinCubeInterstitialShown;
		AdinCubeInterstitialEventManager.OnError += OnAdinCubeInterstitialError;
		AdinCubeInterstitialEventManager.OnAdClicked += OnAdinCubeInterstitialClicked;
		AdinCubeInterstitialEventManager.OnAdHidden += OnAdinCubeInterstitialHidden;

		// События показа вознаграждаемых видеороликов
		AdinCubeRewardedEventManager.OnAdCompleted += OnAdinCubeRewardCompleted;
		AdinCubeRewardedEventManager.OnAdFetched += OnAdinCubeRewardFetched;
		AdinCubeRewardedEventManager.OnAdShown += OnAdinCubeRewardShown;
		AdinCubeRewardedEventManager.OnError += OnAdinCubeRewardError;
		AdinCubeRewardedEventManager.OnAdClicked += OnAdinCubeRewardClicked;
		AdinCubeRewardedEventManager.OnAdHidden += OnAdinCubeRewardHidden;

		// События получения согласия
		AdinCubeUserConsentEventManager.OnAccepted +=OnAdincubeConsentAccepted;
		AdinCubeUserConsentEventManager.OnDeclined +=OnAdincubeConsentDeclined;
		AdinCubeUserConsentEventManager.OnError += OnAdincubeConsentError;

		// Запрос согласия от конечного пользователя
		if(!GameConfig.GetConfigValueAsBool("AdsDontShowAdincubeConsentAsk"))
			AdinCube.UserConsent.Ask();

		// Applies the delays and restores the saved reward time after the handlers are subscribed.
		InitFromConfig();
	}

	void InitFromConfig()
	{
		// Outside test mode, a delay keeps its current value when config lacks the key.
		if(testMode)
			showRewardDelaySec = 60;
		else
			if(GameConfig.HaveConfigValue("RewardedVideoDelaySec"))
				showRewardDelaySec = GameConfig.GetConfigValueAsInt("RewardedVideoDelaySec");

		if(testMode)
			showInterstitialDelaySec = 60;
		else
			if(GameConfig.HaveConfigValue("InterstitialDelaySec"))
				showInterstitialDelaySec = GameConfig.GetConfigValueAsInt("InterstitialDelaySec");


		// The reward time is reset before the saved value is read, so with no saved key the
		// cooldown counts as over. Because this also runs on every config download, an in-memory
		// time such as the backoff set in OnAdinCubeRewardError is replaced by the saved value.
		instance.lastShowRewardTime = DateTime.Now.AddDays(-1);
		if(!testMode && ObscuredPrefs.HasKey("RewardedVideoLastTime"))
		{
			// When parsing fails, TryParse yields DateTime.MinValue, which also leaves the
			// cooldown expired.
			DateTime.TryParse(ObscuredPrefs.GetString("RewardedVideoLastTime"), out lastShowRewardTime);
		}
	}

	void OnGameConfigUpdated()
	{
		InitFromConfig();
	}


	//------------------------------------------------------------------------

	void ShowRewardWindow(string text, bool yesno)
	{
		// Nothing appears when the window or the menu camera is missing.
		if(rewardWindow && MUI_Input.GetCamera())
		{
			rewardWindowText.text = text;
			rewardWindow.SetActive(true);

			// Puts the window at the camera's position and then moves it 1 unit along world z, not
			// along the camera's view.
			rewardWindow.gameObject.transform.position = MUI_Input.GetCamera().gameObject.transform.position;
			Vector3 pos = rewardWindow.gameObject.transform.position;
			pos.z += 1;
			rewardWindow.gameObject.transform.position = pos;

			// Yes/No asks before a video; Close alone is for a plain message.
			rewardWindowButtonYes.SetActive(yesno);
			rewardWindowButtonNo.SetActive(yesno);
			rewardWindowButtonClose.SetActive(!yesno);

			// Tells a listener on the text object that the text changed; DontRequireReceiver
			// avoids an error when no listener exists.
			rewardWindowText.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnRewardWindowYes()
	{
		Log("Ads: OnRewardWindowYes");
		rewardWindow.SetActive(false);
		// The stored request and callback are reported later through the reward events and Update.
		ShowRewardedVideo();
	}

	void OnRewardWindowNo()
	{
		Log("Ads: OnRewardWindowNo");
		rewardWindow.SetActive(false);
		// With no callback, Update reports nothing for this request.
		finishedRewardCallback = null;
	}

	void OnRewardWindowClose()
	{
		Log("Ads: OnRewardWindowClose");
		rewardWindow.SetActive(false);
	}

	//------------------------------------------------------------------------

	bool	CanShowRewarded(eRewardType id)
	{
		return true;
	}

	void	OnFinishedMission()
	{
		rewardedVideoMissionFinished = true;
	}

	void	ShowRewardedVideo()
	{
		Log("Ads: ShowRewardedVideo");
		if(!CanShowRewarded(showReward))
		{
			Log("Ads: ShowRewardedVideo -> !Can");
			return;
		}

		Log("Ads: AdinCube.Rewarded.Show");
		// The outcome arrives later through the reward event handlers.
		AdinCube.Rewarded.Show();
	}

	protected bool CanShowNextFullScreenAd()
	{
		// Interstitials are off before initialization, on other platforms and after the player has
		// removed ads.
		if(!initialized || !isSupported || Player.HasRemovedAds())
		{
			return false;
		}

		// A delay of zero or less from config turns interstitials off.
		if(showInterstitialDelaySec <= 0)
			return false;
		
		// No interstitial is shown until the player has finished at least 6 missions.
		if(Player.finishedMissions < 6)
			return false;
		
		// Cooldown check: with the last show at t and a 720-second delay, this returns false until
		// t+720 s.
		if((lastInterstitialTime.AddSeconds(showInterstitialDelaySec) - DateTime.Now).TotalSeconds > 0)
			return false;

		// Even when every rule passes, the SDK must report a loaded ad.
		if(!AdinCube.Interstitial.IsReady())
		{
			return false;
		}
		
		return true;
	}

	protected bool ShowInterstitial()
	{
		Log("Ads: AdManager.ShowInterstitial");
		// Repeats the first checks of CanShowNextFullScreenAd so this case can log its own reason.
		if(!initialized || !isSupported || Player.HasRemovedAds())
		{
			Log("Ads: AdManager.ShowInterstitial -> noAds");
			return false;
		}

		if(CanShowNextFullScreenAd())
		{
			Log("Ads: AdinCube.Interstitial.Show");
			AdinCube.Interstitial.Show();

			// The cooldown restarts when the show is requested, not when the SDK reports the ad
			// shown.
			lastInterstitialTime = DateTime.Now;
			interstitialDisplayed = true;
			interstitialCanShowLogged = false;

			return true;
		}

		Log("Ads: AdManager.ShowInterstitial -> !CanShowNextFullScreenAd");
		return false;
	}

	void StepLoadAds()
	{
		// Rewarded videos load only for players with no in-app purchase at all, while
		// interstitials below depend only on removed ads.
		if(initialized && isSupported && !Player.HaveAnyInAppPurchases())
		{
			TimeSpan sec = lastShowRewardTime.AddSeconds(showRewardDelaySec) - DateTime.Now;
			// Loading starts once under 60 seconds of cooldown remain: after a reward at t with
			// 600 seconds, the fetch happens from t+540 s. A negative remaining time also passes.
			if(sec.TotalSeconds < 60 && !rewardedVideoRequested)
			{
				rewardedVideoRequested = true;
				
				Log("Ads: AdinCube.Rewarded.Fetch()");
				AdinCube.Rewarded.Fetch();
			}
		}


		if(initialized && isSupported && !Player.HasRemovedAds() && showInterstitialDelaySec > 0)
		{
			TimeSpan sec = lastInterstitialTime.AddSeconds(showInterstitialDelaySec) - DateTime.Now;
			if(sec.TotalSeconds < 60 && !interstitialRequested)
			{
				// Cleared when an interstitial is shown or fails to load.
				interstitialRequested = true;

				Log("Ads: AdinCube.Interstitial.Init()");
				AdinCube.Interstitial.Init();
			}
		}

		// Logs once when an interstitial becomes showable, until the next show resets the flag.
		if(initialized && isSupported && !interstitialCanShowLogged)
		{
			if(CanShowNextFullScreenAd())
			{
				interstitialCanShowLogged = true;
				Log("Ads: CanShowNextFullScreenAd");
			}
		}
	}

	void OnShowInterstitial(bool show)
	{
		Log("Ads: OnShowInterstitial " + show);
	}

	//------------------------------------------------------------------------

	void	OnAdinCubeInterstitialCached()
	{
		Log("Ads: OnAdinCubeInterstitialCached");
	}

	void	OnAdinCubeInterstitialShown()
	{
		Log("Ads: OnAdinCubeInterstitialShown");
		OnShowInterstitial(true);
		// Lets StepLoadAds load the next interstitial.
		interstitialRequested = false;
	}

	void	OnAdinCubeInterstitialError(string errorCode)
	{
		Log("Ads: OnAdinCubeInterstitialError: " + errorCode);
		interstitialRequested = false;
	}

	void	OnAdinCubeInterstitialClicked()
	{
		Log("Ads: OnAdinCubeInterstitialClicked");
	}

	void	OnAdinCubeInterstitialHidden()
	{
		Log("Ads: OnAdinCubeInterstitialAdHidden");
		OnShowInterstitial(false);
	}
	
	
	//------------------------------------------------------------------------
	
	void	OnAdinCubeRewardCompleted()
	{
		Log("Ads: OnAdinCubeRewardCompleted");
		rewardedVideoRequested = false;
		// Closed and completed are both set, so Update reports success and restarts the cooldown.
		rewardedVideoClosed = true;
		rewardedVideoCompleted = true;
	}
	
	void	OnAdinCubeRewardFetched()
	{
		Log("Ads: OnAdinCubeRewardFetched");
	}
	
	void	OnAdinCubeRewardShown()
	{
		Log("Ads: OnAdinCubeRewardShown");
		OnShowInterstitial(true);
	}
	
	void	OnAdinCubeRewardError(string errorCode)
	{
		Log("Ads: OnAdinCubeRewardError: " + errorCode);
		rewardedVideoRequested = false;
		// Backs off by a third of the delay: with 600 seconds, remaining time becomes 800 seconds,
		// so the next fetch comes after about 740 seconds. This time is not saved.
		lastShowRewardTime = DateTime.Now.AddSeconds(showRewardDelaySec / 3f);
	}
	
	void	OnAdinCubeRewardClicked()
	{
		Log("Ads: OnAdinCubeRewardClicked");
		OnShowInterstitial(false);
	}
	
	void	OnAdinCubeRewardHidden()
	{
		Log("Ads: OnAdinCubeRewardHidden");
		OnShowInterstitial(false);
		rewardedVideoRequested = false;
		// If a completion already set closed, the flag is left as it is and success is kept.
		// Otherwise the video counts as closed but unfinished, and Update reports failure. If
		// Update has already handled a completion, this marks a second close, but the callback is
		// null by then.
		if(!rewardedVideoClosed)
		{
			rewardedVideoClosed = true;
			rewardedVideoCompleted = false;
		}
	}
	
	//------------------------------------------------------------------------
	
	void	OnAdincubeConsentAccepted()
	{
		// Consent results are only logged.
		Log("Ads: OnAdincubeConsentAccepted");
	}

	void	OnAdincubeConsentDeclined()
	{
		Log("Ads: OnAdincubeConsentDeclined");
	}

	void	OnAdincubeConsentError(string errorCode)
	{
		Log("Ads: OnAdincubeConsentError " + errorCode);
	}
}
