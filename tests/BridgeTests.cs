/*
 * Tests the bridge between the game and the ad and pay SDKs: Adunion4Unity passes requests on, and
 * the callback objects AdVedioCallBack and AdPayCallback turn the SDK's answers into game effects.
 * Each check reads the calls recorded in UnityApiAbsent and UnityPayAbsent or the icon state they
 * keep. Because GameTest starts the bridge anew before each test, both call lists already begin
 * with the start-up calls. Tap feeds one began touch and runs a frame, which is how a shown video
 * icon is clicked.
 */
using com.sdkUnity;
using pay.unity;
using UnityEngine;
using Xunit;

/// <summary>The ad and pay SDK bridge.</summary>
public class BridgeTests : GameTest
{
	static void Tap(float x, float y)
	{
		Host.SetTouches(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
		Host.Frame();
	}

	[Fact]
	public void BridgeStartCreatesCallbacksAndInitialisesBothSdks()
	{
		// The start-up creates one named object per callback, and each SDK receives its callback
		// object's name right after its init call.
		Assert.True(GameObject.Find("AdVedioCallBack").GetComponent<AdVedioCallBack>());
		Assert.True(GameObject.Find("PayCallback").GetComponent<AdPayCallback>() == AdPayCallback.Instance);
		Assert.Equal(new[] { "init", "setHandleName AdVedioCallBack" }, UnityApiAbsent.calls);
		Assert.Equal(new[] { "onCreate", "setHandleName PayCallback" }, UnityPayAbsent.calls);
	}

	[Fact]
	public void AdsReachTheSdkAndATapOnTheShownIconPlaysItsVideo()
	{
		var ads = Adunion4Unity.Instance;
		ads.ShowFullScreenAd("11");
		ads.Toast("hi");
		ads.ExitGame();
		ads.ShareFB();
		PlayerPrefs.SetInt("NoAds", 1);
		// With NoAds set, a full-screen ad is no longer passed to the SDK; toast, exit dialog and
		// share still are.
		ads.ShowFullScreenAd("12");
		Assert.Contains("showFullAd 11", UnityApiAbsent.calls);
		Assert.DoesNotContain("showFullAd 12", UnityApiAbsent.calls);
		Assert.Contains("showAlertDialog hi", UnityApiAbsent.calls);
		Assert.Contains("showExitDialog Are you sure exit game?", UnityApiAbsent.calls);
		Assert.Contains("shareFb", UnityApiAbsent.calls);

		bool watched = false;
		AdVedioCallBack.Instance.SetCallback(() => watched = true);
		ads.ShowVideoIcon("doublereward_icon", "20", 50, 50, 100, 100, false);
		// A tap at (10, 10) does not start the video; a tap at (640, 360), the centre of the
		// 1280x720 screen, does. The watched callback runs one frame later.
		Tap(10, 10);
		Assert.DoesNotContain("showVideo 20", UnityApiAbsent.calls);
		Tap(640, 360);
		Assert.Contains("showVideo 20", UnityApiAbsent.calls);
		Host.Frame();
		Assert.True(watched);

		// Hiding the icon clears the shown flag that the SDK record keeps.
		ads.HiddenVideoIcon();
		Assert.False(UnityApiAbsent.iconShown);
	}

	[Fact] // A tap beside a "pop" icon hides it; beside another icon it stays.
	public void TapBesideAPopIconHidesIt()
	{
		Adunion4Unity.Instance.ShowVideoIcon("doublereward_icon", "20", 50, 50, 100, 100, false);
		Tap(10, 10);
		Assert.True(UnityApiAbsent.iconShown);
		Adunion4Unity.Instance.ShowVideoIcon("quintupleReward_pop", "21", 50, 50, 100, 100, false);
		Tap(10, 10);
		// The non-pop icon stays shown after the stray tap, while the "_pop" icon is hidden by the
		// same tap.
		Assert.False(UnityApiAbsent.iconShown);
	}

	[Fact]
	public void PaymentChargesTheSkuIndexAndOnlyAPaidAnswerActs()
	{
		string paid = null;
		AdPayCallback.Instance.SetCallback(s => paid = s);
		Adunion4Unity.Instance.Pay("sku_warplanes_remove_ads");
		Adunion4Unity.Instance.Pay("unknown_sku");
		// GetRange(2, 2) skips the two start-up entries. The known sku is charged with index 19
		// and the unknown one with index 0.
		Assert.Equal(new[] { "doCharge 19 sku_warplanes_remove_ads", "doCharge 0 unknown_sku" }, UnityPayAbsent.calls.GetRange(2, 2));
		Host.Frame();
		// Asking to pay grants nothing by itself; only the SDK's answer does.
		Assert.Null(paid);
		Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));

