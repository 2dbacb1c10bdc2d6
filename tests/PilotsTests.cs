/*
 * Tests the pilots window, the message box, the nurse, the paint list, plane tags and the premium
 * window. Each component is built by hand on test objects, driven with SendMessage calls and frame
 * steps, and then checked through its text, active flags, gold and saved strings. Small helpers
 * build the parts: a priced plane with seat skills, the pilots window with its tag prefab, and a
 * digit string of active flags. Game state sits in statics such as Player, Tutorial and
 * PlayerPrefs, so each test sets the tutorial step or a timed PlayerPrefs entry before it acts.
 * Host.Frames advances frames so that work done on activation or update has run before the
 * asserts.
 */
using System;
using System.Linq;
using com.sdkUnity;
using pay.unity;
using UnityEngine;
using Xunit;

/// <summary>Pilots, message box, nurse, paint, plane tags and premium mode.</summary>
public class PilotsTests : GameTest
{
	/// <summary>
	/// Returns the Unix time s seconds from now as a string, the form the timed PlayerPrefs entries
	/// are stored in. In(3600) ends an hour ahead and In(-1) ended a second ago.
	/// </summary>
	static string In(long s) { return (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + s).ToString(); }
	/// <summary>
	/// Builds one digit per object, 1 if active and 0 if not. Five buttons with only the first
	/// shown give "10000".
	/// </summary>
	static string On(GameObject[] g) { return string.Concat(g.Select(o => o.activeSelf ? "1" : "0")); }
	static Pilot P(ePilotSkill k) { var p = new Pilot(); p.Init(k); return p; }
	static GameObject Child(GameObject parent, string name = "o")
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
	static GameObject[] Objs(GameObject parent, int n) { return Enumerable.Range(0, n).Select(i => Child(parent)).ToArray(); }

	/// <summary>
	/// The price of 125 is what an unowned tag shows once the player owns a plane, and a booster
	/// turns it into 62.
	/// </summary>
	static GameObject Plane(string id, params ePilotSkill[] seats)
	{
		var go = new GameObject(id);
		go.AddComponent<Renderer>();
		var pb = go.AddComponent<PlaneBody>();
		pb.pilotType = seats;
		pb.price = 125;
		return go;
	}

	// The pilots window with its tag prefab (PilotInfoTag) in a list.
	static MenuPilots Menu(out GameObject list)
	{
		// Every field is filled before the object is activated at the end, so the set-up that runs
		// on activation sees them.
		var m = Inactive<MenuPilots>(out GameObject go);
		list = Child(go, "list");
		var t = Child(list, "tag");
		t.SetActive(false);
		t.AddComponent<Renderer>();
		var tag = t.AddComponent<PilotInfoTag>();
		tag.tmN = Text(t); tag.tmA = Text(t); tag.tmP = Text(t); tag.tmB = Text(t);
		// The four progress renderers sit at x 0 to 3, so a later assert can tell by position
		// where the first one ended up.
		tag.progress = Enumerable.Range(0, 4).Select(i => { var r = Add<Renderer>(t); r.transform.localPosition = new Vector3(i, 0, 0); return r; }).ToArray();
		m.icon = t;
		m.trainWindow = new GameObject("train");
		m.hangarWindow = new GameObject("hangar");
		m.baseWindow = new GameObject("base");
		foreach (GameObject w in new[] { m.trainWindow, m.hangarWindow, m.baseWindow })
			w.SetActive(false);
		m.buttonShowRecruit = Child(go);
		m.infoSkillsDescr = new[] { Text(Child(go)) };
		// The text starts as a key. Right after the window is built it reads "Pilot", which shows
		// the window translates it on activation.
		m.infoSkillsDescr[0].text = "tPilotSkillDescr_0";
		go.SetActive(true);
		return m;
	}

