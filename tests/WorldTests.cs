/*
 * Tests the mission and world components: the bomb bay, bridges, briefings, campaigns, clouds,
 * cloud save, colour setup, UI widgets, the follow camera, pause, the radio queue and a few small
 * parts. Builders assemble a mission generator with one nation and three locations, a plane with a
 * bomb bay and a missile pool, campaigns of single tasks, and nested object paths. Tests share
 * static state such as Player, MissionGenerator, Tutorial and PlayerPrefs, set it first, then step
 * Host frames with a chosen delta before asserting. Log captures the sound and radio lines that a
 * block of code produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.sdkUnity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using R = CloudSave_GameInterface.CompareSaveResult;

/// <summary>Bomb bay, bridge, briefing, campaigns, clouds, cloud save, colours, widgets, pause, radio and the rest.</summary>
public class WorldTests : GameTest
{
	// The object CameraFollow follows: it hears the snapped view direction.
	public class DirProbe : MonoBehaviour { public Vector3 dir; void UpdateDir(Vector3 d) { dir = d; } }

	static GameObject G() { return new GameObject(); }

	/// <summary>
	/// Creates one object per slash-separated name, each a child of the one before, and returns the
	/// deepest. "A/B" puts A under p and B under A and returns B.
	/// </summary>
	static GameObject Under(GameObject p, string path)
	{
		foreach (string n in path.Split('/')) { var g = new GameObject(n); g.transform.parent = p.transform; p = g; }
		return p;
	}

	/// <summary>
	/// Adds a mission that carries bombs to the campaign, with one task of the given type and
	/// target kind.
	/// </summary>
	static MissionTemplate Task(CampaignTemplate c, int type, eqType e)
	{
		var m = Add<MissionTemplate>(c.gameObject); m.bombs = true;
		var t = Add<TaskTemplate>(m.gameObject); t.type = type; t.eType = e;
		return m;
	}

	/// <summary>
	/// A campaign with a single mission of the given task type.
	/// </summary>
	static CampaignTemplate Campaign(int type, eqType e) { var c = Add<CampaignTemplate>(); Task(c, type, e); return c; }

	static GameObject Region(int id, string name) { var c = Add<Country>(); c.countryID = id; c.countryName = name; return c.gameObject; }

	// Every nation defends Britain, attacks France or Italy; locations: none, tanks and road, ships.
	static MissionGenerator Gen(params CampaignTemplate[] cs)
	{
		var g = Add<MissionGenerator>();
		g.campaigns = cs;
		var n = Add<NationCampaign>();
		n.defendRegions = new[] { Region(1, "Britain") };
		n.attackRegions = new[] { Region(2, "France"), Region(3, "Italy") };
		// All five nation entries are the same object, so any nation id gives the same regions.
		g.nations = new[] { n, n, n, n, n };
		g.locations = new[] { Add<Location>(), Add<Location>(), Add<Location>() };
		// Location 1 has tanks and a road and location 2 has ships. Location 0 has neither.
		g.locations[1].tanks = g.locations[1].road = g.locations[2].ships = true;
		return g;
	}

	// A plane with 5 bomb slots, a loadout list with an empty entry, 2 torpedo models, a rocket bay; the scene's missiles and dummies.
	static BombBay Plane()
	{
		var mm = Add<MissileManager>();
		mm.missiles = Array.ConvertAll(new int[5], _ => new GameObject("Missile"));
		foreach (var m in mm.missiles) m.AddComponent<Missile>();
		mm.dummies = Array.ConvertAll(new int[5], _ => new GameObject("Dummy"));
		var p = new GameObject("Plane");
		p.AddComponent<PlaneBody>().speed = 50;
		p.AddComponent<Hull>().party = eParty.friend;
		p.AddComponent<TorpedoBay>().models = new[] { G(), G() };
		p.AddComponent<RocketBay>();
		var b = p.AddComponent<BombBay>();
		// Each slot is a direct child of the plane, and Filled counts the bomb models under each
		// one.
		b.slots = Array.ConvertAll(new int[5], _ => Under(p, "Slot").transform);
		b.loadout = new[] { new Loadout { bombType = eMissile.bombSmall, bombs = 3, rockets = 4, hookObject = G() },
			new Loadout { bombType = eMissile.torpedo, bombs = 2 }, null };
		return b;
	}

	/// <summary>
	/// One digit per slot, its child count. "01111" means every slot but the first holds a bomb.
	/// </summary>
	static string Filled(BombBay b) { return string.Concat(b.slots.Select(s => s.childCount)); }

	[Fact]
	public void BombBayLoadsShowsDummiesAndDropsWithTheDelay()
	{
		var b = Plane();
		Host.Frames(4);
		// After four frames the bay has loaded bombs, and a drop empties the first slot.
		Assert.True(b.DropBomb());
		Host.Frames(61);
		Assert.Equal("01111", Filled(b));
		b.LoadBombs(0);
		Host.Frame();
		// Loadout 0 has 3 bombs, so three slots show dummies. It also sets 4 rockets and shows the
		// hook object.
		Assert.Equal("01110", Filled(b));
		Assert.Equal(4, b.GetComponent<RocketBay>().rockets);
		Assert.True(b.loadout[0].hookObject.activeSelf);
		b.gameObject.AddComponent<PlaneSteering>();
		string log = Log(() =>
		{
			Assert.True(b.DropBomb());
			// A second drop right after the first is refused. After 61 frames the drop passes
			// again.
			Assert.False(b.DropBomb());
			Host.Frames(61);
			Assert.True(b.DropBomb(true));
			Host.Frame();
		});
		Assert.Equal(1, b.bombs);
		Assert.Equal("00010", Filled(b));
		var m = GameObject.Find("Missile(Clone)").GetComponent<Missile>();
		Assert.Equal(eParty.friend, m.party);
		Assert.Same(b.gameObject, m.owner);
		// The dropped missile takes the plane's party, its owner and its speed of 50 forward.
		Assert.Equal(50, m.velocity.z, 3);
		Assert.Contains("Sound play bomb_spawn at Missile(Clone)", log);
		Assert.Contains("Radio play EN/Message/bombDropped", log);
	}

	[Fact] // Torpedo loadouts go to the torpedo bay; bad ids are ignored; the first mission flies without bombs.
	public void BombBayLoadoutRules()
	{
		var b = Plane();
		var tb = b.GetComponent<TorpedoBay>();
		b.LoadBombs(1);
		b.LoadBombs(2);
		// A torpedo loadout puts 2 torpedoes in the torpedo bay and leaves the bomb bay empty. The
		// null entry 2 changes nothing.
		Assert.Equal(2, tb.torpedos);
		Assert.True(tb.models[1].activeSelf);
		Assert.False(b.HasMaxBombs() || b.NeedReload() || b.DropBomb());
		b.LoadBombs(0);
		// Loading bombs again hides the torpedo model.
		Assert.False(tb.models[0].activeSelf);
		for (int i = 0; i < 3; i++) { b.DropBomb(); Host.Frames(61); }
		Assert.True(b.NeedReload());
		b.Reload();
		Assert.Equal(3, b.bombs);
		// In a mission the reload gives 0 bombs, matching the first mission flying without them.
		Mission.on = true;
		b.Reload();
		Mission.on = false;
		Assert.Equal(0, b.bombs);
	}

	/// <summary>
	/// A segment 10 units long along z, with a Hull so the bridge can set its party and objective.
	/// </summary>
	static GameObject Segment() { var s = G(); s.AddComponent<Renderer>(); s.AddComponent<Hull>(); s.transform.localScale = new Vector3(4, 1, 10); return s; }

	/// <summary>
	/// Generates a bridge from the origin to z, with an end 5 units up.
	/// </summary>
	static Bridge Span(float z) { var b = Add<Bridge>(); b.prefab = Segment(); b.prefabEnd = Segment(); b.Generate(Vector3.zero, new Vector3(0, 5, z)); return b; }

	[Fact]
	public void BridgeStretchesSegmentsToTheSpanAndMarksTheMiddleOne()
	{
		Bridge.party = eParty.friend; Bridge.isObjective = true;
		// A span of 105 takes 10 segments of 10.5 each. The first is centred at 5.25 and the last
		// at 99.75, turned to face back.
		var b = Span(105);
		Assert.Equal(1, Bridge.count);
		Assert.Equal(10, b.transform.childCount);
		Assert.Equal(10.5f, b.prefab.transform.localScale.z, 4);
		Assert.True(b.prefab.transform.position == new Vector3(0, 20, 5.25f));
		var end = b.transform.GetChild(9);
		Assert.True(end.position == new Vector3(0, 20, 99.75f) && end.forward == new Vector3(0, 0, -1));
		var mid = b.transform.GetChild(4).GetComponent<Hull>();
		// The marked middle segment sits five lengths past the first: 5.25 plus 5 × 10.5 is 57.75.
		Assert.True(mid.transform.position == new Vector3(0, 20, 57.75f));
		Assert.True(mid.party == eParty.friend && mid.objective);
		var other = b.transform.GetChild(3).GetComponent<Hull>();
		Assert.True(other.party == eParty.none && !other.objective && b.prefab.GetComponent<Hull>().party == eParty.none);
		// Destroying the objective segment drops the bridge count back to 0.
		UnityEngine.Object.Destroy(mid.gameObject);
		Host.Frame();
		Assert.Equal(0, Bridge.count);

		// A span of 14 takes one segment, so the prefab itself becomes the friendly objective.
		var one = Span(14);
		Assert.Equal(1, one.transform.childCount);
		Assert.True(one.prefab.GetComponent<Hull>().party == eParty.friend && one.prefab.GetComponent<Hull>().objective);
	}

	[Fact]
	public void BriefingChecksFuelThenShowsTheBriefingWithRadio()
	{
		var box = Box();
		Gen(Campaign(0, eqType.tank));
		BriefingGenerator.Init();
		var mb = Inactive<MenuBriefing>(out var go);
		mb.windowShow = G();
		// With no plane the briefing shows a message and closes itself.
		go.SetActive(true);
		Assert.Equal("No plane is ready to fly.\n\n", box.tm.text);
		Assert.False(go.activeSelf);
		box.gameObject.SetActive(false);
		// Six planes with one seated pilot each need more fuel than is held, so the window shows
		// the amount needed.
		for (int i = 0; i < 6; i++) Player.planes.Add(new PlayerPlane { seats = new[] { 0 } });
		go.SetActive(true);
		Assert.Equal("Not enough fuel. The planes need 20.\n\n", box.tm.text);
		box.gameObject.SetActive(false);
		// Two planes are few enough to pass the fuel check.
		Player.planes.RemoveRange(0, 4);
		Player.finishedMissions = 8;
		MissionGenerator.SetCampaign(0);
		string log = Log(() => { go.SetActive(true); Host.Frames(8, 1f); });
		Assert.Contains("Your orders: destroy the enemy tanks. Tanks have thick armour, use bombs. Bombers", box.tm.text);
		Assert.False(mb.windowShow.activeSelf);
		foreach (string clip in new[] { "FlyOver_" + MissionGenerator.country.countryName, "BriefingCom_EN_Destroy_tank", "TaskHint_tank", "BriefingBomber_" })
			Assert.Contains("Radio play EN/Briefing/" + clip, log);
		Radio.MessageBase("NotEnoughGold");
		// After the box closes, queued radio stops and the window behind the briefing is shown.
		Assert.DoesNotContain("Radio play", Log(() => { box.gameObject.SetActive(false); Host.Frames(3, 1f); }));
		Assert.True(mb.windowShow.activeSelf);
		go.SetActive(false);
		// Reopening skips the briefing box and shows that window at once.
		go.SetActive(true);
		Assert.True(mb.windowShow.activeSelf && !box.gameObject.activeSelf);

		var code = Text(); code.gameObject.SetActive(false); code.gameObject.AddComponent<MissionCode>();
		code.gameObject.SetActive(true);
		// The code carries the finished missions (8), campaign 0, mission 0, location 1 and the
		// chosen country id.
		Assert.Equal("N1 FM8 C0 M0 L1 K" + MissionGenerator.countryID, code.text);
	}

	[Fact] // The briefing window routes the first and every seventh mission; the base-attack and fixed briefings.
	public void BriefingWindowRoutingPricesAndBriefingKinds()
	{
		var fixedOne = Campaign(0, eqType.truck);
		fixedOne.GetComponentInChildren<MissionTemplate>().briefing = "t_TaskHint_bridge";
		Gen(Campaign(0, eqType.tank), Campaign(1, eqType.ourBase), fixedOne);
		var w = Inactive<BriefingChooseWindow>(out var go);
		w.nextWindow = G(); w.premiumButton = G(); w.premiumInfo = G();
		w.missionTypeRewards = new[] { Text(), null, Text() };
		w.testCountryButtons = new[] { G() }; w.testLocationButtons = new[] { G() };
		// On missions 2 and 14 the window moves straight on and closes. The campaign is missions /
		// 14: 2 gives 0 and 14 gives 1.
		foreach (int fm in new[] { 2, 14 })
		{
			Player.finishedMissions = fm;
			w.nextWindow.SetActive(false);
			go.SetActive(true);
			Assert.True(w.nextWindow.activeSelf && !go.activeSelf);
			Assert.Equal(fm / 14, MissionGenerator.campaignID);
		}
		Player.finishedMissions = 10;
		go.SetActive(true);
		// On mission 10 the rewards of types 0 and 2 are shown. The null entry for type 1 is
		// skipped.
		Assert.Equal("+35 +85", w.missionTypeRewards[0].text + " " + w.missionTypeRewards[2].text);
		// Without premium the premium button is hidden and the info shown, and the test buttons
		// are hidden too.
		Assert.True(!w.premiumButton.activeSelf && w.premiumInfo.activeSelf);
		Assert.False(w.testCountryButtons[0].activeSelf || w.testLocationButtons[0].activeSelf);
		w.nextWindow.SetActive(false);
		go.SendMessage("SetMissionType", 2);
		Assert.True(w.nextWindow.activeSelf && !go.activeSelf);
		Premium.AddPremiumModeDays(1);
		go.SetActive(true);
		Assert.True(w.premiumButton.activeSelf && !w.premiumInfo.activeSelf);

		BriefingGenerator.Init();
		MissionGenerator.SetCampaign(2);
		// A mission with a fixed briefing key returns its translated text.
		Assert.Equal("Hit the middle of the bridge.", BriefingGenerator.GetBriefing());
		MissionGenerator.SetCampaign(1);
		// The base-attack campaign picks one of five translated briefings and queues its radio
		// clip. A second call right after returns "".
		string log = Log(() => { Assert.Contains(BriefingGenerator.GetBriefing(), Enumerable.Range(0, 5).Select(i => Trl.Get("t_Briefing_BaseAttacked_" + i))); Host.Frames(3, 1f); });
		Assert.Contains("Radio play EN/Briefing/Briefing_BaseAttacked_", log);
		Assert.Equal("", BriefingGenerator.GetBriefing());
	}

	[Fact]
	public void CampaignsLoadMissionsAndPickFittingLocationsAndCountries()
	{
		var c = Add<CampaignTemplate>();
		Add<Location>(c.gameObject);
		// The defend task with tanks is the campaign's only mission. It gets location 1, which has
		// tanks and a road, and a defended country, Britain.
		var def = Task(c, 1, eqType.tank);
		var g = Gen(c, Campaign(0, eqType.ship));
		MissionGenerator.SetCampaign(0);
		Assert.Equal(1, c.MissionsNum());
		Assert.Same(def, MissionGenerator.missionT);
		Assert.Equal(1, MissionGenerator.locationID);
		Assert.Equal("Britain", MissionGenerator.country.countryName);
		// The campaign's own location list does not accept the ships location, but after Clear it
		// accepts location 0.
		Assert.False(c.IsLocationOK(g.locations[2]));
		MissionGenerator.SetCampaign(1);
		Assert.Equal(2, MissionGenerator.locationID);
		// The ship campaign gets location 2 and an attacked country, so never the defended id 1.
		Assert.NotEqual(1, MissionGenerator.countryID);
		c.Clear();
		Assert.True(c.IsLocationOK(g.locations[0]));
		var n = g.nations[1];
		// Ids 1 and 3 are found, while unknown id 9 gives id 1.
		Assert.Equal(new[] { 1, 3, 1 }, new[] { 1, 3, 9 }.Select(i => n.GetCountryByID(i).countryID));
		Assert.Equal("France Italy", string.Join(" ", n.GetAttackCountries().Select(x => x.countryName)));
	}

	[Fact]
	public void CloudAreaSortsFarToNearAndRebuildsItsMesh()
	{
		var cam = Add<PlaneCamera>();
		// The camera starts far along -x, so the five cloud quads, 20 vertices, must sort against
		// it.
		cam.transform.position = new Vector3(-1e5f, 0, 0);
		var go = G();
		go.AddComponent<MeshFilter>();
		go.AddComponent<CloudArea>();
		CloudArea.Create(3);
		var mesh = go.GetComponent<MeshFilter>().mesh;
		Assert.Equal(20, mesh.vertices.Length);
		Assert.Same(go, GraphicQuality.clouds);
		// The squared distance from the camera to the first vertex of quad k. Each quad takes 6
		// triangle indices.
		Func<int, float> dist = k => (mesh.vertices[mesh.triangles[k * 6]] - cam.transform.position).sqrMagnitude;
		foreach (float x in new[] { -1e5f, 1e5f, -1e5f })
		{
			cam.transform.position = new Vector3(x, 0, 0);
			Host.Frames(5, 1f);
			// After five frames the quads run from far to near for the current camera side.
			for (int k = 1; k < 5; k++) Assert.True(dist(k - 1) >= dist(k));
			// Hidden in the middle of a sort, then shown again.
			CloudArea.Create(0);
			Assert.False(go.activeSelf);
			CloudArea.Create(3);
			mesh = go.GetComponent<MeshFilter>().mesh;
		}

		var cells = new HashSet<int>();
		// Sixteen segments give 16 different uv cells, each keyed as x × 16 + y × 4.
		for (int i = 0; i < 16; i++) { var s = new CloudSegment(); s.Init(i, Vector3.one); cells.Add((int)(s.uv.x * 16 + s.uv.y * 4)); }
		Assert.Equal(16, cells.Count);
	}

	[Fact]
	public void CloudSaveAnswersTheService()
	{
		var c = new CloudSave_Game();
		// The empty key translates to an empty string.
		Assert.Equal("EN|Missions\nGold\nPlanes\nPilots|Warplanes|", string.Join("|", c.GetTextsLanguageID(), c.TranslateText("tSavePreviewLabels"), c.TranslateText("Warplanes"), c.TranslateText("")));
		PlayerPrefs.SetInt("CloudUserId", 42);
		Assert.Equal(42u, c.GetSaveCloudUserId());
		Assert.Contains("MUI_Sound play 0", Log(() => c.PlaySound(CloudSave_GameInterface.SoundType.GameButton)));
		var cam = new GameObject("MUI_Camera");
		// The status line is found by its path under MUI_Camera.
		Assert.Same(Under(cam, "MENU/Anchor lower left/Cloud_Status_Text"), c.GetCloudStatusLineObject());
		Assert.False(c.ShowCloudSavesConflictMessageBox());
		// Returning to the menu loads the "menu" scene, which removes the old status object. A
		// conflict box is then shown only once its object exists.
		c.BackToMainMenuScene();
		Host.Frame();
		Assert.Equal("menu", SceneManager.GetActiveScene().name);
		Assert.Null(c.GetCloudStatusLineObject());
		var conflict = Under(new GameObject("MUI_Camera"), "CloudConflictMessage");
		conflict.SetActive(false);
		Assert.True(c.ShowCloudSavesConflictMessageBox());
		Assert.True(conflict.activeSelf);
	}

	[Fact] // Cloud save: export, delete on register, import, preview and compare.
	public void CloudSaveExportsImportsAndComparesSaves()
	{
		var c = new CloudSave_Game();
		Player.finishedMissions = 4;
		// The export carries both the finished missions and the bank gold. Deleting zeroes the
		// sum, and importing brings back 4 + 30 = 34.
		PlayerPrefs.SetInt("BankNations", 30);
		string save = c.ExportGameSave();
		c.DeleteLocalSaveOnRegister();
		Assert.Equal(0, Player.finishedMissions + Player.GetBankNationsExchangeGold());
		c.ImportGameSave(save);
		Assert.Equal(34, Player.finishedMissions + Player.GetBankNationsExchangeGold());
		Assert.Equal("Missions\nGold\nPlanes\nPilots", c.GetSavePreviewLabels());
		// The preview lists missions, gold, planes and pilots: 4, 100, 0 and 0.
		Assert.Equal("4\n100\n0\n0", c.GetSavePreview(save));
		Player.finishedMissions = 5;
		string better = c.ExportGameSave();
		// Blank saves compare equal, and a real save beats a blank one on either side.
		Assert.Equal(R.Equal, c.CompareSave(" ", ""));
		Assert.Equal(R.Save2IsBetter, c.CompareSave(" ", save));
		Assert.Equal(R.Save1IsBetter, c.CompareSave(save + "\n", ""));
		// A save with only added whitespace compares equal. A save with 5 missions beats one with
		// 4.
		Assert.Equal(R.Equal, c.CompareSave(save, save + " "));
		Assert.Equal(R.Save2IsBetter, c.CompareSave(save, better));
		Assert.Equal(R.Save1IsBetter, c.CompareSave(better, save));
	}

	[Fact]
	public void ColorSetupRendersAtTheScreensScaleAndFollowsItsChanges()
	{
		Host.SetScreen(1920, 1080, 400);
		var c = Colors();
		var rt = c.cam.targetTexture;
		// A 1920x1080 screen renders to 1440x810, three quarters of each side.
		Assert.Equal("1440x810 1440x810", rt.width + "x" + rt.height + " " + ColorSetup.GetResolutionText());
		Assert.True(c.cam.clearFlags == CameraClearFlags.SolidColor && c.cam2.targetTexture == rt);
		Assert.Same(rt, ColorSetup.materials[5].mainTexture);
		// The quad is 17.78 wide, 10 × 16 / 9 for the 16:9 screen.
		Assert.Equal(17.78f, c.quad.transform.localScale.x, 2);
		ColorSetup.Set(5);
		var quad = c.quad.GetComponent<Renderer>();
		Assert.Same(ColorSetup.materials[5], quad.sharedMaterial);
		Add<PlaneCamera>();
		Add<Weather>().transform.rotation = Quaternion.Euler(0, 180, 0);
		Host.SetScreen(1280, 720, 400);
		Host.Frame();
		// At 1280x720 with the weather turned 180 degrees, the render stays at full screen size
		// and the gain is 2.4.
		Assert.Equal(2.4f, quad.sharedMaterial.GetFloat("_gain"), 4);
		Assert.Equal("1280x720", ColorSetup.GetResolutionText());
		Assert.Equal(1280, c.cam.targetTexture.width);
		Add<TestingHelper>().dontUseColorSetup = true;
		Host.Frame();
		// Turning colour setup off hides the quad, drops the render texture and goes back to the
		// skybox.
		Assert.True(!c.quad.activeSelf && c.cam.targetTexture == null && c.cam.clearFlags == CameraClearFlags.Skybox);
	}

	/// <summary>
	/// Each tuple is a moved touch at (x, 0) with delta (dx, dy), and one frame runs afterwards.
	/// Two tuples make a pinch.
	/// </summary>
	static void Touches(params (float x, float dx, float dy)[] t)
	{
		Host.SetTouches(t.Select(a => new Touch { position = new Vector2(a.x, 0), deltaPosition = new Vector2(a.dx, a.dy), phase = TouchPhase.Moved }).ToArray());
		Host.Frame();
	}

	[Fact]
	public void MuiWidgetsAndCameraFollow()
	{
		Add<MUI_Input>();
		var btn = Add<MUI_TextButtonTemplateSliced>();
		var t = Text(btn.gameObject); t.text = "Fly";
		var p = G(); p.transform.localScale = new Vector3(4, 1, 1);
		var q = Add<MUI_setup_SliceSides>(p); q.transform.localScale = Vector3.one;
		q.gameObject.AddComponent<Renderer>().sharedMaterial = new Material { mainTexture = new Texture { width = 256, height = 64 } };
		q.gameObject.AddComponent<MeshFilter>();
		var ts = Add<MUI_setup_TextScale>(p); ts.transform.localScale = new Vector3(1, 2, 1);
		var zg = G(); zg.AddComponent<Renderer>();
		var z = zg.AddComponent<MUI_zoom>(); z.mid = 1.2f; zg.transform.localPosition = new Vector3(2, 0, 0);
		var cf = Add<CameraFollow>(); cf.target = Add<DirProbe>().transform;
		Host.Frame();
		var sh = t.transform.Find("TextShadow").GetComponent<TextMesh>();
		// The button template is removed after set-up. The text gains a black shadow copy that
		// TextChanged keeps in step.
		Assert.True(sh.text == "Fly" && sh.color == Color.black && !btn);
		t.text = "Land"; t.SendMessage("TextChanged");
		Assert.Equal("Land", sh.text);
		Assert.Equal(-0.3f, q.GetComponent<MeshFilter>().mesh.vertices[1].x, 4);
		// The text keeps its world size square: 0.5 × the parent's 4 equals 2 × 1.
		Assert.Equal(0.5f, ts.transform.localScale.x, 4);
		Assert.False(zg.GetComponent<Renderer>().enabled);
		// The zoom widget hides its renderer and scales its x from 2 to 2.4 by mid 1.2.
		Assert.Equal(2.4f, zg.transform.localPosition.x, 4);
		Assert.True(cf.transform.position == new Vector3(0, 4, 0));

		// The fingers start 100 apart and close to 0. The widget scales to 1.1, its position to
		// 2.2, and the camera zoom to 2.
		Touches((100, -100, 0), (0, 0, 0));
		Assert.Equal(1.1f, zg.transform.localScale.x, 4);
		Assert.Equal(2.2f, zg.transform.localPosition.x, 4);
		Assert.Equal(2, cf.zoom);
		cf.target.position = new Vector3(10, 0, 0);
		Host.Frame();
		// After one frame the camera has covered 0.5 of the 10 units toward the moved target.
		Assert.Equal(0.5f, cf.transform.position.x, 3);

		var sel = Add<MUI_click_Select>(); sel.transform.position = new Vector3(1, 2, 3);
		sel.target = G().transform; sel.target.gameObject.SetActive(false); sel.hideTarget = G();
		sel.SendMessage("Click");
		// The click places the target at the select's position, half a unit nearer in z, shows it
		// and hides hideTarget.
		Assert.True(sel.target.position == new Vector3(1, 2, 2.5f) && sel.target.gameObject.activeSelf && !sel.hideTarget.activeSelf);
	}

	[Fact] // CameraFollow snaps the view to the nearest axis and keeps pitch 10 to 60; zoom keeps 1 to 3.
	public void CameraFollowSnapsToAxesAndClamps()
	{
		Add<MUI_Input>();
		var cf = Add<CameraFollow>(); var d = Add<DirProbe>(); cf.target = d.transform;
		Host.Frame();
		Assert.True(d.dir == new Vector3(0, 0, 1));
		// A drag of 900 across and -300 down turns the view to +x and holds pitch at the top limit
		// of 60.
		Touches((0, 900, -300));
		Assert.Equal(60, cf.transform.localEulerAngles.x, 2);
		Assert.True(d.dir == new Vector3(1, 0, 0));
		// A drag of 1800 more turns to -x, and the pitch stops at 10.
		Touches((0, 1800, 700));
		Assert.Equal(10, cf.transform.localEulerAngles.x, 2);
		Assert.True(d.dir == new Vector3(-1, 0, 0));
		Touches((0, -900, 0));
		Assert.True(d.dir == new Vector3(0, 0, -1));
		// Closing a 500 gap pushes zoom to its limit of 3. Spreading 1000 apart brings it down to
		// 1.
		Touches((500, -500, 0), (0, 0, 0));
		Assert.Equal(3, cf.zoom);
		Touches((1000, 500, 0), (0, 0, 0));
		Assert.Equal(1, cf.zoom);
	}

	[Fact]
	public void PauseStopsTimeAndShowsTheDelayedAd()
	{
		var w = Add<PauseWhenActive>();
		// An active pause object stops time and syncs transforms. Disabling it starts time and
		// turns the sync off.
		Assert.True(Time.timeScale == 0 && Physics.autoSyncTransforms);
		w.gameObject.SetActive(false);
		Assert.True(Time.timeScale == 1 && !Physics.autoSyncTransforms);
		var m = Add<PauseManager>();
		m.SendMessage("Pause");
		Assert.Contains("showFullAd 11", UnityApiAbsent.calls);
		Host.Frame();
		// While paused, time does not advance over a frame. UnPause lets it move again.
		Assert.Equal(0, Time.time);
		m.SendMessage("UnPause");
		Host.Frame();
		Assert.True(Time.time > 0);
	}

	[Fact]
	public void RadioQueueRandomDeleteAndColorEditorRemoval()
	{
		var q = new RadioList();
		// AddDifferent skips a value that is already queued: a, b, a leaves [a, b]. Get takes a,
		// then b is skipped and a added, giving [b, a].
		q.AddDifferent("a"); q.AddDifferent("b"); q.AddDifferent("a");
		Assert.Equal("a", q.Get());
		q.AddDifferent("b"); q.AddDifferent("a");
		// Get on an empty queue returns "".
		Assert.Equal("b a ", q.Get() + " " + q.Get() + " " + q.Get());
		Assert.True(q.Empty());
		q.Add("c"); q.Clear();
		Assert.True(q.Empty());

		var keep = Inactive<RandomDelete>(out var k); keep.deleteChancePercent = 0; k.SetActive(true);
		var gone = Inactive<RandomDelete>(out var g); gone.deleteChancePercent = 100; g.SetActive(true);
		// With a multiplier of 0, an object left at its default chance is deleted too.
		MissionGenerator.townAADeleteMul = 0;
		var all = Inactive<RandomDelete>(out var a); a.SetActive(true);
		MissionGenerator.townAADeleteMul = 1;
		var stays = Add<RemoveIfColorEditor>();
		// Active premium mode makes the second RemoveIfColorEditor remove itself, while the first
		// stays.
		PlayerPrefs.SetString("PremiumModeEnd", (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600).ToString());
		var removed = Add<RemoveIfColorEditor>();
		Host.Frame();
		Assert.True(keep && !gone && !all && stays && !removed);
	}

	[Fact] // ButtonInfo and CloudSystem have no behaviour
	public void SmallComponents()
	{
		Assert.Equal("x", Add<NoMergeMesh>().name);
		PlayerPlanes.planeBody = Add<PlaneBody>(); PlayerPlanes.planeBody.blockFrontDecal = true;
		var f = Inactive<BlockFrontDecal>(out var go); f.front = true;
		var r = go.AddComponent<Renderer>(); var c = go.AddComponent<MeshCollider>();
		go.SetActive(true);
		// With the plane flagged to block its front decal, the front part disables its renderer
		// and collider.
		Assert.False(r.enabled || c.enabled);
		var d = new Decal(); d.CopyFrom(new Decal { id = 7 });
		Assert.Equal(7, d.id);
	}
}
