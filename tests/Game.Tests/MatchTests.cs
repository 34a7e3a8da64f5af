/*
 * Plays matches in level 3: kick-off, slot abilities, hazards and effects on the pitch, ball and
 * players, scoring and each rule's win and loss, rewards, pause and camera. Load sets the menu
 * mode, point, rule and seven slots from type/charge pairs, loads level 3 and returns its
 * A_AbilProc; the hook builds the match scene. KickOff zeroes the countdown and waits for the main
 * UI. FullTime leaves 0.3 s on the clock. Tests then move pitch objects with Put and read G, the
 * global profile.
 */
using System.Collections.Generic;
using HeroCraft.SDK.ForwardClasses;
using UnityEngine;
using Xunit;
using G = AWE_trueGlobal;

public class MatchTests : GameTest
{
	A_AbilProc match;
	/// <summary>
	/// Every level loaded during the test, in order; J20 reads it to see the restart.
	/// </summary>
	List<int> loads = new List<int>();

	/// <summary>
	/// The game has run to the map (profile loaded); the map leaves the rule, the level and the
	/// slots (type, charges pairs) and loads the match.
	/// </summary>
	A_AbilProc Load(int menuMode, int point, int mode, params int[] slots)
	{
		// Core is only made when none exists, so tests that set up Core or the profile first keep
		// that setup.
		if (Object.FindObjectOfType<AWE>() == null) Stage.Core();
		G.MapMenuMode = menuMode;
		A_MapPoints.PointSelected = point;
		G.GameModeType = mode;
		// Example: slots 0,3,6,2 give slot 0 type 0 with 3 charges and slot 1 type 6 with 2. Slots
		// 2 to 6 get type 24 with 0 charges. Both the live counts and the start copy are set.
		for (int i = 0; i < 7; i++)
		{
			G.SelectedAbilsType7[i] = 2 * i < slots.Length ? slots[2 * i] : 24;
			G.SelectedAbilsCount7[i] = G.SelectedAbilsCountSaveOnStart7[i] = 2 * i < slots.Length ? slots[2 * i + 1] : 0;
		}
		// Only a load of level 3 rebuilds the match scene through Screens.Build; other levels are
		// only recorded.
		EngineHost.LevelLoaded = level => { loads.Add(level); if (level == 3) Screens.Build(3); };
		Application.LoadLevel(3);
		EngineHost.Step();
		return match = Object.FindObjectOfType<A_AbilProc>();
	}

	/// <summary>
	/// Runs to the kick-off; the 7 s countdown is cut short here (J13 runs it in full).
	/// </summary>
	void KickOff()
	{
		// The test fails if the main UI is not visible within a second of zeroing the wait.
		A_AbilProc.BeginWaitTimer = 0f;
		Assert.True(Stage.RunUntil(() => match.MainGameUI.isVisible, 1f));
	}

	void Tap(float x, float z) { Stage.Tap(Camera.main.WorldToScreenPoint(new Vector3(x, 0f, z))); }

	static void FullTime() { G.min = 0; G.sec = 0.3f; EngineHost.Step(2); }

	static GameObject Find(string name) { return GameObject.Find(name); }

	static A_PlayerAI Player(int team, int i) { return Find("Team" + team + "Player" + i).GetComponent<A_PlayerAI>(); }

	static A_Ball Ball() { return GameObject.FindWithTag("Ball").GetComponent<A_Ball>(); }

	static void Put(Component c, float x, float y, float z) { c.transform.position = new Vector3(x, y, z); }

	static bool Shown(Component c) { return c.GetComponent<AWE_gui>().Visible; }

	static string Text(Component c) { return c.GetComponent<GUIText>().text; }