	[Fact]
	public void PilotsAreListedSeatedTrainedAndRecruited()
	{
		// At step 100 recruits cost gold and the nurse speaks, as the other tests show. Steps 57
		// and 99 change both of these.
		Tutorial.step = 100;
		var plane = Plane("Ef__Spitfire_V", ePilotSkill.pilotType, ePilotSkill.gunnerType);
		Player.AddPlayerPlane(new PlayerPlane { prefabID = plane.name });
		Pilot pilot = P(ePilotSkill.pilotType), gunner = P(ePilotSkill.gunnerType);
		pilot.skills[2] = 1;
		Player.AddPilot(pilot);
		Player.AddPilot(gunner);
		PlayerPlanes.LoadPlane(plane);

		var seats = Inactive<PilotsInPlane>(out GameObject sgo);
		var seat = new GameObject("seat");
		seat.AddComponent<Renderer>();
		var pb = seat.AddComponent<PilotButton>();
		pb.icon = Add<Renderer>(seat);
		pb.hand = Child(seat);
		seats.icon = seat;
		sgo.SetActive(true);
		var m = Menu(out GameObject list);
		Assert.Equal("Pilot", m.infoSkillsDescr[0].text);
		Host.Frames(2);
		var sb = sgo.GetComponentsInChildren<PilotButton>();
		Assert.Equal(2, sb.Length);
		// Only the second seat, the gunner seat, is checked. Its icon uses the lower half of the
		// texture, offset 0.5.
		Assert.Equal(0.5f, sb[1].icon.material.mainTextureOffset.y);
		sb[1].SendMessage("Click");
		// Clicking a seat button records that seat as the one to fill. The Assign list below then
		// fills seat 1.
		Assert.Equal(1, PilotsInPlane.seat);

		// Opens the list in a mode, as its buttons do.
		PilotInfoTag[] Open(string mode)
		{
			m.gameObject.SetActive(true);
			m.SendMessage(mode);
			Host.Frames(2);
			return list.GetComponentsInChildren<PilotInfoTag>();
		}
		var tags = Open("Assign");
		Assert.Single(tags);
		Assert.Equal("Assign", tags[0].tmB.text);
		Assert.Equal("Ready", tags[0].tmA.text);
		tags[0].SendMessage("Click");
		// Clicking the only tag puts pilot 0 into seat 1 of the current plane and marks the pilot
		// in plane. It writes the save under Save_EN and hands over from the list to the hangar
		// window.
		Assert.Equal(0, PlayerPlanes.playerPlane.GetPilotID(1));
		Assert.Equal(1, tags[0].progress[0].transform.localPosition.x);
		Assert.Equal(ePilotState.inPlane, pilot.GetState());
		Assert.Contains("Ef__Spitfire_V,0,0,1,-1 0,", PlayerPrefs.GetString("Save_EN"));
		Assert.True(m.hangarWindow.activeSelf);
		Assert.False(m.gameObject.activeSelf);

		tags = Open("Train");
		// The first two tags are the pilots and the rest are recruit slots, so 6 to 8 tags in all.
		Assert.InRange(tags.Length - 2, 4, 6);
		// The gunner comes first and is ready, the seated pilot shows his plane's name, and the
		// third tag is an empty recruit slot.
		Assert.Equal(new[] { "Ready", "Spitfire V", "" }, tags.Take(3).Select(t => t.tmA.text));
		Assert.Equal(new[] { "Train", "Train", "Recruit" }, tags.Take(3).Select(t => t.tmB.text));
		Assert.False(tags[0].tmP.gameObject.activeSelf);
		tags[0].SendMessage("Click");
		Assert.Same(gunner, TrainButton.pilot);
		Assert.Same(gunner, MenuPilots.pilotToTrain);
		Assert.True(m.trainWindow.activeSelf);
		Assert.False(m.gameObject.activeSelf);

		tags = Open("Recruit");
		// The first recruit slot. Its price text is shown and parsed, and the click must take
		// exactly that much gold and add a third pilot.
		var c = tags[2];
		Assert.False(tags[0].tmP.gameObject.activeSelf);
		int gold = Player.GetGold(), price = int.Parse(c.tmP.text);
		Assert.True(c.tmP.gameObject.activeSelf);
		c.SendMessage("Click");
		Assert.Equal(3, Player.GetPilotsCount());
		Assert.Equal(gold - price, Player.GetGold());
		Assert.Equal(price, Player.GetPilot(2).RecruitPrice());
	}

	[Fact] // A recruit is refused without the gold or a room in the barracks; on tutorial step 57 the gold is given.
	public void RecruitNeedsGoldAndRoom()
	{
		var box = Box();
		Tutorial.step = 57;
		PlayerPlanes.LoadPlane(Plane("Ef__Spitfire_V"));
		var m = Menu(out GameObject list);
		m.SendMessage("Recruit");
		Host.Frames(2);
		var t = list.GetComponentInChildren<PilotInfoTag>();
		// The price is read at step 57, before the step changes, so the same tag is clicked in all
		// three cases.
		int price = int.Parse(t.tmP.text);

		Tutorial.step = 100;
		// Leaves the gold one short of the price. With gold 100 and price 80 it adds -21 and
		// leaves 79.
		Player.AddGold(price - 1 - Player.GetGold());
		t.SendMessage("Click");
		Assert.Equal(0, Player.GetPilotsCount());
		Assert.Equal(price - 1, Player.GetGold());
		Assert.Equal("You do not have enough gold.\n\n", box.tm.text);
		// The shortage message also shows button 4, while the room message below shows only button
		// 0.
		Assert.True(box.buttons[4].activeSelf);

		Player.AddGold(1000);
		for (int i = 0; i < 4; i++)
			Player.AddPilot(P(ePilotSkill.gunnerType));
		t.SendMessage("Click");
		Assert.Equal(4, Player.GetPilotsCount());
		Assert.Equal("No room left. Build more barracks.\n\n", box.tm.text);
		Assert.Equal("10000", On(box.buttons));

		// A second barracks gives room for a fifth pilot. With step 57 and zero gold the recruit
		// still goes through and the gold stays 0.
		Player.structures[2] = 2;
		Tutorial.step = 57;
		Player.AddGold(-Player.GetGold());
		t.SendMessage("Click");
		Assert.Equal(5, Player.GetPilotsCount());
		Assert.Equal(0, Player.GetGold());
	}

