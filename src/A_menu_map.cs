/*
 * Runs the level-map menu: each frame it polls button Action flags to open and close the store,
 * wardrobe, achievement, purchase, leaderboard and social windows, and on Play switches the render
 * mode to start a match. It also provides the methods that charge coins, stars and ability points
 * for purchases. State is shared with other scenes through the static AWE_trueGlobal and AWE
 * classes, and SAVE and LOAD move that profile to and from key-value storage under fixed keys.
 * Awake runs first and may show an interstitial, start avatar downloads and submit social data
 * before saving the profile; Start registers the Singletone instance and scales the shared prices
 * once. Update then keeps labels, planets, trainer text and the Play button in step with whichever
 * window is open.
 */
using UnityEngine;
using System.Collections;
using HeroCraft.SDK;
using HeroCraft.SDK.GameKit;
using System.Collections.Generic;
using FyberPlugin;
using FyberLitJson;
using ChartboostSDK;
public class A_menu_map : MonoBehaviour {
	/// <summary>
	/// SteamRandomPlay and SteamFriendPlay are polled only in map mode 2, where either press
	/// activates STEAM_multiplayer and opens its window.
	/// </summary>
	public AWE_guiProc_button SteamRandomPlay;
	public AWE_guiProc_button SteamFriendPlay;
	public AWE_window SteamCurrentFriend;
	public GUIText SteamCurrentFriendName;
	public AWE_guiProc_button SteamCurrentFriendRefresh;
	public Texture BackWaiting;
	public STEAM_AWE_multiplayer STEAM_multiplayer;
	/// <summary>
	/// Indexed by the first column of AWE_trueGlobal.TournamentTypeTime for the selected map point,
	/// so every value in that column must be below 9.
	/// </summary>
	public Texture[] tasks = new Texture[9];
	/// <summary>
	/// When true, the next ShowAds call skips its interstitial; ShowAds clears the flag on every
	/// call, so a skip is consumed by one call.
	/// </summary>
	public static bool skipInterstitial = false;
	/// <summary>
	/// Created once in Awake when OguryOn is set, and kept across scene loads because it is static;
	/// ShowAds hands it to WPresage.AdToServe.
	/// </summary>
	static public WHandlerImpl handlerImpl = null;
	public AWE_guiProc_image LevelTask;
	/// <summary>
	/// Frame countdown before LevelTask reappears: Update resets it to 15 while planet_Locker is
	/// visible and to 7 when the selected point changes, shows the icon on the frame it reads 0,
	/// and stops counting at -1.
	/// </summary>
	int fadetime = 15;
	public AWE_guiProc_button GPGS;

	public AWE_guiProc_image GPGSIcon;
	public AWE_guiProcText GPGSLabel;

	public AWE_window SocialFB;
	public AWE_guiProc_button LoginFB;
	public AWE_guiProc_image LoginFBicon;
	public AWE_guiProc_button LogoutFB;
	public AWE_guiProcText LoginFB_txt;
	public Texture NotLoginFB;
	public Texture ProfileFB;
	public Texture ProfileFB_withlist;
	public AWE_guiProc_image ExtraFB;
	public AWE_guiProc_button InviteFB;
	public AWE_guiProcText InviteFriend_txt;
	public AWE_guiProc_button RecordsFB;
	public AWE_window RecordForm;
	public AWE_guiProcText[] RecordNames;
	public AWE_guiProcText[] RecordMoney;
	public AWE_guiProc_button RecordFormClose;
	
	public AWE_guiProc_image ScoresIcon;
	public Texture RecordMoneyIcon;
	public Texture RecordStarIcon;
	public AWE_guiProc_button RecordMoneyBT;
	public AWE_guiProc_button RecordStarBT;
	public Texture RecordMoneyButton;
	public Texture RecordMoneyButton_active;
	public Texture RecordStarButton;
	public Texture RecordStarButton_active;

	public AWE_guiProc_button FriendFormFB_bottom;
	public AWE_guiProc_image FriendFormFB_middle;
	public AWE_guiProc_image FriendFormFB_top;

	public AWE_guiProc_image[] FriendsFB;
	public AWE_guiProc_image[] AvatarsFB;
	public AWE_guiProc_image AvatarMainFB;

	public AWE_guiProcText[] FriendsFB_money;
	public AWE_guiProcText[] FriendsFB_stars;
	public AWE_guiProcText[] FriendsFB_level;

	public AWE_guiProc_button NextFriends;
	public AWE_guiProc_button PrevFriends;
	/// <summary>
	/// Index of the first friend on the visible page, a multiple of 4 as Next and Prev move it;
	/// CloseFriendList puts it back to 0.
	/// </summary>
	private int FriendListOffset;

	private bool changePrices = false;
	/// <summary>
	/// Static, so it outlives the scene; Start divides the shared price arrays only while it is
	/// false, which keeps a reloaded menu from dividing them again.
	/// </summary>
	static bool PricesScaled;
	public AWE_guiProcText[] ProductCost;

	/// <summary>
	/// Bytes of the most recent avatar download; each load_fb_img run overwrites it.
	/// </summary>
	private byte[] buffer = null;
	/// <summary>
	/// Requested avatar size in pixels; it also sets the circular crop, whose radius and center
	/// coordinates are width / 2, which is 100.
	/// </summary>
	private int width = 200;
	private int height = 200;
	/// <summary>
	/// Assigned in Start, so it is null until this menu's first Start has run.
	/// </summary>
	public static A_menu_map Singletone;

	/// <summary>
	/// Map point whose ability panel and enemy list were last built; Awake sets it to -1 so the
	/// first Update in map mode 0 rebuilds them.
	/// </summary>
	public static int PointSelected_curr;
	/// <summary>
	/// Set when the store opens through callstore or a locked ability click; while it is false, the
	/// trainer may point the player at the store.
	/// </summary>
	private bool OnceShow_Store;
	public AWE_guiProc_button MusicMute;
	public AudioSource mainMusic;
	public AWE_guiProc_button ExitButton;
	public AWE_guiProc_button PlayButton;
	public AWE_window FreemiumQuickBlock;
	public AWE_window NotAllAbilsUsedWin;
	public AWE_guiProc_button Ab_Used_Yes;
	public AWE_guiProc_button Ab_Used_No;
	public AWE_window NotEnoughtAbils;
	public AWE_guiProc_button Ab_NotEn_Close;
	public AWE_guiProc_button callgarder;
	public AWE_guiProc_button callstore;
	public AWE_guiProc_button callachive;
	public AWE_guiProc_button planet_Locker;
	/// <summary>
	/// Static request flag: when another component sets it, the next Update closes the friend list
	/// and the other windows and clears it.
	/// </summary>
	public static bool HideAllWhenCall_AbilList;
	public AWE_window Win_AbilList;
	public AWE_window Win_AbilDownPanel;
	public AWE_window AchiveWindow;
	public AWE_window Monetization;
	public AWE_window MonetizationFREEMIUM;
	public AWE_window ConfirmPlanetBuy;
	public AWE_window Garderobe;
	public AWE_window Store;
	public AWE_window LockedSlot;
	public GUITexture AbilsBar_CUR;
	public GUITexture AbilsBar_LIM;
	public Texture[] ProgressBARAbils;
	public Texture[] ProgressBARAbilsEMPTY;
	public AWE_window PlanetRotationBlock;
	public AWE_guiProcText planet_Locker_label;
	public static bool DemoEnd;
	public GUITexture Trener;
	public AWE_guiProcText Trener_text;
	public UnityEngine.UI.Text Trener_text_test;
	public Texture TrenerNormal;
	public Texture TrenerSpace;
	public AWE_window EnemyAbils_Output;
	public AWE_guiProc_image[] EnAbils;
	/// <summary>
	/// Spin angles in degrees for the selected and the other planets, advanced at 15 and 5 degrees
	/// per second and wrapped past 360.
	/// </summary>
	private float RotPlanet1;
	private float RotPlanet2;
	public AWE_guiProcText MoneyLabel;
	public AWE_guiProc_image MoneyAddIcon;
	public AWE_guiProc_button MoneyAddButton;
	public AWE_guiProcText StarsLabel;
	public AWE_guiProc_image MoneyAddIconStars;
	public AWE_guiProc_button StarsAddButton;
	public AudioClip BuySound;
	public AudioClip NoMoneySound;
	public AudioClip TrrrSound;
	/// <summary>
	/// Phase for the Play button pulse, kept below AWE.PI2 by subtracting it on overflow.
	/// </summary>
	private static float blink;
	public GameObject[] Planets = new GameObject[4];
	/// <summary>
	/// Trainer speech override: -1 means none; any other value is a speech index used for one pass
	/// of Update before it is reset to -1.
	/// </summary>
	public static int TrenerOverlay = -1;

	/// <summary>
	/// Analytics event names indexed by ability type id; Update looks up Abil_type[j] for a slot
	/// holding type j, so the order must match the ids 0 to 23.
	/// </summary>
	private string[] Abil_type = new string[]{"Mine","Shield","Speed","Slime","Clone","Block","Slowmo","Meteorite","Fireball","Teleport","Firwwall","Rain","Redcard","Fans","Sparta","Cage","Cannon","Shift","Cow","Ufo","Airstrike","Rocket","Tornado","Turret"};