	[Fact]
	public void J13_LevelSetsClockTargetsLooksStadiumThenKicksOff()
	{
		Stage.Core();
		G.PlanetSelectedInSpace = 1;
		G.EveryplayOn = true;
		G.CountrySelectedTeam1 = 5;
		// Planet 1 is chosen before loading point 5 with its own rule and one slot of type 0 with
		// 3 charges.
		Load(0, 5, G.TournamentTypeTime[5][0], 0, 3);
		EngineHost.Step();
		AWE_coreCalc core = Object.FindObjectOfType<AWE_coreCalc>();
		// Point 5 sets a 1:30 clock and bonus target 500, and target1 is hidden. The rival gets a
		// different country. Planet 1 brings stadium 3, the space sky and the space team texture,
		// and the other stadium and sky objects are gone.
		Assert.Equal("1:30", Text(match.TimerLabel));
		Assert.Equal(500, G.team1_TargSmall1);
		Assert.False(Shown(match.target1));
		Assert.NotEqual(5, G.CountrySelectedTeam2);
		Assert.True(core.StadionChange[3].activeSelf);
		Assert.True(core.StadionChange[0] == null && core.SkyDom == null && GameObject.FindWithTag("PConly") == null);
		Assert.Same(core.SkyDomSpace, Camera.main.GetComponent<CameraAlign>().SkyDome);
		Assert.Same(match.Space_yes, match.Team1_Mtrl.mainTexture);
		Assert.Contains("StartRecording", Everyplay.Calls);
		Uslowie banner = Object.FindObjectOfType<Uslowie>();
		Assert.True(banner.Uslo[0].gameObject.activeSelf);
		Assert.False(banner.Uslo[1].gameObject.activeSelf);

		// The banner is gone by 4.6 s. The match begins between 6.8 s and 7.1 s. Slot 0's button
		// shows and slot 1's does not.
		EngineHost.RunSeconds(4.6f);
		Assert.True(banner == null);
		EngineHost.RunSeconds(2.2f);
		Assert.False(G.BeginMatch);
		EngineHost.RunSeconds(0.3f);
		Assert.True(G.BeginMatch);
		Assert.True(match.MainGameUI.isVisible);
		Assert.True(Shown(match.AbilButtons[0]));
		Assert.False(Shown(match.AbilButtons[1]));
		NoErrors();
	}

	[Fact]
	public void J14_SlotThenTapUsesTheAbilityAndSpendsACharge()
	{
		// The slots are type 0 with 3 charges, 6 with 2, 17 with 2 and 12 with 1.
		Load(1, 0, 0, 0, 3, 6, 2, 17, 2, 12, 1);
		KickOff();
		Stage.Click(match.AbilButtons[0]);
		// The tap places the mine within 0.15 of the tapped point, and the charges drop from 3 to
		// 2 on the label as well.
		Tap(-1f, -0.8f);
		Vector3 mine = Find("Mine(Clone)").transform.position;
		Assert.True(new Vector2(mine.x + 1f, mine.z + 0.8f).magnitude < 0.15f);
		Assert.Equal(2, G.SelectedAbilsCount7[0]);
		Assert.Equal("2", Text(match.AbilLabel[0]));

		// Slot 2 (type 17) works by holding. A 1.1 s hold at x 0.8 steers Gate2's target into
		// -0.7..-0.3 and spends one charge.
		Stage.Click(match.AbilButtons[2]);
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(new Vector3(0.8f, 0f, -0.5f));
		EngineHost.MouseButtons[0] = true;
		EngineHost.RunSeconds(1.1f);
		EngineHost.MouseButtons[0] = false;
		EngineHost.Step();
		Assert.InRange(Find("Gate2").GetComponent<A_Gates>().Target, -0.7f, -0.3f);
		Assert.Equal(1, G.SelectedAbilsCount7[2]);

		Stage.Click(match.AbilButtons[3]);
		A_PlayerAI keeper = Player(2, 0);
		// A tap on the rival keeper sets RedCard to 20 and shows the keeper's sixth child.
		Tap(keeper.transform.position.x, keeper.transform.position.z);
		Assert.Equal(20f, keeper.RedCard, 0);
		Assert.True(keeper.transform.GetChild(5).gameObject.activeSelf);

		// Slot 1 (type 6) needs no tap. The charge goes at once, and 1.5 s later time runs at
		// 0.35.
		Stage.Click(match.AbilButtons[1]);
		Assert.Equal(1, G.SelectedAbilsCount7[1]);
		EngineHost.RunSeconds(1.5f);
		Assert.Equal(0.35f, Time.timeScale);
		Stage.Click(match.GuardModeButton);
		Assert.True(G.Guard_team1);
		NoErrors();
	}

	[Fact]
	public void GateAbilitySteersTheGoalOnTheCursorsHalfWithTheGoalsEitherWay()
	{
		Load(1, 0, 0, 17, 2);
		// Gate1 is at x 1.5 and Gate2 at -1.5. With the cursor at x -0.8, Gate2 moves and Gate1
		// keeps target 0.
		Put(Find("Gate1").transform, 1.5f, 0f, 0f);
		Put(Find("Gate2").transform, -1.5f, 0f, 0f);
		KickOff();
		Stage.Click(match.AbilButtons[0]);
		EngineHost.MousePosition = Camera.main.WorldToScreenPoint(new Vector3(-0.8f, 0f, -0.5f));
		EngineHost.MouseButtons[0] = true;
		EngineHost.RunSeconds(0.5f);
		EngineHost.MouseButtons[0] = false;
		Assert.InRange(Find("Gate2").GetComponent<A_Gates>().Target, -0.7f, -0.3f);
		Assert.Equal(0f, Find("Gate1").GetComponent<A_Gates>().Target);
		NoErrors();
	}

