using System;
using UnityEngine;
using Object = UnityEngine.Object;
using static MatchParts;

/// <summary>
/// The match (level 3): the pitch with its gates (Gate1 at x &lt; 0, the one team 1 shoots at), a
/// ball, two teams of computer players, the camera, the stadium core, the goal banner, the match
/// controller A_AbilProc with its in-match bar, pause buttons and result window, and the ability
/// prefabs. PlayMatch plays it with the pointer to its result and back to the map.
/// </summary>
public static partial class Screens
{
	static partial void BuildMatch() { TutorialScenes.Match(Match()); if (AWE_trueGlobal.MapMenuMode == 2) Online(); }

	/// <summary>
	/// Builds the match screen as the map leaves AWE_trueGlobal; returns the match controller.
	/// </summary>
	public static A_AbilProc Match()
	{
		Material team1 = new Material(Shader.Find("Diffuse")), team2 = new Material(team1);
		GameObject portIn = Pfx("PortalIn"), portOut = Pfx("PortalOut");
		Action<A_Portal_Me> portals = p => { p.portIN = portIn; p.portOUT = portOut; };

		// The flags cycle their meshes; the fans and the controller plant them.
		GameObject flag1 = Pref("Flag1"), flag2 = Pref("Flag2");
		foreach (GameObject f in new[] { flag1, flag2 })
		{
			f.AddComponent<MeshFilter>();
			With<Flagger>(f, fl => { for (int i = 0; i < 38; i++) fl.Anim[i] = new Mesh(); });
		}

		foreach (int side in new[] { -1, 1 })
		{
			GameObject gate = new GameObject(side < 0 ? "Gate1" : "Gate2");
			gate.tag = gate.name;
			gate.transform.position = new Vector3(1.5f * side, 0f, 0f);
			gate.AddComponent<A_Gates>();
		}

		GameObject ball = Pref("Ball", "Ball");
		ball.AddComponent<A_Ball>();
		With(ball, portals);
		Object.Instantiate(ball, new Vector3(0f, 0.25f, 0f), Quaternion.identity);

		// Children 4 hat, 5 red card, 6-8 Sparta (A_AbilProc shows them); 0 the highlight.
		GameObject player = Pref("Player", "team1", 9);
		for (int i = 5; i < 9; i++) player.transform.GetChild(i).gameObject.SetActive(false);
		With<A_PlayerAI>(player, p => p.Greenlight = player.transform.GetChild(0).gameObject);
		With(player, portals);
		float[] homeX = { 1.35f, 0.9f, 0.5f, 0.5f }, homeZ = { 0f, 0f, -0.5f, 0.5f };
		for (int t = 1; t <= 2; t++)
		{
			for (int i = 0; i < 4; i++)
			{
				GameObject p = Object.Instantiate(player, new Vector3((t == 1 ? 1 : -1) * homeX[i], 0.0535f, homeZ[i]), Quaternion.identity);
				p.name = "Team" + t + "Player" + i;
				p.tag = "team" + t;
			}
		}

		for (int i = 0; i < 4; i++)
		{
			new GameObject("Spectator" + i, typeof(A_public)).transform.position = new Vector3(i * 0.5f - 0.75f, 0.3f, -1.6f);
		}
		// A cap the first spectator can put on (SettingParent), and an advert board (Spam).
		Stage.Add<SettingParent>("Cap", s => { s.parent = GameObject.Find("Spectator0").transform; s.child = s.transform; });
		Stage.Add<Spam>("AdvertBoard");

		Camera.main.transform.position = new Vector3(0f, 1.012f, 1.822f);
		Camera.main.gameObject.AddComponent<CameraAlign>();
		new GameObject("PlaneIntersect", typeof(PlaneIntersect));
		new GameObject("Monetization", typeof(Monetiz_Window_FREEMIUM));
		new GameObject("QuickMatchAI", typeof(A_QuickMatchAI));
		new GameObject("KeyHints").tag = "PConly";

		Stage.Add<AWE_coreCalc>("AWE_coreCalc", c =>
		{
			c.StadionChange = new GameObject[6];
			for (int i = 0; i < 6; i++)
			{
				c.StadionChange[i] = new GameObject("Stadium" + i);
				c.StadionChange[i].SetActive(false);
			}
			c.SkyDomSpace = Kids(new GameObject("SkyDomSpace"), 2);
		});

		AWE_window banner = Stage.Window("Uslowie", true);
		Stage.Image("BannerBG", banner.transform);
		new GameObject("BannerFrame").transform.parent = banner.transform;
		With<Uslowie>(banner.gameObject, u => { for (int i = 0; i < 8; i++) u.Uslo[i] = Stage.Label("Rule" + i, banner.transform); });

		AWE_window ui = Stage.Window("UI_All_gameplay", false);
		AWE_window win = Stage.Window("WinLoseWindow", false);
		AWE_window extra = Stage.Window("WinLoseExtra", false);
		AWE_window restore = Stage.Window("RestoreAbility", false);
		AWE_window noMoney = Stage.Window("NotEnoughMoney", false);

		return Stage.Add<A_AbilProc>("A_AbilProc", a =>
		{
			a.MainGameUI = ui;
			for (int i = 0; i < 7; i++)
			{
				a.AbilButtons[i] = Btn("Abil" + i, ui, -0.9f + 0.25f * i, -0.95f);
				a.AbilLabel[i] = Stage.Label("AbilCount" + i, ui.transform);
				a.AbilAddButtons[i] = Btn("AbilAdd" + i, ui, -0.9f + 0.25f * i, -0.55f);
				a.AbilAddLabel[i] = Stage.Label("AbilAddCost" + i, ui.transform);
			}
			a.Selector = Stage.Image("Selector", ui.transform);
			a.GuardModeButton = Toggle(Btn("GuardMode", ui, 0.95f, -0.95f));
			a.CameraButton = Btn("UI_cameraMode", ui, 0.95f, -0.5f);
			a.Pause_Pause = Toggle(Btn("Pause", null, 0.95f, 0.9f));
			a.Pause_Sound = Toggle(Btn("PauseSound", null, 0f, 0.4f));
			a.Pause_Menu = Btn("PauseMenu", null, 0f, 0f);
			a.Pause_Restart = Btn("PauseRestart", null, 0f, -0.4f);
			foreach (AWE_guiProc_button b in new[] { a.Pause_Sound, a.Pause_Menu, a.Pause_Restart }) b.SetVisible(false);

			// The result window: the code reads children 0, 1 and 11 (money lines), 3 and 4-6 (stars).
			a.WinLoseWin = win;
			Stage.Label("Reward ", win.transform);
			Stage.Label("Grade bonus ", win.transform);
			a.FinalScore = Stage.Label("FinalScore", win.transform);
			Stage.Image("Cup", win.transform);
			for (int i = 1; i <= 3; i++) Stage.Image("Star" + i, win.transform);
			a.Win_next = Btn("Next", win, 0.5f, -0.6f);
			a.Win_restart = Btn("Restart", win, -0.5f, -0.6f);
			a.Star_1_Add = Stage.Label("+1", win.transform);
			a.Star_2_Add = Stage.Label("+2", win.transform);
			Stage.Label("Total ", win.transform);
			a.Star_3_Add = Stage.Label("+3", win.transform);
			a.VideoBonusBtn = Btn("VideoBonus", win, 0f, -0.2f);
			a.VideoBonusIcon = Btn("VideoBonusIcon", win, 0f, 0.2f);
			a.VideoBonusTxt = Stage.Label("VideoBonusText", win.transform);
			a.FBPublishButton = Btn("FBPublish", win, 0.6f, 0.6f);
			a.ReplayPublish = Btn("Replay", win, -0.6f, 0.6f);
			a.WinLoseBG = Stage.Image("WinLoseBG", win.transform);

			a.WinLoseExtra = extra;
			a.WinLoseBuyExtra = Btn("BuyExtra", extra, 0.4f, -0.4f);
			a.WinLoseNextExtra = Btn("NoExtra", extra, -0.4f, -0.4f);
			a.ExtraBuyCost = Stage.Label("ExtraCost", extra.transform);
			a.RestoreAbilityWindow = restore;
			a.RestoreYesBtn = Btn("RestoreYes", restore, 0.4f, -0.4f);
			a.RestoreNoBtn = Btn("RestoreNo", restore, -0.4f, -0.4f);
			a.NotEnoughMoney = noMoney;
			a.NotEnoughMoneyClose = Btn("NoMoneyClose", noMoney, 0f, -0.4f);

			a.Team1_Mtrl = team1;
			a.Team2_Mtrl = team2;
			a.FlagTeam1Pref = flag1;
			a.FlagTeam2Pref = flag2;
			a.Winner = Pref("Winner");
			a.ExplosionPref = Pfx("Explosion");
			With<SelfDisable>(Kids(a.ExplosionPref, 1).transform.GetChild(0).gameObject, s => s.T = 0.2f);
			Prefabs(a, ball, portals, flag1, flag2, team1, team2);
		});
	}

