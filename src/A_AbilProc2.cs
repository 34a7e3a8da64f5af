/*
 * Runs one match scene: Awake and Start set up teams, timers, score targets and the ability bar
 * from AWE_trueGlobal, and Update then turns taps, pad presses and button clicks into placed
 * abilities, UI changes and scene switches. Update reruns Awake when AWE_trueGlobal.AwakeGame is
 * raised. The static helpers Explosion, Sumo and SumoFAN push tagged objects and only raise
 * request flags, which Update turns into sounds and effects while the match runs. SetTeamsVisual
 * likewise stores values that Update applies once. Each ability use lowers its slot's count, and
 * at zero the slot may be dimmed or offered a refill.
 */
using UnityEngine;
using TalriNix.SDK;
using TalriNix.SDK.ForwardClasses;
using TalriNix.SDK.Utils;
using TalriNix.SDK.ProfileManager;

/// <summary>
/// The add-button check in Update reads AbilAddButtons indexes 0 to 6 directly, so that array needs
/// at least seven entries; the other per-slot arrays are indexed from 0 to AWE_trueGlobal.SLOTS -
/// 1.
/// </summary>
public class A_AbilProc2 : MonoBehaviour
{
		public float quickAbilCreate;
		public Texture2D XButton;
		public Texture2D BButton;
		public Texture2D YButton;
		
		bool GuardAxisDowned;
		int levelValue;
		public AWE_guiProcText FinalScore;
		public AWE_guiProcText Star_1_Add;
		public AWE_guiProcText Star_2_Add;
		public AWE_guiProcText Star_3_Add;
		
		
		public AWE_window FBLevelResultWindow;
		public AWE_guiProcText FBFriendNullResults;
		public AWE_guiProcText[] FBFriendNames;
		public AWE_guiProc_image[] FBFriendStars;
		public AWE_guiProc_image[] FBResulSeparator;
		public Texture StarsTex3;
			public Texture StarsTex2;
			public Texture StarsTex1;
		
		/// <summary>
		/// Set when a refill is tapped without enough stars while unpaused; the pause handling
		/// later in the same Update turns it into a forced pause and clears it.
		/// </summary>
		private bool Pause_abilAdd;
		private bool FBchangeNames;
		private int[] BestResultsSort;
		private SNUser[] SortFriends;
		
		public AWE_guiProc_button FBPublishButton;
		public AWE_guiProcText FBPublishButton_txt;
		public AWE_guiProcText FBPublishButton_starstxt;
		/// <summary>
		/// Star count that picks the publish text and image; the publish handler indexes
		/// PublishText_star with PublishStarCount - 1, so it must be at least 1 before the publish
		/// button fires.
		/// </summary>
		private int PublishStarCount;
		public AWE_guiProc_button ReplayPublish;
		public AWE_guiProcText ReplayText;
		public AWE_guiProc_image ReplayIcon;
		
		public AWE_guiProc_button GuardModeButton;
		public AWE_guiProc_button CameraButton;
		/// <summary>
		/// When true, Sumo, SumoFAN and Explosion skip the local push of players and balls and only
		/// raise sound requests, the ball ability spawns higher, and red cards are not applied
		/// locally. Awake resets it to false.
		/// </summary>
		static public bool IsMultiplayer = false;
		/// <summary>
		/// Chooses render mode 4 instead of 2 when the next button is pressed.
		/// </summary>
		static bool ReqireCredits;
		public AWE_window MainGameUI;
		public AWE_guiProc_image[] AbilQuickImages = new AWE_guiProc_image[7];
		public AudioClip Timer;
		bool TimerSoundPlayed;
		/// <summary>
		/// Scroll state of the rekl material: reklamaOffset is the V offset written every frame,
		/// reklamaOffsetPhase steps by 0.1 every five seconds, and reklOfsTimer counts toward the
		/// next step.
		/// </summary>
		float reklamaOffset;
		float reklOfsTimer;
		float reklamaOffsetPhase;
		public Material rekl;
		/// <summary>
		/// Update lowers this by frame time and stops at zero.
		/// </summary>
		static public float BlockWhee;
		public AWE_guiProcText Targ1;
		public AWE_guiProcText Targ2;
		public AWE_guiProcText Targ3;
		public AWE_guiProcText Targ4;
		public AWE_guiProcText Targ5;
		public AWE_guiProcText Targ6;
		public AWE_guiProcText Targ7;
		public AWE_guiProcText Targ8;
		public Material Team1_Mtrl;
		public Material Team2_Mtrl;
		public Material Team1_MtrlFLAG;
		public Material Team2_MtrlFLAG;
		public Material Team1Hat_Mtrl;
		public Material Team2Hat_Mtrl;
		/// <summary>
		/// Flag textures indexed by country id; Update uses _team1_cntry and _team2_cntry directly
		/// as indexes, so ids must stay below the array length.
		/// </summary>
		public Texture[] FLAGS = new Texture[40];
		public Texture Space_yes;
		public Texture Space_yes_blue;
		public Texture Space_no;
		public GUITexture FlagTargTeam1;
		public GUITexture FlagTargTeam2;
		public GameObject FlagTeam1Pref;
		public GameObject FlagTeam2Pref;

		public AWE_window WinLoseWin;
		public AWE_guiProc_image WinLoseBG;
		public AWE_guiProc_image WinLoseBG1;
		public AWE_guiProc_image WinLoseBG2;
		public AWE_guiProc_image WinLoseBG3;
		public AWE_guiProc_button Win_next;
		public AWE_guiProc_button Win_restart;
		public AWE_window WinLoseExtra;
		public AWE_window BuyMoneyStars;
		public AWE_guiProcText[] ProductCost;
		bool changePrices;
		public AWE_guiProc_button WinLoseBuyExtra;
		public AWE_guiProc_button WinLoseNextExtra;
		public AWE_guiProcText ExtraBuyCost;
		static public bool ExtraTime;
		/// <summary>
		/// Star price of one extra minute; each purchase multiplies it by extraTimeCostMul and
		/// rounds, so 150 becomes 210, then 294, then 412. extraTimeCostNumber counts purchases for
		/// the analytics event.
		/// </summary>
		int extraTimeCost = 150;
		float extraTimeCostMul = 1.4f;
		float extraTimeCostNumber;
		public AudioClip StarGained;
		int starsShowed=0;
		int stars=0;
		int TempOutput=0;
		int OutPutPhase=0;
		float Tracker=0;
		int calc_revard=0;
		/// <summary>
		/// Per-slot widgets; wherever InstrumentSlot is used, the index is InstrumentSlot - 1
		/// because slots are numbered from 1.
		/// </summary>
		public AWE_guiProcText[] AbilLabel = new AWE_guiProcText[7];
		public AWE_guiProc_button[] AbilButtons = new AWE_guiProc_button[7];
		public AWE_guiProc_button[] AbilAddButtons = new AWE_guiProc_button[7];
		public AWE_guiProcText[] AbilAddLabel = new AWE_guiProcText[7];

		/// <summary>
		/// Ability type used this frame, or 100 when pause is toggled; Update resets it to -1 each
		/// frame before handling input, so a value set there lasts only until the next Update.
		/// </summary>
		static public int SendMultiplayerInstrument = -1;
		public AudioClip drrr;

		/// <summary>
		/// Ability bar textures indexed by the ability type stored in SelectedAbilsType27,
		/// including the lock slot texture index that Start substitutes.
		/// </summary>
		public Texture[] ABIL = new Texture[26];
		
		/// <summary>
		/// Pending team look written by SetTeamsVisual; UpdateVisual makes the next Update apply it
		/// once to materials, hats and flags, then clears itself.
		/// </summary>
		static bool UpdateVisual;
		static int _team1_cntry;
		static int _team1_hat;
		static int _team2_cntry;
		static int _team2_hat;
		public GameObject kubok;
		public GameObject timer;
		public AWE_guiProcText TimerLabel;
		public GameObject TimerArrow;
		public GameObject Winner;
		public AudioClip looooser;
		public AudioClip Wheeener;
		public AudioClip Whizz;
		static public float WinLosTimeToExit;
		public AWE_guiProc_image Zakaz;
		public AWE_guiProcText ZakazText;
		public AWE_guiProc_image Otriv;
		public AWE_guiProc_image byTime;
		public AWE_guiProc_image CleanSheet;
		public AWE_guiProc_image Draw;
		public AWE_guiProc_image Lose;
		public AWE_guiProc_image Fireballs;
		public AWE_guiProc_image SpeedPlayers;
		/// <summary>
		/// Seconds gathered toward the next cup-mode ball spawn; Update subtracts 5 per spawn check
		/// so the leftover carries over.
		/// </summary>
		public float KubokGenBalls;
		public AWE_guiProcText targetmain;
		public AWE_guiProcText targetsub1;
		public AWE_guiProcText targetsub2;
		int Bonus1;
		int Bonus2;
		
		public AWE_guiProc_image target1;
		public AWE_guiProc_image target2;
		public Texture Done;
		public Texture Done500;
		public Texture UnDone500;
		public Texture Target500;
		public Texture Done1000;
		public Texture UnDone1000;
		public Texture Target1000;
		public Texture Fail;
		
		/// <summary>
		/// Requests raised by the static push helpers; Update consumes each once while the match
		/// runs and is not paused, plays a sound and clears it. Before the match or while paused
		/// they stay raised.
		/// </summary>
		static bool RequreExplosion;
		static public bool RequreWhee;
		static public Vector3 ExplosionWhere;
		public AudioClip[] ExplosionSound = new AudioClip[4];
		public AudioClip[] WheeSound = new AudioClip[6];
		public AudioClip[] KickSound = new AudioClip[4];
		public AudioClip[] RedCard = new AudioClip[3];
		
		static bool RequreKick;
		static Vector3 KickWhere;
		
		static public bool Pause;
		public AWE_guiProc_button Pause_Sound;
		public AWE_guiProc_button Pause_Menu;
		public AWE_guiProc_button Pause_Restart;
		public AWE_guiProc_button Pause_Pause;
		public AWE_window Pause_Settings;
		public AudioClip StartMatch;
		/// <summary>
		/// Seconds before the match begins; Awake sets it to 7, the single-player countdown resets
		/// it to 5 when the match begins and the multiplayer countdown to 6.1.
		/// </summary>
		static public float BeginWaitTimer = 7f;
		
		/// <summary>
		/// World position of the last ability use, set together with SendMultiplayerInstrument.
		/// </summary>
		static public Vector3 MultiplayerCoord;
		/// <summary>
		/// Seconds of slow motion left; a type 6 ability sets it to 7, and only when it is not
		/// already running.
		/// </summary>
		static public float turnSlowMo;
		static public float RememberSlow = 1f;
		/// <summary>
		/// 1-based slot used when a tap on the field places an ability; -1 means none and blocks
		/// placement.
		/// </summary>
		public int InstrumentSlottemp = -1;
		public AWE_guiProc_image Selector;
		public Material BlockMtrlAnimate;
		/// <summary>
		/// Scroll offset for BlockMtrlAnimate, advanced one unit per second of frame time during a
		/// running match and kept within 0 to 1.
		/// </summary>
		static float ofstexBlock;

		/// <summary>
		/// Prefabs spawned by ability types in Update; the type number, not the field order,
		/// selects which one is used.
		/// </summary>
		public GameObject MinePref;
		public GameObject GluePref;
		public GameObject BallPref;
		public GameObject ShldPref;
		public GameObject SpeedPref;
		public GameObject SpeedPrefFX;
		public GameObject BlockPref;
		public GameObject MeteorPref;
		public GameObject MeteorSmokePref;
		public GameObject PortalPref;
		public GameObject FirewallPref;
		public GameObject RainPref;
		public GameObject SpartaPref;
		public GameObject CagePref;
		public GameObject CanonPref;
		public GameObject CowPref;
		public GameObject UfoPref;
		public GameObject PlanePref;
		public GameObject RocketPref;
		public GameObject TornadoPref;
		public GameObject TurretPref;
		public GameObject FansPrefab;
		public GameObject ExplosionPref;
		public Material twist;
		/// <summary>
		/// Scroll of the twist material, advanced 3.2 units per second and wrapped into 0 to 1.
		/// </summary>
		float twistOffset;
		/// <summary>
		/// -1 until the first ability button becomes visible, when Update selects slot 0 and marks
		/// its button as acted.
		/// </summary>
		public int currentAbilUse = -1;
		public int quickAbilX = -1;
		public int quickAbilB = -1;
		public int quickAbilY = -1;
		/// <summary>
		/// Hold time left before the held gate ability (type 17) costs one more charge; starts at 1
		/// second and keeps its remainder between charges.
		/// </summary>
		float TimerDec = 1f;
		/// <summary>
		/// Type and 1-based slot of the ability being used, -1 when none; every array access with
		/// the slot subtracts 1.
		/// </summary>
		static public int InstrumentType = -1;
		static public int InstrumentSlot = -1;
		
		
		
