/*
 * Tests the base scene: ad pacing and the rewarded-video window, the start loader's routing by
 * finished missions, base-menu views and windows, building purchases and prices, base buttons,
 * booster tags and the bank that moves gold between nations. Each test wires the game's components
 * by hand on new GameObjects, often inactive so fields are set before Awake, then drives them with
 * Host.Frame, Host.Frames and SendMessage. The game keeps its state in statics, so this class
 * captures Console.Out and the bank commission when it is constructed and restores them in
 * Dispose. When a test called Config, Dispose also clears the downloaded config values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using CodeStage.AntiCheat.ObscuredTypes;
using com.sdkUnity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Ads, start and base.</summary>
public class BaseTests : GameTest, IDisposable
{
	/// <summary>
	/// Captured so that Dispose can put it back after StartRoutesByFinishedMissions redirects
	/// Console output into a StringWriter to read the log.
	/// </summary>
	readonly TextWriter stdout = Console.Out;
	/// <summary>
	/// BankWithoutCommission sets this static to 0, and Dispose writes the captured value back so
	/// later tests see the normal 10%.
	/// </summary>
	readonly int commission = Premium.bankNationsExchangeCommisionPercent;
	/// <summary>
	/// Set only by Config, so Dispose touches the downloaded config only in tests that changed it.
	/// </summary>
	bool config;

	public void Dispose()
	{
		Console.SetOut(stdout);
		Premium.bankNationsExchangeCommisionPercent = commission;
		if (config) GameConfig.SetDownloadedValues(new Dictionary<string, string>());
	}

	void Config(string key, string value)
	{
		config = true;
		// Each call passes a dictionary holding only this key, so a test switches a value by
		// calling Config again, as InterstitialPacing does with the delay.
		GameConfig.SetDownloadedValues(new Dictionary<string, string> { { key, value } });
	}

	/// <summary>
	/// The parent is set before SetActive, so passing active false gives an object that starts
	/// hidden, as the reward window and the promo button need.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Unix seconds, the form in which the tests write the BoosterEnd_ and PremiumModeEnd prefs as
	/// now plus a duration.
	/// </summary>
	static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
	static string Scene() { return SceneManager.GetActiveScene().name; }

	/// <summary>
	/// Builds a UI camera at z = -10 with MUI_Input and an AdsManager whose reward window starts
	/// hidden and holds Yes, No and Close children, then runs one frame before the manager is used.
	/// </summary>
	AdsManager Ads()
	{
		var cam = Go("UICam");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<MUI_Input>();
		var ads = Add<AdsManager>();
		ads.rewardWindow = Go("RewardWindow", null, false);
		ads.rewardWindowText = Text(ads.rewardWindow);
		ads.rewardWindowButtonYes = Go("Yes", ads.rewardWindow);
		ads.rewardWindowButtonNo = Go("No", ads.rewardWindow);
		ads.rewardWindowButtonClose = Go("Close", ads.rewardWindow);
		Host.Frame();
		return ads;
	}

	/// <summary>
	/// ColorSetup comes first because BaseMenu sets styles on it. The second base position sits at
	/// x = 5, which is where Hangar is expected to move the camera.
	/// </summary>
	static BaseMenu Menu(out GameObject boosters, out GameObject utils, out GameObject promo)
	{
		Colors();
		var m = Inactive<BaseMenu>(out GameObject g);
		m.basePos = new[] { Go("Pos0").transform, Go("Pos1").transform };
		m.basePos[1].position = new Vector3(5, 0, 0);
		m.outside = Go("Outside").transform;
		m.missionGenerator = Add<MissionGenerator>();
		m.hideBoostersButtons = new[] { boosters = Go("Boosters") };
		m.hideUtilsButtons = new[] { utils = Go("Utils") };
		m.buttonPremiumStorePromo = promo = Go("Promo", null, false);
		g.SetActive(true);
		return m;
	}

	/// <summary>
	/// Built inactive and then activated, so the name, price and progress are already filled in
	/// when Tag returns and a test reads tmN and tmP at once.
	/// </summary>
	static BuildingTag Tag(eBuilding type, bool gold)
	{
		var b = Inactive<BuildingTag>(out GameObject g);
		b.type = type;
		b.useGold = gold;
		b.tmN = Text(g);
		b.tmP = Text(g);
		b.progress = g.AddComponent<Renderer>();
		b.btn = Go("Btn", g);
		g.SetActive(true);
		return b;
	}

	// To 100, to 10, from 100, from 10 (each "+" normal or "-" greyed), then the bank's value.
	static ResourcesMenu Bank(out TextMesh[] t, out Func<string> values)
	{
		var m = Add<ResourcesMenu>();
		// The out parameter t cannot be captured by the values lambda, so the local tm holds the
		// same array for it.
		var tm = t = Array.ConvertAll(new int[6], i => Text(m.gameObject));
		m.transferToNationsBankValue_100 = t[0];
		m.transferToNationsBankValue_10 = t[1];
		m.transferFromNationsBankValue_100 = t[2];
		m.transferFromNationsBankValue_10 = t[3];
		m.nationsBankDescription = t[4];
		m.nationsBankCurrentValue = t[5];
		// Black is the mark that values() reads: a button text in this colour gets "-", any other
		// gets "+". For example, "100+ 10+ 100- 0- 0" means both transfers into the bank are
		// possible, neither transfer out is, and the bank holds 0.
		m.colorTransferImpossible = Color.black;
		values = () => string.Join(" ", Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => tm[i].text + (tm[i].color == Color.black ? "-" : "+"))) + " " + tm[5].text;
		Host.Frame();
		return m;
	}

	[Fact]
	public void RewardedVideoThroughTheWindowAndTheVideoPath()
	{
		var a = Ads();
		var got = new List<string>();
		Action<bool, eRewardType, int, int> cb = (ok, id, p1, p2) => got.Add(ok + " " + id + " " + p1 + " " + p2);
		// The confirm window shows Yes and No but not Close, carries the message, and sits at z =
		// -9, one unit in front of the UI camera at -10.
		AdsManager.ShowRewardedVideoWithConfirmMessage("Watch?", eRewardType.gold, 5, 7, cb);
		Assert.True(a.rewardWindow.activeSelf && a.rewardWindowButtonYes.activeSelf && a.rewardWindowButtonNo.activeSelf);
		Assert.False(a.rewardWindowButtonClose.activeSelf);
		Assert.Equal("Watch?", a.rewardWindowText.text);
		Assert.Equal(-9f, a.rewardWindow.transform.position.z);
		// Yes closes the window within two frames, calls back once with true and the reward type
		// and both numbers, and stores the time of the video, which must lie within 5 seconds of
		// now.
		a.SendMessage("OnRewardWindowYes");
		Host.Frames(2);
		Assert.False(a.rewardWindow.activeSelf);
		Assert.Equal(new[] { "True gold 5 7" }, got);
		Assert.InRange((DateTime.Now - DateTime.Parse(ObscuredPrefs.GetString("RewardedVideoLastTime"))).TotalSeconds, 0, 5);

		// After No, even a rewarded show run straight from the ad SDK must not call back again:
		// got still holds only the first entry.
		AdsManager.ShowRewardedVideoWithConfirmMessage("Again?", eRewardType.silver, 1, 1, cb);
		a.SendMessage("OnRewardWindowNo");
		AdinCube.Rewarded.Show();
		Host.Frames(2);
		Assert.False(a.rewardWindow.activeSelf);
		Assert.Single(got);

		// The thanks message is a one-button form: only Close is shown, and it alone hides the
		// window.
		AdsManager.ShowVideoRewardedMessage("Thanks");
		Assert.True(a.rewardWindowButtonClose.activeSelf);
		Assert.False(a.rewardWindowButtonYes.activeSelf || a.rewardWindowButtonNo.activeSelf);
		a.SendMessage("OnRewardWindowClose");
		Assert.False(a.rewardWindow.activeSelf);

		// The direct path goes through the SDK bridge, and the callback arrives only after the
		// next frame.
		AdsManager.ShowRewardedVideo(eRewardType.premiumModeDay, 1, 2, cb);
		Assert.Contains("showVideo 24", UnityApiAbsent.calls);
		Host.Frame();
		Assert.Equal(new[] { "True gold 5 7", "True premiumModeDay 1 2" }, got);
	}

	[Fact] // Interstitials: from 6 missions, once the delay has passed; none with removed ads or a delay of 0.
	public void InterstitialPacing()
	{
		Config("InterstitialDelaySec", "1");
		Ads();
		// A call counts as shown when the last full-screen ad time is less than 5 seconds old
		// afterwards. The checks before the successful one therefore also prove that no refused
		// call recorded a time.
		Func<bool> shown = () => { AdsManager.ShowFullScreenAd(); return (DateTime.Now - AdsManager.GetLastFullScreenAdTime()).TotalSeconds < 5; };
		Player.finishedMissions = 6;
		Assert.True(AdinCube.Interstitial.IsReady());
		Assert.False(shown());
		// 1.1 s passes the 1 s delay, so each later refusal comes from the mission count, NoAds or
		// the delay of 0, not from pacing.
		Thread.Sleep(1100);
		Player.finishedMissions = 5;
		Assert.False(shown());
		Player.finishedMissions = 6;
		PlayerPrefs.SetInt("NoAds", 1);
		Assert.False(shown());
		PlayerPrefs.DeleteKey("NoAds");
		Config("InterstitialDelaySec", "0");
		Assert.False(shown());
		Config("InterstitialDelaySec", "1");
		Assert.True(shown());
		// The interstitial that was just shown is not ready again until the next frame, and a call
		// made in between leaves the last ad time unchanged.
		Assert.False(AdinCube.Interstitial.IsReady());
		Host.Frame();
		Assert.True(AdinCube.Interstitial.IsReady());
		DateTime last = AdsManager.GetLastFullScreenAdTime();
		AdsManager.ShowFullScreenAd();
		Assert.Equal(last, AdsManager.GetLastFullScreenAdTime());
	}

	[Fact]
	public void StartRoutesByFinishedMissions()
	{
		var log = new StringWriter();
		// The loader's radio and ad activity is read from the console log, and Dispose restores
		// the console.
		Console.SetOut(log);
		Player.finishedMissions = 0;
		var l = Inactive<BaseLoaderFromMenu>(out GameObject g);
		l.tm = new[] { Text(g), Text(g) };
		l.startButton = Go("Start");
		var mg = g.AddComponent<MissionGenerator>();
		var camp = Add<CampaignTemplate>();
		// One mission with one tank task. Of the two locations, only the second has tanks set, and
		// MissionGenerator is expected to pick index 1.
		var mission = Go("Mission", camp.gameObject).AddComponent<MissionTemplate>();
		Go("Task", mission.gameObject).AddComponent<TaskTemplate>().eType = eqType.tank;
		var loc = Add<Location>();
		loc.tanks = true;
		var nc = Add<NationCampaign>();
		var country = Add<Country>();
		country.countryID = 7;
		nc.attackRegions = nc.defendRegions = new[] { country.gameObject };
		mg.campaigns = new[] { camp };
		mg.locations = new[] { Add<Location>(), loc };
		mg.nations = new[] { nc, nc, nc, nc, nc };
		g.SetActive(true);
		// Until its first frame the loader shows neither the start button nor the first text.
		Assert.False(l.startButton.activeSelf || l.tm[0].gameObject.activeSelf);
		Host.Frame();
		Assert.Equal(Trl.Get("t_IntroEN"), l.tm[1].text);
		Assert.True(l.tm[0].gameObject.activeSelf);
		Assert.False(l.startButton.activeSelf);
		// With 0 finished missions the intro radio plays, and the start button appears only after
		// these frames. By then the mission, location 1 and country 7 are chosen and MUI_data_1 is
		// 1.
		Host.Frames(200);
		Assert.Contains("+++ Radio play EN/Intro/IntroEN", log.ToString());
		Assert.True(l.startButton.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("MUI_data_1"));
		Assert.Same(mission, MissionGenerator.missionT);
		Assert.Equal(1, MissionGenerator.locationID);
		Assert.Equal(7, MissionGenerator.countryID);
		g.SendMessage("StartNow");
		Host.Frame();
		Assert.Equal("mission", Scene());

		// BaseLoader routes a player with 0 finished missions to chooseNation without a
		// full-screen ad. With 2 finished missions it goes to base, asks for the ad and leaves the
		// free-plane icon name set.
		Add<BaseLoader>();
		Host.Frames(3);
		Assert.Equal("chooseNation", Scene());
		Assert.DoesNotContain("Ads: ShowFullScreenAd", log.ToString());
		Player.finishedMissions = 2;
		Add<BaseLoader>();
		Host.Frames(3);
		Assert.Equal("base", Scene());
		Assert.Contains("+++ Ads: ShowFullScreenAd", log.ToString());
		Assert.Equal("freePlane000_pop", UnityApiAbsent.iconName);
	}

	[Fact]
	public void BaseMenuViewsWindowsAndPromo()
	{
		// premiumStoreOpened is a private static that outlives each test, so it is cleared by
		// reflection; otherwise the promo button would stay hidden.
		typeof(BaseMenu).GetField("premiumStoreOpened", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Config("IAPPromotion", "1");
		var cam = Add<BaseCamera>();
		var m = Menu(out GameObject boosters, out GameObject utils, out GameObject promo);
		Assert.Equal(2, ColorSetup.colorStyle);
		Assert.False(BaseMenu.hangarView);
		// Hangar switches the colour style from 2 to 0, sets hangarView and moves the camera to
		// the second base position, keeping z at -10.
		m.Hangar();
		Assert.Equal(0, ColorSetup.colorStyle);
		Assert.True(BaseMenu.hangarView);
		Assert.Equal(new Vector3(5, 0, -10), cam.transform.position);
		Host.Frames(5);
		Assert.Equal(1, Player.finishedMissions);
		Assert.Equal(1, m.outside.childCount);
		Assert.True(promo.activeSelf);
		// Opening the premium store hides the promo button that IAPPromotion 1 had shown.
		m.OnOpenedPremiumStore();
		Assert.False(promo.activeSelf);

		Inactive<BaseWindow>(out GameObject w1);
		// w1 hides both button groups. w2 hides only the boosters, so once w1 closes the utils
		// come back while the boosters wait for w2 to close as well.
		Inactive<BaseWindow>(out GameObject w2).hideUtilsButtons = false;
		w1.SetActive(true);
		w2.SetActive(true);
		Assert.False(boosters.activeSelf || utils.activeSelf);
		Assert.True(BaseMenu.IsOpenedAnyBaseWindow());
		w1.SetActive(false);
		Assert.False(boosters.activeSelf);
		Assert.True(utils.activeSelf);
		w2.SetActive(false);
		Assert.True(boosters.activeSelf);
		Assert.False(BaseMenu.IsOpenedAnyBaseWindow());
	}

	[Fact] // Deleting the nation's save takes two yeses in the message box.
	public void DeleteSaveNeedsBothConfirmations()
	{
		var m = Menu(out _, out _, out _);
		var box = Box();
		// Each answer presses Yes or not, closes the box and runs 70 frames so that the next step
		// of the dialog can open.
		Action<bool> answer = yes => { if (yes) box.SendMessage("Yes"); box.gameObject.SetActive(false); Host.Frames(70); };
		// Gold goes from 100 to 1000 and is saved, so 100 after the second yes shows that the
		// nation's save was deleted, along with the Save_EN key.
		Player.AddGold(900);
		Player.Save();
		m.SendMessage("OnDeleteSave");
		Assert.Equal(Trl.Get("tDeleteCurrentNationSaveWarningInfo1") + "\n\n", box.tm.text);
		answer(true);
		Assert.Equal(Trl.Get("tDeleteCurrentNationSaveWarningInfo2") + "\n\n", box.tm.text);
		// A No at the second question closes the box and keeps the gold at 1000.
		answer(false);
		Assert.False(MessageBox.IsOpen());
		Assert.Equal(1000, Player.GetGold());
		m.SendMessage("OnDeleteSave");
		answer(true);
		answer(true);
		Assert.Equal("menu", Scene());
		Assert.Equal(100, Player.GetGold());
		Assert.False(PlayerPrefs.HasKey("Save_EN"));
	}

	[Fact]
	public void BuildingsShowAsBuiltAndBuildWithSilverOrGold()
	{
		var box = Box();
		// Mission.on is turned off before the structures appear; with one hangar owned, only the
		// first of the three hangar objects stays active after 5 frames.
		Mission.on = false;
		Add<BaseStructures>();
		var hangars = Array.ConvertAll(new int[3], i => Add<BaseStructure>().gameObject);
		Host.Frames(5);
		Assert.Equal(new[] { true, false, false }, Array.ConvertAll(hangars, h => h.activeSelf));
		var silver = Tag(eBuilding.hangar, false);
		Assert.Equal("1x Hangar", silver.tmN.text);
		Assert.Equal("60", silver.tmP.text);
		// Built with silver: 300 - 60 leaves 240 and the count goes to 2. The second hangar object
		// is shown and the next price reads 70.
		silver.SendMessage("Build");
		Assert.Equal(240, Player.GetSilver());
		Assert.Equal(2, Player.structures[0]);
		Assert.True(hangars[1].activeSelf);
		Assert.Equal("2x Hangar", silver.tmN.text);
		Assert.Equal("70", silver.tmP.text);

		var gold = Tag(eBuilding.workshop, true);
		gold.SendMessage("Build");
		Assert.Equal(50, Player.GetGold());
		// The first workshop costs 50 of the 100 gold. The second try finds 50 too little: gold
		// and count stay, and the message box opens with its buy-gold button (index 4) shown.
		gold.SendMessage("Build");
		Assert.Equal(50, Player.GetGold());
		Assert.Equal(1, Player.structures[1]);
		Assert.True(MessageBox.IsOpen());
		Assert.Equal(Trl.Get("t_NotEnoughGold") + "\n\n", box.tm.text);
		Assert.True(box.buttons[4].activeSelf);
	}

	[Fact] // Building prices: the count raises them, the booster halves them, each skill level takes 5% off; balloons are capped.
	public void BuildingPricesAndCaps()
	{
		Player.structures[0] = 2;
		Player.skills[2] = 4;
		var tag = Tag(eBuilding.hangar, false);
		// Two hangars cost 70 (see the previous test); skill level 4 takes 4 × 5% off, 70 × 0.8 =
		// 56.
		Assert.Equal("56", tag.tmP.text);
		// An active booster 0 for an hour halves the price to 28, so silver drops to 272. The next
		// price, 32, is half of 64.
		PlayerPrefs.SetString("BoosterEnd_0", (Now() + 3600).ToString());
		tag.SendMessage("Build");
		Assert.Equal(300 - 28, Player.GetSilver());
		Assert.Equal("32", tag.tmP.text);
		Player.structures[1] = 2;
		Player.repairsDone = 1;
		// Two workshops and one repair give a progress value of 0.5 on the progress renderer's own
		// material.
		Assert.Equal(0.5f, Tag(eBuilding.workshop, false).progress.material.GetFloat("_progress"));

		Add<BaseStructures>();
		Add<BaseStructure>().type = eBuilding.baloon;
		Host.Frame();
		// With one balloon structure in the scene, a count of 3 is cut back to 1 when the tag is
		// made. The label shows 1/1 and the build button is hidden.
		Player.structures[4] = 3;
		var b = Tag(eBuilding.baloon, false);
		Assert.Equal("1/1x Balloon", b.tmN.text);
		Assert.Equal(1, Player.structures[4]);
		Assert.False(b.btn.activeSelf);
	}

	[Fact]
	public void CostCounterAndTheNationsVehicle()
	{
		var tm = Text();
		tm.gameObject.AddComponent<BaseCostCounter>();
		Host.Frame();
		// The counter shows three lines; adding one pilot changes them from 30, 0, 0/0 to 35, 0,
		// 0/1.
		Assert.Equal("30\n0\n0/0", tm.text);
		var p = new Pilot();
		p.Init(ePilotSkill.pilotType);
		Player.AddPilot(p);
		Host.Frame();
		Assert.Equal("35\n0\n0/1", tm.text);

		Mission.on = Mission.missionParametersCreating = Mission.missionIconsCreating = Mission.missionStructuresCreating = false;
		var army = Add<ArmyManager>();
		// Only index 1 of each side is filled; the vehicle is expected to clone the entry at that
		// index on the en side.
		army.us = new[] { null, Go("UsTank") };
		army.en = new[] { null, Go("EnTank") };
		army.en[1].AddComponent<Hull>();
		var v = Inactive<BaseVehicle>(out GameObject g);
		v.type = eqType.tank;
		v.addFactory = true;
		v.track = Add<Track>();
		var r = g.AddComponent<Renderer>();
		g.transform.position = new Vector3(1, 2, 3);
		g.SetActive(true);
		// The clone is a child of the vehicle at its position, is friendly and an objective, gets
		// a Factory and a TrackVehicle bound to v.track, and the vehicle's own renderer is turned
		// off.
		GameObject car = g.transform.GetChild(0).gameObject;
		Assert.Equal("EnTank(Clone)", car.name);
		Assert.Equal(new Vector3(1, 2, 3), car.transform.position);
		Assert.Equal(eParty.friend, car.GetComponent<Hull>().party);
		Assert.True(car.GetComponent<Hull>().objective);
		Assert.True(car.GetComponent<Factory>());
		Assert.Same(v.track, car.GetComponent<TrackVehicle>().track);
		Assert.False(r.enabled);
		// Reactivating must not add a second clone: the child count stays 1.
		g.SetActive(false);
		g.SetActive(true);
		Assert.Equal(1, g.transform.childCount);
	}

	[Fact]
	public void BaseButtonsLabelOrHide()
	{
		Func<BaseButton.eButtonType, eTutorial, BaseButton> btn = (t, req) =>
		{
			var b = Add<BaseButton>();
			b.buttonType = t;
			b.requiredTutorial = req;
			b.label = Text(b.gameObject);
			b.progressBar = b.gameObject.AddComponent<Renderer>();
			return b;
		};
		// Labels are refreshed when a button is enabled, so reopen toggles the object to make it
		// recompute.
		Action<BaseButton> reopen = b => { b.gameObject.SetActive(false); b.gameObject.SetActive(true); };
		Player.finishedMissions = 10;
		PlayerPrefs.SetInt("BankNations", 1234);
		// A button whose required tutorial is not done hides itself on its first frame.
		var locked = btn(BaseButton.eButtonType.achievements, eTutorial.pilots);
		var ach = btn(BaseButton.eButtonType.achievements, eTutorial.none);
		var dc = btn(BaseButton.eButtonType.dailyChallange, eTutorial.none);
		var bank = btn(BaseButton.eButtonType.bank, eTutorial.none);
		var pm = btn(BaseButton.eButtonType.premiumMode, eTutorial.none);
		Host.Frame();
		Assert.False(locked.gameObject.activeSelf);
		Assert.Equal("Achievements\n15%", ach.label.text);
		Assert.Equal("Daily challenge\n0%", dc.label.text);
		Assert.Equal("Bank\n1234 gold", bank.label.text);
		Assert.Equal("Premium mode\nOff", pm.label.text);

		Premium.BuildStructure();
		// 2 days, 3 hours and 30 minutes remain; the label shows days and hours only, as 2d 3h.
		PlayerPrefs.SetString("PremiumModeEnd", (Now() + 2 * 86400 + 3 * 3600 + 1800).ToString());
		reopen(dc);
		reopen(pm);
		// One structure built gives 33%, and the progress bar's alpha is set to the same fraction,
		// 1/3. After three, the daily challenge button hides.
		Assert.Equal("Daily challenge\n33%", dc.label.text);
		Assert.Equal(1 / 3f, dc.progressBar.material.GetColor("_Color").a, 3);
		Assert.Equal("Premium mode\n2d 3h", pm.label.text);
		Premium.BuildStructure();
		Premium.BuildStructure();
		reopen(dc);
		Assert.False(dc.gameObject.activeSelf);
	}

	[Fact]
	public void BoosterTagShowsAnActiveBoosterAndTheWindowDescribesIt()
	{
		var tag = Add<BoosterTag>();
		tag.booster = eBooster.surgeon;
		tag.icon = Go("Icon", tag.gameObject).AddComponent<Renderer>();
		tag.tm = Text(tag.gameObject);
		Host.Frame();
		Assert.False(tag.icon.gameObject.activeSelf || tag.tm.gameObject.activeSelf);
		// 5 h 10 min 30 s remain, and the tag shows hours and minutes, as 5h 10m.
		PlayerPrefs.SetString("BoosterEnd_3", (Now() + 5 * 3600 + 630).ToString());
		Host.Frame();
		Assert.True(tag.icon.gameObject.activeSelf);
		Assert.Equal("5h 10m", tag.tm.text);
		// Tokens.booster is set to another booster before the click, so the window describing the
		// surgeon shows that the click put the tag's booster in its place.
		Tokens.booster = eBooster.dc;
		tag.SendMessage("Click");

		var w = Inactive<BoosterWindow>(out GameObject g);
		w.icon = g.AddComponent<Renderer>();
		w.tm = Text(g);
		w.tmD = Text(g);
		g.SetActive(true);
		Assert.Equal("Surgeon", w.tm.text);
		Assert.Equal("Wounded pilots are healed at once.\n5h 10m left", w.tmD.text);
		// An end time of 0 ends the booster, and the tag hides its text on the next frame.
		PlayerPrefs.SetString("BoosterEnd_3", "0");
		Host.Frame();
		Assert.False(tag.tm.gameObject.activeSelf);
	}

	[Fact]
	public void ResourcesMenuMovesGoldBetweenNations()
	{
		var m = Bank(out TextMesh[] t, out Func<string> values);
		// With the 10% commission the help text gets an extra line naming it.
		Assert.Equal(Trl.Get("tBankNationsGoldExchangeHelp1") + "\nThe bank keeps 10% of the gold you put in.", t[4].text);
		Assert.Equal("100+ 10+ 100- 0- 0", values());
		m.SendMessage("OnTransferGoldToBank_100");
		// Putting 100 in leaves gold 0 and the bank 90, with 10% kept. Both transfers in are
		// greyed, the transfer of 100 out is greyed because 90 < 100, and the 10 out is possible.
		// The EN save is written at once.
		Assert.Equal("100- 0- 100- 10+ 90", values());
		Assert.Contains("gold=0;", PlayerPrefs.GetString("Save_EN"));

		// The bank belongs to no single nation: after loading US the same 90 is there, while the
		// US gold is back to 100.
		Player.Load("US");
		m.gameObject.SetActive(false);
		Assert.False(ResourcesMenu.isOpen);
		m.gameObject.SetActive(true);
		Assert.Equal("100+ 10+ 100- 10+ 90", values());
		// Taking 100 out of 90 does nothing, while taking 10 out moves the gold to 110 and the
		// bank to 80.
		m.SendMessage("OnTransferGoldFromBank_100");
		Assert.Equal(90, Player.GetBankNationsExchangeGold());
		m.SendMessage("OnTransferGoldFromBank_10");
		Assert.Equal(110, Player.GetGold());
		Assert.Equal("100+ 10+ 100- 10+ 80", values());
	}

	[Fact] // Without a commission the help has no commission line and all the gold goes in; the "10" moves what is held.
	public void BankWithoutCommission()
	{
		Premium.bankNationsExchangeCommisionPercent = 0;
		Player.AddGold(-93);
		var m = Bank(out TextMesh[] t, out Func<string> values);
		Assert.Equal(Trl.Get("tBankNationsGoldExchangeHelp1"), t[4].text);
		// Gold is 100 - 93 = 7, so the transfer of 100 in is greyed and the 10 button offers 7.
		Assert.Equal("100- 7+ 100- 0- 0", values());
		m.SendMessage("OnTransferGoldToBank_10");
		// The first call moves all 7 with nothing kept. The second call finds no gold and changes
		// nothing.
		m.SendMessage("OnTransferGoldToBank_10");
		Assert.Equal(0, Player.GetGold());
		Assert.Equal(7, Player.GetBankNationsExchangeGold());
	}
}