	/// <summary>
	/// Waits for the kick-off, uses the first filled ability slot where the ball is (select the
	/// slot, tap the pitch), plays on to the result screen printing the clock and score, prints the
	/// result and presses Next, which returns to the map. The level's own clock runs (1:00 on the
	/// first level); the player loop runs faster than real time, so this takes a few seconds.
	/// </summary>
	static partial void PlayMatch()
	{
		A_AbilProc match = Object.FindObjectOfType<A_AbilProc>();
		GUIText score = Object.FindObjectOfType<AWE_coreCalc>().pointsOut;
		EngineHost.Step();
		Console.WriteLine("match: level " + (A_MapPoints.PointSelected + 1) + ", rule " + AWE_trueGlobal.GameModeType + ", clock " + match.TimerLabel.GetComponent<GUIText>().text + ", target " + match.targetmain.GetComponent<GUIText>().text);
		TutorialScenes.TapThrough();
		Stage.RunUntil(() => match.MainGameUI.isVisible, 10f);
		Console.WriteLine("t=" + Time.time.ToString("0.0") + "s kick-off, the ability bar shows");

		int slot = Array.FindIndex(AWE_trueGlobal.SelectedAbilsType7, t => t < 24);
		if (slot >= 0)
		{
			int charges = AWE_trueGlobal.SelectedAbilsCount7[slot];
			TutorialScenes.Guide();
			Stage.Click(match.AbilButtons[slot]);
			TutorialScenes.Guide();
			Transform ball = GameObject.FindWithTag("Ball").transform;
			Stage.RunUntil(() => Array.Exists(Object.FindObjectsOfType<A_PlayerAI>(), p => Vector3.Distance(p.transform.position, ball.position) < 0.1f), 3f);
			Stage.Tap(Camera.main.WorldToScreenPoint(new Vector3(ball.position.x, 0f, ball.position.z)));
			EngineHost.Step();
			int thrown = 0;
			foreach (A_PlayerAI p in Object.FindObjectsOfType<A_PlayerAI>()) if (p.fly != 0) thrown++;
			Console.WriteLine("used " + AWE_trueGlobal.abilsNames[AWE_trueGlobal.SelectedAbilsType7[slot]][0] + " at the ball: charges " + charges + " -> " + AWE_trueGlobal.SelectedAbilsCount7[slot] + ", players thrown " + thrown);
		}

		Stage.RunUntil(() =>
		{
			PrintScore(match, score, 15f);
			if (match.WinLoseExtra.isVisible)
			{
				Console.WriteLine("lost at full time: extra time offered for a video, declined");
				Stage.Click(match.WinLoseNextExtra);
			}
			return match.WinLoseWin.isVisible;
		}, 240f);
		Transform result = match.WinLoseWin.transform;
		// The result counts its lines up one after another, the total last: it is read once it
		// shows a sum that has held for a second.
		string total = null;
		float held = Time.time;
		Stage.RunUntil(() =>
		{
			string shown = result.GetChild(11).GetComponent<GUIText>().text;
			if (shown != total) { total = shown; held = Time.time; }
			return Time.time > held + 1f && (total.EndsWith("$") || AWE_trueGlobal.WinLose != 1);
		}, 15f);
		Console.WriteLine("result: " + (AWE_trueGlobal.WinLose == 1 ? "won " : "lost ") + match.FinalScore.GetComponent<GUIText>().text + (AWE_trueGlobal.WinLose == 1 ? ", " + result.GetChild(11).GetComponent<GUIText>().text : "") + ", stage " + StageState(AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected]) + ", coins " + AWE_trueGlobal.Money + ", stars " + AWE_trueGlobal.MoneyStars);
		Stage.Click(match.Win_next);
		Stage.RunUntil(() => Application.loadedLevel != 3, 2f);
	}

	static string ShownScore;
	static float NextScore;

	/// <summary>
	/// Prints the clock and the score when a goal changes it, or once `every` seconds have passed.
	/// </summary>
	static void PrintScore(A_AbilProc match, GUIText score, float every)
	{
		if (score.text == ShownScore && Time.time < NextScore) return;
		Console.WriteLine("t=" + Time.time.ToString("0.0") + "s clock " + match.TimerLabel.GetComponent<GUIText>().text + " score " + score.text);
		ShownScore = score.text;
		NextScore = Time.time + every;
	}

	/// <summary>
	/// A stage's state as LevelsGRID keeps it: 0 and 5 locked, 1 and 6 open with no stars, then one
	/// to three stars (2-4 on a stage, 7-9 on a cup).
	/// </summary>
	public static string StageState(int state)
	{
		if (state == 0 || state == 5) return "locked";
		int stars = state % 5 - 1;
		return stars == 0 ? "open, no stars" : stars + (stars == 1 ? " star" : " stars");
	}
}

