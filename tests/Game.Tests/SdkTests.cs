/*
 * Checks how the main menu's first frame configures third-party SDKs from the properties table,
 * and how menu, map and match use them afterwards. Props overlays entries on a copy of
 * Strings.Properties. Menu adds a BuildMenu carrying the build flags, hooks each level load, loads
 * level 1 and steps three frames. Win plays level 3 to a 1:0 result screen, and SignedIn feeds the
 * profile callbacks a login plus friend data. SDK stubs record their calls in lists such as
 * Core.Calls, Everyplay.Calls and Banner.Calls, which assertions compare in order. Tests depend on
 * properties and static state being reset between tests.
 */
using System.Collections.Generic;
using System.Linq;
using ChartboostSDK;
using FyberPlugin;
using GSGroupSdk;
using HeroCraft.SDK;
using HeroCraft.SDK.Components;
using HeroCraft.SDK.Tools;
using UnityEngine;
using Xunit;
using G = AWE_trueGlobal;

public class SdkTests : GameTest
{
	/// <summary>
	/// The shipped sdk.properties with some entries changed ("KEY=value ..."); the next test's reset
	/// brings the shipped ones back.
	/// </summary>
	static void Props(string entries)
	{
		// Copying keeps the shipped dictionary unchanged, so the reset before the next test can
		// restore it simply by handing it back.
		Dictionary<string, string> d = new Dictionary<string, string>(Strings.Properties);
		// Entries are split on single spaces, and each entry at its first '='; an existing key is
		// overwritten and a new one added. For example, "MPMODE=0 OGURY=1" sets two keys, while an
		// entry with no '=' throws an index exception.
		foreach (string kv in entries.Split(' ')) d[kv.Split('=')[0]] = kv.Split('=')[1];
		Strings.Properties = d;
	}

	/// <summary>
	/// The game loads the main menu of a build, whose flags its first scene set (its first frame
	/// sets the SDK up); every screen the game loads next is built, the match with its friend results.
	/// </summary>
	static A_MainMenuProc Menu(bool freemium = false, bool gs = false)
	{
		// Added before level 1 loads, so the menu's first frame already sees the build flags.
		Stage.Add<BuildMenu>("BuildMenu", b => { b.Fremium = freemium; b.GSKit = gs; });
		EngineHost.LevelLoaded = l =>
		{
			Screens.Build(l);
			// The GameKit parts are only added to the menu of a gs build, which is what the
			// GameKit theory checks.
			if (l == 1 && gs) Screens.GSKit();
			// The match scene gets its social parts so the friend results window can be filled.
			if (l == 3) Screens.MatchSocial();
		};
		Application.LoadLevel(1);
		// Three frames give the menu time to run its SDK setup frame and settle.
		EngineHost.Step(3);
		return Object.FindObjectOfType<A_MainMenuProc>();
	}

	/// <summary>
	/// The first campaign level, won 1:0 at full time, to its result screen.
	/// </summary>
	static A_AbilProc Win()
	{
		Application.LoadLevel(3);
		EngineHost.Step();
		A_AbilProc a = Object.FindObjectOfType<A_AbilProc>();
		// A zero wait timer lets the kickoff start as soon as the main UI appears.
		A_AbilProc.BeginWaitTimer = 0f;
		Assert.True(Stage.RunUntil(() => a.MainGameUI.isVisible, 1f));
		G.team1_points = 1;
		G.min = 0;
		// One goal and 0.3 seconds left make full time come within a fraction of a second, ending
		// 1:0; the extra second after the window appears lets the result screen finish.
		G.sec = 0.3f;
		Assert.True(Stage.RunUntil(() => a.WinLoseWin.isVisible, 3f));
		EngineHost.RunSeconds(1f);
		return a;
	}