		// A paid answer for the remove-ads sku runs the callback and sets NoAds. The same answer
		// naming another sku calls back nothing.
		AdPayCallback.Instance.handleResult("1,19,sku_warplanes_remove_ads");
		Assert.Equal("sku_warplanes_remove_ads", paid);
		Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
		paid = null;
		AdPayCallback.Instance.handleResult("1,19,again");
		Assert.Null(paid);
	}

	[Fact]
	public void RewardedVideoRunsTheCallbackOnlyOnOne()
	{
		int n = 0;
		AdVedioCallBack.Instance.SetCallback(() => n++);
		// Only "1" counts as watched; "0" and an empty answer leave the callback unrun.
		AdVedioCallBack.Instance.handleResult("0");
		AdVedioCallBack.Instance.handleResult("");
		AdVedioCallBack.Instance.handleResult("1");
		Assert.Equal(1, n);
	}

	[Fact]
	public void WatchedVideosAdvanceTheFreePlaneCountersAndGiveThePlane()
	{
		var cb = AdVedioCallBack.Instance;
		int planes = Player.GetPlanesCount(), hangars = Player.structures[0];
		cb.ShowDelayIcon(AdVedioCallBack.IconType.getPlane);
		Host.Frame();
		Assert.Equal("freePlane000_pop", UnityApiAbsent.iconName);

		// The first watch on the EN counter gives a plane at once, along with one more hangar, and
		// announces it.
		cb.handleResult("1");
		Assert.Equal(1, cb.plane00);
		Assert.Equal(planes + 1, Player.GetPlanesCount());
		Assert.Equal(hangars + 1, Player.structures[0]);
		Assert.Contains("showAlertDialog Get Ef__Spitfire_V !", UnityApiAbsent.calls);

		// On this counter two watches only raise plane01 to 2 and update the icon name; the plane
		// comes with the third.
		cb.ShowFreePlane0();
		cb.handleResult("1");
		cb.handleResult("1");
		Assert.Equal(2, cb.plane01);
		Assert.Equal("freePlane012_pop", UnityApiAbsent.iconName);
		Assert.Equal(planes + 1, Player.GetPlanesCount());
		cb.handleResult("1");
		Assert.Equal(planes + 2, Player.GetPlanesCount());
	}

	[Fact] // Icons by type; a cancelled delayed icon is never shown.
	public void DelayedIconsShowByTypeUnlessCancelled()
	{
		var cb = AdVedioCallBack.Instance;
		cb.ShowDelayIcon(AdVedioCallBack.IconType.premiumMode);
		// Cancelling before the frame on which the icon would appear keeps it from ever showing.
		cb.CancelShowDelayIcon();
		Host.Frame();
		Assert.False(UnityApiAbsent.iconShown);
		cb.ShowDelayIcon(AdVedioCallBack.IconType.silverCoins);
		Host.Frame();
		Assert.Equal("silverCoins_icon", UnityApiAbsent.iconName);
	}

	[Fact] // Nations without free planes (US) show no icon; RUS and GER have their own counters.
	public void FreePlanesFollowTheNation()
	{
		var cb = AdVedioCallBack.Instance;
		Player.Load("US");
		cb.ShowDelayIcon(AdVedioCallBack.IconType.getPlane);
		Host.Frame();
		Assert.False(UnityApiAbsent.iconShown);
		Player.Load("GER");
		cb.ShowDelayIcon(AdVedioCallBack.IconType.getPlane);
		Host.Frame();
		Assert.Equal("freePlane200_pop", UnityApiAbsent.iconName);
		// A watch while GER is loaded raises plane20 and leaves the EN counter plane00 at 0.
		cb.handleResult("1");
		Assert.Equal(1, cb.plane20);
		Assert.Equal(0, cb.plane00);
	}

	[Fact]
	public void DailyBonusIsDueUntilItIsTaken()
	{
		// A fresh game counts as a new day until SetBonusDay records the bonus as taken.
		Assert.True(Adunion4Unity.Instance.IsBoundNewDay());
		Adunion4Unity.Instance.SetBonusDay();
		Assert.False(Adunion4Unity.Instance.IsBoundNewDay());
	}
}