	[Fact]
	public void J14_EveryAbilityTypeSpendsOneCharge()
	{
		Load(1, 0, 0, 0, 2);
		KickOff();
		// Types 6 and 17 are skipped because they take no tap or a hold (see J14). Each other type
		// is given 2 charges and tapped on a player of team 1 + type % 2 at index type % 4, and
		// must leave 1 charge.
		for (int type = 0; type < 24; type++)
		{
			if (type == 6 || type == 17) continue;
			G.SelectedAbilsType7[0] = type;
			G.SelectedAbilsCount7[0] = 2;
			Stage.Click(match.AbilButtons[0]);
			A_PlayerAI target = Player(1 + type % 2, type % 4);
			Tap(target.transform.position.x, target.transform.position.z);
			Assert.True(G.SelectedAbilsCount7[0] == 1, "ability " + type);
		}
		Assert.NotNull(Find("Cage(Clone)"));
		Assert.NotNull(Find("Fans(Clone)"));
		NoErrors();
	}

	[Fact]
	public void J15_MinesMeteorsPlanesCagesAndFansAct()
	{
		Load(1, 0, 0);
		KickOff();
		A_PlayerAI rival = Player(2, 2);
		Object.Instantiate(match.MinePref, new Vector3(0.6f, 0.5f, -0.8f), Quaternion.identity);
		EngineHost.Step();
		// A mine dropped at y 0.5 settles to 0.01192564 in one frame. Moving a rival onto it
		// removes it, sets the rival's fly to 1 and spawns an explosion.
		Assert.Equal(0.01192564f, Find("Mine(Clone)").transform.position.y);
		Put(rival, 0.6f, 0.0535f, -0.8f);
		EngineHost.Step(2);
		Assert.Null(Find("Mine(Clone)"));
		Assert.Equal(1, rival.fly);
		Assert.NotNull(Find("Explosion(Clone)"));

		A_PlayerAI keeper = Player(1, 0);
		Vector3 spot = keeper.transform.position;
		// The meteor near our keeper leaves a crater, sets his fly to 1 and counts a hit. The
		// plane drops 5 bombs and is gone within 2.1 s.
		Object.Instantiate(match.MeteorPref, spot + new Vector3(1f, 1.5f, 0.5f), Quaternion.identity);
		Object.Instantiate(match.PlanePref, new Vector3(-1f, 0.86f, 0.5f), Quaternion.identity);
		EngineHost.RunSeconds(0.6f);
		Assert.NotNull(Find("Crater(Clone)"));
		Assert.Equal(1, keeper.fly);
		Assert.True(G.Ach_MeteorHit > 0);
		EngineHost.RunSeconds(1.5f);
		Assert.Equal(5, Count("Bomb(Clone)"));
		Assert.Null(Find("Plane(Clone)"));

		A_PlayerAI caged = Player(2, 3);
		// The cage lands 0.05 off the rival, who stays within 0.17 of that point for 3 s. It
		// breaks into 12 parts within 18 s, and the 3 fans are gone 6 s later.
		Vector3 at = caged.transform.position + new Vector3(0.05f, 0f, 0f);
		Object.Instantiate(match.CagePref, new Vector3(at.x, 1.1f, at.z), Quaternion.identity);
		Object.Instantiate(match.FansPrefab, new Vector3(-1f, 0.0535f, 0.5f), Quaternion.identity);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("FAN1").Length);
		EngineHost.RunSeconds(3f);
		Vector3 c = caged.transform.position;
		Assert.True(new Vector2(c.x - at.x, c.z - at.z).magnitude < 0.17f);
		Assert.True(Stage.RunUntil(() => Find("Cage(Clone)") == null, 18f));
		Assert.Equal(12, Count("CagePart(Clone)"));
		EngineHost.RunSeconds(6f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("FAN1"));
		NoErrors();
	}

	static int Count(string name)
	{
		int n = 0;
		// FindObjectsOfType returns only active objects, so inactive objects with this name are
		// not counted.
		foreach (Transform t in Object.FindObjectsOfType<Transform>()) if (t.name == name) n++;
		return n;
	}

	[Fact]
	public void Football_PlayersKickTowardTheirGoalAndCountTheirStatesToZero()
	{
		Load(1, 0, 0);
		KickOff();
		A_Ball ball = Ball();
		A_PlayerAI kicker = Player(1, 3), player = Player(1, 2);
		// The ball is placed 0.2 toward -x from the kicker and is expected to be kicked toward -x.
		Put(ball, kicker.transform.position.x - 0.2f, 0.03f, kicker.transform.position.z);
		ball.Dir = Vector3.zero;
		// Timed states are set on teammates. One second after the kick they are all 0 and the
		// sixth child is hidden. The flying player lands at y 0.0535.
		player.RedCard = 0.5f;
		player.transform.GetChild(5).gameObject.SetActive(true);
		player.fly = 1;
		player.ExplosionDir = new Vector3(0f, 1f, 0f);
		Player(1, 1).Sparta = 0.5f;
		Assert.True(Stage.RunUntil(() => ball.HitMeTimer > 0f, 8f));
		Assert.True(ball.Dir.x < 0f);
		EngineHost.RunSeconds(1f);
		Assert.Equal(0f, ball.HitMeTimer);
		Assert.Equal(0f, player.RedCard);
		Assert.Equal(0f, Player(1, 1).Sparta);
		Assert.False(player.transform.GetChild(5).gameObject.activeSelf);
		Assert.True(Stage.RunUntil(() => player.fly == 0, 4f));
		Assert.Equal(0.0535f, player.transform.position.y, 3);
		NoErrors();
	}

	[Theory]
	[InlineData(30)]
	[InlineData(60)]
	public void BallFliesAndRollsAlikeAtAnyFrameRate(int fps)
	{
		EngineHost.FrameDeltaTime = 1f / fps;
		Load(1, 0, 0);
		KickOff();
		// Players are switched off so only the ball moves. From x -1 with upward speed 0.4, after
		// 1.5 s it must rest at y 0.03 with x in 0.22..0.32 at both 30 and 60 fps.
		foreach (A_PlayerAI p in Object.FindObjectsOfType<A_PlayerAI>()) p.gameObject.SetActive(false);
		A_Ball ball = Ball();
		Put(ball, -1f, 0.03f, 0f);
		ball.Dir = new Vector3(1f, 0.4f, 0f);
		EngineHost.RunSeconds(1.5f);
		Assert.Equal(0f, ball.Dir.y);
		Assert.Equal(0.03f, ball.transform.position.y);
		Assert.InRange(ball.transform.position.x, 0.22f, 0.32f);
		NoErrors();
	}

	[Fact]
	public void J17_ClockCountsDownGoalsShowAndTheClockDecides()
	{
		Load(1, 0, 0);
		KickOff();
		EngineHost.RunSeconds(1.5f);
		Assert.Equal(2, G.min);
		A_Ball ball = Ball();
		Put(ball, -1.3f, 0.03f, 0f);
		// Aimed fast toward -x from x -1.3 with HitMeTimer set, the ball scores for team 1 within
		// 0.2 s, returns to the centre and the score shows 1:0.
		ball.Dir = new Vector3(-3f, 0f, 0f);
		ball.HitMeTimer = 0.85f;
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(1, G.team1_points);
		Assert.InRange(ball.transform.position.x, -0.01f, 0.01f);
		Assert.Equal("1:0", Object.FindObjectOfType<AWE_coreCalc>().pointsOut.text);

		// Eight goals put team 2 in guard mode. When the last second runs out, WinLose becomes 1,
		// the timer label goes off and the winner effect appears.
		G.team1_points = 8;
		EngineHost.Step();
		Assert.True(G.Guard_team2);
		G.min = 0;
		G.sec = 1f;
		EngineHost.RunSeconds(1f);
		Assert.Equal("0:00", Text(match.TimerLabel));
		Assert.Equal(1, G.WinLose);
		EngineHost.Step();
		Assert.False(match.TimerLabel.gameObject.activeSelf);
		Assert.NotNull(Find("Winner(Clone)"));
		NoErrors();
	}

	[Theory]
	[InlineData(0, 2, 1, true, 1)]
	[InlineData(0, 1, 1, true, -1)]
	[InlineData(1, 3, 1, false, 1)]
	[InlineData(1, 4, 1, false, -1)]
	[InlineData(2, 5, 0, false, 1)]
	[InlineData(2, 1, 6, false, -1)]
	[InlineData(3, 1, 0, true, 1)]
	[InlineData(3, 0, 1, true, -1)]
	[InlineData(4, 1, 0, true, 1)]
	[InlineData(4, 1, 1, false, -1)]
	[InlineData(5, 2, 2, true, 1)]
	[InlineData(5, 2, 1, true, -1)]
	[InlineData(6, 0, 3, true, 1)]
	[InlineData(6, 0, 2, true, -1)]
	[InlineData(7, 2, 0, false, 1)]
	[InlineData(7, 1, 0, true, -1)]
	[InlineData(8, 2, 0, false, 1)]
	[InlineData(8, 1, 0, true, -1)]
	public void EachRuleWinsAndLoses(int mode, int t1, int t2, bool fullTime, int winLose)
	{
		Load(1, 0, mode);
		KickOff();
		// Targets and limits are set after kick-off and before the score. Each rule gets a winning
		// row and a losing row. fullTime decides whether the clock must run out, or whether the
		// score alone decides within two frames.
		G.team1_TargPoints = 3;
		G.team2_TargPoints = 1;
		G.lose_diff = 3;
		G.fireball_need = 2;
		G.speedPl_need = 2;
		G.team1_points = G.speedPl_count = t1;
		G.team2_points = t2;
		if (fullTime) FullTime();
		else EngineHost.Step(2);
		Assert.Equal(winLose, G.WinLose);
	}

	[Fact]
	public void LocalTwoPlayerDrawEndsOnTheResultScreenWithoutExtraTime()
	{
		Stage.Core();
		G.FreemiumOptions = true;
		G.LocalMP = true;
		Load(1, 0, 0);
		KickOff();
		// A 1:1 local two-player draw gives WinLose 1 and opens the result screen unpaused.
		G.team1_points = G.team2_points = 1;
		FullTime();
		Assert.Equal(1, G.WinLose);
		Assert.True(Stage.RunUntil(() => match.WinLoseWin.isVisible, 3f));
		Assert.False(G.Pause);
	}

	[Fact]
	public void CupLaunchesTwoBallsEveryFiveSeconds()
	{
		Load(1, 0, 3);
		KickOff();
		// Rule 3 shows the cup, and 5.1 s after kick-off there are 3 balls.
		Assert.True(match.kubok.activeSelf);
		EngineHost.RunSeconds(5.1f);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Ball").Length);
	}

	[Fact]
	public void J18_CampaignWinPaysStarsOpensTheNextLevelAndSaves()
	{
		Stage.Core();
		AWE.Freemium = true;
		G.LevelsGRID[2] = 1;
		Load(0, 2, 0);
		KickOff();
		G.team1_points = 1;
		FullTime();
		// Winning point 2 by 1:0 sets stage 2 to 4, opens stage 3 and ability 6, brings stars to
		// 100 + 120 and logs the win. The 2000 money reward is checked once the result screen
		// shows.
		Assert.Equal(4, G.LevelsGRID[2]);
		Assert.Equal(1, G.LevelsGRID[3]);
		Assert.True(G.ProfileOpenedAbilities[6]);
		Assert.Equal(100 + 120, G.MoneyStars);
		Assert.Equal(1, G.WinsCounter);
		Assert.Equal(4, PlayerPrefs.GetInt("lev2"));
		Assert.Contains("Level_won Level=2", Analytics.Events);

		Assert.True(Stage.RunUntil(() => match.WinLoseWin.isVisible, 3f));
		Assert.Equal(1000 + 2000, G.Money);
		Assert.True(HeroCraft.SDK.Components.CoreCmp.SDKDraw);
		EngineHost.RunSeconds(5f);
		Transform result = match.WinLoseWin.transform;
		Assert.Equal("1:0", Text(match.FinalScore));
		Assert.Equal("Reward 2000$", Text(result.GetChild(0)));
		Assert.Equal("Total 2000$", Text(result.GetChild(11)));
		Assert.True(Shown(result.GetChild(6)));
		NoErrors();
	}

	[Theory]
	[InlineData(1, false, false, 4)]
	[InlineData(7, true, false, 4)]
	[InlineData(7, false, false, 3)]
	[InlineData(21, true, true, 4)]
	[InlineData(21, false, true, 3)]
	[InlineData(29, true, false, 8)]
	public void StarsFollowTheLevelAndItsBonuses(int point, bool bonus1, bool bonus2, int stars)
	{
		Load(0, point, G.TournamentTypeTime[point][0]);
		KickOff();
		// Bonus targets 1 and 2 are reached by the two goals stepped below, and 500 never is; the
		// rival's targets are 0. Example: point 7 gives 4 with the first bonus and 3 without it.
		G.team1_TargSmall1 = bonus1 ? 1 : 500;
		G.team1_TargSmall2 = bonus2 ? 2 : 500;
		G.team2_TargSmall1 = G.team2_TargSmall2 = 0;
		for (G.team1_points = 1; G.team1_points <= 2; G.team1_points++) EngineHost.Step();
		FullTime();
		Assert.Equal(stars, G.LevelsGRID[point]);
	}

	[Fact]
	public void J19_EmptySlotRefillCostsTwentyStars()
	{
		Stage.Core(); AWE.LOAD_PROFILE();
		G.FreemiumOptions = true;
		G.MoneyStars = 25;
		Load(1, 0, 0, 6, 1, 0, 1);
		KickOff();
		Stage.Click(match.AbilButtons[0]);
		// One use empties slot 0, and its refill is priced *20.
		Assert.Equal(0, G.SelectedAbilsCount7[0]);
		Assert.Equal("*20", Text(match.AbilAddLabel[0]));
		Stage.Click(match.AbilAddButtons[0]);
		Assert.True(match.RestoreAbilityWindow.isVisible);
		// 25 stars pay the 20, leaving 5 stars and one charge.
		Stage.Click(match.RestoreYesBtn);
		Assert.Equal(1, G.SelectedAbilsCount7[0]);
		Assert.Equal(5, G.MoneyStars);
		Assert.Contains("Extra_ability Level=0", Analytics.Events);

		Stage.Click(match.AbilButtons[1]);
		Tap(-0.5f, -0.4f);
		Assert.Equal("*20", Text(match.AbilAddLabel[1]));
		Stage.Click(match.AbilAddButtons[1]);
		// With only 5 stars the second refill shows NotEnoughMoney and changes nothing.
		Stage.Click(match.RestoreYesBtn);
		Assert.True(match.NotEnoughMoney.isVisible);
		Assert.Equal(0, G.SelectedAbilsCount7[1]);
		Assert.Equal(5, G.MoneyStars);
		NoErrors();
	}

	[Fact]
	public void J19_ExtraTimeAndVideoBonusWaitForAVideoThatNeverComes()
	{
		Stage.Core();
		G.FreemiumOptions = true;
		Load(1, 0, 0);
		KickOff();
		G.team2_points = 1;
		FullTime();
		// A loss at full time pauses on the extra-time offer. Buying it requests a rewarded video
		// (currency type 2), and WinLose stays -1 until extraMinute is set. That resets WinLose to
		// 0, puts 1 minute on the clock and unpauses.
		Assert.True(G.Pause && match.WinLoseExtra.isVisible);
		Stage.Click(match.WinLoseBuyExtra);
		EngineHost.RunSeconds(1f);
		Assert.Equal(2, Monetiz_Window_FREEMIUM.CurrencyType);
		Assert.Equal(1, FyberPlugin.RewardedVideoRequester.Requests);
		Assert.Equal(-1, G.WinLose);
		A_AbilProc.extraMinute = true;
		EngineHost.Step();
		Assert.Equal(0, G.WinLose);
		Assert.Equal(1, G.min);
		Assert.False(G.Pause);

		G.team1_points = 3;
		FullTime();
		int money = G.Money;
		Assert.True(Stage.RunUntil(() => match.WinLoseWin.isVisible, 3f));
		int reward = G.Money - money;
		// The video bonus is 20% of the win's reward, rounded, so a 2000 reward would give +400$.
		// It is paid only once bonusMoney is set.
		Stage.Click(match.VideoBonusBtn);
		EngineHost.RunSeconds(1f);
		Assert.Equal("+" + Mathf.RoundToInt(reward * 0.2f) + "$", Text(match.VideoBonusTxt));
		Assert.Equal(3, Monetiz_Window_FREEMIUM.CurrencyType);
		Assert.Equal(money + reward, G.Money);
		A_AbilProc.bonusMoney = true;
		EngineHost.Step();
		Assert.Equal(money + reward + Mathf.RoundToInt(reward * 0.2f), G.Money);
		NoErrors();
	}

	[Fact]
	public void J20_PauseMuteRestartAndLeave()
	{
		Load(1, 0, 0);
		KickOff();
		// While paused the clock stands still. Restart reloads level 3, so the loads read 3,3, and
		// logs a replay. Menu loads level 2.
		Stage.Click(match.Pause_Pause);
		Assert.True(G.Pause);
		float sec = G.sec;
		EngineHost.RunSeconds(1f);
		Assert.Equal(sec, G.sec);
		Stage.Click(match.Pause_Sound);
		Assert.Equal(0f, AWE.Volume);
		Stage.Click(match.Pause_Sound);
		Assert.Equal(1f, AWE.Volume);
		Stage.Click(match.Pause_Restart);
		Assert.Equal(new[] { 3, 3 }, loads.ToArray());
		Assert.Contains("Level_replay Level=0", Analytics.Events);
		match = Object.FindObjectOfType<A_AbilProc>();
		KickOff();
		Assert.False(G.Pause);
		Stage.Click(match.Pause_Pause);
		Stage.Click(match.Pause_Menu);
		Assert.Equal(2, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void J20_NextGoesToTheCreditsOnlyAfterTheFirstLastCup()
	{
		Stage.Core(); AWE.LOAD_PROFILE();
		// The same win on point 59 happens twice: the first Next loads level 4 and the second
		// loads level 2.
		G.LevelsGRID[59] = 6;
		int[] next = new int[2];
		for (int i = 0; i < 2; i++)
		{
			Load(0, 59, 3);
			KickOff();
			G.team1_points = 1;
			FullTime();
			Assert.True(Stage.RunUntil(() => match.WinLoseWin.isVisible, 3f));
			Stage.Click(match.Win_next);
			next[i] = Application.loadedLevel;
		}
		Assert.Equal(new[] { 4, 2 }, next);
	}

	[Fact]
	public void J21_CameraFollowsTheBallOrHoldsTheFixedPose()
	{
		Load(1, 0, 0);
		EngineHost.Step();
		// Before kick-off the camera follows the ball, and a ball at x 1 brings it to x
		// 0.55..0.65.
		Put(Ball(), 1f, 0.25f, -0.5f);
		EngineHost.RunSeconds(1f);
		Assert.InRange(Camera.main.transform.position.x, 0.55f, 0.65f);
		KickOff();
		// The camera button fixes the pose near x 0 and y 1.5..1.6 and saves Camera as 1.
		Stage.Click(match.CameraButton);
		Assert.True(G.FixedCamera);
		Assert.Equal(1, PlayerPrefs.GetInt("Camera"));
		EngineHost.RunSeconds(1f);
		Assert.InRange(Camera.main.transform.position.x, -0.05f, 0.05f);
		Assert.InRange(Camera.main.transform.position.y, 1.5f, 1.6f);

		Quaternion still = Camera.main.transform.rotation;
		// A shake of 5 changes the rotation and is over within 1.8 s.
		AWE.CamShakeOnce(5f);
		EngineHost.RunSeconds(0.3f);
		Assert.True(CameraAlign.CamShk > 0f);
		Assert.NotEqual(still, Camera.main.transform.rotation);
		EngineHost.RunSeconds(1.5f);
		Assert.True(CameraAlign.CamShk <= 0f);

		// One turn of the scroll wheel releases the fixed camera.
		EngineHost.ScrollWheel = -0.1f;
		EngineHost.Step();
		EngineHost.ScrollWheel = 0f;
		EngineHost.Step();
		Assert.False(G.FixedCamera);
		NoErrors();
	}

	[Fact]
	public void J40_CrowdHopsFlagsWaveAdvertsScrollEffectsGo()
	{
		Load(1, 0, 0);
		Transform fan = Find("Spectator0").transform;
		// Spectator0 must rise above its start within 2 s, the flag's mesh must be replaced, and
		// both advert textures must scroll within the next 4 s.
		float ground = fan.position.y, top = ground;
		MeshFilter flag = Object.FindObjectOfType<Flagger>().GetComponent<MeshFilter>();
		Mesh frame = flag.sharedMesh;
		Stage.RunUntil(() => { top = Mathf.Max(top, fan.position.y); return false; }, 2f);
		Assert.True(top > ground);
		Assert.NotSame(frame, flag.sharedMesh);
		EngineHost.RunSeconds(4f);
		Assert.True(match.rekl.mainTextureOffset.y > 0f && Object.FindObjectOfType<Spam>().rekl.mainTextureOffset.y > 0f);

		GameObject blast = Object.Instantiate(match.ExplosionPref);
		// The explosion hides its first child by 0.3 s and is destroyed by 0.6 s.
		EngineHost.RunSeconds(0.3f);
		Assert.False(blast.transform.GetChild(0).gameObject.activeSelf);
		EngineHost.RunSeconds(0.3f);
		Assert.True(blast == null);

		SettingParent setting = Object.FindObjectOfType<SettingParent>();
		setting.SetToParent();
		Assert.Same(fan, setting.child.parent);

		KickOff();
		// happyTeam1 falls by about 1 in a second. Ach_Resheto at 10 grants achievement 8 and 1000
		// money.
		G.happyTeam1 = 5f;
		G.Ach_Resheto = 10;
		int money = G.Money;
		EngineHost.RunSeconds(1f);
		Assert.InRange(G.happyTeam1, 3.9f, 4.1f);
		Assert.True(AWE.AchivesGained[8]);
		Assert.Equal(money + 1000, G.Money);
		NoErrors();
	}

	[Fact]
	public void BlastThrowsWhatIsInReachByItsOffset()
	{
		Load(1, 0, 0);
		EngineHost.Step();
		A_PlayerAI near = Player(2, 2), far = Player(2, 3), shielded = Player(1, 2);
		Put(near, 0.1f, 0.0535f, 0f);
		Put(far, 0.3f, 0.0535f, 0f);
		Put(shielded, -0.1f, 0.0535f, 0f);
		shielded.InShield = true;
		// Radius 0.2 and force 180 at the origin. The near player at x 0.1, y 0.0535 is in reach.
		// Its push is the offset (0.1, 0.1235, 0) times 180 × (0.2² − 0.5 × (0.1² + 0.0535²)) ≈
		// 6.04, with y then times 1.7: about (0.604, 1.269). The far player at 0.3 is out of
		// reach, and the shielded one does not fly.
		A_AbilProc.Explosion(Vector3.zero, 0.2f, 180f, true, 1);
		Vector3 dir = new Vector3(0.1f, 0.1235f, 0f) * 180f * (0.04f - 0.5f * (0.01f + 0.0535f * 0.0535f));
		dir.y *= 1.7f;
		Assert.Equal(1, near.fly);
		Assert.Equal(0.5f, near.Burning);
		Assert.Equal(dir.x, near.ExplosionDir.x, 3);
		Assert.Equal(dir.y, near.ExplosionDir.y, 3);
		Assert.Equal(0, far.fly);
		Assert.Equal(0, shielded.fly);
		Assert.Equal(1, G.Ach_BombsHit);
		Assert.True(CameraAlign.CamShk > 0f);

		GameObject block = Object.Instantiate(match.BlockPref, new Vector3(0.05f, 0f, 0f), Quaternion.identity);
		// A block within 0.17 of the destruct point hides for 10 s.
		A_AbilProc.DestructArea(Vector3.zero, 0.17f, false);
		EngineHost.Step();
		Assert.Equal(10f, block.GetComponent<A_block>().hidingTimer, 1);
		Assert.False(block.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void PortalSendsTheBallOutOfItsMirrorExit()
	{
		Load(1, 0, 0);
		EngineHost.Step();
		GameObject portal = Object.Instantiate(match.PortalPref, new Vector3(0.05f, 0f, 0.3f), Quaternion.identity);
		// Placed at x 0.05, the portal is moved to x 0.125, and its exit is mirrored to (-0.125,
		// 0.3).
		Assert.Equal(0.125f, portal.transform.position.x);
		Assert.Equal(new Vector2(-0.125f, 0.3f), portal.GetComponent<A_Portal>().FromTo);
		A_Ball ball = Ball();
		Put(ball, 0.15f, 0.03f, 0.35f);
		EngineHost.Step();
		// The ball is 0.025 and 0.05 off the entrance and leaves the exit with the same offset: x
		// -0.1, z 0.35.
		Assert.Equal(-0.1f, ball.transform.position.x, 3);
		Assert.Equal(0.35f, ball.transform.position.z, 3);
		Assert.Equal(1, G.Ach_PortalBallOnly);
		Assert.NotNull(Find("PortalOut(Clone)"));
		// After 2.5 s the portal still works, and the second pass counts 2. A second later the
		// portal and its exit are gone.
		EngineHost.RunSeconds(2.5f);
		Put(ball, 0.15f, 0.03f, 0.35f);
		EngineHost.Step();
		Assert.Equal(2, G.Ach_PortalBallOnly);
		EngineHost.RunSeconds(1f);
		Assert.True(portal == null && Find("PortalExit(Clone)") == null);

		// A second portal on the first one's exit: the ball comes out there once, not back.
		Object.Instantiate(match.PortalPref, new Vector3(0.05f, 0f, 0.3f), Quaternion.identity);
		Object.Instantiate(match.PortalPref, new Vector3(-0.125f, 0f, 0.3f), Quaternion.identity);
		Put(ball, 0.15f, 0.03f, 0.35f);
		EngineHost.Step();
		Assert.Equal(-0.1f, ball.transform.position.x, 3);
		Assert.Equal(3, G.Ach_PortalBallOnly);
	}
}