	/// <summary>
	/// A signed-in device answers the login: the player's profile, then friends with their data.
	/// </summary>
	static void SignedIn(int friends)
	{
		A_MainMenuProc.ProfileReg(0, 0);
		// The first ProfileFriend answer carries the player's own profile; the second carries the
		// friends.
		A_MainMenuProc.ProfileFriend(new[] { new SNUser { name = "Me Myself", id = "1" } });
		if (friends == 0) return;
		// Friends are named F0 up to F(n-1) in order.
		A_MainMenuProc.ProfileFriend(Enumerable.Range(0, friends).Select(i => new SNUser { name = "F" + i }).ToArray());
		for (int i = 0; i < friends; i++)
		{
			foreach (string k in new[] { "money", "levelsdone", "stars" })
			{
				// Friend i gets money 100·i, stars 10·i and levels i, so with five friends F4 has
				// 400, 40 and 4, which is the top row the J37 test expects.
				int v = k == "money" ? 100 * i : k == "stars" ? 10 * i : i;
				// Each value arrives as its own answer holding a four-byte int, so five friends
				// produce fifteen answers, matching fifteen GetData requests.
				A_MainMenuProc.ProfileGetData(new Dictionary<string, byte[]> { { k, System.BitConverter.GetBytes(v) } });
			}
		}
	}

	static bool Shown(Component c) { return c.GetComponent<AWE_gui>().Visible; }

	static string Text(Component c) { return c.GetComponent<GUIText>().text; }

	[Fact]
	public void J36_FirstMenuFrameSetsTheSdkUpFromItsProperties()
	{
		// Turns on most services at once, with the language fixed to fr and multiplayer off.
		Props("LANG_ID=fr FreemiumOptions=1 MoneyStore=1 EveryplayOn=1 CHT=1 FBOOK=1 GPGS=1 MPMODE=0 OGURY=1 SSLST=101 Wap_Java=1");
		A_MainMenuProc m = Menu();
		Assert.True(G.SDKinited);
		// The profile is read once the remote config has turned the freemium options on: a new
		// profile owns none of the paid build's hats and eyes.
		Assert.False(G.HatStore[0] || G.EyeStore[4]);
		Assert.Equal(0, PlayerPrefs.GetInt("Hat0"));
		// LANG_ID fr becomes language index 3, and that index is also saved to the language pref.
		Assert.Equal(3, AWE.LANG);
		Assert.Equal(3, PlayerPrefs.GetInt("language"));
		Assert.Equal("fr", Strings.Localization);
		Stage.Click(m.OptionsButton);
		// With LANG_ID fixed, the options hide the Lang3 choice that the next test sees shown when
		// LANG_ID is left as shipped.
		Assert.False(Shown(m.Lang3));
		Assert.True(G.FreemiumOptions && G.EveryplayOn && G.CheatOn && G.FacebookOn && G.GPGSkOn && G.OguryOn);
		Assert.False(G.MultiplayerOn || AWE.Multiplayer || G.multiLang);
		Assert.Equal("101", A_MainMenuProc.SSLST);
		Assert.Equal(0, G.FBSocial);
		// GPGS=1 alone does not activate Play Games on this platform; the Android test shows it
		// does once the platform is Android.
		Assert.False(GooglePlayGames.PlayGamesPlatform.Activated);
		Assert.Equal(new[] { "Initialize" }, Everyplay.Calls);
		Assert.Equal(new[] { "Initialize" }, WPresage.Calls);
		Assert.True(G.smallBanner.IsShowen());
		Assert.False(G.fullBanner.IsShowen());
		// Products were asked for; the store could not answer, so real-money buying is off.
		Assert.False(AWE.CanBuyForReal);
		ProfileManager.HostProductsInfo(new Dictionary<string, string> { { "1", "0.99" }, { "2", "1.99" } });
		// The host's prices are stored in product order.
		Assert.Equal(new[] { "0.99", "1.99" }, G.product_prices);

		// Buying product 1 sets AdsRemoved and hides both banners within a frame.
		ProfileManager.HostCompletePurchase(1);
		EngineHost.Step();
		Assert.True(G.AdsRemoved);
		Assert.False(G.smallBanner.IsShowen() || G.fullBanner.IsShowen());

		// Once per run: the menu loaded again does not set the SDK up again.
		Application.LoadLevel(1);
		EngineHost.Step(3);
		// Reloading the menu leaves exactly one Initialize in each list, so setup ran once for the
		// run.
		Assert.Single(WPresage.Calls);
		Assert.Single(Everyplay.Calls);
		NoErrors();
	}