	[Fact]
	public void MessageBoxShowsEachKindAndAGoldPurchaseClosesIt()
	{
		var box = Box();
		MessageBox.Show("hi");
		Assert.True(MessageBox.IsOpen());
		Assert.Equal("hi\n\n", box.tm.text);
		// The plain box shows only the first button and portrait 3.
		Assert.Equal("10000", On(box.buttons));
		Assert.Equal("0001000", On(box.portraits));
		MessageBox.ShowYesNo("q");
		Assert.Equal("00110", On(box.buttons));
		// Yes sets MessageBox.yes, and opening the next yes/no box clears it back to false.
		box.SendMessage("Yes");
		Assert.True(MessageBox.yes);
		MessageBox.ShowMechanicYesNo("m");
		Assert.False(MessageBox.yes);
		Assert.Equal("0100000", On(box.portraits));
		MessageBox.ShowNurse("n");
		Assert.Equal("1000000", On(box.portraits));
		// With in-app purchases off, the gold box falls back to the single OK button.
		Platform.useIAP = false;
		MessageBox.ShowGoldInApp("g");
		Platform.useIAP = true;
		Assert.Equal("10000", On(box.buttons));

		MessageBox.ShowGoldInApp();
		Assert.Equal("You need more gold.\n\n", box.tm.text);
		// With purchases on, the box shows buttons 1 and 4. Button 4 gets its purchase label only
		// after a frame.
		Assert.Equal("01001", On(box.buttons));
		Host.Frame();
		Assert.Equal("Buy 500 gold", box.buttons[4].GetComponent<TextMesh>().text);
		box.buttons[4].SendMessage("Click");
		Host.Frame();
		Assert.Contains("doCharge 7 sku_warplanes_gold_500", UnityPayAbsent.calls);
		var gold = box.buttons[1].GetComponent<Clicked>();
		Assert.Equal(0, gold.n);
		Assert.False(Player.HaveAnyInAppPurchases());
		// The payment result credits 500 gold, giving 600, and counts one click on buttons[1]. It
		// marks an in-app purchase but leaves NoAds at 0.
		AdPayCallback.Instance.handleResult("1,7,sku_warplanes_gold_500");
		Assert.Equal(600, Player.GetGold());
		Assert.Equal(1, gold.n);
		Assert.True(Player.HaveAnyInAppPurchases());
		Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));
		box.gameObject.SetActive(false);
		Assert.False(MessageBox.IsOpen());
	}

	[Fact]
	public void NurseTellsOfWoundedPilotsOrTheSurgeonHealsThem()
	{
		var box = Box();
		// Hides the box, adds a fresh Nurse and runs 20 frames of half a second. It returns the
		// box text, or null if the nurse never opened the box.
		string Run()
		{
			box.gameObject.SetActive(false);
			Add<Nurse>();
			Host.Frames(20, 0.5f);
			return box.gameObject.activeSelf ? box.tm.text : null;
		}
		Player.AddPilot(new Pilot { wounded = true });
		Tutorial.step = 99;
		// Before step 100 the nurse says nothing, even with a wounded pilot.
		Assert.Null(Run());
		Tutorial.step = 100;
		Assert.Equal("One of our pilots is wounded.\n\n", Run());
		Assert.True(box.portraits[0].activeSelf);
		Player.AddPilot(new Pilot { wounded = true });
		Assert.Equal("Some of our pilots are wounded.\n\n", Run());
		// An hour of booster 3 makes the nurse heal every wounded pilot instead of only reporting
		// them.
		PlayerPrefs.SetString("BoosterEnd_3", In(3600));
		Assert.Equal("The surgeon has healed all wounded pilots.\n\n", Run());
		Assert.Equal(0, Nurse.GetWoundedPilotsCount());
	}

	[Fact]
	public void PaintListsLockEntriesAndPaintThePlane()
	{
		var plane = Plane("Ef__Spitfire_V");
		Player.AddPlayerPlane(new PlayerPlane { prefabID = plane.name, colorID = 230 });
		PlayerPlanes.LoadPlane(plane);
		var pp = PlayerPlanes.playerPlane;
		var mat = PlayerPlanes.currentPlane.GetComponent<Renderer>().material;
		var list = Inactive<PaintDecalList>(out GameObject go);
		list.helpText = new GameObject("help");
		list.prefab = new GameObject("paintButton");
		list.prefab.AddComponent<Renderer>();
		list.prefab.AddComponent<PaintDecalButton>().lockIcon = Child(list.prefab);
		list.decals = new[] { "1,2", "3,4", "1,2,3,4,5,6,7,8" };
		go.SetActive(true);
		Host.Frame();
		PaintDecalButton[] b = null;
		// Sets the list's id, waits a frame for the buttons to rebuild, keeps them reversed into b
		// and returns how many show their lock icon.
		int Show(int id)
		{
			PaintDecalList.SetID(id);
			Host.Frame();
			b = go.GetComponentsInChildren<PaintDecalButton>().Reverse().ToArray();
			return b.Count(x => x.lockIcon.activeSelf);
		}

		// List 2 gives 10 buttons with 5 locked. Clicking b[0] leaves the plane's colour setup
		// unset.
		Assert.Equal(5, Show(2));
		Assert.Equal(10, b.Length);
		Assert.False(list.helpText.activeSelf);
		b[0].SendMessage("Click");
		Assert.Null(pp.colorSetup);
		b[1].SendMessage("Click");
		Color black = ColorsList.GetListB()[1];
		// Picking a colour copies setup 230 into a custom setup, replaces colour 2 with black from
		// list B and sets colorID to -1. It also writes the colour to the material's _Color3.
		Assert.Equal(black, pp.colorSetup.colors[2]);
		Assert.Equal(AirplaneMaterialManager.GetSetupByID(230).colors[0], pp.colorSetup.colors[0]);
		Assert.Equal(-1, pp.colorID);
		Assert.Equal(black, mat.GetColor("_Color3"));

		Assert.Equal(2, Show(8));
		Assert.Equal(8, b.Length);
		b[6].SendMessage("Click");
		// Decal buttons write their id to the first decal slot and the material's _Decal0. Lists 6
		// and 7 set the two texture ids the same way.
		Assert.Equal(0, pp.colorSetup.decals[0].id);
		b[4].SendMessage("Click");
		Assert.Equal(5, pp.colorSetup.decals[0].id);
		Assert.Equal(5, mat.GetFloat("_Decal0"));
		Show(6);
		b[1].SendMessage("Click");
		Assert.Equal(4, pp.colorSetup.texAid);
		Assert.Equal(4, mat.GetFloat("_MapA"));
		Show(7);
		b[0].SendMessage("Click");
		Assert.Equal(1, pp.colorSetup.texBid);

		PlayerPrefs.SetString("PremiumModeEnd", In(3600));
		// With premium mode active, no button in list 2 is locked.
		Assert.Equal(0, Show(2));
	}

	[Fact]
	public void PlaneTagsShowStatePriceOrStoreAndClickLoadsThePlane()
	{
		Add<PlayerPlanes>();
		var spit = Plane("Ef__Spitfire_V");
		var me = Plane("Gf__Me_262");
		me.GetComponent<PlaneBody>().premiumOnly = true;
		var a = Add<Clicked>();
		var b = Add<Clicked>(a.gameObject);
		var tag = Add<PlaneTagBase>(Child(b.gameObject));
		tag.tn = Text(tag.gameObject); tag.tp = Text(tag.gameObject); tag.ts = Text(tag.gameObject);
		tag.portrait = Add<Renderer>(tag.gameObject);
		tag.iapPrice = Add<IAP_click_Purchase>(tag.gameObject);
		tag.iapPrice.gameObject.AddComponent<TextMesh>();

		// With no player plane passed, the tag shows the plane as a shop entry: the name, a price
		// and no status line.
		tag.SetPlane(null, spit);
		Assert.Equal("Spitfire V", tag.tn.text);
		// The player owns no plane yet, so this one is free. After a plane is added, the full 125
		// is shown.
		Assert.Equal("Free", tag.tp.text);
		Assert.False(tag.ts.gameObject.activeSelf);
		var pp = new PlayerPlane { prefabID = spit.name };
		Player.AddPlayerPlane(pp);
		tag.SetPlane(null, spit);
		Assert.Equal("125", tag.tp.text);
		PlayerPrefs.SetString("BoosterEnd_1", In(3600));
		tag.SetPlane(null, spit);
		// An hour of booster 1 lowers the shown price from 125 to 62.
		Assert.Equal("62", tag.tp.text);
		Assert.False(tag.iapPrice.gameObject.activeSelf);

		// A premium-only plane hides the gold price and sells through its own store item instead.
		tag.SetPlane(null, me);
		Assert.False(tag.tp.gameObject.activeSelf);
		Assert.Equal("sku_warplanes_plane_ger_03", tag.iapPrice.sku);
		Assert.Equal("Buy this plane", tag.iapPrice.GetComponent<TextMesh>().text);
		tag.iapPrice.SendMessage("Click");
		// Completing the purchase must reach a receiver and adds the plane to the player's planes
		// as the second entry.
		Assert.DoesNotContain("no receiver", Log(() => AdPayCallback.Instance.handleResult("1,14,sku_warplanes_plane_ger_03")));
		Assert.Equal("Gf__Me_262", Player.planes[1].prefabID);
		// A shop tag click loads the plane in shop mode and is counted by b.
		tag.SendMessage("Click");
		Assert.True(PlayerPlanes.instance.isShop);
		Assert.Equal("Gf__Me_262", PlayerPlanes.currentPlane.name);
		Assert.Equal("Gf__Me_262", PlayerPlanes.playerPlane.prefabID);
		Assert.Equal(1, b.n);

		// An owned plane hides the price and shows its state, with a pale yellow name while it has
		// no pilots.
		tag.SetPlane(pp, spit);
		Assert.False(tag.tp.gameObject.activeSelf);
		Assert.Equal("No pilots", tag.ts.text);
		Assert.Equal(new Color(1, 0.9f, 0.5f, 1), tag.tn.color);
		pp.SetPilot(0, 0);
		tag.SetPlane(pp, spit);
		Assert.Equal("Ready", tag.ts.text);
		pp.state = 2;
		pp.hp = 0.5f;
		tag.SetPlane(pp, spit);
		// State 2 at half hp shows the repair cost 50 and a reddish name.
		Assert.Equal("Damaged, repair: 50", tag.ts.text);
		Assert.Equal(new Color(1, 0.7f, 0.7f, 1), tag.tn.color);
		// Clicking an owned plane leaves shop mode, makes that plane current and is counted by a,
		// not b.
		tag.SendMessage("Click");
		Assert.False(PlayerPlanes.instance.isShop);
		Assert.Same(pp, PlayerPlanes.playerPlane);
		Assert.Equal(1, a.n);
	}

	[Fact]
	public void PremiumWindowOffersAVideoThatGrantsADay()
	{
		// Premium ended one second ago, so the window opens in its off state.
		PlayerPrefs.SetString("PremiumModeEnd", In(-1));
		var w = Inactive<PremiumModeWindow>(out GameObject go);
		w.tm = Text(go);
		w.tm.gameObject.AddComponent<MUI_CreateTextShadow>();
		w.buttons = Objs(go, 2);
		Assert.DoesNotContain("Exception", Log(() => go.SetActive(true)));
		Host.Frame();
		Assert.Equal("11", On(w.buttons));
		Assert.Equal("Premium mode is off. Watch a video to get one day of premium mode.", w.tm.text);
		Assert.Equal("premiumMode_icon", UnityApiAbsent.iconName);
		// A touch near the bottom middle of the screen starts the video. Once it finishes, one day
		// of premium is granted and an alert is shown.
		Host.SetTouches(new Touch { position = new Vector2(640, 10), phase = TouchPhase.Began });
		Host.Frames(2);
		Assert.Contains("showVideo 22", UnityApiAbsent.calls);
		Assert.Contains("showAlertDialog Get 1 day Premium Mode!", UnityApiAbsent.calls);
		Assert.True(Premium.IsPremiumMode());
		long end = long.Parse(PlayerPrefs.GetString("PremiumModeEnd"));
		// Each extra day adds 86400 seconds to the stored end time.
		Premium.AddPremiumModeDays(1);
		Assert.Equal(end + 86400, long.Parse(PlayerPrefs.GetString("PremiumModeEnd")));
		go.SetActive(false);
		Assert.False(UnityApiAbsent.iconShown);
		go.SetActive(true);
		Host.Frame();
		// While premium is on, both buttons are hidden and the icon stays off.
		Assert.Equal("00", On(w.buttons));
		Assert.StartsWith("Premium mode is on: ", w.tm.text);
		Assert.False(UnityApiAbsent.iconShown);
	}
}