		/// <summary>
		/// Sets up the scene before Start: hides quick images, adjusts pause, replay and publish
		/// widgets for the mode, resets match flags, spawns the four team flags and picks the team
		/// material texture. Update calls it again when AWE_trueGlobal.AwakeGame is raised, and
		/// each call instantiates four more flag objects.
		/// </summary>
		void Awake()
		{
			for (int i = 0; i < AWE_trueGlobal.SLOTS; i++)
			{
				this.AbilQuickImages[i].GetComponent<AWE_gui>().Visible = false;
			}
			
			// In MapMenuMode 2 the pause button stays hidden here; the countdown branch of Update
			// shows it once a room is joined.
			if (AWE_trueGlobal.MapMenuMode == 2)
			{
				this.Pause_Pause.GetComponent<AWE_gui>().SetVisible(false);
			}
			// levelValue comes from LevelsGRID at the selected map point; ExtraTime and
			// PhotonMaster are reset for the new match.
			levelValue = AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected];
			ExtraTime = false;
			AWE_trueGlobal.PhotonMaster = false;
			// Recording starts at once outside MapMenuMode 2; in that mode it starts when the
			// multiplayer countdown reaches zero. The replay widgets are hidden only when
			// recording is unsupported or switched off, so in MapMenuMode 2 they stay visible.
			if (Everyplay.IsSupported() && AWE_trueGlobal.MapMenuMode != 2 && AWE_trueGlobal.EveryplayOn)
			{
				Everyplay.SetLowMemoryDevice(true);
				Everyplay.StartRecording();
			}
			else if (!Everyplay.IsSupported() || !AWE_trueGlobal.EveryplayOn)
			{
				ReplayPublish.GetComponent<AWE_gui>().SetVisible(false);
				ReplayText.SetVisible(false);
				ReplayIcon.GetComponent<AWE_gui>().SetVisible(false);
			}
			// A negative FBSocial hides all three publish widgets.
			if (AWE_trueGlobal.FBSocial < 0)	
			{
				FBPublishButton.GetComponent<AWE_gui>().SetVisible(false);
				FBPublishButton_txt.SetVisible(false);
				FBPublishButton_starstxt.SetVisible(false);
			}
			// Free-to-play campaign levels swap in the 500 and 1000 target textures.
			if (AWE.Freemium && (AWE_trueGlobal.MapMenuMode == 0))
			{				
				this.target1.GetComponent<GUITexture>().texture = Target500;
				this.target2.GetComponent<GUITexture>().texture = Target1000;
			}
		// Orthographic sorting orders transparent objects by depth along the camera's view
		// direction instead of distance from the camera position.
		UnityEngine.Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
		// Resets multiplayer state, ChWin and the 7-second countdown, and clamps stored ability
		// points to MaxAbilsSum, so a rerun from Update starts from the same values.
		IsMultiplayer = false;
		AWE_trueGlobal.ChWin = false;
		BeginWaitTimer = 7f;
		if (AWE_trueGlobal.CurrentAbilPoints > AWE_trueGlobal.MaxAbilsSum)
		{
			AWE_trueGlobal.CurrentAbilPoints = AWE_trueGlobal.MaxAbilsSum;
		}
		// The happyTeam timers and both guard flags start off.
		AWE_trueGlobal.happyTeam1 = 0f;
		AWE_trueGlobal.happyTeam2 = 0f;
		AWE_trueGlobal.Guard_team1 = false;
		AWE_trueGlobal.Guard_team2 = false;
		// Cup mode is GameModeType 3: it shows the cup object and puts all flags at x = -1.79,
		// split by team along z; other modes put two flags at each end along x, team 1 at positive
		// x.
		bool isCupMode = (AWE_trueGlobal.GameModeType == 3);
		this.kubok.SetActive(isCupMode);
		if (AWE_trueGlobal.GameModeType != 3)
		{
			UnityEngine.Object.Instantiate(this.FlagTeam1Pref, new Vector3(1.245f, 0.401f, -1.0935f), Quaternion.Euler(-90f, 0f, 0f));
			UnityEngine.Object.Instantiate(this.FlagTeam1Pref, new Vector3(0.965f, 0.401f, -1.0935f), Quaternion.Euler(-90f, 0f, 0f));
			UnityEngine.Object.Instantiate(this.FlagTeam2Pref, new Vector3(-1.245f, 0.401f, -1.0935f), Quaternion.Euler(-90f, 0f, 0f));
			UnityEngine.Object.Instantiate(this.FlagTeam2Pref, new Vector3(-0.965f, 0.401f, -1.0935f), Quaternion.Euler(-90f, 0f, 0f));
		}
		else
		{
			UnityEngine.Object.Instantiate(this.FlagTeam1Pref, new Vector3(-1.79f, 0.401f, -0.7767f), Quaternion.Euler(-90f, 0f, 0f));
			UnityEngine.Object.Instantiate(this.FlagTeam1Pref, new Vector3(-1.79f, 0.401f, -1.0033f), Quaternion.Euler(-90f, 0f, 0f));
			UnityEngine.Object.Instantiate(this.FlagTeam2Pref, new Vector3(-1.79f, 0.401f, 0.7767f), Quaternion.Euler(-90f, 0f, 0f));
			UnityEngine.Object.Instantiate(this.FlagTeam2Pref, new Vector3(-1.79f, 0.401f, 1.0033f), Quaternion.Euler(-90f, 0f, 0f));
		}
		// PlanetSelectedInSpace 3 uses the blue space texture, any other non-zero value the plain
		// space texture, and 0 the ground texture. Both team materials get the same texture here;
		// Update later shifts their offsets per country.
		if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
		{
			if (AWE_trueGlobal.PlanetSelectedInSpace == 3)
			{
				this.Team1_Mtrl.mainTexture=Space_yes_blue;
				this.Team2_Mtrl.mainTexture=Space_yes_blue;
			}
			else
			{
				this.Team1_Mtrl.mainTexture=Space_yes;
				this.Team2_Mtrl.mainTexture=Space_yes;
			}
		}
		else
		{
			this.Team1_Mtrl.mainTexture=Space_no;
			this.Team2_Mtrl.mainTexture=Space_no;	
		}
	}

		/// <summary>
		/// Runs after Awake: resets achievement counters, picks team 2's country and hat unless
		/// playing local multiplayer, queues the team look, restores ability counts, then derives
		/// the match time and score targets from the selected map point and shows them.
		/// </summary>
		private void Start()
		{
	this.GuardModeButton.SetCheced(false);
	AWE_trueGlobal.Ach_CowsInUfoCnt = 0;
	AWE_trueGlobal.Ach_CowsGoals = 0;
	AWE_trueGlobal.Ach_BombsHit = 0;
	AWE_trueGlobal.Ach_MeteorHit = 0;
	AWE_trueGlobal.Ach_PortalBallOnly = 0;
	AWE_trueGlobal.Ach_Resheto = 0;
	// With LocalMP set both teams keep the looks already chosen; otherwise team 2 is drawn at
	// random.
	if (!AWE_trueGlobal.LocalMP)
	{
		// Random.Range with int bounds excludes the upper bound, so countries 0 to 38 are drawn.
		// Outside MapMenuMode 2 it redraws until team 2 differs from team 1.
		AWE_trueGlobal.CountrySelectedTeam2 = UnityEngine.Random.Range(0, 39);
		if (AWE_trueGlobal.MapMenuMode != 2)
		{
			while (AWE_trueGlobal.CountrySelectedTeam1 == AWE_trueGlobal.CountrySelectedTeam2)
			{
				AWE_trueGlobal.CountrySelectedTeam2 = UnityEngine.Random.Range(0, 39);
			}
		}
		// May then move team 2 by one id if its colours clash with team 1; see
		// CheckTeamVisualCompatiblity.
		A_AbilProc.CheckTeamVisualCompatiblity(false, ref AWE_trueGlobal.CountrySelectedTeam1, ref AWE_trueGlobal.CountrySelectedTeam2);
		// Hats are drawn from -7 to 6, so half the draws are negative and end as -1 (no hat)
		// further down.
		AWE_trueGlobal.hatSelectedTeam2 = UnityEngine.Random.Range(-7, 7);
		if (AWE_trueGlobal.MapMenuMode != 2)
		{
			while (AWE_trueGlobal.hatSelectedTeam1 == AWE_trueGlobal.hatSelectedTeam2)
			{
				AWE_trueGlobal.hatSelectedTeam2 = UnityEngine.Random.Range(-7, 7);
			}
		}
		// Each list below names the countries that cannot wear the hat just drawn; a match turns
		// the hat off. Hat 6 has no list.
		if ((AWE_trueGlobal.hatSelectedTeam2 == 0) && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[]
		{
			2,
			3,
			4,
			5,
			6,
			11,
			14,
			15,
			16,
			17,
			20,
			21,
			24,
			27,
			28,
			29,
			33,
			36,
			37,
			38,
			39
		}))
		{
			AWE_trueGlobal.hatSelectedTeam2 = -1;
		}
		if ((AWE_trueGlobal.hatSelectedTeam2 == 1) && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[]
		{
			5,
			13,
			14,
			15,
			17,
			24,
			25,
			37,
			36
		}))
		{
			AWE_trueGlobal.hatSelectedTeam2 = -1;
		}
		if ((AWE_trueGlobal.hatSelectedTeam2 == 2) && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[]
		{
			2,
			3,
			5,
			6,
			7,
			10,
			11,
			12,
			13,
			14,
			15,
			16,
			17,
			19,
			20,
			24,
			25,
			27,
			28,
			37,
			36
		}))
		{
			AWE_trueGlobal.hatSelectedTeam2 = -1;
		}
		if ((AWE_trueGlobal.hatSelectedTeam2 == 3) && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[]
		{
			2,
			3,
			5,
			6,
			7,
			8,
			9,
			10,
			12,
			14,
			15,
			16,
			17,
			21,
			22,
			23,
			24,
			25,
			26,
			27,
			28,
			38
		}))
		{
			AWE_trueGlobal.hatSelectedTeam2 = -1;
		}
		if ((AWE_trueGlobal.hatSelectedTeam2 == 4) && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[]
		{
			0,
			1,
			2,
			3,
			5,
			6,
			7,
			8,
			9,
			11,
			12,
			13,
			15,
			16,
			18,
			19,
			20,
			21,
			22,
			23,
			24,
			26,
			28
		}))
		{
			AWE_trueGlobal.hatSelectedTeam2 = -1;
		}
		if ((AWE_trueGlobal.hatSelectedTeam2 == 5) && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[]
		{
			0,
			1,
			2,
			3,
			5,
			6,
			9,
			11,
			14,
			16,
			17,
			18,
			20,
			21,
			22,
			23,
			24,
			26,
			27
		}))
		{
			AWE_trueGlobal.hatSelectedTeam2 = -1;
		}
		// Collapses every negative draw to -1. The reroll above ran before these checks, so team 2
		// can still end with the same -1 as team 1.
		if (AWE_trueGlobal.hatSelectedTeam2 < -1)
		{
			AWE_trueGlobal.hatSelectedTeam2 = -1;
		}
		// In MapMenuMode 2 team 2 copies team 1's country, hat and eyes, replacing the random
		// picks.
		if (AWE_trueGlobal.MapMenuMode == 2)
		{
			AWE_trueGlobal.CountrySelectedTeam2 = AWE_trueGlobal.CountrySelectedTeam1;
			AWE_trueGlobal.hatSelectedTeam2 = AWE_trueGlobal.hatSelectedTeam1;
			AWE_trueGlobal.eyeSelectedTeam2 = AWE_trueGlobal.eyeSelectedTeam1;
		}
		else
		{
			AWE_trueGlobal.eyeSelectedTeam2 = -1;
		}
	}
	// Only stores the looks; Update applies them on its next frame.
	SetTeamsVisual(AWE_trueGlobal.CountrySelectedTeam1, AWE_trueGlobal.hatSelectedTeam1, AWE_trueGlobal.CountrySelectedTeam2, AWE_trueGlobal.hatSelectedTeam2);
	this.KubokGenBalls = 0f;
	// Restores each slot's count from the saved start value and keeps a copy of the slot types in
	// RestoreAbils2, so each start begins with the saved counts.
	for (int i = 0; i < AWE_trueGlobal.SLOTS; i++)
	{
		AWE_trueGlobal.RestoreAbils2[i] = AWE_trueGlobal.SelectedAbilsType27[i];
		AWE_trueGlobal.SelectedAbilsCount27[i] = AWE_trueGlobal.SelectedAbilsCountSaveOnStart27[i];
		this.AbilLabel[i].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount27[i].ToString();
		this.AbilLabel[i].Refreh_Text_Lang();
	}
	// Resets the time scale through AWE.SetSlowMo and the scores before the countdown; BeginMatch
	// stays false until Update's countdown reaches zero.
	AWE.SetSlowMo(1f, 100f);
	turnSlowMo = 0f;
	AWE_trueGlobal.team1_points = 0;
	AWE_trueGlobal.team2_points = 0;
	AWE_trueGlobal.WinLose = 0;
	this.Bonus1 = 0;
	this.Bonus2 = 0;
	AWE_trueGlobal.BeginMatch = false;
	// Modes 0 and 3 to 8 are timed; any other mode shows no clock.
	this.timer.SetActive(AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3 || AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8);
	this.TimerLabel.SetVisible(AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3 || AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8);
	// TournamentTypeTime[point][1] is the time type: 0 gives 1:00, 1 gives 1:30 and any other
	// value that many whole minutes.
	int timeType = AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1];
	if (AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3 || AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8)
	{
		// Only campaign play (MapMenuMode 0) reads per-level times; other map modes always get
		// 3:00.
		if (AWE_trueGlobal.MapMenuMode == 0)
		{
			if (AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 4)
			{
				// Modes 4 to 7 read a code from TournamentTypeTime[point][3]; codes 700 to 799
				// step by 30 seconds from 1:30. Traced: 700 gives 1:30, 701 gives 2:00, 702 gives
				// 2:30 and 703 gives 3:00. Codes outside that range leave min and sec as they
				// were.
				float timeCode = AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][3];
				if (timeCode >= 700f && timeCode < 800f)
				{
					// Even codes: (code - 700) / 2 is whole, the added 0.1 does not change the
					// rounding, and the clock ends on :30.
					if ((timeCode - 700f) / 2f == Mathf.RoundToInt((timeCode - 700f) / 2f))
					{
						AWE_trueGlobal.min = 1 + Mathf.RoundToInt((timeCode - 700f) / 2f + 0.1f);
						AWE_trueGlobal.sec = 30f;
					}
					else
					{
						// Odd codes: the half ends in .5, and adding 0.1 makes RoundToInt go up to
						// the next whole minute with no seconds.
						AWE_trueGlobal.min = 1 + Mathf.RoundToInt((timeCode - 700f) / 2f + 0.1f);
						AWE_trueGlobal.sec = 0f;
					}
				}
			}
			else if (AWE_trueGlobal.GameModeType == 8)
			{
				// Mode 8 accepts both the 800 range and the 700 range; the ranges do not overlap,
				// so at most one applies.
				float timeCode = AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][3];
				if (timeCode >= 800f && timeCode < 900f)
				{
					// Codes from 800 take 0.1 off the odd codes' halves, and their parity is the
					// reverse of the 700 range: 800 is 1:00, 801 is 1:30 and 802 is 2:00.
					if ((timeCode - 800f) / 2f == Mathf.RoundToInt((timeCode - 800f) / 2f))
					{
						AWE_trueGlobal.min = 1 + Mathf.RoundToInt((timeCode - 800f) / 2f);
						AWE_trueGlobal.sec = 0f;
					}
					else
					{
						AWE_trueGlobal.min = 1 + Mathf.RoundToInt((timeCode - 800f) / 2f - 0.1f);
						AWE_trueGlobal.sec = 30f;
					}
				}
				// Same 700-range decoding as for modes 4 to 7.
				if (timeCode >= 700f && timeCode < 800f)
				{
					if ((timeCode - 700f) / 2f == Mathf.RoundToInt((timeCode - 700f) / 2f))
					{
						AWE_trueGlobal.min = 1 + Mathf.RoundToInt((timeCode - 700f) / 2f + 0.1f);
						AWE_trueGlobal.sec = 30f;
					}
					else
					{
						AWE_trueGlobal.min = 1 + Mathf.RoundToInt((timeCode - 700f) / 2f + 0.1f);
						AWE_trueGlobal.sec = 0f;
					}
				}
			}
			else if (timeType == 0)
			{
				AWE_trueGlobal.min = 1;
				AWE_trueGlobal.sec = 0f;
			}
			else if (timeType == 1)
			{
				AWE_trueGlobal.min = 1;
				AWE_trueGlobal.sec = 30f;
			}
			else
			{
				// Time types 2 and above are whole minutes.
				AWE_trueGlobal.min = timeType;
				AWE_trueGlobal.sec = 0f;
			}
			// Map point 59 gets one minute less than its time code gives.
			if (A_MapPoints.PointSelected == 59)
			{
				AWE_trueGlobal.min--;
			}
		}
		else
		{
			AWE_trueGlobal.min = 3;
			AWE_trueGlobal.sec = 0f;
		}
		// Seconds under 10 get a leading zero. Mathf.RoundToInt rounds halves to even, so
		// subtracting 0.5 still shows 30 as 30 and 0 as 0: RoundToInt(29.5) is 30 and
		// RoundToInt(-0.5) is 0.
		if (AWE_trueGlobal.sec < 10f)
		{
			this.TimerLabel.TextLANG[AWE.LANG] = AWE_trueGlobal.min.ToString() + ":0" + Mathf.RoundToInt(AWE_trueGlobal.sec - 0.5f).ToString();
		}
		else
		{
			this.TimerLabel.TextLANG[AWE.LANG] = AWE_trueGlobal.min.ToString() + ":" + Mathf.RoundToInt(AWE_trueGlobal.sec - 0.5f).ToString();
		}
		this.TimerLabel.Refreh_Text_Lang();
	}
	// Sub-targets are shown in every mode but 7 and 8; the level's time type below can hide them
	// again.
	if (AWE_trueGlobal.GameModeType != 7 && AWE_trueGlobal.GameModeType != 8)
	{
		this.targetsub1.SetVisible(true);
		this.targetsub2.SetVisible(true);
		this.target1.SetVisible(true);
		this.target2.SetVisible(true);
	}
	// Modes 4 to 8 keep all targets whatever the level's time type.
	bool isSpecialMode = AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8;
	if (AWE_trueGlobal.MapMenuMode == 0)
	{
		// Time types 0 and 1 use only the main target: both sub-targets are set to 500 and hidden.
		// Time type 2 hides only the second. The 500 values are above the 400 limit used below, so
		// they never raise the main targets.
		if (AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1] <= 1 && !isSpecialMode)
		{
			AWE_trueGlobal.team1_TargSmall1 = 500;
			AWE_trueGlobal.team2_TargSmall1 = 500;
			AWE_trueGlobal.team1_TargSmall2 = 500;
			AWE_trueGlobal.team2_TargSmall2 = 500;
			this.targetsub1.SetVisible(false);
			this.targetsub2.SetVisible(false);
			this.target1.SetVisible(false);
			this.target2.SetVisible(false);
		}
		else if (AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1] == 2 && !isSpecialMode)
		{
			AWE_trueGlobal.team1_TargSmall2 = 500;
			AWE_trueGlobal.team2_TargSmall2 = 500;
			this.targetsub2.SetVisible(false);
			this.target2.SetVisible(false);
		}
	}
	// Orders the targets: team 1's second sub-target is raised to at least its first, and team 2's
	// second is forced above its first except in mode 4.
	if (AWE_trueGlobal.team1_TargSmall2 < AWE_trueGlobal.team1_TargSmall1)
	{
		AWE_trueGlobal.team1_TargSmall2 = AWE_trueGlobal.team1_TargSmall1;
	}
	if (AWE_trueGlobal.team2_TargSmall2 <= AWE_trueGlobal.team2_TargSmall1 && AWE_trueGlobal.GameModeType != 4)
	{
		AWE_trueGlobal.team2_TargSmall2 = AWE_trueGlobal.team2_TargSmall1 + 1;
	}
	// Sub-targets under 400 then lift the main targets: team 1's main must exceed each sub-target
	// by one, team 2's main must at least equal it. Example: team 1 sub-targets 2 and 2 with main
	// 1 give main 3.
	if (AWE_trueGlobal.team1_TargSmall1 > AWE_trueGlobal.team1_TargPoints && AWE_trueGlobal.team1_TargSmall1 < 400)
	{
		AWE_trueGlobal.team1_TargPoints = AWE_trueGlobal.team1_TargSmall1 + 1;
	}
	if (AWE_trueGlobal.team2_TargSmall1 > AWE_trueGlobal.team2_TargPoints && AWE_trueGlobal.team2_TargSmall1 < 400)
	{
		AWE_trueGlobal.team2_TargPoints = AWE_trueGlobal.team2_TargSmall1;
	}
	if (AWE_trueGlobal.team1_TargSmall2 > AWE_trueGlobal.team1_TargPoints && AWE_trueGlobal.team1_TargSmall2 < 400)
	{
		AWE_trueGlobal.team1_TargPoints = AWE_trueGlobal.team1_TargSmall2 + 1;
	}
	if (AWE_trueGlobal.team2_TargSmall2 > AWE_trueGlobal.team2_TargPoints && AWE_trueGlobal.team2_TargSmall2 < 400)
	{
		AWE_trueGlobal.team2_TargPoints = AWE_trueGlobal.team2_TargSmall2;
	}
	// Team 1's main target is kept above team 2's: with team 2 at 3, a team 1 target of 3 becomes
	// 4. Negative values are then clamped to 0.
	if (AWE_trueGlobal.team1_TargPoints <= AWE_trueGlobal.team2_TargPoints)
	{
		AWE_trueGlobal.team1_TargPoints = AWE_trueGlobal.team2_TargPoints + 1;
	}
	if (AWE_trueGlobal.team1_TargPoints < 0)
	{
		AWE_trueGlobal.team1_TargPoints = 0;
	}
	if (AWE_trueGlobal.team2_TargPoints < 0)
	{
		AWE_trueGlobal.team2_TargPoints = 0;
	}
	if (AWE_trueGlobal.team1_TargSmall1 < 0)
	{
		AWE_trueGlobal.team1_TargSmall1 = 0;
	}
	if (AWE_trueGlobal.team2_TargSmall1 < 0)
	{
		AWE_trueGlobal.team2_TargSmall1 = 0;
	}
	if (AWE_trueGlobal.team1_TargSmall2 < 0)
	{
		AWE_trueGlobal.team1_TargSmall2 = 0;
	}
	if (AWE_trueGlobal.team2_TargSmall2 < 0)
	{
		AWE_trueGlobal.team2_TargSmall2 = 0;
	}
	// Multiplayer clients take the main targets sent for the room instead of the local ones.
	if (AWE_trueGlobal.MapMenuMode == 2 && !PhotonNetwork.isMasterClient)
	{
		AWE_trueGlobal.team1_TargPoints = AWE_trueGlobal.team1_MultyPoint;
		AWE_trueGlobal.team2_TargPoints = AWE_trueGlobal.team2_MultyPoint;
	}
	// Targets display as team1:team2.
	this.targetmain.TextLANG[AWE.LANG] = AWE_trueGlobal.team1_TargPoints.ToString() + ":" + AWE_trueGlobal.team2_TargPoints.ToString();
	this.targetsub1.TextLANG[AWE.LANG] = AWE_trueGlobal.team1_TargSmall1.ToString() + ":" + AWE_trueGlobal.team2_TargSmall1.ToString();
	this.targetsub2.TextLANG[AWE.LANG] = AWE_trueGlobal.team1_TargSmall2.ToString() + ":" + AWE_trueGlobal.team2_TargSmall2.ToString();
	this.targetmain.Refreh_Text_Lang();
	this.targetsub1.Refreh_Text_Lang();
	this.targetsub2.Refreh_Text_Lang();
	WinLosTimeToExit = 0f;
	this.twistOffset = 0f;
	this.Pause_Pause.SetCheced(false);
	AWE_trueGlobal.Pause = false;
	for (int i = 0; i < AWE_trueGlobal.SLOTS; i++)
	{
		this.AbilLabel[i].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount27[i].ToString();
		this.AbilLabel[i].Refreh_Text_Lang();
		// The two alternative lock textures are turned into lockSlotTexture before the slot button
		// picks its image from ABIL.
		if (AWE_trueGlobal.SelectedAbilsType27[i] == AWE_trueGlobal.lockSlotTexture2 || AWE_trueGlobal.SelectedAbilsType27[i] == AWE_trueGlobal.lockSlotTexture3)
		{
			AWE_trueGlobal.SelectedAbilsType27[i] = AWE_trueGlobal.lockSlotTexture;
		}
		this.AbilButtons[i].GetComponent<GUITexture>().texture = this.ABIL[AWE_trueGlobal.SelectedAbilsType27[i]];
	}
	// VerticalDivide ends as whether the last Gate2 found lies at negative x; with no Gate2 object
	// it keeps its current value. The held gate ability in Update uses it to choose which gate
	// follows the cursor.
	foreach (GameObject gate in GameObject.FindGameObjectsWithTag("Gate2"))
	{
		VerticalDivide = gate.transform.position.x < 0f;
	}
		}		
		
		/// <summary>
		/// Static, so the value persists across scene reloads until Start overwrites it.
		/// </summary>
		static public bool VerticalDivide = true;
		
		/// <summary>
		/// Clears things near pos: blocks get hidingTimer 10 instead of being destroyed, objects
		/// tagged JustDestructable are destroyed, and turrets only when evenTurret is set. The
		/// distance from AWE.FindDistance3D_opt is compared with radius as passed, whereas Sumo and
		/// Explosion square radius first. Every Block object must carry A_block.
		/// </summary>
		static public void DestructArea(Vector3 pos, float radius, bool evenTurret)
		{
			foreach (GameObject item in GameObject.FindGameObjectsWithTag("Block"))
			{
				float distance = AWE.FindDistance3D_opt(pos, item.transform.position);
				if (distance < radius)
				{
					item.GetComponent<A_block>().hidingTimer = 10f;
				}
			}
			foreach (GameObject item in GameObject.FindGameObjectsWithTag("JustDestructable"))
			{
				float distance = AWE.FindDistance3D_opt(pos, item.transform.position);
				if (distance < radius)
				{
					UnityEngine.Object.Destroy(item);
				}
			}
			if (evenTurret)
			{
				foreach (GameObject item in GameObject.FindGameObjectsWithTag("TheTuret"))
				{
					float distance = AWE.FindDistance3D_opt(pos, item.transform.position);
					if (distance < radius)
					{
						UnityEngine.Object.Destroy(item);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// Pushes grounded objects with the given tag away from pos. Every object with that tag
		/// must carry A_PlayerAI; objects already flying (fly not 0) are skipped. The push is
		/// applied only outside multiplayer, while the kick sound request is raised in all cases.
		/// </summary>
		static public void Sumo(Vector3 pos, float radius, float power, string tag)
		{
			// The push origin is lowered 0.07 so the offset gains an upward part; radius is
			// squared before comparing with AWE.FindDistance3D_opt.
			pos.y -= 0.07f;
			radius *= radius;
			foreach (GameObject item in GameObject.FindGameObjectsWithTag(tag))
			{
				if (item.GetComponent<A_PlayerAI>().fly==0)
				{
					float distance = AWE.FindDistance3D_opt(pos, item.transform.position);
					if (distance < radius)
					{
						if (!IsMultiplayer)
						{
							A_PlayerAI player = item.GetComponent<A_PlayerAI>();
							player.fly = 1;
							player.BlockedTime=0.5f;
							player.ExplosionDir=item.transform.position-pos;
							Vector3.Normalize(player.ExplosionDir);
							// Push strength grows toward the centre: with radius 0.3 (0.09 after
							// squaring), distance 0.04 and power 10, the offset is scaled by 10 ×
							// (0.09 − 0.02) = 0.7. The vertical part is then raised by 1.5, and on
							// space planets the horizontal parts are halved.
							player.ExplosionDir*=power*(radius-distance*0.5f);
							player.ExplosionDir.y*=1.5f;
							if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
							{
								player.ExplosionDir.x*=0.5f;
								player.ExplosionDir.z*=0.5f;
							}	
						}
						// Random.Range(0, 10) gives 0 to 9, so only 8 and 9 raise the whee sound:
						// a 2 in 10 chance per hit.
						if (UnityEngine.Random.Range(0,10)>7)
						{
							RequreWhee=true;
						}
						// Update plays the kick sound at KickWhere once while the match runs.
						RequreKick=true;
						KickWhere=pos;
					}
				}
			}
		}
		
		/// <summary>
		/// Same push as Sumo for objects carrying A_PlayerFAN; every object with the tag must have
		/// that component.
		/// </summary>
		static public void SumoFAN(Vector3 pos, float radius, float power, string tag)
		{
			pos.y -= 0.07f;
			radius *= radius;
			foreach (GameObject item in GameObject.FindGameObjectsWithTag(tag))
			{
				if (item.GetComponent<A_PlayerFAN>().fly==0)
				{
					float distance = AWE.FindDistance3D_opt(pos, item.transform.position);
					if (distance < radius)
					{
						if (!IsMultiplayer)
						{
							A_PlayerFAN fan = item.GetComponent<A_PlayerFAN>();
							fan.fly = 1;
							fan.BlockedTime=0.5f;
							fan.ExplosionDir=item.transform.position-pos;
							Vector3.Normalize(fan.ExplosionDir);
							fan.ExplosionDir*=power*(radius-distance*0.5f);
							fan.ExplosionDir.y*=1.5f;
							if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
							{
								fan.ExplosionDir.x*=0.5f;
								fan.ExplosionDir.z*=0.5f;
							}	
						}
						if (UnityEngine.Random.Range(0,10)>7)
						{
							RequreWhee=true;
						}
						RequreKick=true;
						KickWhere=pos;
					}
				}
			}
		}



		/// <summary>
		/// Blasts everything near pos: unshielded team1 and team2 players, fans of both sides,
		/// balls and cows. Players and balls are pushed only outside multiplayer, fans in every
		/// case, and cows only catch fire. Code 1 counts each hit player or fan toward the bomb
		/// achievement, code 2 toward the meteor one; any other code counts nothing.
		/// </summary>
		static public void Explosion(Vector3 pos, float radius, float power, bool BurnExplosed, int Code)
		{
			// pos2 is 0.07 lower and sets the push direction; distances are still measured from
			// pos, against the squared radius.
			Vector3 pos2=pos;
			pos2.y -= 0.07f;
			radius *= radius;
			foreach (GameObject item2 in GameObject.FindGameObjectsWithTag("team1"))
			{
				// Shielded players are skipped entirely, including counters and sounds.
				if (!item2.GetComponent<A_PlayerAI>().InShield)
				{
					float distance = AWE.FindDistance3D_opt(pos, item2.transform.position);
					if (distance < radius)
					{
						if (!IsMultiplayer)
						{
							A_PlayerAI player = item2.GetComponent<A_PlayerAI>();
							player.fly = 1;
							player.BlockedTime=0f;
							if (BurnExplosed)
							{
								player.Burning+=0.5f;
							}
							player.ExplosionDir=item2.transform.position-pos2;
							Vector3.Normalize(player.ExplosionDir);
							// Same strength falloff as Sumo. On the ground the vertical part is
							// raised by 1.7; on space planets the horizontal parts are halved and
							// the vertical part is left as it is.
							player.ExplosionDir*=power*(radius-distance*0.5f);
							if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
							{
								player.ExplosionDir.x*=0.5f;
								player.ExplosionDir.z*=0.5f;
							}
							else
							{	
								player.ExplosionDir.y*=1.7f;
							}
						}
						// Values 6 to 9 of Random.Range(0, 10) give a 4 in 10 chance of the whee
						// sound per hit player.
						if (UnityEngine.Random.Range(0,10)>5)
						{
							RequreWhee=true;
						}
						if (Code==1)
						{
							AWE_trueGlobal.Ach_BombsHit++;
						}
						else if (Code==2)
						{
							AWE_trueGlobal.Ach_MeteorHit++;
						}						
					}
				}
			}
			foreach (GameObject item2 in GameObject.FindGameObjectsWithTag("team2"))
			{
				if (!item2.GetComponent<A_PlayerAI>().InShield)
				{
					float distance = AWE.FindDistance3D_opt(pos, item2.transform.position);
					if (distance < radius)
					{
						if (!IsMultiplayer)
						{
							A_PlayerAI player = item2.GetComponent<A_PlayerAI>();
							player.fly = 1;
							player.BlockedTime=0f;
							if (BurnExplosed)
							{
								player.Burning+=0.5f;
							}				
							player.ExplosionDir=item2.transform.position-pos2;
							Vector3.Normalize(player.ExplosionDir);
							player.ExplosionDir*=power*(radius-distance*0.5f);
							if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
							{
								player.ExplosionDir.x*=0.5f;
								player.ExplosionDir.z*=0.5f;
							}
							else
							{	
								player.ExplosionDir.y*=1.7f;
							}
						}
						if (UnityEngine.Random.Range(0,10)>5)
						{
							RequreWhee=true;
						}
						if (Code==1)
						{
							AWE_trueGlobal.Ach_BombsHit++;
						}
						else if (Code==2)
						{
							AWE_trueGlobal.Ach_MeteorHit++;
						}	
					}
				}
			}
			// Fans have no shield check and are pushed even in multiplayer; their whee chance is 1
			// in 10 (only the value 9).
			foreach (GameObject item in GameObject.FindGameObjectsWithTag("FAN1"))
			{
					float distance = AWE.FindDistance3D_opt(pos, item.transform.position);
					if (distance < radius)
					{
						A_PlayerFAN fan = item.GetComponent<A_PlayerFAN>();
						fan.fly = 1;
						fan.BlockedTime=0f;
						if (BurnExplosed)
						{
							fan.Burning+=0.5f;
						}		
						fan.ExplosionDir=item.transform.position-pos2;
						Vector3.Normalize(fan.ExplosionDir);
						fan.ExplosionDir*=power*(radius-distance*0.5f);
						if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
						{
							fan.ExplosionDir.x*=0.5f;
							fan.ExplosionDir.z*=0.5f;
						}
						else
						{	
							fan.ExplosionDir.y*=1.7f;
						}
						if (UnityEngine.Random.Range(0,10)>8)
						{
							RequreWhee=true;
						}
						if (Code==1)
						{
							AWE_trueGlobal.Ach_BombsHit++;
						}
						else if (Code==2)
						{
							AWE_trueGlobal.Ach_MeteorHit++;
						}	
					}
			}
			foreach (GameObject item in GameObject.FindGameObjectsWithTag("FAN2"))
			{
					float distance = AWE.FindDistance3D_opt(pos, item.transform.position);
					if (distance < radius)
					{
						A_PlayerFAN fan = item.GetComponent<A_PlayerFAN>();
						fan.fly = 1;
						fan.BlockedTime=0f;
						if (BurnExplosed)
						{
							fan.Burning+=0.5f;
						}				
						fan.ExplosionDir=item.transform.position-pos2;
						Vector3.Normalize(fan.ExplosionDir);
						fan.ExplosionDir*=power*(radius-distance*0.5f);
						if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
						{
							fan.ExplosionDir.x*=0.5f;
							fan.ExplosionDir.z*=0.5f;
						}
						else
						{	
							fan.ExplosionDir.y*=1.7f;
						}
						if (UnityEngine.Random.Range(0,10)>8)
						{
							RequreWhee=true;
						}
						if (Code==1)
						{
							AWE_trueGlobal.Ach_BombsHit++;
						}
						else if (Code==2)
						{
							AWE_trueGlobal.Ach_MeteorHit++;
						}	
					}
			}
			// Balls: the offset is scaled by 1.2 and then by 0.75 of the player factor, 0.9 times
			// that factor in total; a factor of 0.7 gives 0.63 × offset.
			if (!IsMultiplayer)
			{
			foreach (GameObject item in GameObject.FindGameObjectsWithTag("Ball"))
			{
				float distance = AWE.FindDistance3D_opt(pos, item.transform.position);
				if (distance < radius)
				{
					A_Ball ball = item.GetComponent<A_Ball>();
					ball.Dir = (item.transform.position-pos2)*1.2f;
					Vector3.Normalize(ball.Dir);
					if (BurnExplosed)
					{
						ball.Burning+=0.5f;
					}				
					ball.Dir *= power*0.75f*(radius - distance*0.5f);
				}
			}
			}
			// Cows are not moved, only set burning when BurnExplosed is set. Every Cow object must
			// carry A_Cow.
			foreach (GameObject item in GameObject.FindGameObjectsWithTag("Cow"))
			{
				float distance = AWE.FindDistance3D_opt(pos, item.transform.position);
				if (distance < radius)
				{
					A_Cow cow = item.GetComponent<A_Cow>();
					if (BurnExplosed)
					{
							cow.Burning+=0.5f;
					}	
				}
			}
				// Raised on every call, even when nothing was hit; Update spawns ExplosionPref and
				// plays a sound at ExplosionWhere, the unlowered pos, once the match is running.
				RequreExplosion=true;
				ExplosionWhere=pos;
				
			// The camera shake runs at once, independent of the queued effect.
			AWE.CamShakeOnce(5f);
		}
		
		/// <summary>
		/// Moves one team's country id until the two teams no longer clash, for at most three
		/// passes. A clash is equal ids or both ids in one of the five groups below, and 29 is in
		/// two of them. change_Team1 chooses which id moves: above 15 it steps down, otherwise up.
		/// Example: teams 20 and 24 share a group, so team 2 becomes 23, which is outside team 20's
		/// group and stays. After three passes it returns even if a clash remains.
		/// </summary>
		static public void CheckTeamVisualCompatiblity(bool change_Team1, ref int team1, ref int team2)
		{
			for (int attempt = 0; attempt < 3; attempt++)
			{
				bool similar = ((team1 == team2) || (((AWE.In(team1, new int[]
					{
						0,
						20,
						24,
						26,
						28
					}) && AWE.In(team2, new int[]
					{
						0,
						20,
						24,
						26,
						28
					})) || (((AWE.In(team1, new int[]
					{
						1,
						4,
						6,
						7,
						16,
						18,
						25,
						30
					}) && AWE.In(team2, new int[]
					{
						1,
						4,
						6,
						7,
						16,
						18,
						25,
						30
					})) || (((AWE.In(team1, new int[]
					{
						8,
						9,
						11,
						13,
						19,
						27,
						23,
						29
					}) && AWE.In(team2, new int[]
					{
						8,
						9,
						11,
						13,
						19,
						27,
						23,
						29
					})) || ((AWE.In(team1, new int[]
					{
						36,
						37
					}) && AWE.In(team2, new int[]
					{
						36,
						37
					})) || (AWE.In(team1, new int[]
					{
						12,
						29
					}) && AWE.In(team2, new int[]
					{
						12,
						29
					}))))))))));
				if (similar)
				{
					if (change_Team1)
					{
						// Stepping toward 15 keeps an id that starts in 0 to 39 inside that range.
						if (team1 > 15)
						{
							team1--;
						}
						else
						{
							team1++;
						}
					}
					else
					{
						if (team2 > 15)
						{
							team2--;
						}
						else
						{
							team2++;
						}
					}
				}
			}
			return;
		}
		
		/// <summary>
		/// Stores the looks for Update to apply on its next frame; nothing changes on screen here.
		/// A country of -1 becomes a random 0 to 19, and on space planets both hats are forced off
		/// (-1).
		/// </summary>
		static public void SetTeamsVisual(int team1_cntry, int team1_hat, int team2_cntry, int team2_hat)
		{
			UpdateVisual = true;
			_team1_cntry = team1_cntry;
			if (_team1_cntry == -1)
			{
				_team1_cntry = UnityEngine.Random.Range(0, 20);
			}
			_team1_hat = team1_hat;
			_team2_cntry = team2_cntry;
			if (_team2_cntry == -1)
			{
				_team2_cntry = UnityEngine.Random.Range(0, 20);
			}
			_team2_hat = team2_hat;
			if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
			{
				_team1_hat = -1;
				_team2_hat = -1;
			}
			return;
		}
		
		
		
		/// <summary>
		/// Pad press for the current frame: Update treats it as a tap on the field, and it is the
		/// only way the slow-motion ability fires.
		/// </summary>
		public bool BL_ButtonDown = false;

/// <summary>
/// Fires the slow-motion ability (type 6) straight from a slot button when the pad press is set,
/// with no tap on the field. InstrumentSlot must already hold the pressed 1-based slot. It starts 7
/// seconds only when no slow motion is running, and handles a zero count the same way as the tap
/// path.
/// </summary>
private void SlowMoCheckZrazu()
{
	if (BL_ButtonDown && AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] > 0)
			{
				InstrumentType = AWE_trueGlobal.SelectedAbilsType27[InstrumentSlot - 1];
				if (InstrumentType == 6 && turnSlowMo <= 0f)
				{
					// Because turnSlowMo is now 7, the tap path later in the same frame cannot
					// spend a second slow-motion charge.
					SendMultiplayerInstrument = InstrumentType;
					turnSlowMo = 7f;
					AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1]--;
					AbilLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1].ToString();
					AbilLabel[InstrumentSlot - 1].Refreh_Text_Lang();
					// At zero, MapMenuMode 2 greys the slot; otherwise, with freemium options, the
					// slot is disabled and a 10-star refill button appears. Without freemium
					// options the empty slot looks unchanged.
					if (AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] == 0)
					{
						if (AWE_trueGlobal.MapMenuMode == 2)
						{
							AbilButtons[InstrumentSlot - 1].GetComponent<AWE_gui>().OriginalColor = new Color(0.2f, 0.2f, 0.2f, 0.3f);
						}
						else
						{
							if (AWE_trueGlobal.FreemiumOptions)
							{
								AbilButtons[InstrumentSlot - 1].Enabled = false;
								AbilAddButtons[InstrumentSlot - 1].SetVisible(true);
								AbilAddLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.Star + "10";
								AbilAddLabel[InstrumentSlot - 1].Refreh_Text_Lang();
							}
						}
					}
				}

			}
}