	[Fact]
	public void AMultiLanguageBuildKeepsTheSavedLanguage()
	{
		// A saved language index of 4 wins over the shipped LANG_ID, which gives es.
		PlayerPrefs.SetInt("language", 4);
		A_MainMenuProc m = Menu();
		Assert.Equal(4, AWE.LANG);
		Assert.Equal("es", Strings.Localization);
		Stage.Click(m.OptionsButton);
		Assert.True(Shown(m.Lang3));
		NoErrors();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void OnlyTheGsBuildSignsInToGameKit(bool gs)
	{
		Menu(false, gs);
		// GSKitSDKScript exists only when Menu's hook added the GameKit parts.
		Assert.Equal(gs, Object.FindObjectOfType<GSKitSDKScript>() != null);
		Application.Quit();
		// GameKit.Init answers false here, so quitting shuts nothing down.
		Assert.Equal(gs ? new[] { "Init", "Login" } : new string[0], GameKit.Calls);
		NoErrors();
	}

	[Fact]
	public void AFailedProductRequestSwitchesRealMoneyBuyingOff()
	{
		Props("MoneyStore=1");
		Menu();
		Assert.False(AWE.CanBuyForReal);
		// LoadMap(0) loads the campaign map, and the extra frames let it start before money is
		// spent.
		A_menu_map map = Screens.LoadMap(0);
		EngineHost.Step(3);
		// Short of coins, the map offers no real-money window.
		Assert.False(map.DecreaseModeny(G.Money + 1));
		// Neither the normal nor the freemium monetization window opens after the failed spend.
		Assert.False(map.Monetization.isVisible || map.MonetizationFREEMIUM.isVisible);
		NoErrors();
	}

	[Fact]
	public void OnAndroidTheLicenceCheckFailsClosed()
	{
		// The platform is set before Menu so the first frame takes the Android path.
		EngineHost.Platform = RuntimePlatform.Android;
		Props("GPGS=1");
		Menu();
		EngineHost.Step(3);
		Assert.True(GooglePlayGames.PlayGamesPlatform.Activated);
		// Play Games is activated, yet no login is recorded.
		Assert.False(PlayerPrefs.HasKey("GPGSLogged"));
		// The plugin class is missing: each frame the check throws before the plugin is marked ready.
		Assert.False(G.HCFontInited);
		Assert.Null(A_MainMenuProc.fontHC);
		Assert.False(PlayerPrefs.HasKey("HCwait_time"));
		// Five expected exceptions are counted instead of calling NoErrors, and every one of them
		// names HCFontManager.
		Assert.Equal(5, EngineHost.Exceptions.Count);
		Assert.All(EngineHost.Exceptions, e => Assert.Contains("HCFontManager", e.Message));
	}

	[Fact]
	public void J37_MenuLinksThenTheMapsFacebookFriendsInviteRecordsAndLogout()
	{
		Props("FBOOK=1 SSLST=111 Wap_Java=1 UMG=1 LANG_ID=ru EveryplayOn=1");
		A_MainMenuProc m = Menu();
		G.CountrySelectedTeam1 = 1;
		Stage.Click(m.Play);
		// The news service has no articles: the inactive news button shows.
		Assert.True(m.NewsBtn.isVisible && Shown(m.NewsInactiveButton) && !Shown(m.NewsActiveButton) && Shown(m.EveryPlayButton));
		// Six buttons are clicked; the news and Everyplay buttons go to SDK calls, and the other
		// four open URLs.
		foreach (AWE_guiProc_button b in new[] { m.VKButton, m.TwitterButton, m.FacebookButton, m.MoreGamesButton, m.NewsInactiveButton, m.EveryPlayButton }) Stage.Click(b);
		// Counting distinct URLs checks that the four links each open a different address.
		Assert.Equal(4, EngineHost.OpenedURLs.Distinct().Count());
		Assert.Equal(new[] { "ServerArticles.Show" }, Core.Calls);
		Assert.Equal(new[] { "Initialize", "Show" }, Everyplay.Calls);
		// Cleared so that later checks see only the map's calls.
		Core.Calls.Clear();

		Stage.Click(m.PlayTournament);
		EngineHost.Step(3);
		A_menu_map map = Object.FindObjectOfType<A_menu_map>();
		Assert.True(map.SocialFB.isVisible && !Shown(map.LogoutFB));
		Stage.Click(map.LoginFB);
		Assert.Equal(new[] { "profileSocialNetworkLogin FACEBOOK" }, Core.Calls);
		// Clicking only requests the login; FBLogin stays false until SignedIn answers.
		Assert.False(G.FBLogin);

		SignedIn(5);
		EngineHost.Step(3);
		// The map is found again after the login answer and three frames, in place of the instance
		// held from before.
		map = Object.FindObjectOfType<A_menu_map>();
		Assert.Equal(1, PlayerPrefs.GetInt("FBLogin"));
		// Three GetData requests per friend: 5 × 3 = 15.
		Assert.Equal(15, Core.Calls.Count(c => c.StartsWith("GetData")));
		// The profile name is split over two lines at its space.
		Assert.Equal("Me\nMyself", Text(map.LoginFB_txt));
		Assert.True(Shown(map.AvatarMainFB) && Shown(map.LogoutFB));
		Stage.Click(map.LoginFB);
		Assert.True(Shown(map.InviteFB) && Shown(map.RecordsFB) && Shown(map.NextFriends) && Shown(map.AvatarsFB[3]));
		// Most stars first.
		Assert.Equal("$400 *40 #4", Text(map.FriendsFB_money[0]) + " " + Text(map.FriendsFB_stars[0]) + " " + Text(map.FriendsFB_level[0]));
		Stage.Click(map.NextFriends);
		// Pages hold four friends: F4 to F1 fill the first page, so the second shows only F0 with
		// $0 and leaves FriendsFB[1] hidden.
		Assert.Equal("$0", Text(map.FriendsFB_money[0]));
		Assert.True(Shown(map.PrevFriends) && !Shown(map.FriendsFB[1]));
		Stage.Click(map.InviteFB);
		Stage.Click(map.RecordsFB);
		Assert.True(map.RecordForm.isVisible);
		// The table-0 callback fills a row as the position and name in RecordNames and the score
		// in RecordMoney.
		A_MainMenuProc.GetScoresCB(0, new[] { new Scores { Position = 1, Name = "Ann", Score = 50 } });
		Assert.Equal("1. Ann 50", Text(map.RecordNames[0]) + " " + Text(map.RecordMoney[0]));
		Stage.Click(map.RecordStarBT);
		Stage.Click(map.RecordFormClose);
		Assert.StartsWith("Invite ", Core.Calls[Core.Calls.Count - 3]);
		// The last three calls are the invite, the score request for table 0 when the form opened,
		// and table 1 after the star tab.
		Assert.Equal("GetScores 0,GetScores 1", string.Join(",", Core.Calls.Skip(Core.Calls.Count - 2)));

		EngineHost.Step(2);
		Stage.Click(map.LogoutFB);
		Assert.Contains("profileSocialNetworkLogout FACEBOOK", Core.Calls);
		Assert.False(G.FBLogin);
		Assert.Equal(0, PlayerPrefs.GetInt("FBLogin"));
		// After logout the login button shows the not-logged-in texture again, and the pref is
		// back to 0.
		Assert.Same(map.NotLoginFB, map.LoginFB.GetComponent<GUITexture>().texture);
		NoErrors();
	}

	[Theory]
	[InlineData("", "1", "ru", "1", "0001")]
	[InlineData("011", "1", "ru", "", "0110")]
	[InlineData("111", "1", "en", "1", "0111")]
	[InlineData("111", "0", "ru", "1", "0000")]
	public void NetworkLinksFollowSslstWapJavaAndTheLanguage(string sslst, string wap, string lang, string umg, string shown)
	{
		// Each row's shown digits are VK, Twitter, Facebook and MoreGames. Row 2 shows the SSLST
		// digits 011 lining up with the first three buttons when UMG is empty. Row 3 shows en
		// hiding VK. Row 4 shows Wap_Java 0 hiding all four.
		Props("SSLST=" + sslst + " Wap_Java=" + wap + " LANG_ID=" + lang + " UMG=" + umg);
		A_MainMenuProc m = Menu();
		Stage.Click(m.Play);
		Assert.Equal(shown, string.Concat(new[] { m.VKButton, m.TwitterButton, m.FacebookButton, m.MoreGamesButton }.Select(b => Shown(b) ? "1" : "0")));
		NoErrors();
	}

	[Theory]
	[InlineData("1", true)]
	[InlineData("0", false)]
	public void ASavedLoginIsTriedAgainOnPlayWhenFacebookIsOn(string fbook, bool tried)
	{
		// A saved login plus Play triggers a retried login only when FBOOK is 1.
		PlayerPrefs.SetInt("FBLogin", 1);
		Props("FBOOK=" + fbook);
		Stage.Click(Menu().Play);
		Assert.Equal(tried, Core.Calls.Contains("profileSocialNetworkLogin FACEBOOK"));
		NoErrors();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AWonMatchShowsFriendsResultsIsRecordedAndSharedOnlyWhileSignedIn(bool signedIn)
	{
		Props("FBOOK=1 EveryplayOn=1");
		Menu();
		if (signedIn)
		{
			// The friends' best results on level 1: F0 one star, F1 three.
			SignedIn(3);
			foreach (int stars in new[] { 1, 3 }) A_MainMenuProc.ProfileGetData(new Dictionary<string, byte[]> { { "level_1", System.BitConverter.GetBytes(stars) } });
		}
		// Win plays level 1, so the results and submissions below are keyed level_1.
		A_AbilProc match = Win();
		Assert.Equal(signedIn, match.FBLevelResultWindow.isVisible);
		if (signedIn)
		{
			// Friends are sorted by stars: F1 with three stars comes before F0 with one.
			Assert.Equal("F1 F0", Text(match.FBFriendNames[0]) + " " + Text(match.FBFriendNames[1]));
			Assert.Same(match.StarsTex3, match.FBFriendStars[0].GetComponent<GUITexture>().texture);
			Assert.Same(match.StarsTex1, match.FBFriendStars[1].GetComponent<GUITexture>().texture);
			// Only two result rows are filled, and the no-results placeholder stays hidden.
			Assert.True(Shown(match.FBFriendStars[1]) && !Shown(match.FBFriendStars[2]) && !match.FBFriendNullResults.gameObject.activeSelf);
		}
		Assert.Equal(signedIn, Core.Calls.Contains("SubmitData level_1"));
		Assert.Equal(signedIn, Shown(match.FBPublishButton));
		// Recording starts and stops around the match whether or not the player signed in.
		Assert.Equal(new[] { "Initialize", "StartRecording", "StopRecording" }, Everyplay.Calls);
		Stage.Click(match.ReplayPublish);
		Assert.Equal("ShowSharingModal", Everyplay.Calls.Last());
		Assert.Equal(1, Everyplay.Metadata["Level"]);
		Stage.Click(match.FBPublishButton);
		// The feed share is only posted while signed in.
		Assert.Equal(signedIn ? new[] { "FeedShare http://www.game.example/" } : new string[0], Facebook.Unity.FB.Calls);
		NoErrors();
	}

	[Fact]
	public void J38_MenuBannersThenAnInterstitialAfterAMatch()
	{
		Props("FreemiumOptions=1");
		A_MainMenuProc m = Menu();
		// With LevelsGRID[2] at 1 the interstitial is allowed; a row of the last theory shows 0
		// there blocks it.
		G.LevelsGRID[2] = 1;
		Stage.Click(m.Play);
		Stage.Click(m.PlayTournament);
		EngineHost.Step(3);
		// The first map visit after the menu requests no interstitial.
		Assert.Equal(0, InterstitialRequester.Requests);

		Stage.Click(Win().Win_next);
		EngineHost.Step(2);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, InterstitialRequester.Requests);
		Assert.Equal(1, G.BannerType);
		// The first campaign win switches BannerType to 1, requests one interstitial and sets
		// WinLose back to 0.
		Assert.Equal(0, G.WinLose);

		Stage.Click(Object.FindObjectOfType<A_menu_map>().ExitButton);
		EngineHost.Step(2);
		m = Object.FindObjectOfType<A_MainMenuProc>();
		Stage.Click(m.Play);
		Stage.Click(m.BackButton);
		// Every banner call since the menu opened is compared in order, so an extra, missing or
		// reordered call fails the test.
		Assert.Equal("Show REGULAR,Hide REGULAR,Hide FULLSCREEN,Show REGULAR,Show FULLSCREEN,Show FULLSCREEN", string.Join(",", Banner.Calls));
		NoErrors();
	}

	[Theory]
	[InlineData("1", true)]
	[InlineData("0", false)]
	public void NoBannerWithoutFreemiumOrOnceAdsAreRemoved(string freemium, bool adsRemoved)
	{
		// One row keeps freemium on with ads removed; the other turns freemium off. Neither shows
		// any banner.
		G.AdsRemoved = adsRemoved;
		Props("FreemiumOptions=" + freemium);
		Menu(freemium == "1");
		Assert.Empty(Banner.Calls);
		NoErrors();
	}

	[Fact]
	public void InterstitialNetworksRotateAndOguryFallsBackWhenItFindsNoAd()
	{
		// Only the core is started and the profile loaded, with no menu scene.
		Stage.Core(); AWE.LOAD_PROFILE();
		G.FreemiumOptions = G.OguryOn = true;
		G.LevelsGRID[2] = 1;
		for (int i = 1; i <= 3; i++)
		{
			G.WinLose = 1;
			Screens.LoadMap(0);
			// Each pending win moves the rotation: BannerType reads 1, 2, then 0 across the three
			// loads, and each load consumes the WinLose of 1.
			Assert.Equal(i % 3, G.BannerType);
			Assert.Equal(0, G.WinLose);
		}
		Assert.Equal(1, InterstitialRequester.Requests);
		Assert.Equal(new[] { "Default" }, Chartboost.Calls);
		// The three networks were each asked once: the requester, the Chartboost default and the
		// Ogury ad.
		Assert.Equal(new[] { "AdToServe interstitial" }, WPresage.Calls);
		EngineHost.Step();
		Assert.Equal(2, InterstitialRequester.Requests);
		Assert.Equal(1, G.BannerType);
		// Ogury found no ad, so on the next frame a second requester request follows, and
		// BannerType is set to 1.
		Assert.Equal(0, G.WinLose);
		NoErrors();
	}

	[Theory]
	[InlineData(true, 0, 1, 1, true)]
	[InlineData(false, 1, 1, 1, true)]
	[InlineData(false, 0, 0, 1, true)]
	[InlineData(false, 0, 1, 0, true)]
	[InlineData(false, 0, 1, 1, false)]
	public void NoInterstitialWithoutAPendingFreemiumCampaignResult(bool adsRemoved, int mode, int grid2, int winLose, bool freemium)
	{
		// Each row changes one condition from the passing set (ads kept, mode 0, grid 1, WinLose
		// 1, freemium on), and any one change is enough to block the interstitial.
		Stage.Core();
		G.AdsRemoved = adsRemoved;
		G.LevelsGRID[2] = grid2;
		G.WinLose = winLose;
		G.FreemiumOptions = freemium;
		Screens.LoadMap(mode);
		Assert.Equal(0, InterstitialRequester.Requests + Chartboost.Calls.Count);
		Assert.Equal(0, G.BannerType);
		// No request is made, BannerType stays 0 and the pending WinLose is not consumed.
		Assert.Equal(winLose, G.WinLose);
		NoErrors();
	}
}