/// <summary>
/// Parts of the match screen: prefab-like objects, particle effects, buttons.
/// </summary>
static class MatchParts
{
	/// <summary>
	/// The ability prefabs; those whose script is not in the game are blank objects.
	/// </summary>
	public static void Prefabs(A_AbilProc a, GameObject ball, Action<A_Portal_Me> portals, GameObject flag1, GameObject flag2, Material team1, Material team2)
	{
		a.BallPref = ball;
		a.MinePref = Kids(Pref("Mine"), 1);
		a.MinePref.AddComponent<A_MineProc>();
		a.GluePref = Pref("Glue");
		a.ShldPref = Pref("Shield");
		a.ShldPref.AddComponent<A_Shield>();
		a.SpeedPref = Pref("SpeedUp");
		a.SpeedPref.AddComponent<A_SpeedUp>();
		a.SpeedPrefFX = Pfx("SpeedUpFX");
		a.BlockPref = Pref("Block", "Block");
		a.BlockPref.AddComponent<MeshRenderer>();
		a.BlockPref.AddComponent<A_block>();
		a.MeteorPref = Pref("Meteor");
		With<A_Meteor>(a.MeteorPref, m => m.CraterPref = Pref("Crater"));
		a.MeteorSmokePref = Pref("MeteorSmoke");
		a.MeteorSmokePref.AddComponent<ParticleSystem>();
		a.MeteorSmokePref.AddComponent<A_MeteorSmoke>();
		a.PortalPref = Pfx("Portal", "Portal", true);
		With<A_Portal>(a.PortalPref, p => p.OutPortalPrefab = With<A_portalOutDestr>(Pfx("PortalExit", loop: true), null).gameObject);
		a.FirewallPref = Pref("Firewall");
		a.RainPref = Pref("Rain");
		a.SpartaPref = Pfx("Sparta", loop: true);
		a.SpartaPref.AddComponent<_A_sparta>();
		a.CagePref = Pref("Cage");
		With<_A_Cage>(a.CagePref, c =>
		{
			c.CagePart = Pref("CagePart");
			c.CagePart.AddComponent<_A_CagePart>();
			c.CageFallPFX_prefab = Pfx("CageFall");
			c.CageDestr_PFX_pref = Pfx("CageBurst");
		});
		a.CanonPref = Pref("Cannon", "TheTuret");
		a.CowPref = Pref("Cow", "Cow");
		a.CowPref.AddComponent<A_Cow>();
		With(a.CowPref, portals);
		a.UfoPref = Pref("Ufo");
		a.PlanePref = Kids(Pref("Plane"), 1);
		With<A_Plane>(a.PlanePref, p => p.BombPrefab = Pref("Bomb"));
		GameObject trail = a.PlanePref.transform.GetChild(0).gameObject;
		trail.AddComponent<ParticleSystem>();
		With<A_MilitaryFireing>(trail, m => m.Attach = a.PlanePref);
		a.RocketPref = Pref("Rocket");
		a.TornadoPref = Pref("Tornado");
		a.TurretPref = Pref("Turret", "TheTuret");

		// A group of three fans; each one has hands (2, 3), fire (4) and an extra (5).
		a.FansPrefab = Pref("Fans");
		for (int i = 0; i < 3; i++)
		{
			GameObject fan = Kids(new GameObject("Fan" + i), 6);
			fan.transform.parent = a.FansPrefab.transform;
			fan.transform.localPosition = new Vector3(i * 0.1f - 0.1f, 0f, 0f);
			fan.AddComponent<MeshRenderer>();
			fan.transform.GetChild(4).gameObject.AddComponent<ParticleSystem>();
			With<A_PlayerFAN>(fan, f =>
			{
				f.Highlight_left = Pfx("HighlightLeft");
				f.Highlight_right = Pfx("HighlightRight");
				f.Team1mtrl = team1;
				f.Team2mtrl = team2;
				f.FlagTeam1Pref = flag1;
				f.FlagTeam2Pref = flag2;
				f.Accuracy = 0.3f;
				f.Power = 0.4f;
			});
		}
	}