/// <summary>
/// Per frame: pending setup and visual changes, achievement checks and timers, then either the
/// running match (ability input, slow motion, queued sounds) or the pre-match and extra-time
/// screens, then the clock hand, sharing, pause and menu buttons and camera mode. The menu and next
/// buttons can return early, skipping the camera handling.
/// </summary>
private void Update()
{
	// Once the first ability button is visible, slot 0 is selected a single time.
	if (currentAbilUse == -1 && AbilButtons[0].GetComponent<AWE_gui>().Visible)
	{
		currentAbilUse = 0;
		AbilButtons[currentAbilUse].Action = true;
	}
	// AwakeGame reruns the scene setup and then restores timer visibility for timed modes.
	if (AWE_trueGlobal.AwakeGame)
	{
		AWE_trueGlobal.AwakeGame = false;
		Awake();
		bool isSpecialMode = AWE_trueGlobal.GameModeType == 4 || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 6 || AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8;
		timer.SetActive(AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3 || isSpecialMode);
		TimerLabel.SetVisible(AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3 || isSpecialMode);
	}
	// While the buy window shows, the price labels are refilled each frame from product_prices in
	// reverse order: labels 0 to 4 get prices 4 down to 0, labels 5 to 9 get prices 10 down to 6,
	// label 10 gets price 5 and label 11 price 11. The language loops write the entries with index
	// below AWE.LANG.
	if (BuyMoneyStars.isVisible)
	{
		for (int i = 0; i < 5; i++)
		{
			ProductCost[i].GetComponent<GUIText>().text = AWE_trueGlobal.product_prices[4 - i];
			for (int lang = 0; lang < AWE.LANG; lang++)
			{
				ProductCost[i].TextLANG[lang] = AWE_trueGlobal.product_prices[4 - i];
			}
		}
		for (int i = 0; i < 5; i++)
		{
			ProductCost[i + 5].GetComponent<GUIText>().text = AWE_trueGlobal.product_prices[10 - i];
			for (int lang = 0; lang < AWE.LANG; lang++)
			{
				ProductCost[i + 5].TextLANG[lang] = AWE_trueGlobal.product_prices[10 - i];
			}
		}
		ProductCost[10].GetComponent<GUIText>().text = AWE_trueGlobal.product_prices[5];
		for (int lang = 0; lang < AWE.LANG; lang++)
		{
			ProductCost[10].TextLANG[lang] = AWE_trueGlobal.product_prices[5];
		}
		ProductCost[11].GetComponent<GUIText>().text = AWE_trueGlobal.product_prices[11];
		for (int lang = 0; lang < AWE.LANG; lang++)
		{
			ProductCost[11].TextLANG[lang] = AWE_trueGlobal.product_prices[11];
		}
		changePrices = true;
		// Without freemium options the last two prices are hidden.
		if (!AWE_trueGlobal.FreemiumOptions)
		{
			ProductCost[10].SetVisible(false);
			ProductCost[11].SetVisible(false);
		}
	}
	// The ad strip's offset is written each frame; every 5 seconds its phase rises by 0.1, and
	// once the phase passes 1 it resets to 0 and the offset drops by 1. AWE.Fade is given the
	// phase and 0.1 to move the offset between steps.
	rekl.mainTextureOffset = new Vector2(0, reklamaOffset);
	reklOfsTimer += Time.deltaTime;
	if (reklOfsTimer > 5)
	{
		reklOfsTimer = 0;
		reklamaOffsetPhase += 0.1f;
		if (reklamaOffsetPhase > 1)
		{
			reklamaOffsetPhase = 0;
			reklamaOffset--;
		}
	}
	AWE.Fade(ref reklamaOffset, reklamaOffsetPhase, 0.1f);
	// Counter thresholds: 50 cows in UFOs, 5 cow goals, 250 bomb hits, 250 meteor hits and 10
	// portal-only balls; each check also tests its AchivesGained flag.
	if ((AWE_trueGlobal.Ach_CowsInUfoCnt >= 50) && !AWE.AchivesGained[0])
	{
		AWE.GainAhive(0);
	}
	if ((AWE_trueGlobal.Ach_CowsGoals >= 5) && !AWE.AchivesGained[1])
	{
		AWE.GainAhive(1);
	}
	if ((AWE_trueGlobal.Ach_BombsHit >= 250) && !AWE.AchivesGained[2])
	{
		AWE.GainAhive(2);
	}
	if ((AWE_trueGlobal.Ach_MeteorHit >= 250) && !AWE.AchivesGained[3])
	{
		AWE.GainAhive(3);
	}
	if ((AWE_trueGlobal.Ach_PortalBallOnly >= 10) && !AWE.AchivesGained[4])
	{
		AWE.GainAhive(4);
	}
	// Victory streaks use exact counts 3, 5 and 10; each pays the absolute value of its
	// AchiveBringStars entry in stars when freemium, or 1000 money otherwise.
	if (AWE_trueGlobal.Ach_Victories == 3 && !AWE.AchivesGained[5])
	{
		AWE.GainAhive(5);
		if (AWE.Freemium)
		{
			AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[0]));
		}
		else
		{
			AWE_trueGlobal.ChangeMoney(1000);
		}
	}
	if (AWE_trueGlobal.Ach_Victories == 5 && !AWE.AchivesGained[6])
	{
		AWE.GainAhive(6);
		if (AWE.Freemium)
		{
			AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[1]));
		}
		else
		{
			AWE_trueGlobal.ChangeMoney(1000);
		}
	}
	if (AWE_trueGlobal.Ach_Victories == 10 && !AWE.AchivesGained[7])
	{
		AWE.GainAhive(7);
		if (AWE.Freemium)
		{
			AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[2]));
		}
		else
		{
			AWE_trueGlobal.ChangeMoney(1000);
		}
	}
	if (AWE_trueGlobal.Ach_Resheto >= 10 && !AWE.AchivesGained[8])
	{
		AWE.GainAhive(8);
		if (AWE.Freemium)
		{
			AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[3]));
		}
		else
		{
			AWE_trueGlobal.ChangeMoney(1000);
		}
	}
	// Five online wins pay stars or, without freemium, one opened ability point, and progress is
	// saved.
	if (!AWE.AchivesGained[12])
	{
		if (AWE_trueGlobal.Ach_WebWins == 5)
		{
			AWE.GainAhive(12);
			if (AWE.Freemium)
			{
				AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[7]));
			}
			else
			{
				AWE_trueGlobal.OpenedAbilPoints++;
			}
			A_menu_map.SAVE();
		}
	}
	// Achievement 14 is granted once achievements 0 to 13 are all held, with its own reward.
	if (!AWE.AchivesGained[14])
	{
		bool allGained = true;
		for (int i = 0; i < 14; i++)
		{
			if (!AWE.AchivesGained[i])
			{
				allGained = false;
			}
		}
		if (allGained && !AWE.AchivesGained[14])
		{
			if (AWE.Freemium)
			{
				AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[9]));
			}
			else
			{
				AWE_trueGlobal.OpenedAbilPoints++;
			}
			AWE.GainAhive(14);
		}
	}
	// Timers that Update counts down to zero and clamps there.
	if (BlockWhee != 0f)
	{
		BlockWhee -= Time.deltaTime;
		if (BlockWhee <= 0f)
		{
			BlockWhee = 0f;
		}
	}
	if (AWE_trueGlobal.happyTeam1 > 0f)
	{
		AWE_trueGlobal.happyTeam1 -= Time.deltaTime;
		if (AWE_trueGlobal.happyTeam1 <= 0f)
		{
			AWE_trueGlobal.happyTeam1 = 0f;
		}
	}
	if (AWE_trueGlobal.happyTeam2 > 0f)
	{
		AWE_trueGlobal.happyTeam2 -= Time.deltaTime;
		if (AWE_trueGlobal.happyTeam2 <= 0f)
		{
			AWE_trueGlobal.happyTeam2 = 0f;
		}
	}
	// Wrapping into 0 to 1 keeps the offset from growing without bound.
	twistOffset += Time.deltaTime * 3.2f;
	if (twistOffset > 1)
	{
		twistOffset -= 1;
	}
	twist.mainTextureOffset = new Vector2(0, twistOffset);
	// Cleared before input handling, so any ability used below sets it for this frame only.
	SendMultiplayerInstrument = -1;
	// Applies the look stored by SetTeamsVisual once. The team texture is a grid of 15 columns
	// with rows 0.25 high: country 17 gives column 2 and row 1, so offset x = 2/15 × 0.99609375 ≈
	// 0.1328 and y = 1 − 0.25 = 0.75.
	if (UpdateVisual)
	{
		UpdateVisual = false;
		int column = _team1_cntry % 15;
		float offsetX = column / 15f;
		offsetX *= 0.99609375f;
		int row = _team1_cntry / 15;
		float offsetY = 1 - row * 0.25f;
		Team1_Mtrl.mainTextureOffset = new Vector2(offsetX, offsetY);
		// Child 4 of each player is shown only when a hat is set.
		foreach (GameObject item in GameObject.FindGameObjectsWithTag("team1"))
		{
			bool hasHat = _team1_hat != -1;
			item.transform.GetChild(4).gameObject.SetActive(hasHat);
		}
		if (_team1_hat != -1)
		{
			// Hats 0 to 7 pick fixed horizontal offsets in the hat texture; any other value leaves
			// the last offset.
			switch (_team1_hat)
			{
				case 0:
					Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.002f, 0f);
					break;
				case 1:
					Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.117f, 0f);
					break;
				case 2:
					Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.2275f, 0f);
					break;
				case 3:
					Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.35f, 0f);
					break;
				case 4:
					Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.48f, 0f);
					break;
				case 5:
					Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.61f, 0f);
					break;
				case 6:
					Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.741f, 0f);
					break;
				case 7:
					Team1Hat_Mtrl.mainTextureOffset = new Vector2(0.875f, 0f);
					break;
			}
		}
		column = _team2_cntry % 15;
		offsetX = column / 15f;
		offsetX *= 0.99609375f;
		row = _team2_cntry / 15;
		offsetY = 1 - row * 0.25f;
		Team2_Mtrl.mainTextureOffset = new Vector2(offsetX, offsetY);
		foreach (GameObject item in GameObject.FindGameObjectsWithTag("team2"))
		{
			bool hasHat = _team2_hat != -1;
			item.transform.GetChild(4).gameObject.SetActive(hasHat);
		}
		if (_team2_hat != -1)
		{
			switch (_team2_hat)
			{
				case 0:
					Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.002f, 0f);
					break;
				case 1:
					Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.117f, 0f);
					break;
				case 2:
					Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.2275f, 0f);
					break;
				case 3:
					Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.35f, 0f);
					break;
				case 4:
					Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.48f, 0f);
					break;
				case 5:
					Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.61f, 0f);
					break;
				case 6:
					Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.741f, 0f);
					break;
				case 7:
					Team2Hat_Mtrl.mainTextureOffset = new Vector2(0.875f, 0f);
					break;
			}
		}
		// Flags copy the team offsets, and the target icons take the country's flag texture; modes
		// 7 and 8 hide those icons.
		Team1_MtrlFLAG.mainTextureOffset = Team1_Mtrl.mainTextureOffset;
		Team2_MtrlFLAG.mainTextureOffset = Team2_Mtrl.mainTextureOffset;
		FlagTargTeam1.texture = FLAGS[_team1_cntry];
		FlagTargTeam2.texture = FLAGS[_team2_cntry];
		if (AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8)
		{
			FlagTargTeam1.GetComponent<AWE_gui>().SetVisible(false);
			FlagTargTeam2.GetComponent<AWE_gui>().SetVisible(false);
		}
	}
	// Only with freemium options: a refill costs 10 stars and restores the slot to its start
	// count. Without enough stars it opens the buy window and, if not already paused, asks for a
	// pause through Pause_abilAdd.
	if (AbilAddButtons[0].Action || AbilAddButtons[1].Action || AbilAddButtons[2].Action || AbilAddButtons[3].Action || AbilAddButtons[4].Action || AbilAddButtons[5].Action || AbilAddButtons[6].Action)
	{
		if (AWE_trueGlobal.FreemiumOptions)
		{
			for (int slot = 0; slot < AWE_trueGlobal.SLOTS; slot++)
			{
				if (AbilAddButtons[slot].Action)
				{
					if (AWE_trueGlobal.MoneyStars >= 10)
					{
						AWE_trueGlobal.SelectedAbilsCount27[slot] = AWE_trueGlobal.SelectedAbilsCountSaveOnStart27[slot];
						AbilLabel[slot].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount27[slot].ToString();
						AbilLabel[slot].Refreh_Text_Lang();
						AbilButtons[slot].GetComponent<AWE_gui>().OriginalColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
						AbilAddButtons[slot].SetVisible(false);
						AbilAddLabel[slot].TextLANG[AWE.LANG] = string.Empty;
						AbilAddLabel[slot].Refreh_Text_Lang();
						AbilButtons[slot].Enabled = true;
						AWE_trueGlobal.ChangeMoneyStars(-10);
					}
					else
					{
						if (!AWE_trueGlobal.Pause)
						{
							Pause_abilAdd = true;
						}
						if (!BuyMoneyStars.isVisible)
						{
							BuyMoneyStars.SetVisible(true);
						}
					}
				}
			}
		}
	}
	// The match branch runs only after the countdown and while not paused.
	if (AWE_trueGlobal.BeginMatch && !AWE_trueGlobal.Pause)
	{
		if ((AWE_trueGlobal.MapMenuMode != 2) && (AWE_trueGlobal.GameModeType != 3))
		{
			// Outside MapMenuMode 2 and cup mode, team 2's guard turns on while team 1 leads by
			// more than 6 goals, e.g. 10 to 3, and off again when the lead drops.
			AWE_trueGlobal.Guard_team2 = AWE_trueGlobal.team1_points > (AWE_trueGlobal.team2_points + 6);
		}
		int counter;
		// Cup mode spawns two balls every 5 seconds while the result is open and fewer than 9
		// balls exist; subtracting 5 keeps the leftover time.
		if ((AWE_trueGlobal.GameModeType == 3) && (AWE_trueGlobal.WinLose == 0))
		{
			KubokGenBalls += Time.deltaTime;
			if (KubokGenBalls > 5)
			{
				counter = UnityEngine.GameObject.FindGameObjectsWithTag("Ball").Length;
				if (counter < 9)
				{
			    	for (counter = 0; (counter < 2); counter++)
			    	{
						GameObject newBall;
						newBall = (UnityEngine.Object.Instantiate(BallPref, new Vector3(0.814f, 0.284f, 0f), Quaternion.Euler(0f, 0f, 0f)) as GameObject);
						// New balls start near x 0.814 heading toward negative x, slightly upward,
						// with a small random sideways part.
						newBall.GetComponent<A_Ball>().Dir = new Vector3(UnityEngine.Random.Range(-1f, -0.6f), UnityEngine.Random.Range(0.25f, 0.4f), UnityEngine.Random.Range(-0.2f, 0.2f));
			    	}
		    	}
		    	KubokGenBalls -= 5f;
		  	}
	    }
		// On the first running frame, shows the match UI with buttons and labels for slots below
		// emptySlotTexture, hides refill buttons, and shows the guard button in campaign only from
		// map point 10, never in cup mode.
		if (!MainGameUI.isVisible)
		{
			MainGameUI.SetVisible(true);
			for (counter = 0; (counter < AWE_trueGlobal.SLOTS); counter++)
			{
				AbilButtons[counter].SetVisible((AWE_trueGlobal.SelectedAbilsType27[counter] < AWE_trueGlobal.emptySlotTexture));
				AbilAddButtons[counter].SetVisible(false);
				AbilAddLabel[counter].TextLANG[AWE.LANG] = string.Empty;
				AbilAddLabel[counter].Refreh_Text_Lang();
				AbilLabel[counter].SetVisible((AWE_trueGlobal.SelectedAbilsType27[counter] < AWE_trueGlobal.emptySlotTexture));
			}
			if (AWE_trueGlobal.MapMenuMode == 0)
			{
				GuardModeButton.SetVisible(((A_MapPoints.PointSelected >= 10) && (AWE_trueGlobal.GameModeType != 3)));
			}
			else
			{
				GuardModeButton.SetVisible((AWE_trueGlobal.GameModeType != 3));
			}
		}
		ofstexBlock += Time.deltaTime;
		if (ofstexBlock > 1)
		{
			ofstexBlock -= 1;
		}
		BlockMtrlAnimate.SetTextureOffset("_MainTex", new Vector2(0, ofstexBlock));
			
		// While turnSlowMo is positive, AWE.SetSlowMo is asked for 0.35, and the countdown divides
		// frame time by AWE.SlowMo.
		if (turnSlowMo > 0f)
		{
			AWE.SetSlowMo(0.35f, 0.5f);
			turnSlowMo -= Time.deltaTime / AWE.SlowMo;
		}
		else
		{
			AWE.SetSlowMo(1f, 0.5f);
		}
		// Consumes the queued sound requests. A whee raised with a kick plays at the kick
		// position; one left over plays at ExplosionWhere.
		if (RequreKick)
		{
			RequreKick = false;
			AudioSource.PlayClipAtPoint(KickSound[UnityEngine.Random.Range(0, 4)], KickWhere, UnityEngine.Random.Range(0.65f, 1.1f));
			if (RequreWhee)
			{
				RequreWhee = false;
				AudioSource.PlayClipAtPoint(WheeSound[UnityEngine.Random.Range(0, 6)], KickWhere);
			}
		}
		if (RequreExplosion)
		{
			RequreExplosion = false;
			UnityEngine.Object.Instantiate(ExplosionPref, ExplosionWhere, Quaternion.Euler(-90f, 0f, 0f));
			AudioSource.PlayClipAtPoint(ExplosionSound[UnityEngine.Random.Range(0, 4)], ExplosionWhere, 1.1f);
		}
		if (RequreWhee)
		{
			RequreWhee = false;
			AudioSource.PlayClipAtPoint(WheeSound[UnityEngine.Random.Range(0, 6)], ExplosionWhere);
		}
		if (!AWE_trueGlobal.Pause)
		{
			if (GuardModeButton.Action)
			{
				// A joined multiplayer client controls team 2's guard; everyone else controls team
				// 1's.
				if ((AWE_trueGlobal.MapMenuMode == 2) && !PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined)
				{
					AWE_trueGlobal.Guard_team2 = (GuardModeButton.State);
				}
				else
				{
					AWE_trueGlobal.Guard_team1 = (GuardModeButton.State);
				}
			}
			// The first pressed slot button wins; it sets the 1-based InstrumentSlot, moves the
			// selector and lets a pad press fire slow motion.
			if (AbilButtons[0].Action)
			{
				InstrumentSlot = 1;
				Selector.alignHorizontal = AbilButtons[0].alignHorizontal;
				SlowMoCheckZrazu();
			}
			else
			{
				if (AbilButtons[1].Action)
				{
					InstrumentSlot = 2;
					Selector.alignHorizontal = AbilButtons[1].alignHorizontal;
					SlowMoCheckZrazu();
				}
				else
				{
					if (AbilButtons[2].Action)
					{
						InstrumentSlot = 3;
						Selector.alignHorizontal = AbilButtons[2].alignHorizontal;
						SlowMoCheckZrazu();
					}
					else
					{
						if (AbilButtons[3].Action)
						{
							InstrumentSlot = 4;
							Selector.alignHorizontal = AbilButtons[3].alignHorizontal;
							SlowMoCheckZrazu();
						}
						else
						{
							if (AbilButtons[4].Action)
							{
								InstrumentSlot = 5;
								Selector.alignHorizontal = AbilButtons[4].alignHorizontal;
								SlowMoCheckZrazu();
							}
							else
							{
								if (AbilButtons[5].Action)
								{
									InstrumentSlot = 6;
									Selector.alignHorizontal = AbilButtons[5].alignHorizontal;
									SlowMoCheckZrazu();
								}
								else
								{
									if (AbilButtons[6].Action)
									{
										InstrumentSlot = 7;
										Selector.alignHorizontal = AbilButtons[6].alignHorizontal;
										SlowMoCheckZrazu();
									}
								}
							}
						}
					}
				}
			}
			// A tap on the field: the first pointer newly down off the GUI with no second pointer
			// down, or a pad press. The slot then comes from InstrumentSlottemp, and -1 or an
			// empty slot does nothing.
			if ((!AWE.Input_OnGui[0] && !AWE.Input_OnGui[1] && AWE.Input_Down[0] && !AWE.Input_Down[1]  && !AWE.Input_Downed[1]) || BL_ButtonDown)
			{
				InstrumentSlot = InstrumentSlottemp;
				if ((InstrumentSlot != -1) && (AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] > 0))
				{
					InstrumentType = AWE_trueGlobal.SelectedAbilsType27[InstrumentSlot - 1];
					// Each type below spends one charge when placed and records type and position
					// in SendMultiplayerInstrument and MultiplayerCoord. Types that target the
					// nearest object spend nothing if none is found or it already has the effect.
					// Type 17 and types without a branch spend nothing here.
					if (InstrumentType == 0)
					{
						SendMultiplayerInstrument = InstrumentType;
						MultiplayerCoord = PlaneIntersect.Cursor3D;
						UnityEngine.Object.Instantiate(MinePref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90f, 0f, 0f));
						AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
					}
					else
					{
						if (InstrumentType == 1)
						{
							// Nearest player to the cursor on the x–z plane across both teams;
							// distance values of 100 or more are never chosen.
							float nearestDistance = 100f;
							GameObject nearest = null;
							foreach (GameObject player in GameObject.FindGameObjectsWithTag("team1"))
							{
								float distance = AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
								if (nearestDistance > distance)
								{
									nearestDistance = distance;
									nearest = player;
								}
							}
							foreach (GameObject player in GameObject.FindGameObjectsWithTag("team2"))
							{
								float distance = AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
								if (nearestDistance > distance)
								{
									nearestDistance = distance;
									nearest = player;
								}
							}
							if ((nearest != null) && !nearest.GetComponent<A_PlayerAI>().InShield)
							{
								SendMultiplayerInstrument = InstrumentType;
								MultiplayerCoord = nearest.transform.position;
								// The shield sits slightly above and in front of the player and is
								// attached to it; InShield blocks a second shield and makes
								// Explosion skip the player.
								MultiplayerCoord.y += 0.04f;
								MultiplayerCoord.z += 0.02f;
								GameObject shield = (UnityEngine.Object.Instantiate(ShldPref, MultiplayerCoord, Quaternion.Euler(-90f, 0f, 0f)) as GameObject);
								AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
								shield.GetComponent<A_Shield>().MeAttachedTo = nearest;
								nearest.GetComponent<A_PlayerAI>().InShield = true;
							}
						}
						else
						{
							if (InstrumentType == 2)
							{
								float nearestDistance = 100f;
								GameObject nearest = null;
								foreach (GameObject player in GameObject.FindGameObjectsWithTag("team1"))
								{
									float distance = AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
									if (nearestDistance > distance)
									{
										nearestDistance = distance;
										nearest = player;
									}
								}
								foreach (GameObject player in GameObject.FindGameObjectsWithTag("team2"))
								{
									float distance = AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
									if (nearestDistance > distance)
									{
										nearestDistance = distance;
										nearest = player;
									}
								}
								// Speed goes only to a player not already sped up.
								if ((nearest != null) && !nearest.GetComponent<A_PlayerAI>().InSpeed)
								{
									SendMultiplayerInstrument = InstrumentType;
									MultiplayerCoord = nearest.transform.position;
									MultiplayerCoord.y += 0.04f;
									MultiplayerCoord.z += 0.02f;
									UnityEngine.Object.Instantiate(SpeedPrefFX, MultiplayerCoord, Quaternion.Euler(0f, 0f, 0f));
									GameObject speedUp = (UnityEngine.Object.Instantiate(SpeedPref, MultiplayerCoord, Quaternion.Euler(-90f, 0f, 0f)) as GameObject);
									speedUp.GetComponent<A_SpeedUp>().MeAttachedTo = nearest;
									nearest.GetComponent<A_PlayerAI>().InSpeed = true;
									AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
								}
							}
							else
							{
								if (InstrumentType == 3)
								{
									SendMultiplayerInstrument = InstrumentType;
									MultiplayerCoord = PlaneIntersect.Cursor3D;
									// Glue and blocks get a random yaw.
									UnityEngine.Object.Instantiate(GluePref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90f, UnityEngine.Random.Range(0, 360), 0f));
									AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
								}
								else
								{
									if (InstrumentType == 4)
									{
										SendMultiplayerInstrument = InstrumentType;
										MultiplayerCoord = PlaneIntersect.Cursor3D;
										// The ball drop point is clamped to x within ±1.35; it
										// spawns 0.25 above the cursor in single player and 2.2
										// above in multiplayer.
										if (MultiplayerCoord.x > 1.35f)
										{
											MultiplayerCoord.x = 1.35f;
										}
										if (MultiplayerCoord.x < -1.35f)
										{
											MultiplayerCoord.x = -1.35f;
										}
										if (IsMultiplayer == false)
										{
											UnityEngine.Object.Instantiate(BallPref, (MultiplayerCoord + new Vector3(0f, 0.25f, 0f)), Quaternion.Euler(-90f, 0f, 0f));
										}
										else
										{
											UnityEngine.Object.Instantiate(BallPref, (MultiplayerCoord + new Vector3(0f, 2.2f, 0f)), Quaternion.Euler(-90f, 0f, 0f));
										}
										AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
									}
									else
									{
										if (InstrumentType == 5)
										{
											SendMultiplayerInstrument = InstrumentType;
											MultiplayerCoord = PlaneIntersect.Cursor3D;
											UnityEngine.Object.Instantiate(BlockPref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90f, UnityEngine.Random.Range(0, 360), 0f));
											AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
										}
										else
										{
											if (InstrumentType == 6)
											{
												// Slow motion fires only from a pad press and only
												// when none is running; a plain tap spends nothing.
												if (BL_ButtonDown && turnSlowMo <= 0f)
												{
													SendMultiplayerInstrument = InstrumentType;
													turnSlowMo = 7f;
													AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
												}

											}
											else
											{
												if (InstrumentType == 7)
												{
													SendMultiplayerInstrument = InstrumentType;
													// The meteor starts offset by (1, 1.5, 0.5) from the
													// cursor with a random rotation, together with a
													// smoke effect.
													MultiplayerCoord = PlaneIntersect.Cursor3D + new Vector3(1f, 1.5f, 0.5f);
													UnityEngine.Object.Instantiate(MeteorPref, MultiplayerCoord, Quaternion.Euler(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360)));
													UnityEngine.Object.Instantiate(MeteorSmokePref, MultiplayerCoord, Quaternion.Euler(0f, 0f, 0f));
													AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
												}
												else
												{
													if (InstrumentType == 8)
													{
														float nearestDistance = 100f;
														GameObject nearest = null;
														foreach (GameObject ball in GameObject.FindGameObjectsWithTag("Ball"))
														{
															float distance = AWE.FindDistance2D_opt(new Vector2(ball.transform.position.x, ball.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
															if (nearestDistance > distance)
															{
																nearestDistance = distance;
																nearest = ball;
															}
														}
														// Sets the nearest ball burning for 5 when it is not
														// already burning.
														if ((nearest != null) && (nearest.GetComponent<A_Ball>().Burning <= 0f))
														{
															SendMultiplayerInstrument = InstrumentType;
															MultiplayerCoord = nearest.transform.position;
															MultiplayerCoord.y += 0.04f;
															MultiplayerCoord.z += 0.02f;
															nearest.GetComponent<A_Ball>().Burning = 5f;
															AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
														}
													}
													else
													{
														if (InstrumentType == 9)
														{
															SendMultiplayerInstrument = InstrumentType;
															MultiplayerCoord = PlaneIntersect.Cursor3D;
															UnityEngine.Object.Instantiate(PortalPref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90f, 0f, 0f));
															AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
														}
														else
														{
															if (InstrumentType == 10)
															{
																SendMultiplayerInstrument = InstrumentType;
																MultiplayerCoord = PlaneIntersect.Cursor3D;
																UnityEngine.Object.Instantiate(FirewallPref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90f, 0f, 0f));
																AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
															}
															else
															{
																if (InstrumentType == 11)
																{
																	SendMultiplayerInstrument = InstrumentType;
																	MultiplayerCoord = PlaneIntersect.Cursor3D;
																	UnityEngine.Object.Instantiate(RainPref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90f, 0f, 0f));
																	AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
																}
																else
																{
																	if (InstrumentType == 12)
																	{
																		float nearestDistance = 100f;
																		GameObject nearest = null;
																		foreach (GameObject player in GameObject.FindGameObjectsWithTag("team1"))
																		{
																			float distance = AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
																			if (nearestDistance > distance)
																			{
																				nearestDistance = distance;
																				nearest = player;
																			}
																		}
																		foreach (GameObject player in GameObject.FindGameObjectsWithTag("team2"))
																		{
																			float distance = AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
																			if (nearestDistance > distance)
																			{
																				nearestDistance = distance;
																				nearest = player;
																			}
																		}
																		// A red card needs a player without one; locally it
																		// lasts 20 and shows child 5, while in multiplayer
																		// only the sound plays here.
																		if ((nearest != null) && (nearest.GetComponent<A_PlayerAI>().RedCard == 0f))
																		{
																			SendMultiplayerInstrument = InstrumentType;
																			MultiplayerCoord = nearest.transform.position;
																			if (IsMultiplayer == false)
																			{
																				nearest.GetComponent<A_PlayerAI>().RedCard = 20f;
																				nearest.transform.GetChild(5).gameObject.SetActive(true);
																			}
																			AudioSource.PlayClipAtPoint(RedCard[UnityEngine.Random.Range(0, 3)], base.transform.position);
																			AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
																		}
																	}
																	else
																	{
																		if (InstrumentType == 13)
																		{
																			SendMultiplayerInstrument = InstrumentType;
																			MultiplayerCoord = PlaneIntersect.Cursor3D;
																			// Fans, cages, canons, cows, rockets, tornadoes and
																			// turrets spawn at fixed heights; the UFO and plane
																			// also start shifted in x and z from the cursor.
																			MultiplayerCoord.y = 0.05348875f;
																			UnityEngine.Object.Instantiate(FansPrefab, MultiplayerCoord, Quaternion.Euler(0f, 0f, 0f));
																			AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
																		}
																		else
																		{
																			if (InstrumentType == 14)
																			{
																				float nearestDistance = 100f;
																				GameObject nearest = null;
																				foreach (GameObject player in GameObject.FindGameObjectsWithTag("team1"))
																				{
																					float distance = AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
																					if (nearestDistance > distance)
																					{
																						nearestDistance = distance;
																						nearest = player;
																					}
																				}
																				foreach (GameObject player in GameObject.FindGameObjectsWithTag("team2"))
																				{
																					float distance = AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
																					if (nearestDistance > distance)
																					{
																						nearestDistance = distance;
																						nearest = player;
																					}
																				}
																				// Sparta lasts 15, shows children 6 to 8 and
																				// attaches SpartaPref to the player.
																				if ((nearest != null) && (nearest.GetComponent<A_PlayerAI>().Sparta == 0f))
																				{
																					SendMultiplayerInstrument = InstrumentType;
																					MultiplayerCoord = nearest.transform.position;
																					nearest.GetComponent<A_PlayerAI>().Sparta = 15f;
																					nearest.transform.GetChild(6).gameObject.SetActive(true);
																					nearest.transform.GetChild(7).gameObject.SetActive(true);
																					nearest.transform.GetChild(8).gameObject.SetActive(true);
																					GameObject sparta = (UnityEngine.Object.Instantiate(SpartaPref, MultiplayerCoord, Quaternion.Euler(0f, 0f, 0f)) as GameObject);
																					sparta.GetComponent<_A_sparta>().MeAttachedTo = nearest;
																					AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
																				}
																			}
																			else
																			{
																				if (InstrumentType == 15)
																				{
																					SendMultiplayerInstrument = InstrumentType;
																					MultiplayerCoord = PlaneIntersect.Cursor3D;
																					MultiplayerCoord.y = 1.1f;
																					UnityEngine.Object.Instantiate(CagePref, MultiplayerCoord, Quaternion.Euler(-90f, 0f, 0f));
																					AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
																				}
																				else
																				{
																					if (InstrumentType == 16)
																					{
																						SendMultiplayerInstrument = InstrumentType;
																						MultiplayerCoord = PlaneIntersect.Cursor3D;
																						MultiplayerCoord.y = 1.1f;
																						UnityEngine.Object.Instantiate(CanonPref, MultiplayerCoord, Quaternion.Euler(-90f, 0f, 0f));
																						AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
																					}
																					else
																					{
																						if (InstrumentType == 18)
																						{
																							SendMultiplayerInstrument = InstrumentType;
																							MultiplayerCoord = PlaneIntersect.Cursor3D;
																							MultiplayerCoord.y = 1.1f;
																							UnityEngine.Object.Instantiate(CowPref, MultiplayerCoord, Quaternion.Euler(-90f, 0f, 0f));
																							AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
																						}
																						else
																						{
																							if (InstrumentType == 19)
																							{
																								SendMultiplayerInstrument = InstrumentType;
																								MultiplayerCoord = PlaneIntersect.Cursor3D;
																								MultiplayerCoord.y = 0.709f;
																								MultiplayerCoord.x -= 3.5f;
																								UnityEngine.Object.Instantiate(UfoPref, MultiplayerCoord, Quaternion.Euler(-90f, 0f, 0f));
																								AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
																							}
																							else
																							{
																								if (InstrumentType == 20)
																								{
																									SendMultiplayerInstrument = InstrumentType;
																									MultiplayerCoord = PlaneIntersect.Cursor3D;
																									MultiplayerCoord.y = 0.8603432f;
																									MultiplayerCoord.x -= 2.968f;
																									MultiplayerCoord.z += 1.85465f;
																									UnityEngine.Object.Instantiate(PlanePref, MultiplayerCoord, Quaternion.Euler(0f, 32f, 0f));
																									AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
																								}
																								else
																								{
																									if (InstrumentType == 21)
																									{
																										SendMultiplayerInstrument = InstrumentType;
																										MultiplayerCoord = PlaneIntersect.Cursor3D;
																										MultiplayerCoord.y = 1.1f;
																										UnityEngine.Object.Instantiate(RocketPref, MultiplayerCoord, Quaternion.Euler(0f, 0f, 0f));
																										AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
																									}
																									else
																									{
																										if (InstrumentType == 22)
																										{
																											SendMultiplayerInstrument = InstrumentType;
																											MultiplayerCoord = PlaneIntersect.Cursor3D;
																											MultiplayerCoord.y = 1.1f;
																											UnityEngine.Object.Instantiate(TornadoPref, MultiplayerCoord, Quaternion.Euler(0f, 0f, 0f));
																											AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
																										}
																										else
																										{
																											if (InstrumentType == 23)
																											{
																												SendMultiplayerInstrument = InstrumentType;
																												MultiplayerCoord = PlaneIntersect.Cursor3D;
																												MultiplayerCoord.y = 1.1f;
																												UnityEngine.Object.Instantiate(TurretPref, MultiplayerCoord, Quaternion.Euler(0f, 0f, 0f));
																												AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] -= 1;
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
					// After any tap with a usable slot the label is refreshed, even when nothing
					// was spent.
					AbilLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1].ToString();
					AbilLabel[InstrumentSlot - 1].Refreh_Text_Lang();
					// Same zero-count handling as in SlowMoCheckZrazu.
					if (AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] == 0)
					{
						if (AWE_trueGlobal.MapMenuMode == 2)
						{
							AbilButtons[InstrumentSlot - 1].GetComponent<AWE_gui>().OriginalColor = new Color(0.2f, 0.2f, 0.2f, 0.3f);
						}
						else
						{
							if (AWE_trueGlobal.FreemiumOptions)
							{
								AbilButtons[InstrumentSlot - 1].Enabled = false;
								AbilAddButtons[InstrumentSlot - 1].SetVisible(true);
								AbilAddLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.Star + "10";
								AbilAddLabel[InstrumentSlot - 1].Refreh_Text_Lang();
							}
						}
					}
				}
			}
			// Held pointer off the GUI: only type 17 has an effect here, steering a gate to the
			// cursor's z clamped to ±0.9.
			if (AWE.Input_Downed[0] && !AWE.Input_OnGui[0] && !AWE.Input_OnGui[1] && InstrumentSlot != -1 && AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] > 0)
			{
				InstrumentType = AWE_trueGlobal.SelectedAbilsType27[InstrumentSlot - 1];
				if (InstrumentType == 17)
				{					
					SendMultiplayerInstrument = InstrumentType;
					MultiplayerCoord = PlaneIntersect.Cursor3D;
					// Which gate follows: with VerticalDivide, a cursor at negative x steers Gate2
					// and at positive x Gate1; without it, the other way round.
					if (!VerticalDivide)
					{
						if (PlaneIntersect.Cursor3D.x < 0f)
						{
							foreach (GameObject gate in GameObject.FindGameObjectsWithTag("Gate1"))
							{
								float target = PlaneIntersect.Cursor3D.z;
								if (target > 0.9)
								{
									target = 0.9f;
								}
								else if (target < -0.9)
								{
									target = -0.9f;
								}
								gate.GetComponent<A_Gates>().Target = target;
							}
						}
						else
						{
							foreach (GameObject gate in GameObject.FindGameObjectsWithTag("Gate2"))
							{
								float target = PlaneIntersect.Cursor3D.z;
								if (target > 0.9)
								{
									target = 0.9f;
								}
								else if (target < -0.9)
								{
									target = -0.9f;
								}
								gate.GetComponent<A_Gates>().Target = target;
							}
						}
					}
					else if (PlaneIntersect.Cursor3D.x < 0f)
					{
						foreach (GameObject gate in GameObject.FindGameObjectsWithTag("Gate2"))
						{
							float target = PlaneIntersect.Cursor3D.z;
							if (target > 0.9f)
							{
								target = 0.9f;
							}
							else if (target < -0.9f)
							{
								target = -0.9f;
							}
							gate.GetComponent<A_Gates>().Target = target;
						}
					}
					else
					{
						foreach (GameObject gate in GameObject.FindGameObjectsWithTag("Gate1"))
						{
							float target = PlaneIntersect.Cursor3D.z;
							if (target > 0.9f)
							{
								target = 0.9f;
							}
							else if (target < -0.9f)
							{
								target = -0.9f;
							}
							gate.GetComponent<A_Gates>().Target = target;
						}
					}
					// Holding costs one charge per second: with 0.4 s frames TimerDec goes 0.6,
					// 0.2, −0.2, then +1 gives 0.8 and one charge is spent.
					TimerDec -= Time.deltaTime;
					if (TimerDec <= 0f)
					{
						TimerDec++;
						AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1]--;
					}
				}
				AbilLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1].ToString();
				AbilLabel[InstrumentSlot - 1].Refreh_Text_Lang();
				if (AWE_trueGlobal.SelectedAbilsCount27[InstrumentSlot - 1] == 0)
				{
					if (AWE_trueGlobal.MapMenuMode == 2)
					{
						AbilButtons[InstrumentSlot - 1].GetComponent<AWE_gui>().OriginalColor = new Color(0.2f, 0.2f, 0.2f, 0.3f);
					}
					else
					{
						if (AWE_trueGlobal.FreemiumOptions)
						{
							AbilButtons[InstrumentSlot - 1].Enabled = false;
							AbilAddButtons[InstrumentSlot - 1].SetVisible(true);
							AbilAddLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.Star + "10";
							AbilAddLabel[InstrumentSlot - 1].Refreh_Text_Lang();
						}
					}
				}
			}
			// The pad press is used in the frame its fixed step set it; a frame without a step
			// must not use it again.
			BL_ButtonDown = false;
		}
	}
	else
	{
		// Extra-time offer after a lost match: the next button accepts the loss, the buy button
		// adds a minute.
		if (ExtraTime)
		{
			// Accepting the loss unpauses, colours the result screen, resets the victory streak,
			// logs the failure and stops recording.
			if (WinLoseNextExtra.Downed)
			{
				Pause_Pause.GetComponent<AWE_gui>().SetVisible(true);
				AWE_trueGlobal.Pause = false;
				ExtraTime = false;
				WinLoseExtra.SetVisible(false);
				Analytics.Track("Level_failed", "Level=" + A_MapPoints.PointSelected);
				Color loseColor = new Color(0.6f, 0.25f, 0.1f);
				WinLoseBG.GetComponent<AWE_gui>().OriginalColor = loseColor;
				WinLoseBG1.GetComponent<AWE_gui>().OriginalColor = loseColor;
				WinLoseBG2.GetComponent<AWE_gui>().OriginalColor = loseColor;
				WinLoseBG3.GetComponent<AWE_gui>().OriginalColor = loseColor;
				Win_next.GetComponent<AWE_gui>().OriginalColor = loseColor;
				Win_restart.GetComponent<AWE_gui>().OriginalColor = loseColor;
				AWE_trueGlobal.Ach_Victories = 0;
				AudioSource.PlayClipAtPoint(looooser, Vector3.zero);
				if (Everyplay.IsSupported() && Everyplay.IsRecording() && AWE_trueGlobal.EveryplayOn)
				{
					Everyplay.StopRecording();
				}
			}
			if (WinLoseBuyExtra.Downed)
			{
				// Too few stars opens the buy window and keeps the offer. Otherwise the price is
				// charged, the result reset to 0, the clock set to 1 minute and the next price
				// raised 1.4 times.
				if (extraTimeCost > AWE_trueGlobal.MoneyStars)
				{
					BuyMoneyStars.SetVisible(true);
				}
				else
				{
					extraTimeCostNumber++;
					Analytics.Track("Add_minute", "num=" + extraTimeCostNumber);
					Pause_Pause.GetComponent<AWE_gui>().SetVisible(true);
					AWE_trueGlobal.ChangeMoneyStars(-extraTimeCost);
					ExtraTime = false;
					AWE_trueGlobal.WinLose = 0;
					AWE_trueGlobal.min = 1;
					WinLoseExtra.SetVisible(false);
					AWE_trueGlobal.Pause = false;
					timer.SetActive(true);
					TimerLabel.SetVisible(true);
					extraTimeCost = Mathf.RoundToInt(extraTimeCost * extraTimeCostMul);
					if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
					{
						Everyplay.ResumeRecording();
					}
				}
			}
		}
		// Pre-match countdown while not paused; the match UI stays hidden.
		if (!AWE_trueGlobal.Pause)
		{
			if (AWE_trueGlobal.MapMenuMode == 2)
			{
				// Multiplayer counts down only for a joined client, or a joined master with two
				// players, and only once BeginWaitTimer is 3 or less; at zero it starts recording
				// and the match and resets the timer to 6.1.
				if ((!PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined) || (AWE_multiplayer.PlayersCount == 2 && PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined))
				{
					Pause_Pause.GetComponent<AWE_gui>().SetVisible(true);
					if (BeginWaitTimer <= 3f)
					{
						BeginWaitTimer -= Time.deltaTime;
						if (BeginWaitTimer <= 0f)
						{
							BeginWaitTimer = 6.1f;
							AWE_trueGlobal.BeginMatch = true;
							if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
							{
								Everyplay.SetLowMemoryDevice(true);
								Everyplay.StartRecording();
							}
							AudioSource.PlayClipAtPoint(StartMatch, Camera.main.transform.position);
						}
					}
				}
			}
			else
			{
				// Single player counts down from Awake's 7 seconds, then starts the match and
				// resets the timer to 5.
				BeginWaitTimer -= Time.deltaTime;
				if (BeginWaitTimer <= 0f)
				{
					AWE_trueGlobal.BeginMatch = true;
					BeginWaitTimer = 5f;
					AudioSource.PlayClipAtPoint(StartMatch, Camera.main.transform.position);
				}
			}			
			if (MainGameUI.isVisible)
			{
				MainGameUI.SetVisible(false);
			}
		}
	}
	// The clock hand turns 6 degrees per unit of sec from a base of -73.1: sec 30 gives 106.9
	// degrees.
	if (((AWE_trueGlobal.GameModeType == 0) || (AWE_trueGlobal.GameModeType == 3))
		|| (AWE_trueGlobal.GameModeType == 4)
		|| (AWE_trueGlobal.GameModeType == 5)
		|| (AWE_trueGlobal.GameModeType == 6)
		|| (AWE_trueGlobal.GameModeType == 7)
		|| (AWE_trueGlobal.GameModeType == 8))
	{
		TimerArrow.transform.localRotation = Quaternion.Euler(0f, 180f, -73.1f + AWE_trueGlobal.sec / 60f * 360f);
	}
	// After a publish has been reported, the publish widgets hide and the flag is cleared.
	if (AWE_trueGlobal.FBPublished && FBPublishButton.GetComponent<AWE_gui>().Visible)
	{
		FBPublishButton.GetComponent<AWE_gui>().SetVisible(false);
		FBPublishButton_txt.SetVisible(false);
		FBPublishButton_starstxt.SetVisible(false);
		AWE_trueGlobal.FBPublished = false;
	}
	// Replay sharing tags the video with the mode name and, in campaign, the 1-based level.
	if (ReplayPublish.Action)
	{
		if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
		{
			Everyplay.SetMetadata("Game Mode", AWE_trueGlobal.ModeLang[AWE_trueGlobal.MapMenuMode, 1]);
			if (AWE_trueGlobal.MapMenuMode == 0)
			{
				Everyplay.SetMetadata("Level", A_MapPoints.PointSelected + 1);
			}

			Everyplay.ShowSharingModal();
		}
	}
	// Publishing uses the text for PublishStarCount stars with %levelnum% replaced by the 1-based
	// level; it needs PublishStarCount of 1 or more. It takes priority over every button below in
	// the same frame.
	if (FBPublishButton.Action)
	{
		string publishText = AWE_trueGlobal.PublishText_star[PublishStarCount - 1, AWE.LANG];
		publishText = publishText.Replace("%levelnum%", string.Empty + (A_MapPoints.PointSelected + 1));
		Natives.profileSocialNetworkPublish(ProfileManager.SocialNetworkProfiler.FACEBOOK, "http://www.footlol.example", "FootLOL: Epic Fail League", string.Empty, publishText, "http://res.footlol.example/res/game_files/footlol/" + PublishStarCount + "z.png", false, false);
	}
	else
	{
		// Only one of these buttons is handled per frame, in this order. A pending Pause_abilAdd
		// forces pause on and ticks the pause button.
		if (Pause_Pause.Action || Pause_abilAdd)
		{
			if (Pause_abilAdd)
			{
				AWE_trueGlobal.Pause = Pause_Pause.State = Pause_abilAdd;
				Pause_Pause.SetCheced(AWE_trueGlobal.Pause);
				Pause_abilAdd = false;
			}
			else
			{
				AWE_trueGlobal.Pause = (Pause_Pause.State);
			}
			// 100 marks a pause toggle for this frame in the shared field.
			SendMultiplayerInstrument = 100;

			// Pause shows sound, menu and, outside MapMenuMode 2, restart; recording pauses and
			// the pause button grows while paused.
			Pause_Sound.SetCheced(AWE.Volume != 0f);
			Pause_Sound.SetVisible(AWE_trueGlobal.Pause);
			Pause_Menu.SetVisible(AWE_trueGlobal.Pause);
			Pause_Settings.SetVisible(false);
			if (AWE_trueGlobal.MapMenuMode != 2)
			{
				Pause_Restart.SetVisible(AWE_trueGlobal.Pause);
			}
			if (AWE_trueGlobal.Pause)
			{
				if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
				{
					Everyplay.PauseRecording();
				}
				Pause_Pause.PercentWidth = 0.12f;
				Pause_Pause.PercentHeight = 0.06f;
			}
			else
			{
				if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
				{
					Everyplay.ResumeRecording();
				}
				Pause_Pause.PercentWidth = 0.1f;
				Pause_Pause.PercentHeight = 0.05f;
			}
		}
		else
		{
			if (Pause_Sound.Action)
			{
				// Muting remembers the volume in AWE.WasSound so unmuting restores it.
				if (AWE.Volume == 0f)
				{
					AWE.SetGlobalVolume(AWE.WasSound);
				}
				else
				{
					AWE.WasSound = AWE.Volume;
					AWE.SetGlobalVolume(0f);
				}
			}
			else
			{
				if (Pause_Menu.Action)
				{
					// Leaving a room counts the match toward MultiplayerMatchPlayed, up to 3 while
					// multiplayer is locked, and saves it. With freemium options and no unlock,
					// reaching MultiplayerMatchLimit switches to render mode 1 and returns,
					// skipping the room leave and the camera handling below.
					if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
					{
						AWE_multiplayer.PlayersCount = 0;
						if (AWE_trueGlobal.MultiplayerMatchPlayed < 3 && !AWE_trueGlobal.MultiplayerUnlocked)
						{
							AWE_trueGlobal.MultiplayerMatchPlayed++;
							AWE.SAVE_int("N69J6TLR", AWE_trueGlobal.MultiplayerMatchPlayed);
						}
						if (((AWE_trueGlobal.FreemiumOptions && !AWE_trueGlobal.MultiplayerUnlocked) && (AWE_trueGlobal.MultiplayerMatchLimit - AWE_trueGlobal.MultiplayerMatchPlayed) == 0))
						{
							AWE.SetRenderMode(1);
							return;
						}
					}
					// Otherwise recording stops, render mode 2 is set and the room is left.
					if (Everyplay.IsSupported() && Everyplay.IsRecording() && AWE_trueGlobal.EveryplayOn)
					{
						Everyplay.StopRecording();
					}
					AWE.SetRenderMode(2);
					if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
					{
						PhotonNetwork.LeaveRoom();
						PhotonNetwork.Disconnect();
					}
				}
				else
				{
					// Restart stops recording, reloads through AWE.ReloadScene and logs a replay
					// event.
					if (Pause_Restart.Action)
					{
						if (Everyplay.IsSupported() && Everyplay.IsRecording() && AWE_trueGlobal.EveryplayOn)
						{
							Everyplay.StopRecording();
						}
						AWE.ReloadScene();
						Analytics.Track("Level_replay", "Level=" + A_MapPoints.PointSelected);
					}
					else
					{
						// Next applies the same match count rule as the menu button, then sets
						// render mode 4 when ReqireCredits is set, else 2.
						if (Win_next.Action)
						{
							FBLevelResultWindow.SetVisible(false);
							if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
							{
								if (AWE_trueGlobal.MultiplayerMatchPlayed < 3 && !AWE_trueGlobal.MultiplayerUnlocked)
								{
									AWE_trueGlobal.MultiplayerMatchPlayed++;
									AWE.SAVE_int("N69J6TLR", AWE_trueGlobal.MultiplayerMatchPlayed);
								}
								if (((AWE_trueGlobal.FreemiumOptions && !AWE_trueGlobal.MultiplayerUnlocked) && (AWE_trueGlobal.MultiplayerMatchLimit - AWE_trueGlobal.MultiplayerMatchPlayed) == 0))
								{
									AWE.SetRenderMode(1);
									return;
								}
							}
							if (ReqireCredits)
							{
								AWE.SetRenderMode(4);
							}
							else
							{
								AWE.SetRenderMode(2);
							}
							if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
							{
								PhotonNetwork.LeaveRoom();
								PhotonNetwork.Disconnect();
							}
						}
						else
						{
							if (Win_restart.Action)
							{
							FBLevelResultWindow.SetVisible(false);
							AWE.ReloadScene();
							}
						}
					}
				}
			}
		}
	}
	// The camera button flips FixedCamera, aligns the current zoom to the target and saves.
	if (this.CameraButton.Action)
	{
	AWE_trueGlobal.FixedCamera = !AWE_trueGlobal.FixedCamera;
	AWE.Input_Current_Zoom = AWE.Input_Target_Zoom;
	A_menu_map.SAVE();
	}
	// A zoom change decides camera mode: a larger target fixes the camera, a smaller one frees it.
	// Only a mode change aligns the zoom and saves; otherwise the two values stay apart and this
	// check runs again next frame.
	if (AWE.Input_Target_Zoom != AWE.Input_Current_Zoom)
	{
	bool wasFixed = AWE_trueGlobal.FixedCamera;
	if (AWE.Input_Target_Zoom > AWE.Input_Current_Zoom)
	{
		AWE_trueGlobal.FixedCamera = true;
	}
	else if (AWE.Input_Target_Zoom < AWE.Input_Current_Zoom)
	{
		AWE_trueGlobal.FixedCamera = false;
	}
	if (wasFixed != AWE_trueGlobal.FixedCamera)
	{
		AWE.Input_Current_Zoom = AWE.Input_Target_Zoom;
		A_menu_map.SAVE();
	}
	}
	}
}