	/// <summary>
	/// Opens (vis true) or closes the purchase window that matches AWE.Freemium. While it is open,
	/// any visible ability list, wardrobe, planet block or planet purchase dialog is disabled
	/// rather than hidden, and the ability down panel is disabled regardless of its visibility;
	/// closing re-enables them. Both ability warning dialogs are hidden either way.
	/// </summary>
	public void Show_Monetization(bool vis){
		// With real purchases off nothing changes at all, not even the friend list or the
		// warnings, so a failed DecreaseModeny then only plays the failure sound.
		if(AWE.CanBuyForReal == false) return;

		if(vis == true) CloseFriendList();

		if(AWE.Freemium == true){
			MonetizationFREEMIUM.SetVisible(vis);
		}else{
			Monetization.SetVisible(vis);
		}
		if(Win_AbilList.isVisible == true) Win_AbilList.SetEnable(!vis);
		if(Garderobe.isVisible == true) Garderobe.SetEnable(!vis);
		if(PlanetRotationBlock.isVisible == true) PlanetRotationBlock.SetEnable(!vis);
		if(ConfirmPlanetBuy.isVisible == true) ConfirmPlanetBuy.SetEnable(!vis);
		Win_AbilDownPanel.SetEnable(!vis);
		NotAllAbilsUsedWin.SetVisible(false);
		NotEnoughtAbils.SetVisible(false);
	}
	/// <summary>
	/// Charges a price and reports success. The sign of cost picks the currency: a positive cost
	/// comes from Money, a zero or negative one from MoneyStars by absolute value. For example -30
	/// charges 30 stars and 120 charges 120 coins; 0 takes the stars branch and succeeds without
	/// deducting while the star balance is not negative. On a shortfall nothing is deducted, the
	/// purchase window is offered and the failure sound plays.
	/// </summary>
	public bool DecreaseModeny(int cost){
		if(cost <= 0){
			cost = Mathf.Abs(cost);
			if(AWE_trueGlobal.MoneyStars >= cost){
				AudioSource.PlayClipAtPoint(BuySound, Camera.main.transform.position, 0.8f);
				AWE_trueGlobal.ChangeMoneyStars(-cost);
				return true;
			}
			Show_Monetization(true);
			AudioSource.PlayClipAtPoint(NoMoneySound, Camera.main.transform.position, 0.8f);
			return false;
		}
		if(AWE_trueGlobal.Money >= cost){
			AudioSource.PlayClipAtPoint(BuySound, Camera.main.transform.position, 0.8f);
			AWE_trueGlobal.ChangeMoney(-cost);
			return true;
		}
		Show_Monetization(true);
		AudioSource.PlayClipAtPoint(NoMoneySound, Camera.main.transform.position, 0.8f);
		return false;
	}
	/// <summary>
	/// Spends one of player one's ability points, returning false when none remain. On failure in
	/// single player it swaps the ability list for the NotEnoughtAbils dialog and hides the
	/// closed-slot message; in local multiplayer it only raises ChangeSecondUI.HintPlayer12.
	/// </summary>
	public bool DecreaseAbil(){
		if(AWE_trueGlobal.CurrentAbilPoints != 0){
			AudioSource.PlayClipAtPoint(BuySound, Camera.main.transform.position, 0.8f);
			AWE_trueGlobal.CurrentAbilPoints--;
			return true;
		}
		if(AWE_trueGlobal.LocalMP == false){
			NotEnoughtAbils.SetVisible(true);
			Win_AbilList.SetVisible(false);
			Win_AbilDownPanel.GetComponent<AbilsPanel>().ClosedSlotMessage.SetVisible(false);
		}else{
			ChangeSecondUI.HintPlayer12 = true;
		}
		AudioSource.PlayClipAtPoint(NoMoneySound, Camera.main.transform.position, 0.8f);
		return false;
	}
	/// <summary>
	/// Second-player counterpart of DecreaseAbil, drawing on CurrentAbilPoints2; a failure only
	/// raises ChangeSecondUI.HintPlayer22.
	/// </summary>
	public bool DecreaseAbil2(){
		if(AWE_trueGlobal.CurrentAbilPoints2 != 0){
			AudioSource.PlayClipAtPoint(BuySound, Camera.main.transform.position, 0.8f);
			AWE_trueGlobal.CurrentAbilPoints2--;
			return true;
		}
		ChangeSecondUI.HintPlayer22 = true;
		AudioSource.PlayClipAtPoint(NoMoneySound, Camera.main.transform.position, 0.8f);
		return false;
	}
	/// <summary>
	/// Writes the whole profile through AWE.SAVE_*. Firstrun is stored as 1, which is what makes
	/// LOAD read the profile back instead of creating a new one. Key counts must match LOAD: 24
	/// abilities, 6 grades, 8 hats, 13 eyes, 60 levels and 4 planets.
	/// </summary>
	public static void SAVE(){
		AWE.SAVE_int("Firstrun", 1);
		AWE.SAVE_string("Name", AWE_trueGlobal.Name);
		AWE.SAVE_string("NameRec1", AWE_trueGlobal.RecentName1);
		AWE.SAVE_string("NameRec2", AWE_trueGlobal.RecentName2);
		AWE.SAVE_string("NameRec3", AWE_trueGlobal.RecentName3);
		AWE.SAVE_int("Money", AWE_trueGlobal.Money);
		// The MoneyCrypt companion value is saved under EyeTex next to Money, and MoneyCryptStars
		// likewise under EyeTexStr.
		AWE.SAVE_float("EyeTex", AWE_trueGlobal.MoneyCrypt);
		AWE.SAVE_int("MoneyStr", AWE_trueGlobal.MoneyStars);
		AWE.SAVE_float("EyeTexStr", AWE_trueGlobal.MoneyCryptStars);
		AWE.SAVE_int("Abils", AWE_trueGlobal.OpenedAbilPoints);
		AWE.SAVE_int("Flag", AWE_trueGlobal.CountrySelectedTeam1);
		AWE.SAVE_int("Hat", AWE_trueGlobal.hatSelectedTeam1);
		AWE.SAVE_int("Eye", AWE_trueGlobal.eyeSelectedTeam1);
		AWE.SAVE_int("winsCnt", AWE_trueGlobal.WinsCounter);
		AWE.SAVE_int("Ach_1", AWE_trueGlobal.Ach_Victories);
		AWE.SAVE_int("Ach_2", AWE_trueGlobal.Ach_WebWins);

		for(int i=0;i<24;i++){
			AWE.SAVE_int("Abil"+i, AWE_trueGlobal.ProfileOpenedAbilities[i] ? 1 : 0);
		}
		AWE.SAVE_int("Sllt", AWE_trueGlobal.SlotsOpened);
		for(int i=0;i<6;i++){
			AWE.SAVE_int("Grade"+i, AWE_trueGlobal.GradesCur[i]);
		}
		// Flags share the Flg keys across modes: premium writes 10 from FlagStorePremium and
		// freemium writes 40 from FlagStoreFreemium, so a profile reads back into the same array
		// only when loaded in the mode it was saved in.
		if(AWE.Freemium == false){
			for(int i=0;i<10;i++){
				AWE.SAVE_int("Flg"+i, AWE_trueGlobal.FlagStorePremium[i] ? 1 : 0);
			}
		}else{
			for(int i=0;i<40;i++){
				AWE.SAVE_int("Flg"+i, AWE_trueGlobal.FlagStoreFreemium[i] ? 1 : 0);
			}
		}
		for(int i=0;i<8;i++){
			AWE.SAVE_int("Hat"+i, AWE_trueGlobal.HatStore[i] ? 1 : 0);
		}
		for(int i=0;i<13;i++){
			AWE.SAVE_int("Eyee"+i, AWE_trueGlobal.EyeStore[i] ? 1 : 0);
		}
		// lev_first_launch keys are not written here; Update saves each one when its level is
		// played.
		for(int i=0;i<60;i++){
			AWE.SAVE_int("lev"+i, AWE_trueGlobal.LevelsGRID[i]);
		}
		for(int i=0;i<4;i++){
			AWE.SAVE_int("Pla"+i, AWE_trueGlobal.PlanetsOpen[i] ? 1 : 0);
		}
		AWE.SAVE_int("Camera", AWE_trueGlobal.FixedCamera ? 1 : 0);
	}
	/// <summary>
	/// Fills AWE_trueGlobal from storage, or builds a new profile when Firstrun has not been
	/// stored.
	/// </summary>
	public static void LOAD(){
		int firstRun = 0;
		// firstRun starts at 0 and holds 1 only once SAVE has stored it.
		AWE.LOAD_int("Firstrun", ref firstRun);

		// Before either branch, the first 30 freemium flags are marked owned and written back on
		// every load, so existing profiles receive them too; in freemium mode the later Flg loop
		// reads these keys back as 1.
		for(int i=0;i<30;i++){
			AWE_trueGlobal.FlagStoreFreemium[i] = true;
			AWE.SAVE_int("Flg"+i, 1);
		}
		// Without freemium options, the first 3 hats and the first 5 eyes are granted the same
		// way.
		if(AWE_trueGlobal.FreemiumOptions == false){
			for(int i=0;i<3;i++){
				AWE_trueGlobal.HatStore[i] = true;
				AWE.SAVE_int("Hat"+i, 1);
			}
			for(int i=0;i<5;i++){
				AWE_trueGlobal.EyeStore[i] = true;
				AWE.SAVE_int("Eyee"+i, 1);
			}
		}

		if(firstRun == 0){
			// Random.Range with int bounds excludes the upper one, so the suffix runs from 1000 to
			// 9998.
			AWE_trueGlobal.Name = "Player_" + UnityEngine.Random.Range(1000, 9999);
			AWE_trueGlobal.FirstRunTeamSelected = false;
			// New level grid: every entry is 0 except each tenth one (indexes 9, 19, 29, 39, 49,
			// 59), which is 5, and then index 0 is set to 1.
			for(int i=0;i<60;i++){
				AWE_trueGlobal.LevelsGRID[i] = 0;
				AWE_trueGlobal.LevelsFirstLaunch[i] = 0;
				if(i%10 == 9) AWE_trueGlobal.LevelsGRID[i] = 5;
			}
			AWE_trueGlobal.LevelsGRID[0] = 1;

			AWE_trueGlobal.Money = AWE_trueGlobal.Start_Money;
			// MoneyCrypt is derived from Money as (Money - 246) * 0.12452 and is kept next to it;
			// a start of 1000 coins gives 754 * 0.12452 = 93.888. The stars value follows the same
			// formula.
			AWE_trueGlobal.MoneyCrypt = (AWE_trueGlobal.Money - 246f) * 0.12452f;
			AWE_trueGlobal.MoneyStars = AWE_trueGlobal.Start_MoneyStars;
			AWE_trueGlobal.MoneyCryptStars = (AWE_trueGlobal.MoneyStars - 246f) * 0.12452f;

			// Only planet 0 starts open.
			AWE_trueGlobal.PlanetsOpen[0] = true;
			AWE_trueGlobal.PlanetsOpen[1] = false;
			AWE_trueGlobal.PlanetsOpen[2] = false;
			AWE_trueGlobal.PlanetsOpen[3] = false;
		}else{
			AWE_trueGlobal.FirstRunTeamSelected = true;
			AWE.LOAD_string("Name", ref AWE_trueGlobal.Name);
			AWE.LOAD_string("NameRec1", ref AWE_trueGlobal.RecentName1);
			AWE.LOAD_string("NameRec2", ref AWE_trueGlobal.RecentName2);
			AWE.LOAD_string("NameRec3", ref AWE_trueGlobal.RecentName3);
			AWE.LOAD_int("Money", ref AWE_trueGlobal.Money);
			AWE.LOAD_float("EyeTex", ref AWE_trueGlobal.MoneyCrypt);
			AWE.LOAD_int("MoneyStr", ref AWE_trueGlobal.MoneyStars);
			AWE.LOAD_float("EyeTexStr", ref AWE_trueGlobal.MoneyCryptStars);
			AWE.LOAD_int("Abils", ref AWE_trueGlobal.OpenedAbilPoints);
			AWE.LOAD_int("Flag", ref AWE_trueGlobal.CountrySelectedTeam1);
			AWE.LOAD_int("Hat", ref AWE_trueGlobal.hatSelectedTeam1);
			AWE.LOAD_int("Eye", ref AWE_trueGlobal.eyeSelectedTeam1);
			AWE.LOAD_int("winsCnt", ref AWE_trueGlobal.WinsCounter);
			AWE.LOAD_int("Ach_1", ref AWE_trueGlobal.Ach_Victories);
			AWE.LOAD_int("Ach_2", ref AWE_trueGlobal.Ach_WebWins);

			// One scratch variable receives every flag-style key; a stored 1 means true and any
			// other value false.
			int value = 0;
			for(int i=0;i<24;i++){
				AWE.LOAD_int("Abil"+i, ref value);
				AWE_trueGlobal.ProfileOpenedAbilities[i] = value == 1;
			}
			AWE.LOAD_int("Sllt", ref AWE_trueGlobal.SlotsOpened);
			// A stored 0 becomes 1, so at least one slot is open.
			if(AWE_trueGlobal.SlotsOpened == 0) AWE_trueGlobal.SlotsOpened = 1;

			for(int i=0;i<6;i++){
				AWE.LOAD_int("Grade"+i, ref AWE_trueGlobal.GradesCur[i]);
			}
			// Mirrors SAVE: the mode decides whether 10 keys go to FlagStorePremium or 40 to
			// FlagStoreFreemium.
			if(AWE.Freemium == false){
				for(int i=0;i<10;i++){
					AWE.LOAD_int("Flg"+i, ref value);
					AWE_trueGlobal.FlagStorePremium[i] = value == 1;
				}
			}else{
				for(int i=0;i<40;i++){
					AWE.LOAD_int("Flg"+i, ref value);
					AWE_trueGlobal.FlagStoreFreemium[i] = value == 1;
				}
			}
			for(int i=0;i<8;i++){
				AWE.LOAD_int("Hat"+i, ref value);
				AWE_trueGlobal.HatStore[i] = value == 1;
			}
			for(int i=0;i<13;i++){
				AWE.LOAD_int("Eyee"+i, ref value);
				AWE_trueGlobal.EyeStore[i] = value == 1;
			}
			for(int i=0;i<60;i++){
				AWE.LOAD_int("lev"+i, ref AWE_trueGlobal.LevelsGRID[i]);
				AWE.LOAD_int("lev_first_launch"+i, ref AWE_trueGlobal.LevelsFirstLaunch[i]);
			}
			// A grid whose first level reads 0 is treated as unset: indexes 0 to 29 get the
			// starting pattern again (0 is 1; 9, 19 and 29 are 5; the rest 0), while 30 to 59 keep
			// their loaded values.
			if(AWE_trueGlobal.LevelsGRID[0] == 0){
				for(int i=0;i<30;i++){
					AWE_trueGlobal.LevelsGRID[i] = 0;
					if(i%10 == 9) AWE_trueGlobal.LevelsGRID[i] = 5;
				}
				AWE_trueGlobal.LevelsGRID[0] = 1;
			}
			for(int i=0;i<4;i++){
				AWE.LOAD_int("Pla"+i, ref value);
				AWE_trueGlobal.PlanetsOpen[i] = value == 1;
			}
			AWE.LOAD_int("Camera", ref value);
			AWE_trueGlobal.FixedCamera = value == 1;
		}
	}
	/// <summary>
	/// Coroutine that downloads one 200x200 profile picture and crops it to a circle. AvatarInd -1
	/// fetches the player's own picture from myinfo[0] into userAvatar and shows it on
	/// AvatarMainFB; any other value fetches friends[AvatarInd] into friendsAvatar[AvatarInd], so
	/// that index must be valid in both arrays.
	/// </summary>
	IEnumerator load_fb_img(int AvatarInd){
		WWW url;
		if(AvatarInd == -1){
			url = new WWW("https://graph.facebook.com/" + AWE_trueGlobal.myinfo[0].id + "/picture?width=" + width + "&height=" + height);
			Debug.Log("***!!! https://graph.facebook.com/" + AWE_trueGlobal.myinfo[0].id + "/picture?width=" + width + "&height=" + height);
		}else{
			url = new WWW("https://graph.facebook.com/" + AWE_trueGlobal.friends[AvatarInd].id + "/picture?width=" + width + "&height=" + height);
			Debug.Log("***!!!https://graph.facebook.com/" + AWE_trueGlobal.friends[AvatarInd].id + "/picture?width=" + width + "&height=" + height);
		}
		// Execution resumes only once the request has finished, with or without an error.
		yield return url;

		if(url.error != null) Debug.Log("!!!!! WWW Error: " + url.error);

		buffer = url.bytes;
		if(buffer != null){
			Debug.Log("*** buffer not null");
			if(AvatarInd == -1){
				// On error the player's avatar falls back to the texture already on AvatarMainFB.
				if(url.error != null){
					AWE_trueGlobal.userAvatar = (Texture2D)AvatarMainFB.GetComponent<GUITexture>().texture;
				}else{
					// Android decodes with Texture2D.LoadImage; other platforms go through
					// Natives.LoadTexture.
					if(Application.platform == RuntimePlatform.Android){
						AWE_trueGlobal.userAvatar = new Texture2D(width, height);
						AWE_trueGlobal.userAvatar.LoadImage(buffer);
					}else{
						AWE_trueGlobal.userAvatar = Natives.LoadTexture(buffer, false, false);
					}
					// The decoded image is replaced by a circular copy of radius 100 centered at
					// (100, 100).
					AWE_trueGlobal.userAvatar = CalculateTexture(width, height, width/2, width/2, width/2, AWE_trueGlobal.userAvatar);
				}
				AvatarMainFB.GetComponent<GUITexture>().texture = AWE_trueGlobal.userAvatar;
				AvatarMainFB.GetComponent<AWE_gui>().SetVisible(true);
			}else if(url.error != null){
				// Friends past the four rows take the placeholder of the row they page into.
				AWE_trueGlobal.friendsAvatar[AvatarInd] = (Texture2D)AvatarsFB[AvatarInd % AvatarsFB.Length].GetComponent<GUITexture>().texture;
			}else{
				if(Application.platform == RuntimePlatform.Android){
					AWE_trueGlobal.friendsAvatar[AvatarInd] = new Texture2D(width, height);
					AWE_trueGlobal.friendsAvatar[AvatarInd].LoadImage(buffer);
				}else{
					AWE_trueGlobal.friendsAvatar[AvatarInd] = Natives.LoadTexture(buffer, false, false);
				}
				AWE_trueGlobal.friendsAvatar[AvatarInd] = CalculateTexture(width, height, width/2, width/2, width/2, AWE_trueGlobal.friendsAvatar[AvatarInd]);
			}
		}

		// Friends are sorted when the download for the last friend index completes; this keys on
		// that index, not on how many other downloads have finished.
		if(AWE_trueGlobal.friendsAvatar != null && AvatarInd == AWE_trueGlobal.friendsAvatar.Length-1) A_MainMenuProc.SortFriends();
	}
	/// <summary>
	/// Builds an h by w texture that keeps only the pixels inside the circle of radius r around
	/// (cx, cy) and makes the rest transparent. Source pixels are read by the same linear index as
	/// the result, so the source must hold at least h * w pixels in rows of width w. With the
	/// 200x200 avatar and r = 100 at (100, 100), corner pixel (0, 0) lies at squared distance 20000
	/// &gt; 10000 and turns clear, while (100, 50) at 2500 is kept.
	/// </summary>
	Texture2D CalculateTexture(int h, int w, float r, float cx, float cy, Texture2D sourceTex){
		Color[] pixels = sourceTex.GetPixels(0, 0, sourceTex.width, sourceTex.height);
		Texture2D result = new Texture2D(h, w);
		for(int i=0;i<h*w;i++){
			// Linear index i splits into row i / w and column i - row * w; with w = 200, i = 450
			// gives row 2, column 50.
			int row = Mathf.FloorToInt((float)i/w);
			int col = Mathf.FloorToInt((float)i-row*w);
			if(r*r >= (col-cx)*(col-cx)+(row-cy)*(row-cy)){
				result.SetPixel(col, row, pixels[i]);
			}else{
				result.SetPixel(col, row, Color.clear);
			}
		}
		// Apply uploads the SetPixel changes; without it they do not reach the GPU copy that is
		// drawn.
		result.Apply();
		return result;
	}
	/// <summary>
	/// Runs after Awake. It registers the singleton, scales the shared prices, shifts the social
	/// panel's children and sets the first visibility of the task icon and the social buttons.
	/// </summary>
	void Start(){
		Application.runInBackground = false;
		Singletone = this;

		// Prices are changed in place in the shared arrays, once per run. A GS build fixes them at
		// 500. Otherwise they are divided by 10, or by 4 with freemium options. Integer division
		// truncates, so 250 / 4 = 62.
		if(PricesScaled == false && AWE_trueGlobal.FreemiumOptions==false){
			for(int i=0;i<AWE_trueGlobal.FlagsCostFreemium.Length;i++){
				if(BuildMenu.GSBuild == true) AWE_trueGlobal.FlagsCostFreemium[i] = 500;
				else AWE_trueGlobal.FlagsCostFreemium[i]/=10;
			}
			for(int i=0;i<AWE_trueGlobal.HatsCost.Length;i++){
				if(BuildMenu.GSBuild == true)AWE_trueGlobal.HatsCost[i] = 500;
				else AWE_trueGlobal.HatsCost[i]/=10;
			}
			for(int i=0;i<AWE_trueGlobal.EyesCost.Length;i++){
				if(BuildMenu.GSBuild == true) AWE_trueGlobal.EyesCost[i] = 500;
				else AWE_trueGlobal.EyesCost[i]/=10;
			}
		}else if(PricesScaled == false){
			for(int i=0;i<AWE_trueGlobal.FlagsCostFreemium.Length;i++){
					AWE_trueGlobal.FlagsCostFreemium[i]/=4;
			}
			for(int i=0;i<AWE_trueGlobal.HatsCost.Length;i++){
					AWE_trueGlobal.HatsCost[i]/=4;
			}
			for(int i=0;i<AWE_trueGlobal.EyesCost.Length;i++){
					AWE_trueGlobal.EyesCost[i]/=4;
			}
		}
		// Set on both paths so neither division repeats on later menu loads.
		PricesScaled = true;
		
		// Moves each child of SocialFB by 0.08 of YPercentOffset, through the first of an image,
		// button or text component found, so each child moves once.
		for(int i=0;i<SocialFB.transform.childCount;i++){
			if(SocialFB.transform.GetChild(i).GetComponent<AWE_guiProc_image>()!=null){
				SocialFB.transform.GetChild(i).GetComponent<AWE_guiProc_image>().YPercentOffset -= 0.08f;
				continue;
			}
			
			if( SocialFB.transform.GetChild(i).GetComponent<AWE_guiProc_button>()!=null){
				SocialFB.transform.GetChild(i).GetComponent<AWE_guiProc_button>().YPercentOffset -= 0.08f;
				continue;
			}
			
			if( SocialFB.transform.GetChild(i).GetComponent<AWE_guiProcText>()!=null){
				SocialFB.transform.GetChild(i).GetComponent<AWE_guiProcText>().YPercentOffset -= 0.08f;
				continue;
			}
		}
		
		Debug.Log ("*****Start*****");
		
		// The four friend stat rows stay hidden until the friend list is opened.
		for (int i = 0; i<4; i++) {
			FriendsFB_money[i].SetVisible(false);
			FriendsFB_stars[i].SetVisible(false);
			FriendsFB_level[i].SetVisible(false);
				}

		InviteFriend_txt.SetVisible(false);
		
		// Map mode 0 shows the task icon for the selected point's tournament type; other modes
		// hide it.
		if (AWE_trueGlobal.MapMenuMode == 0) {
						LevelTask.GetComponent<AWE_gui> ().SetVisible (true);
						LevelTask.GetComponent<GUITexture> ().texture = tasks [AWE_trueGlobal.TournamentTypeTime [A_MapPoints.PointSelected] [0]];
				} else {
						LevelTask.GetComponent<AWE_gui> ().SetVisible (false);
				}
		
		// An existing login shows the logout button and hides the login icon.
		if (AWE_trueGlobal.FBLogin == true) {
						LogoutFB.GetComponent<AWE_gui> ().SetVisible (true);
						LoginFBicon.GetComponent<AWE_gui> ().SetVisible (false);
				}
		

	}
	/// <summary>
	/// Restores the volume held in AWE.WasSound; the keys are ignored.
	/// </summary>
	public void VungleEnd (Dictionary<string, object> keys){
		AWE.SetGlobalVolume(AWE.WasSound);
	}
	/// <summary>
	/// With a login present and FBSocial not negative, starts the avatar downloads and puts the
	/// player's name on the login button.
	/// </summary>
	public void fbLoggedIn()
	{
		if (AWE_trueGlobal.FBSocial >= 0 && AWE_trueGlobal.FBLogin == true) 
		{
			// StartCoroutine by name passes -1 as the single argument, the player's own picture;
			// one more coroutine starts per friendsAvatar slot when a friends list exists.
			StartCoroutine ("load_fb_img", -1);
			
			if (AWE_trueGlobal.friends != null) {
				for (int i = 0; i < AWE_trueGlobal.friendsAvatar.Length; i++) {
					StartCoroutine ("load_fb_img", i);
				}
			}
			
			LoginFB.GetComponent<GUITexture> ().texture = ProfileFB;
			LoginFB_txt.GetComponent<GUIText> ().text = AWE_trueGlobal.myinfo [0].name;
			// Spaces become line breaks, so each word of the name takes its own line.
			LoginFB_txt.GetComponent<GUIText> ().text = LoginFB_txt.GetComponent<GUIText> ().text.Replace (" ", "\n");
			
			// The name is copied into all 7 language slots of TextLANG, so a language refresh
			// shows it in any language.
			for (int i = 0; i < 7; i++) {
				LoginFB_txt.TextLANG [i] = string.Empty + LoginFB_txt.GetComponent<GUIText> ().text;
			}
		}
	}
	/// <summary>
	/// Shows at most one interstitial, and only when ads are not removed, the map is in mode 0,
	/// level 2 has a nonzero grid value, WinLose is positive, freemium options are on and
	/// skipInterstitial is false.
	/// </summary>
	public void ShowAds()
	{
		if (AWE_trueGlobal.AdsRemoved == false && AWE_trueGlobal.MapMenuMode == 0 && AWE_trueGlobal.LevelsGRID [2] > 0 && AWE_trueGlobal.WinLose > 0 && AWE_trueGlobal.FreemiumOptions == true && skipInterstitial == false) {
			// BannerType picks the network: 0 requests one through Fyber, 1 through Chartboost, 2
			// through WPresage when OguryOn is set.
			if(AWE_trueGlobal.BannerType == 0){
				Debug.Log("!!!showInterstitial Fyber");
				
				FyberPlugin.InterstitialRequester requester = FyberPlugin.InterstitialRequester.Create();
				requester.Request();
			}else if(AWE_trueGlobal.BannerType == 1){
				Debug.Log("!!!showInterstitial Chartboost");
				Chartboost.showInterstitial(CBLocation.Default);
				
			}else if(AWE_trueGlobal.BannerType == 2){
				Debug.Log("!!!showInterstitial Ogure");
			    if (AWE_trueGlobal.OguryOn == true) {
					WPresage.AdToServe("interstitial",handlerImpl);
				}
			}
			// The rotation 0 to 1 to 2 and back to 0 advances on every qualifying call, even when
			// the type 2 branch serves nothing.
			AWE_trueGlobal.BannerType+=1;
			if(AWE_trueGlobal.BannerType>2) AWE_trueGlobal.BannerType=0;
			
			
			// Zeroing WinLose means another positive result must be recorded before the next
			// interstitial.
			AWE_trueGlobal.WinLose=0;
		}
		// A skip lasts for one call only.
		skipInterstitial = false;
	}
	/// <summary>
	/// Runs before Start on scene load: resets ad state, may show an interstitial, sets up social
	/// data, sets ability pick limits from achievements, saves the profile and fills both players'
	/// ability points.
	/// </summary>
	void Awake()
	{

		Monetiz_Window_FREEMIUM.adVideoStart = false;

				if (AWE_trueGlobal.OguryOn == true && handlerImpl == null) {
						handlerImpl = new WHandlerImpl (); 
				}
		
		// Without real purchases the add-money buttons go silent.
		if (AWE.CanBuyForReal == false) {
			MoneyAddButton.ClickSound = null;
			StarsAddButton.ClickSound = null;
		}
		
		

		ShowAds ();

		// Social work runs only with the HeroCraft SDK initialized; otherwise SocialFB keeps its
		// scene visibility until Update sets it.
		if (HeroCraft.SDK.Core.Initialized () == true) {
						if (AWE_trueGlobal.MapMenuMode != 0 || AWE_trueGlobal.FBSocial < 0 || AWE_trueGlobal.FacebookOn == false) {
								SocialFB.SetVisible (false);
						} else {
								fbLoggedIn ();
						}

						if (AWE_trueGlobal.FBLogin == true) {
								// Stars and money are sent as BitConverter byte arrays of the int
								// values.
								ProfileManager.SubmitData (ProfileManager.SocialNetworkProfiler.FACEBOOK, "stars", System.BitConverter.GetBytes (AWE_trueGlobal.MoneyStars), false, false);
								ProfileManager.SubmitData (ProfileManager.SocialNetworkProfiler.FACEBOOK, "money", System.BitConverter.GetBytes (AWE_trueGlobal.Money), false, false);
								// Finds the first level whose grid value is 0 or 5, reports its
								// 1-based number as levelsdone, and ends the loop by setting i to
								// 100. If levels 0 to 3 hold other values and level 4 holds 0, the
								// value sent is 5; if no level matches, nothing is sent.
								for (int i=1; i<61; i++) {
										if (AWE_trueGlobal.LevelsGRID [i - 1] == 0 || AWE_trueGlobal.LevelsGRID [i - 1] == 5) {
												ProfileManager.SubmitData (ProfileManager.SocialNetworkProfiler.FACEBOOK, "levelsdone", System.BitConverter.GetBytes (i), false, false);
												i = 100;
										}
				
								}
						}
				}

		MusicMute.SetCheced(true);

		OnceShow_Store = false;
		
		AWE.SetSlowMo (1f, 50f);

		if (AWE.CanBuyForReal) {
			MoneyAddIcon.GetComponent<AWE_guiProc_image> ().SetVisible (true);
		}

		if (AWE.CanBuyForReal) {
			MoneyAddIconStars.GetComponent<AWE_guiProc_image> ().SetVisible (true);
		}


		// -1 makes Update rebuild the selected point's panel on its first frame.
		PointSelected_curr = -1;
		
		
		// Achievements 0 to 4 each raise the pick count of one ability from 10 to 20: indexes 19,
		// 18, 20, 7 and 9 in that order.
		if (AWE.AchivesGained [0] == true) {
			AWE_trueGlobal.abilsCountPick [19] = 20;
		} else {
			AWE_trueGlobal.abilsCountPick [19] = 10;
		}
		if (AWE.AchivesGained [1] == true) {
			AWE_trueGlobal.abilsCountPick [18] = 20;
		} else {
			AWE_trueGlobal.abilsCountPick [18] = 10;
		}
		if (AWE.AchivesGained [2] == true) {
			AWE_trueGlobal.abilsCountPick [20] = 20;
		} else {
			AWE_trueGlobal.abilsCountPick [20] = 10;
		}
		if (AWE.AchivesGained [3] == true) {
			AWE_trueGlobal.abilsCountPick [7] = 20;
		} else {
			AWE_trueGlobal.abilsCountPick [7] = 10;
		}
		if (AWE.AchivesGained [4] == true) {
			AWE_trueGlobal.abilsCountPick [9] = 20;
		} else {
			AWE_trueGlobal.abilsCountPick [9] = 10;
		}
		// Planet 0 is forced open and the profile is saved straight away.
		AWE_trueGlobal.PlanetsOpen[0] = true;
		SAVE ();
		
		// Outside map mode 0 the trainer and enemy ability objects are destroyed; Update touches
		// them only in map mode 0.
		if (AWE_trueGlobal.MapMenuMode != 0) {
			Destroy(Trener.gameObject);
			Destroy(Trener_text.gameObject);
			Destroy(Trener_text_test.gameObject);
			Destroy(EnemyAbils_Output.gameObject);
		}

		// Both players start with the opened points plus the grade in GradesCur[3].
		AWE_trueGlobal.CurrentAbilPoints = AWE_trueGlobal.OpenedAbilPoints+AWE_trueGlobal.GradesCur[3];
		AWE_trueGlobal.CurrentAbilPoints2 = AWE_trueGlobal.OpenedAbilPoints+AWE_trueGlobal.GradesCur[3];
		
		
	}
	/// <summary>
	/// Fills one leaderboard row per score with "position. name" and the score; scores.Length must
	/// not exceed RecordNames.Length or RecordMoney.Length.
	/// </summary>
	public void RecordScoreData(HeroCraft.SDK.Scores[] scores){
		for(int i=0;i<scores.Length;i++){
			Debug.Log(scores[i].Position+". "+scores[i].Name+"..."+scores[i].Score+"\n");
			RecordNames[i].GetComponent<GUIText>().text = string.Empty+scores[i].Position+". "+scores[i].Name;
			RecordMoney[i].GetComponent<GUIText>().text = string.Empty+scores[i].Score;
		}
	}
	/// <summary>
	/// Hides the whole friend list panel and puts the paging offset back to 0; the friend rows
	/// themselves are hidden only when a friends list exists. A logged-in player's button returns
	/// to the plain profile texture.
	/// </summary>
	void CloseFriendList(){
		FriendListOffset = 0;
		FriendFormFB_bottom.GetComponent<AWE_gui>().SetVisible(false);
		FriendFormFB_middle.GetComponent<AWE_gui>().SetVisible(false);
		FriendFormFB_top.GetComponent<AWE_gui>().SetVisible(false);
		InviteFriend_txt.SetVisible(false);
		ExtraFB.GetComponent<AWE_gui>().SetVisible(false);
		InviteFB.GetComponent<AWE_gui>().SetVisible(false);
		RecordsFB.GetComponent<AWE_gui>().SetVisible(false);
		NextFriends.GetComponent<AWE_gui>().SetVisible(false);
		PrevFriends.GetComponent<AWE_gui>().SetVisible(false);
		
		if(AWE_trueGlobal.FBLogin == true) LoginFB.GetComponent<GUITexture>().texture = ProfileFB;
		
		if(AWE_trueGlobal.friends!=null){
		
		for(int i=0;i<4;i++){
			FriendsFB[i].GetComponent<AWE_gui>().SetVisible(false);
			AvatarsFB[i].GetComponent<AWE_gui>().SetVisible(false);
			FriendsFB_money[i].SetVisible(false);
			FriendsFB_stars[i].SetVisible(false);
			FriendsFB_level[i].SetVisible(false);
		}
		}
	}
	/// <summary>
	/// Runs every frame and polls each button's Action flag, so each handler below fires on the
	/// frame of its press.
	/// </summary>
	void Update () {
		
		// Online, the two play buttons open the lobby at its random or its friend window.
		if (AWE_trueGlobal.MapMenuMode == 2 && (SteamRandomPlay.Action || SteamFriendPlay.Action)) {
			STEAM_multiplayer.gameObject.SetActive(true);
			// MultiplayerWin receives 1 for the random button and 1001 for the friend button, and
			// BeginWaitTimer is set to 7 at the same time.
			STEAM_multiplayer.MultiplayerWin(true, SteamRandomPlay.Action ? 1 : 1001);
			A_AbilProc.BeginWaitTimer = 7;
		}
		// With planet_Locker up, the task icon stays hidden and the countdown restarts at 15.
		// Otherwise, in map mode 0, the icon returns on the frame the countdown reads 0: from 15
		// that is the sixteenth frame, from 7 the eighth.
		if (planet_Locker.GetComponent<AWE_gui> ().Visible == true) {
			LevelTask.GetComponent<AWE_gui> ().SetVisible (false);
						fadetime = 15;
				} else if (AWE_trueGlobal.MapMenuMode == 0 && fadetime >= 0) {
						if (fadetime == 0)
								LevelTask.GetComponent<AWE_gui> ().SetVisible (true);
						fadetime--;
				}
		
		if (HeroCraft.SDK.Core.Initialized ()) {
			if (AWE_trueGlobal.FBLogin == true && LogoutFB.GetComponent<AWE_gui> ().Visible == false) {
				LogoutFB.GetComponent<AWE_gui> ().SetVisible (true);
			}
			// Closes the list on the bottom bar, on the login button while the list is open for a
			// logged-in player, or on logout; && binds tighter than ||, so the logout press alone
			// is enough.
			if (FriendFormFB_bottom.Action || (AWE_trueGlobal.FBLogin == true && LoginFB.Action == true && FriendFormFB_middle.GetComponent<AWE_gui> ().Visible == true || LogoutFB.Action == true)) {
				CloseFriendList ();
				// Logout also resets the login button to NotLoginFB, clears the name and swaps the
				// buttons back.
				if (LogoutFB.Action == true) {
					LoginFB.GetComponent<GUITexture> ().texture = NotLoginFB;
					Natives.profileSocialNetworkLogout (ProfileManager.SocialNetworkProfiler.FACEBOOK, false, false);
					LoginFB_txt.GetComponent<GUIText> ().text = string.Empty;
					LoginFBicon.GetComponent<AWE_gui> ().SetVisible (true);
					LogoutFB.GetComponent<AWE_gui> ().SetVisible (false);
					AvatarMainFB.GetComponent<AWE_gui> ().SetVisible (false);
				}
			} else if (LoginFB.Action == true) {
				if (AWE_trueGlobal.FBLogin == false) {
					Natives.profileSocialNetworkLogin (ProfileManager.SocialNetworkProfiler.FACEBOOK, false, false);
				} else if (FriendFormFB_middle.GetComponent<AWE_gui> ().Visible == false) {
					LoginFB.GetComponent<GUITexture> ().texture = ProfileFB_withlist;
					FriendFormFB_bottom.GetComponent<AWE_gui> ().SetVisible (true);
					FriendFormFB_middle.GetComponent<AWE_gui> ().SetVisible (true);
					FriendFormFB_top.GetComponent<AWE_gui> ().SetVisible (true);
					ExtraFB.GetComponent<AWE_gui> ().SetVisible (true);
					InviteFB.GetComponent<AWE_gui> ().SetVisible (true);
					RecordsFB.GetComponent<AWE_gui> ().SetVisible (true);
					
					if (AWE_trueGlobal.friends != null) {
						// Next only appears with more than 4 friends.
						if (AWE_trueGlobal.friends.Length > 4)
							NextFriends.GetComponent<AWE_gui> ().SetVisible (true);
						// The first page fills at most 4 rows. Each stat keeps the first character
						// of its current text as a prefix and appends the friend's value, written
						// into the current language slot and refreshed; a text of "x10" with 25
						// money becomes "x25".
						for (int i = 0; i < AWE_trueGlobal.friends.Length; i++) {
							if (i < 4) {
								FriendsFB [i].GetComponent<AWE_gui> ().SetVisible (true);
								AvatarsFB [i].GetComponent<AWE_gui> ().SetVisible (true);
								
								FriendsFB_money[i].SetVisible(true);
								FriendsFB_money[i].TextLANG[AWE.LANG] =  FriendsFB_money[i].GetComponent<GUIText>().text.Substring(0,1)+AWE_trueGlobal.FBFriendsMoney[i];
								FriendsFB_money[i].Refreh_Text_Lang();
								FriendsFB_stars[i].SetVisible(true);
								FriendsFB_stars[i].TextLANG[AWE.LANG] =  FriendsFB_stars[i].GetComponent<GUIText>().text.Substring(0,1)+AWE_trueGlobal.FBFriendsStars[i];
								FriendsFB_stars[i].Refreh_Text_Lang();
								FriendsFB_level[i].SetVisible(true);
								FriendsFB_level[i].TextLANG[AWE.LANG] =  FriendsFB_level[i].GetComponent<GUIText>().text.Substring(0,1)+AWE_trueGlobal.FBFriendsLevels[i];
								FriendsFB_level[i].Refreh_Text_Lang();
								AvatarsFB [i].GetComponent<GUITexture> ().texture = AWE_trueGlobal.friendsAvatar [i];
							}
						}
						
						
					} else {
						InviteFriend_txt.SetVisible (true);
					}
				}
			}
			// Next hides all 4 rows before drawing the following page.
			if (NextFriends.Action) {
				PrevFriends.GetComponent<AWE_gui> ().SetVisible (true);
				for (int i = 0; i < 4; i++) {
					FriendsFB_money [i].SetVisible (false);
					FriendsFB_stars [i].SetVisible (false);
					FriendsFB_level [i].SetVisible (false);
					FriendsFB [i].GetComponent<AWE_gui> ().SetVisible (false);
					AvatarsFB [i].GetComponent<AWE_gui> ().SetVisible (false);
				}

				// Pages move 4 friends at a time. Next hides once no friend remains past the new
				// page. With 9 friends, the offsets go 0, 4 and 8, and Next hides at 8 because
				// 9 <= 12; with 8 friends it hides at 4.
				FriendListOffset += 4;
				if (AWE_trueGlobal.friends.Length <= FriendListOffset + 4)
						NextFriends.GetComponent<AWE_gui> ().SetVisible (false);
				

				// Rows are reused: friend i goes to row i - FriendListOffset, and only the 4
				// friends from the offset on are drawn, so a last page with 1 friend shows one
				// row.
				for (int i = FriendListOffset; i < AWE_trueGlobal.friends.Length; i++) {
					if (i < FriendListOffset + 4) {
						FriendsFB [i - FriendListOffset].GetComponent<AWE_gui> ().SetVisible (true);
						AvatarsFB [i - FriendListOffset].GetComponent<AWE_gui> ().SetVisible (true);
						FriendsFB_money [i - FriendListOffset].SetVisible (true);
						FriendsFB_money [i - FriendListOffset].GetComponent<GUIText> ().text = FriendsFB_money [i - FriendListOffset].GetComponent<GUIText> ().text.Substring (0, 1) + AWE_trueGlobal.FBFriendsMoney [i];
						FriendsFB_stars [i - FriendListOffset].SetVisible (true);
						FriendsFB_stars [i - FriendListOffset].GetComponent<GUIText> ().text = FriendsFB_stars [i - FriendListOffset].GetComponent<GUIText> ().text.Substring (0, 1) + AWE_trueGlobal.FBFriendsStars [i];
						FriendsFB_level [i - FriendListOffset].SetVisible (true);
						FriendsFB_level [i - FriendListOffset].GetComponent<GUIText> ().text = FriendsFB_level [i - FriendListOffset].GetComponent<GUIText> ().text.Substring (0, 1) + AWE_trueGlobal.FBFriendsLevels [i];
						AvatarsFB [i - FriendListOffset].GetComponent<GUITexture> ().texture = AWE_trueGlobal.friendsAvatar [i];
					}
				}
			}

			if (PrevFriends.Action) {
				NextFriends.GetComponent<AWE_gui> ().SetVisible (true);
				for (int i = 0; i < 4; i++) {
					FriendsFB_money [i].SetVisible (false);
					FriendsFB_stars [i].SetVisible (false);
					FriendsFB_level [i].SetVisible (false);
					FriendsFB [i].GetComponent<AWE_gui> ().SetVisible (false);
					AvatarsFB [i].GetComponent<AWE_gui> ().SetVisible (false);
				}

				// Prev steps back 4 and hides itself on reaching the first page; from 8 it goes to
				// 4 and then to 0.
				FriendListOffset -= 4;
				if (FriendListOffset == 0)
						PrevFriends.GetComponent<AWE_gui> ().SetVisible (false);
				
				for (int i = FriendListOffset; i < AWE_trueGlobal.friends.Length; i++) {
					if (i < FriendListOffset + 4) {
						FriendsFB [i - FriendListOffset].GetComponent<AWE_gui> ().SetVisible (true);
						AvatarsFB [i - FriendListOffset].GetComponent<AWE_gui> ().SetVisible (true);
						FriendsFB_money [i - FriendListOffset].SetVisible (true);
						FriendsFB_money [i - FriendListOffset].GetComponent<GUIText> ().text = FriendsFB_money [i - FriendListOffset].GetComponent<GUIText> ().text.Substring (0, 1) + AWE_trueGlobal.FBFriendsMoney [i];
						FriendsFB_stars [i - FriendListOffset].SetVisible (true);
						FriendsFB_stars [i - FriendListOffset].GetComponent<GUIText> ().text = FriendsFB_stars [i - FriendListOffset].GetComponent<GUIText> ().text.Substring (0, 1) + AWE_trueGlobal.FBFriendsStars [i];
						FriendsFB_level [i - FriendListOffset].SetVisible (true);
						FriendsFB_level [i - FriendListOffset].GetComponent<GUIText> ().text = FriendsFB_level [i - FriendListOffset].GetComponent<GUIText> ().text.Substring (0, 1) + AWE_trueGlobal.FBFriendsLevels [i];
						AvatarsFB [i - FriendListOffset].GetComponent<GUITexture> ().texture = AWE_trueGlobal.friendsAvatar [i];
					}
				}
			}

			// Sends the fixed invite text through ProfileManager.Invite.
			if (InviteFB.Action) {
				Debug.Log ("InviteFB.Action");
				ProfileManager.Invite (ProfileManager.SocialNetworkProfiler.FACEBOOK, "LET'S PLAY FOOTLOL", false, true);
			}	

			// Opens the leaderboard once and requests scores; the first GetScores argument is 0
			// here and for the money tab, and 1 for the star tab.
			if (RecordsFB.Action && RecordForm.isVisible == false) {
				RecordForm.SetVisible(true);
				Debug.Log("RecordsFB.Action");
				Natives.GetScores(0,ProfileManager.SocialNetworkProfiler.FACEBOOK, 0, 5,0, 1, true, true);
			}
			
			if (RecordMoneyBT.Action) {
				RecordMoneyBT.GetComponent<GUITexture>().texture = RecordMoneyButton_active;
				RecordStarBT.GetComponent<GUITexture>().texture = RecordStarButton;
				ScoresIcon.GetComponent<GUITexture>().texture = RecordMoneyIcon;
				Natives.GetScores(0,ProfileManager.SocialNetworkProfiler.FACEBOOK, 0, 5,0, 1, true, true);
			}
			
			if (RecordStarBT.Action) {
				RecordMoneyBT.GetComponent<GUITexture>().texture = RecordMoneyButton;
				RecordStarBT.GetComponent<GUITexture>().texture = RecordStarButton_active;
				ScoresIcon.GetComponent<GUITexture>().texture = RecordStarIcon;
				Natives.GetScores(1,ProfileManager.SocialNetworkProfiler.FACEBOOK, 0, 5,0, 1, true, true);
			}	
			
			// Closing resets the tabs so the form reopens on the money tab.
			if (RecordFormClose.Action) {
				RecordForm.SetVisible(false);
				RecordMoneyBT.GetComponent<GUITexture>().texture = RecordMoneyButton_active;
				RecordStarBT.GetComponent<GUITexture>().texture = RecordStarButton;
				ScoresIcon.GetComponent<GUITexture>().texture = RecordMoneyIcon;
			}
				
		}


		// The mute button is disabled while the wardrobe, store or ability list is open.
		MusicMute.Enabled = (Garderobe.isVisible == false && Store.isVisible == false && Win_AbilList.isVisible == false);

			MusicMute.SetCheced(AWE.Volume != 0);
			// Muting stores the current volume in WasSound before setting 0, and unmuting restores
			// it; at volume 0.7 one press gives 0 and the next gives 0.7 again.
			if(MusicMute.Action){
				if(AWE.Volume == 0){
					AWE.SetGlobalVolume(AWE.WasSound);
				}else{
					AWE.WasSound = AWE.Volume;
					AWE.SetGlobalVolume(0.0f);
				}
			}
		

		// On Android the GPGS button and icon show only with the achievement window open and a
		// signed-in local user; GPGSLogged is written as 0 on every frame without sign-in.
		if (Application.platform == RuntimePlatform.Android) {
				GPGS.SetVisible (AchiveWindow.isVisible && Social.localUser.authenticated);
				GPGSIcon.SetVisible (AchiveWindow.isVisible && Social.localUser.authenticated);
				if (Social.localUser.authenticated == false) {
					AWE.SAVE_int ("GPGSLogged", 0);
				}
				if (GPGS.Action) {
					Social.ShowAchievementsUI ();
				}
		}
		
		// Opening the wardrobe closes the friend list and the other windows, then records the
		// source: GameModeType 0, 1 or 2 is tracked as campaing, quickmatch or multiplayer.
		if (callgarder.Action) {
			CloseFriendList();
			LockedSlot.SetVisible(false);
			Win_AbilList.SetVisible(false);
			AchiveWindow.SetVisible(false);
			Monetization.SetVisible(false);
			Show_Monetization(false);
			ConfirmPlanetBuy.SetVisible(false);
			Store.SetVisible(false);
			NotAllAbilsUsedWin.SetVisible(false);
			NotEnoughtAbils.SetVisible(false);
			
			
			if(AWE_trueGlobal.GameModeType == 0) HeroCraft.SDK.ForwardClasses.Analytics.Track("Store_custom","From=campaing");
			else if(AWE_trueGlobal.GameModeType == 1) HeroCraft.SDK.ForwardClasses.Analytics.Track("Store_custom","From=quickmatch");
			else if(AWE_trueGlobal.GameModeType == 2) HeroCraft.SDK.ForwardClasses.Analytics.Track("Store_custom","From=multiplayer");
		}
		
		
		// A locked ability click opens the store as well; the static flag is cleared first so it
		// is handled once. OnceShow_Store stops the trainer's store hint from here on.
		if (callstore.Action || AbilsPanel.LockedAbilClick) {
			
			AbilsPanel.LockedAbilClick = false;
			
			CloseFriendList();
			LockedSlot.SetVisible(false);
			OnceShow_Store = true;
			Win_AbilList.SetVisible(false);
			AchiveWindow.SetVisible(false);
			Monetization.SetVisible(false);
			Show_Monetization(false);
			ConfirmPlanetBuy.SetVisible(false);
			Garderobe.SetVisible(false);
			NotAllAbilsUsedWin.SetVisible(false);
			NotEnoughtAbils.SetVisible(false);
			
			
			if(AWE_trueGlobal.GameModeType == 0) HeroCraft.SDK.ForwardClasses.Analytics.Track("Store_skills","From=campaing");
			else if(AWE_trueGlobal.GameModeType == 1) HeroCraft.SDK.ForwardClasses.Analytics.Track("Store_skills","From=quickmatch");
			else if(AWE_trueGlobal.GameModeType == 2) HeroCraft.SDK.ForwardClasses.Analytics.Track("Store_skills","From=multiplayer");
		}
		
		// Request from the ability list: the other windows close and the flag is consumed.
		if (HideAllWhenCall_AbilList) {
			CloseFriendList();
			
			LockedSlot.SetVisible(false);
			HideAllWhenCall_AbilList = false;
			
			AchiveWindow.SetVisible(false);
			Monetization.SetVisible(false);
			Show_Monetization(false);
			ConfirmPlanetBuy.SetVisible(false);
			Garderobe.SetVisible(false);
			Store.SetVisible(false);
			
			NotAllAbilsUsedWin.SetVisible(false);
			NotEnoughtAbils.SetVisible(false);
		}
		
		// The planet lock closes other windows but leaves the friend list and the planet purchase
		// dialog as they are.
		if (planet_Locker.Action) {
			LockedSlot.SetVisible(false);
			Win_AbilList.SetVisible(false);
			AchiveWindow.SetVisible(false);
			Monetization.SetVisible(false);
			Show_Monetization(false);
			Garderobe.SetVisible(false);
			Store.SetVisible(false);
			
			NotAllAbilsUsedWin.SetVisible(false);
			NotEnoughtAbils.SetVisible(false);
			
		}
		
		if (callachive.Action) {
			CloseFriendList();
			
			LockedSlot.SetVisible(false);
			Win_AbilList.SetVisible(false);
			Monetization.SetVisible(false);
			Show_Monetization(false);
			ConfirmPlanetBuy.SetVisible(false);
			Garderobe.SetVisible(false);
			Store.SetVisible(false);
			
			NotAllAbilsUsedWin.SetVisible(false);
			NotEnoughtAbils.SetVisible(false);
			
			
			if(AWE_trueGlobal.GameModeType == 0) HeroCraft.SDK.ForwardClasses.Analytics.Track("Achievements","From=campaing");
			else if(AWE_trueGlobal.GameModeType == 1) HeroCraft.SDK.ForwardClasses.Analytics.Track("Achievements","From=quickmatch");
			else if(AWE_trueGlobal.GameModeType == 2) HeroCraft.SDK.ForwardClasses.Analytics.Track("Achievements","From=multiplayer");
		}
		
		// Exit switches to render mode 1 and hides Play.
		if (ExitButton.Action) {
				
			AWE.SetRenderMode (1);
			PlayButton.SetVisible (false);
		}
		
		
		// Achievement 14 is granted once achievements 0 to 13 are all held. Premium adds one
		// ability point to both the opened and the current count; freemium adds the absolute value
		// of AchiveBringStars[9] in stars. The profile is saved at once.
		if (AWE.AchivesGained [14] == false) {
			bool isAll = true;
			for (int i=0; i<14; i++) {
				if (AWE.AchivesGained [i] == false)
					isAll = false;	
			}
			if (isAll == true && AWE.AchivesGained [14] == false) {
				if (AWE.Freemium == false) {
					AWE_trueGlobal.OpenedAbilPoints ++;
					AWE_trueGlobal.CurrentAbilPoints ++;
				} else {
					AWE_trueGlobal.ChangeMoneyStars (Mathf.Abs (AWE_trueGlobal.AchiveBringStars [9]));
				}
				AWE.GainAhive (14);
				SAVE ();
			}
		}
		
		// In map mode 0, a change of selected point rebuilds its state: the task icon (unless the
		// planet lock is showing), player one's points, the ability panel, GameModeType from the
		// tournament table and the enemy ability row.
		if (AWE_trueGlobal.MapMenuMode == 0) {
			if (PointSelected_curr != A_MapPoints.PointSelected) {
					if (planet_Locker.GetComponent<AWE_gui> ().Visible == false) {
							fadetime = 7;
							LevelTask.GetComponent<AWE_gui> ().SetVisible (false);

							LevelTask.GetComponent<GUITexture> ().texture = tasks [AWE_trueGlobal.TournamentTypeTime [A_MapPoints.PointSelected] [0]];
					}
		      PointSelected_curr = A_MapPoints.PointSelected;

					AWE_trueGlobal.CurrentAbilPoints = AWE_trueGlobal.OpenedAbilPoints + AWE_trueGlobal.GradesCur[3];
				
					Win_AbilDownPanel.GetComponent<AbilsPanel> ().StartFillAbilsButton ();
					Win_AbilDownPanel.GetComponent<AbilsPanel> ().UpdateAbilsTexturesAndCount ();

					AWE_trueGlobal.GameModeType = AWE_trueGlobal.TournamentTypeTime[PointSelected_curr][0];

		
					// The enemy row shows when any of the point's AI abilities is 0 or more, but
					// never for points 0 and 1.
					bool isEn = false;
		
					for (int t=0; t<AWE_trueGlobal.AITournamentAbils[A_MapPoints.PointSelected].Length; t++) {
						int enemyAbil = AWE_trueGlobal.AITournamentAbils[A_MapPoints.PointSelected][t];
						if(enemyAbil>=0) isEn = true;
					}
					if(A_MapPoints.PointSelected<2) isEn=false;
					EnemyAbils_Output.SetVisible(isEn);
					
					if(isEn==true){
					// All 5 icons are hidden first so a shorter list leaves none stale; only the
					// first 5 entries are drawn.
					for(int i=0;i<5;i++){
						EnAbils[i].SetVisible(false);
					}
					for(int i=0;i<AWE_trueGlobal.AITournamentAbils[A_MapPoints.PointSelected].Length;i++){
						if (i < 5) {
							int j = AWE_trueGlobal.AITournamentAbils[A_MapPoints.PointSelected][i];
							if(j>=0){
								// Ids of 100 and above are reduced by 100 up to three times to
								// reach the ability texture index: 215 becomes 115 and then 15,
								// and 15 stays as it is.
								if(j>=100) j-=100;
								if(j>=100) j-=100;
								if(j>=100) j-=100;
								
								EnAbils[i].GetComponent<GUITexture>().texture = Win_AbilDownPanel.GetComponent<AbilsPanel> ().ABIL[j];
									EnAbils[i].SetVisible(true);
							}
						}
					}
					}
			}
		}
		
		// A CountrySelectedTeam1 of -1 calls ShowGarderobe every frame until a country is chosen.
		if (AWE_trueGlobal.CountrySelectedTeam1 == -1) {
			Garderobe.GetComponent<Garderobe_Window>().ShowGarderobe();
		}
		
		// True when none of the overlay windows or the leaderboard is open.
		bool UniversalMenuOn = (Store.isVisible == false && AchiveWindow.isVisible == false && Win_AbilList.isVisible == false && ConfirmPlanetBuy.isVisible == false && Monetization.isVisible == false && MonetizationFREEMIUM.isVisible == false && Garderobe.isVisible == false && RecordForm.isVisible == false);
		
		// Escape works like Exit in non-GS builds with no overlay open, and also ends local
		// multiplayer.
		if (Input.GetKeyUp (KeyCode.Escape)) {
				if (BuildMenu.GSBuild == false && UniversalMenuOn == true) {
				
						AWE.SetRenderMode (1);
						AWE_trueGlobal.LocalMP = false;
						PlayButton.SetVisible (false);
				}
		}
		
		// No overlay is not enough: the menu counts as free only in render mode 2.
		if (AWE.NewRenderMode != 2)
			UniversalMenuOn = false;
		
		// The store keeps Play visible; elsewhere Play follows UniversalMenuOn.
		if (Store.isVisible == true) {
			PlayButton.GetComponent<AWE_guiProc_button> ().SetVisible (true);
		} else {
			PlayButton.GetComponent<AWE_guiProc_button> ().SetVisible (UniversalMenuOn);
		}
		
		Win_AbilDownPanel.SetVisible(Store.isVisible==false && MonetizationFREEMIUM.isVisible == false);

		// The social panel shows only in map mode 0 with Facebook on and no overlay; logout also
		// needs a login.
		if (AWE_trueGlobal.MapMenuMode == 0 && AWE_trueGlobal.FacebookOn == true) {
			SocialFB.SetVisible (UniversalMenuOn);
			
			if (AWE_trueGlobal.FBLogin == false) {
				LogoutFB.SetVisible (false);
			}
			else {
				LogoutFB.SetVisible (UniversalMenuOn);
		}
		} else {
			LogoutFB.SetVisible(false);
			SocialFB.SetVisible(false);


		}
		// Map mode 2 uses planet 0 with no rotation block. In map mode 0 the block stays hidden on
		// points up to 5 while planet 0 is selected and planets 1 to 3 are all closed. Otherwise
		// it follows UniversalMenuOn, and the lock and its label show while the selected planet is
		// closed.
		if (AWE_trueGlobal.MapMenuMode == 2) {
			AWE_trueGlobal.PlanetSelectedInSpace = 0;
			PlanetRotationBlock.SetVisible (false);
		} else if (AWE_trueGlobal.MapMenuMode == 0 && A_MapPoints.PointSelected <= 5 && AWE_trueGlobal.PlanetSelectedInSpace == 0 && AWE_trueGlobal.PlanetsOpen[1] == false && AWE_trueGlobal.PlanetsOpen[2] == false && AWE_trueGlobal.PlanetsOpen[3] == false) {
						if (PlanetRotationBlock.isVisible == true) {		
				PlanetRotationBlock.SetVisible (false);
						}
		} else {
			if (PlanetRotationBlock.isVisible != UniversalMenuOn) {
				PlanetRotationBlock.SetVisible (UniversalMenuOn);

			}
			
			if (PlanetRotationBlock.isVisible == true) {
				planet_Locker.SetVisible (AWE_trueGlobal.PlanetsOpen [AWE_trueGlobal.PlanetSelectedInSpace] == false && UniversalMenuOn == true);
				planet_Locker_label.SetVisible (AWE_trueGlobal.PlanetsOpen [AWE_trueGlobal.PlanetSelectedInSpace] == false && UniversalMenuOn == true);

			}
		}
		
		// Achievement 13 comes once level 14's grid value exceeds 1; the reward mirrors
		// achievement 14 but uses AchiveBringStars[8].
		if (AWE.AchivesGained [13] == false && AWE_trueGlobal.LevelsGRID[14] > 1) {
			AWE.GainAhive(13);
			if(AWE.Freemium == false){
				AWE_trueGlobal.OpenedAbilPoints ++;
				AWE_trueGlobal.CurrentAbilPoints ++;
			}else{
				AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[8]));
			}
			SAVE();
		}
		
		// Achievement 9 needs level 29's grid value above 6 or from 1 to 4, so 0, 5 and 6 do not
		// count. Premium pays 1000 coins, freemium the absolute value of AchiveBringStars[4] in
		// stars.
		if (AWE.AchivesGained [9] == false) {
			if (AWE_trueGlobal.LevelsGRID [29] > 6 || (AWE_trueGlobal.LevelsGRID [29] > 0 && AWE_trueGlobal.LevelsGRID [29] < 5)) {
				AWE.GainAhive(9);
				if(AWE.Freemium == false){
					AWE_trueGlobal.ChangeMoney(1000);
				}else{
					AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[4]));
				}
				SAVE();
			}
		}
		
		// Outside map mode 0 the selected planet spins at 15 degrees per second; the other planets
		// turn the other way at 5; in mode 0 the selected planet keeps its rotation.
		RotPlanet1 += Time.deltaTime*15;
		RotPlanet2 += Time.deltaTime*5;
		if (RotPlanet1 > 360)
			RotPlanet1 -= 360;
		if (RotPlanet2 > 360)
			RotPlanet2 -= 360;
		
		for (int i =0; i<4; i++) {
			if (i == AWE_trueGlobal.PlanetSelectedInSpace) {
								if (AWE_trueGlobal.MapMenuMode != 0)
										Planets [i].transform.rotation = Quaternion.Euler (0f, 0f, RotPlanet1);
						} else {
				Planets[i].transform.rotation = Quaternion.Euler(0f, 0f, -RotPlanet2);	
			}
		}
		if (NotEnoughtAbils.isVisible && Ab_NotEn_Close.Action) {
			NotEnoughtAbils.SetVisible(false);
		}
			
		// A WinLose of -1 restores the ability selection and is reset to 0.
		if (AWE_trueGlobal.WinLose == -1) {
			Win_AbilDownPanel.GetComponent<AbilsPanel>().RestoreAbils();
			AWE_trueGlobal.WinLose = 0;
		}
		
		// Yes on the unspent-points dialog: with no point spent the panel is cleared and filled at
		// random, otherwise CallUseRestand runs; the dialog closes and Play gets RemoteAction set.
		if (NotAllAbilsUsedWin.isVisible) {
			if (Ab_Used_Yes.Action) {
				
				int allPoints = AWE_trueGlobal.OpenedAbilPoints+AWE_trueGlobal.GradesCur[3];
				if(AWE_trueGlobal.CurrentAbilPoints==allPoints){
					Win_AbilDownPanel.GetComponent<AbilsPanel>().CallClear();
					Win_AbilDownPanel.GetComponent<AbilsPanel>().CallRand();
				}else{
					Win_AbilDownPanel.GetComponent<AbilsPanel>().CallUseRestand();
				}
				
				NotAllAbilsUsedWin.SetVisible(false);
				PlayButton.RemoteAction = true;				
			}
			
			if (Ab_Used_No.Action) {
				NotAllAbilsUsedWin.SetVisible(false);
			}
		}
		
		// Play is live only on an open planet. It shows a steady dim green while points remain,
		// while the first slot holds emptySlotTexture or while Play is disabled, and pulses
		// otherwise.
		if (AWE_trueGlobal.PlanetsOpen [AWE_trueGlobal.PlanetSelectedInSpace] == true) {
			
			if(AWE_trueGlobal.CurrentAbilPoints!=0 || AWE_trueGlobal.SelectedAbilsType7[0]==AWE_trueGlobal.emptySlotTexture || PlayButton.Enabled == false){
				PlayButton.GetComponent<AWE_gui>().OriginalColor = new Color(0.65f,0.8f,0.38f,0.5f);
			}else{
				
				blink+= Time.deltaTime;
				if(blink>AWE.PI2){
					blink-= AWE.PI2;
				}
				// Each channel gets the same pulse, AWE.RADcos(blink * 10) scaled by 0.3, added to
				// bases of 0.55, 0.7 and 0.28.
				float pulse = AWE.RADcos(blink*10f)*0.3f;
				PlayButton.GetComponent<AWE_gui>().OriginalColor = new Color(0.55f+pulse,0.7f+pulse,0.28f+pulse,0.5f);
			}
			
			// Freemium without the store moves Play to its own alignment.
			if(Store.isVisible == false && AWE.Freemium == true){
				PlayButton.alignHorizontal = 1.005f;
				PlayButton.alignVertical = -1;
			}
			
			if (PlayButton.Action) {
				// Quick match path: GameModeType is drawn from 0, 1 or 2 (the int upper bound is
				// excluded), the abilities are cleared and randomized, and map mode 0 overrides
				// the mode with the point's tournament type.
				if(FreemiumQuickBlock.isVisible == true){
					
					AWE_trueGlobal.GameModeType = Random.Range(0,3);
							
							Win_AbilDownPanel.GetComponent<AbilsPanel> ().CallClear (); 
							Win_AbilDownPanel.GetComponent<AbilsPanel> ().CallRand (); 
						
						
						
						FREEMIUM_QUICKMATCH_LOCKER.TexReset = true;
						
						if (AWE_trueGlobal.MapMenuMode == 0) {
							AWE_trueGlobal.GameModeType = AWE_trueGlobal.TournamentTypeTime [A_MapPoints.PointSelected] [0];
						}
						
						// After the switch to render mode 3, each slot's ability counts for both
						// players are copied into the SaveOnStart arrays, and the panel and Exit
						// are hidden.
						AWE.SetRenderMode(3);
						
						for(int i=0;i<AWE_trueGlobal.SLOTS;i++){
							AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[i] = AWE_trueGlobal.SelectedAbilsCount7[i];
							AWE_trueGlobal.SelectedAbilsCountSaveOnStart27[i] = AWE_trueGlobal.SelectedAbilsCount27[i];
						}
						
						Win_AbilDownPanel.SetVisible(false);
						ExitButton.SetVisible(false);
					
				}else{
						if(AWE.Freemium == true){
							
							// Freemium on map points from 2 up: with freemium options, a press
							// while the store is closed opens the store instead of starting; Play
							// stays visible in the store, so a further press goes on. Unspent
							// points then show the dialog, and zero points start the match.
							if (AWE_trueGlobal.MapMenuMode == 0 && A_MapPoints.PointSelected>=2) {
								if(Store.isVisible == false && AWE_trueGlobal.FreemiumOptions == true){
									Store.GetComponent<Store_Window>().CallStore();	
								}else if (AWE_trueGlobal.CurrentAbilPoints != 0) {
									NotAllAbilsUsedWin.SetVisible(true);
								} else {
									if (AWE_trueGlobal.MapMenuMode == 0) {
										AWE_trueGlobal.GameModeType = AWE_trueGlobal.TournamentTypeTime [A_MapPoints.PointSelected] [0];
									}
									
									AWE.SetRenderMode(3);
									
									for(int i=0;i<AWE_trueGlobal.SLOTS;i++){
										AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[i] = AWE_trueGlobal.SelectedAbilsCount7[i];
										AWE_trueGlobal.SelectedAbilsCountSaveOnStart27[i] = AWE_trueGlobal.SelectedAbilsCount27[i];
									}
									
									Win_AbilDownPanel.SetVisible(false);
									ExitButton.SetVisible(false);
								}
							}else if (AWE_trueGlobal.CurrentAbilPoints != 0) {
								NotAllAbilsUsedWin.SetVisible(true);
								
							} else {
								if (AWE_trueGlobal.MapMenuMode == 0) {
									AWE_trueGlobal.GameModeType = AWE_trueGlobal.TournamentTypeTime [A_MapPoints.PointSelected] [0];
								}
								
								AWE.SetRenderMode(3);
								
								for(int i=0;i<AWE_trueGlobal.SLOTS;i++){
									AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[i] = AWE_trueGlobal.SelectedAbilsCount7[i];
									AWE_trueGlobal.SelectedAbilsCountSaveOnStart27[i] = AWE_trueGlobal.SelectedAbilsCount27[i];
								}
								
								Win_AbilDownPanel.SetVisible(false);
								ExitButton.SetVisible(false);
							}
							
							// One analytics event per slot, named by its ability type; the detail
							// gives the level in map mode 0, or the mode in quick match and
							// multiplayer.
							for (int i = 0; i < AWE_trueGlobal.SLOTS; i++) {
							for (int j=0; j<24; j++) {
									if (AWE_trueGlobal.SelectedAbilsType7 [i] == j) {
										if(AWE_trueGlobal.MapMenuMode == 0)
											HeroCraft.SDK.ForwardClasses.Analytics.Track(Abil_type[j],"Main=Level"+A_MapPoints.PointSelected);
										else if(AWE_trueGlobal.MapMenuMode == 1){
											if(AWE_trueGlobal.GameModeType  == 0) HeroCraft.SDK.ForwardClasses.Analytics.Track(Abil_type[j],"Quickmatch=time");
											else if(AWE_trueGlobal.GameModeType  == 1) HeroCraft.SDK.ForwardClasses.Analytics.Track(Abil_type[j],"Quickmatch=score");
											else if(AWE_trueGlobal.GameModeType  == 2) HeroCraft.SDK.ForwardClasses.Analytics.Track(Abil_type[j],"Quickmatch=lead");
											else if(AWE_trueGlobal.GameModeType  == 3) HeroCraft.SDK.ForwardClasses.Analytics.Track(Abil_type[j],"Quickmatch=cup");
										}
										if(AWE_trueGlobal.MapMenuMode == 2){
											if(AWE_trueGlobal.GameModeType  == 0) HeroCraft.SDK.ForwardClasses.Analytics.Track(Abil_type[j],"Multiplayer=time");
											else if(AWE_trueGlobal.GameModeType  == 3) HeroCraft.SDK.ForwardClasses.Analytics.Track(Abil_type[j],"Multiplayer=cup");
										}
										
									}
								}
							}
						}else{
						if (AWE_trueGlobal.CurrentAbilPoints != 0) {
							NotAllAbilsUsedWin.SetVisible(true);
							
						} else {
							if (AWE_trueGlobal.MapMenuMode == 0) {
								AWE_trueGlobal.GameModeType = AWE_trueGlobal.TournamentTypeTime [A_MapPoints.PointSelected] [0];
							}
							
							AWE.SetRenderMode(3);
							
							for(int i=0;i<AWE_trueGlobal.SLOTS;i++){
								AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[i] = AWE_trueGlobal.SelectedAbilsCount7[i];
								AWE_trueGlobal.SelectedAbilsCountSaveOnStart27[i] = AWE_trueGlobal.SelectedAbilsCount27[i];
							}
							
							Win_AbilDownPanel.SetVisible(false);
							ExitButton.SetVisible(false);
						}
					}
					// Quick match also records the planet and the mode.
					if(AWE_trueGlobal.MapMenuMode == 1){
						if(AWE_trueGlobal.PlanetSelectedInSpace == 0)  HeroCraft.SDK.ForwardClasses.Analytics.Track("Quickmatch_planet","Planet=earth");
						else if(AWE_trueGlobal.PlanetSelectedInSpace == 1) HeroCraft.SDK.ForwardClasses.Analytics.Track("Quickmatch_planet","Planet=moon");
						else if(AWE_trueGlobal.PlanetSelectedInSpace == 2) HeroCraft.SDK.ForwardClasses.Analytics.Track("Quickmatch_planet","Planet=mars");
						else if(AWE_trueGlobal.PlanetSelectedInSpace == 3) HeroCraft.SDK.ForwardClasses.Analytics.Track("Quickmatch_planet","Planet=saturn");
						
						if(AWE_trueGlobal.GameModeType  == 0) HeroCraft.SDK.ForwardClasses.Analytics.Track("Quickmatch_mode","Mode=time");
						else if(AWE_trueGlobal.GameModeType  == 1) HeroCraft.SDK.ForwardClasses.Analytics.Track("Quickmatch_mode","Mode=score");
						else if(AWE_trueGlobal.GameModeType  == 2) HeroCraft.SDK.ForwardClasses.Analytics.Track("Quickmatch_mode","Mode=lead");
						else if(AWE_trueGlobal.GameModeType  == 3) HeroCraft.SDK.ForwardClasses.Analytics.Track("Quickmatch_mode","Mode=cup");
					}
				}
				
				// Map mode 0 tracks a first launch or a replay from LevelsFirstLaunch, then marks
				// the level launched and saves that single key at once.
				if(AWE_trueGlobal.MapMenuMode == 0) {
					if(AWE_trueGlobal.LevelsFirstLaunch[A_MapPoints.PointSelected] == 1) HeroCraft.SDK.ForwardClasses.Analytics.Track("Level_replay","Level="+A_MapPoints.PointSelected);
					else HeroCraft.SDK.ForwardClasses.Analytics.Track("Level_launch","Level="+A_MapPoints.PointSelected);
					AWE_trueGlobal.LevelsFirstLaunch[A_MapPoints.PointSelected] = 1;	
					AWE.SAVE_int("lev_first_launch"+A_MapPoints.PointSelected,AWE_trueGlobal.LevelsFirstLaunch[A_MapPoints.PointSelected]);
				}
					
				
				if(AWE_trueGlobal.MapMenuMode == 2){
					if(AWE_trueGlobal.GameModeType  == 0) HeroCraft.SDK.ForwardClasses.Analytics.Track("Multiplayer_mode","Mode=time");
					else if(AWE_trueGlobal.GameModeType  == 3) HeroCraft.SDK.ForwardClasses.Analytics.Track("Multiplayer_mode","Mode=cup");
				}	
			}
		} else {
			
			// A closed planet greys out Play.
			PlayButton.GetComponent<AWE_gui>().OriginalColor = new Color(0.3f,0.3f,0.3f,0.25f);
			if(PlayButton.Action) {
				
				if (AWE_trueGlobal.CurrentAbilPoints != 0) {
				}
			}
		}
		
		// Scrolls this object's material by 1.75 texture lengths per second, wrapping past 1.
		trackMovement+=1.75f*Time.deltaTime;
		if(trackMovement>1) trackMovement-=1;			
		gameObject.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.1f,-trackMovement);
		
		
		// Labels are written into the current language slot and refreshed each frame.
		MoneyLabel.TextLANG[AWE.LANG] = AWE_trueGlobal.Money.ToString();
		MoneyLabel.Refreh_Text_Lang();

		if (AWE.Freemium) {
				StarsLabel.TextLANG[AWE.LANG] = AWE_trueGlobal.MoneyStars.ToString();
				StarsLabel.Refreh_Text_Lang();
		}


	// Places the money label, add button and icon for whichever window is open: wardrobe, store,
	// achievements or ability list, or the plain map. Freemium lifts them by 0.03 under the
	// wardrobe and moves them 0.3 left in the store, leaving room for stars.
	if (Garderobe.isVisible == true) {
			MoneyLabel.alignHorizontal = -0.615f;
			MoneyLabel.alignVertical = 0;
			MoneyLabel.YPercentOffset = 0.015f;

			MoneyAddButton.alignHorizontal = -0.78f;
			MoneyAddButton.alignVertical = 0;
			MoneyAddButton.YPercentOffset = 0.018f;

			MoneyAddIcon.alignHorizontal = -0.69f;
			MoneyAddIcon.alignVertical = 0;
			MoneyAddIcon.YPercentOffset = 0.0134f;

			if(AWE.Freemium){

				MoneyAddButton.YPercentOffset += 0.03f;
				MoneyAddIcon.YPercentOffset += 0.03f;
				MoneyLabel.YPercentOffset += 0.03f;

			}

	} else if (Store.isVisible == true) {
			MoneyLabel.alignHorizontal = 0.45f;
			MoneyLabel.alignVertical = 0.1f;
			MoneyLabel.YPercentOffset = 0.19f;
			MoneyLabel.YPercentOffset = 0.1615f;
	
			MoneyAddButton.alignHorizontal = 0.38f;
			MoneyAddButton.alignVertical = 0.1f;
			MoneyAddButton.YPercentOffset = 0.172125f;
	
			MoneyAddIcon.alignHorizontal = 0.42f;
			MoneyAddIcon.alignVertical = 0.1f;
			MoneyAddIcon.YPercentOffset = 0.154700f;
		if(AWE.Freemium){
			MoneyAddButton.alignHorizontal-=0.3f;
			MoneyAddIcon.alignHorizontal-=0.3f;
			MoneyLabel.alignHorizontal-=0.3f;
		}

	} else if (AchiveWindow.isVisible == true || Win_AbilList.isVisible == true) {
			MoneyLabel.alignHorizontal = -0.4f;
			MoneyLabel.alignVertical = 2;
			MoneyLabel.YPercentOffset = 0.045f;
		
			MoneyAddButton.alignHorizontal = -0.525f;
			MoneyAddButton.alignVertical = 2;
			MoneyAddButton.YPercentOffset = 0.009f;
		
			MoneyAddIcon.alignHorizontal = -0.45f;
			MoneyAddIcon.alignVertical = 2;
			MoneyAddIcon.YPercentOffset = -0.031f;

	} else {
			MoneyLabel.alignHorizontal = -0.475f;
			MoneyLabel.alignVertical = 1;
			MoneyLabel.YPercentOffset = -0.047f;
						
			MoneyAddButton.alignHorizontal = -0.625f;
			MoneyAddButton.alignVertical = 1;
			MoneyAddButton.YPercentOffset = 0.009f;
						
			MoneyAddIcon.alignHorizontal = -0.55f;
			MoneyAddIcon.alignVertical = 1;
			MoneyAddIcon.YPercentOffset = -0.031f;

	}

		// Freemium stars follow the money layout: under the wardrobe they stack about 0.065 lower,
		// elsewhere they sit 0.46 to 0.5 to the right at the same height.
		if (AWE.Freemium)
		{
			if(Garderobe.isVisible == true){

				StarsLabel.alignHorizontal = MoneyLabel.alignHorizontal;
				StarsLabel.alignVertical = MoneyLabel.alignVertical;
				StarsLabel.YPercentOffset = MoneyLabel.YPercentOffset-0.064f;
				
				StarsAddButton.alignHorizontal = MoneyAddButton.alignHorizontal;
				StarsAddButton.alignVertical = MoneyAddButton.alignVertical;
				StarsAddButton.YPercentOffset = MoneyAddButton.YPercentOffset-0.065f;
				
				
				MoneyAddIconStars.alignHorizontal = MoneyAddIcon.alignHorizontal;
				MoneyAddIconStars.alignVertical = MoneyAddIcon.alignVertical;
				MoneyAddIconStars.YPercentOffset = MoneyAddIcon.YPercentOffset-0.067f;

			}else{

				StarsLabel.alignHorizontal = MoneyLabel.alignHorizontal + 0.46f;
				StarsLabel.alignVertical = MoneyLabel.alignVertical;
				StarsLabel.YPercentOffset = MoneyLabel.YPercentOffset;
				
				StarsAddButton.alignHorizontal = MoneyAddButton.alignHorizontal + 0.5f;
				StarsAddButton.alignVertical = MoneyAddButton.alignVertical;
				StarsAddButton.YPercentOffset = MoneyAddButton.YPercentOffset;
				
				
				MoneyAddIconStars.alignHorizontal = MoneyAddIcon.alignHorizontal + 0.5f;
				MoneyAddIconStars.alignVertical = MoneyAddIcon.alignVertical;
				MoneyAddIconStars.YPercentOffset = MoneyAddIcon.YPercentOffset;
			}
		}

		
		// The empty bar shows all available points and the filled bar the spent ones, capped at
		// 12. With 6 opened points, a grade of 2 and 3 left, the bars use indexes 8 and 5.
		// ProgressBARAbilsEMPTY needs more entries than the largest total.
		int totalPoints = AWE_trueGlobal.OpenedAbilPoints+AWE_trueGlobal.GradesCur[3];
		
		AbilsBar_CUR.texture = ProgressBARAbilsEMPTY[totalPoints];
		int spentPoints = totalPoints-AWE_trueGlobal.CurrentAbilPoints;
		if(spentPoints>12) spentPoints=12;
		
		AbilsBar_LIM.texture = ProgressBARAbils[spentPoints];

		// Trainer handling in map mode 0. A point whose TournamentTypeTime entry 2 is -1 has no
		// trainer line of its own.
		if (AWE_trueGlobal.MapMenuMode == 0) {

			bool enterTrainer = true;

			if(AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][2] == -1) enterTrainer = false;

			
			if (AWE.Freemium == false) {
				// Premium store hint: with no own line, store not opened yet, no override, at
				// least 3000 coins and a point from 3 to 6, the store arrow is raised and override
				// 52 is set.
				if(enterTrainer ==false && OnceShow_Store == false && TrenerOverlay==-1 && AWE_trueGlobal.Money >= 3000 && A_MapPoints.PointSelected<7 && A_MapPoints.PointSelected>=3){
					Tutorz.ArrowOnStore = true;
					TrenerOverlay = 52;
				}

			}else{
				if(enterTrainer ==false && OnceShow_Store == false && TrenerOverlay==-1){
					// Freemium compares 1.5 times GradesCost[1] with coins or stars; a cost of 400
					// needs 600.
					if(AWE_trueGlobal.Money >= AWE_trueGlobal.GradesCost[1]*1.5f || AWE_trueGlobal.MoneyStars >= AWE_trueGlobal.GradesCost[1]*1.5f){
						if(A_MapPoints.PointSelected<7 && A_MapPoints.PointSelected>=3){
				    	Tutorz.ArrowOnStore = true;
						TrenerOverlay = 52;
						}
					}
				}
			}

	
			// An override shows the trainer even on points without their own line.
			if(TrenerOverlay!=-1) enterTrainer = true;
			
			if (enterTrainer) {
					if (TrenerOverlay != -1) {
							// TranerSpeech holds 70 lines per language, so line k in language L
							// sits at k + L * 70; override 52 in language 2 reads index 192.
							Trener_text.TextLANG [AWE.LANG] = AWE_trueGlobal.TranerSpeech [TrenerOverlay + AWE.LANG * 70];
							Trener_text.Refreh_Text_Lang ();
							Trener_text_test.text = Trener_text.TextLANG [AWE.LANG];
					} else {
				
							if (A_MapPoints.PointSelected == 29 && (AWE_trueGlobal.LevelsGRID [29] > 6 || (AWE_trueGlobal.LevelsGRID [29] > 0 && AWE_trueGlobal.LevelsGRID [29] < 5))) {
									Trener_text.TextLANG [AWE.LANG] = AWE_trueGlobal.TranerSpeech [56 + AWE.LANG * 70];
									Trener_text.Refreh_Text_Lang ();
									Trener_text_test.text = Trener_text.TextLANG [AWE.LANG];
					
							} else if (A_MapPoints.PointSelected == 59 && AWE_trueGlobal.LevelsGRID [59] > 6) {
									Trener_text.TextLANG [AWE.LANG] = AWE_trueGlobal.TranerSpeech [57 + AWE.LANG * 70];
									Trener_text.Refreh_Text_Lang ();
									Trener_text_test.text = Trener_text.TextLANG [AWE.LANG];

							} else {
				
									Trener_text.TextLANG [AWE.LANG] = AWE_trueGlobal.TranerSpeech [AWE_trueGlobal.TournamentTypeTime [A_MapPoints.PointSelected] [2] + AWE.LANG * 70];
									Trener_text.Refreh_Text_Lang ();
									Trener_text_test.text = Trener_text.TextLANG [AWE.LANG];
							}
				
					}
			
					// The trainer hides behind any overlay window or the open friend list, unless
					// an override forces it on.
					bool TextOn = !(Store.isVisible || AchiveWindow.isVisible || Win_AbilList.isVisible || Garderobe.isVisible || MonetizationFREEMIUM.isVisible || FriendFormFB_middle.GetComponent<AWE_gui> ().Visible == true);
					if (TrenerOverlay != -1) {
							TextOn = true;
					}
				
					Trener_text.SetVisible (false);
					Trener_text_test.gameObject.SetActive (false);
					// Language 6 draws through the UI Text instead of the GUIText, and the other
					// one stays hidden.
					if (AWE.LANG != 6) {
							Trener_text.SetVisible (TextOn);
					} else {
							Trener_text_test.gameObject.SetActive (TextOn);
					}
					
					Trener.GetComponent<AWE_guiProc_image> ().SetVisible (TextOn);
					
					// Points below 30 use TrenerNormal, later points TrenerSpace.
					if (A_MapPoints.PointSelected < 30)
							Trener.texture = TrenerNormal;
					else
							Trener.texture = TrenerSpace;
					
					// Overrides last for one pass of Update.
					TrenerOverlay = -1;
			} else {
					Trener_text.SetVisible (false);
					Trener_text_test.gameObject.SetActive (false);
					Trener.GetComponent<AWE_guiProc_image> ().SetVisible (false);
			}
		}
	}
	void OnApplicationFocus(bool hasFocus)
	{
		
	}
	void OnGUI() {

	}
	/// <summary>
	/// Texture scroll position, kept between 0 and 1 by Update.
	/// </summary>
	float trackMovement;

}