	/// <summary>
	/// A prefab-like object: out of the scene (its scripts wake in the copies), copied live by
	/// Instantiate.
	/// </summary>
	public static GameObject Pref(string name, string tag = "Untagged", int kids = 0)
	{
		GameObject go = new GameObject(name);
		EngineHost.Prefab(go);
		go.tag = tag;
		return Kids(go, kids);
	}

	/// <summary>
	/// A particle effect prefab that removes itself once its particles are gone: a burst (0.1 s of
	/// particles that live 0.4 s), or with loop, emitting until its script turns emission off.
	/// </summary>
	public static GameObject Pfx(string name, string tag = "Untagged", bool loop = false)
	{
		GameObject go = Pref(name, tag);
		ParticleSystem particles = go.AddComponent<ParticleSystem>();
		particles.loop = loop;
		particles.duration = 0.1f;
		particles.startLifetime = 0.4f;
		go.AddComponent<AutoDestroyPFX>();
		return go;
	}

	public static GameObject Kids(GameObject go, int n)
	{
		for (int i = 0; i < n; i++) new GameObject(go.name + "Part" + i).transform.parent = go.transform;
		return go;
	}

	public static T With<T>(GameObject go, Action<T> setup) where T : Component
	{
		T c = go.AddComponent<T>();
		if (setup != null) setup(c);
		return c;
	}

	public static AWE_guiProc_button Btn(string name, AWE_window parent, float h, float v)
	{
		AWE_guiProc_button b = Stage.Button(name, parent != null ? parent.transform : null);
		b.alignHorizontal = h;
		b.alignVertical = v;
		b.PercentWidth = 0.09f;
		return b;
	}

	public static AWE_guiProc_button Toggle(AWE_guiProc_button b)
	{
		b.CheckStateON = new Texture2D(1, 1);
		b.CheckStateOFF = new Texture2D(1, 1);
		return b;
	}
}
