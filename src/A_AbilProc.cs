/*
 * Drives a single match scene from setup to the result screen. Awake, Start and CurrentGameTask
 * prepare the level: they work out the clock, the main score target, the two bonus targets and the
 * team looks from the selected level and the AWE_trueGlobal statics. Update then runs every frame:
 * it handles the pre-match countdown, the clock, ability use from the seven slots, the win or loss
 * rule of the current GameModeType, and the reward screen with its step-by-step money count. The
 * public static helpers Explosion, Sumo, SumoFAN and DestructArea push or remove scene objects.
 * For sound and effects they only raise request flags, which Update plays in a running, unpaused
 * frame. SetTeamsVisual works the same way: it only stores values, and the next Update writes them
 * into the team materials.
 */
using UnityEngine;
using Facebook.Unity;
using HeroCraft.SDK.ForwardClasses;
using HeroCraft.SDK;
using HeroCraft.SDK.Components;

/// <summary>
/// Most public GameObject, texture and GUI fields are only read here. The seven-element slot arrays
/// (AbilLabel, AbilButtons, AbilAddButtons, AbilAddLabel) are indexed by slot number minus one,
/// because InstrumentSlot counts slots from 1 to 7. Most match state lives in AWE_trueGlobal
/// statics rather than in this instance.
/// </summary>
public class A_AbilProc : MonoBehaviour 
{
	public float quickAbilCreate;
	public Texture2D XButton;
	public Texture2D BButton;
	public Texture2D YButton;
	
	/// <summary>
	/// Start sets this from the last Gate2 object found: true when its x is below 0. The
	/// gate-control ability (type 17) uses it to decide which gates follow a cursor on either half
	/// of the field.
	/// </summary>
	public static bool VerticalDivide = true;
	
	
	/// <summary>
	/// Starts at -1. The first Update in gamepad mode that finds slot button 0 visible sets it to 0
	/// and presses that button once, so a slot is already selected for pad play.
	/// </summary>
	public int currentAbilUse = -1;
	public int quickAbilX = -1;
	public int quickAbilB = -1;
	public int quickAbilY = -1;
	public AWE_guiProc_image[] AbilQuickImages = new AWE_guiProc_image[7];
	/// <summary>
	/// Pad press flag that the ability code accepts in place of a screen tap. Update clears it at
	/// the end of the unpaused input block of a running match.
	/// </summary>
	public bool BL_ButtonDown = false;
	
	/// <summary>
	/// In GamePadModeInGame.ActionOnGamePad mode, this slot number is copied into InstrumentSlot
	/// just before an ability is used. A value of -1 leaves no slot, and the use code then does
	/// nothing.
	/// </summary>
	public int InstrumentSlottemp = -1;
	
	/// <summary>
	/// True while the restore-ability or not-enough-money window is open. While it is true, slow
	/// motion runs at 0.05 instead of 0.35.
	/// </summary>
	private bool slowMoExtra = false;
	
	public AWE_window NotEnoughMoney;
	public AWE_guiProc_button NotEnoughMoneyClose;
	public AWE_window RestoreAbilityWindow;
	public AWE_guiProc_button RestoreYesBtn, RestoreNoBtn;
	private bool firstRestore = true;
	/// <summary>
	/// Zero-based slot whose + button opened the restore window. RestoreYesBtn refills this slot.
	/// </summary>
	private int restoreAbilityId = 0;
	
	private FyberPlugin.Ad rewardedVideoAd;
	
	/// <summary>
	/// Money shown as won on the result screen. It is set to calc_revard when the results open, and
	/// AddBonusMoney raises it by 20 percent.
	/// </summary>
	private int LevelMoney = 0;
	/// <summary>
	/// Star grid value of the selected level, read in Awake before a win can raise LevelsGRID.
	/// Comparing against it tells which star tiers are new on this win.
	/// </summary>
	private int levelValue = 0;
	
	public static float RememberSlow = 1f;
	
	/// <summary>
	/// Static requests polled by Update. extraMinute resumes a timed loss with one more minute, and
	/// bonusMoney pays the video bonus. Each handler clears its own flag, so each grant runs once
	/// per request.
	/// </summary>
	public static bool extraMinute = false;
	public static bool bonusMoney = false;
	public AWE_guiProc_button VideoBonusBtn;
	public AWE_guiProc_button VideoBonusIcon;
	public AWE_guiProcText VideoBonusTxt;
	
	
	
	//------------UI WINDOW-----------------//
	public AWE_guiProcText FinalScore;
	/// <summary>
	/// Floating texts for the three result stars. Once a star is revealed, AnimateStarAdd moves and
	/// fades its text.
	/// </summary>
	public AWE_guiProcText Star_1_Add, Star_2_Add, Star_3_Add;
	
	public AWE_window FBLevelResultWindow;
	public AWE_guiProcText FBFriendNullResults;
	public AWE_guiProcText[] FBFriendNames;
	public AWE_guiProc_image[] FBFriendStars;
	public AWE_guiProc_image[] FBResulSeparator;
	public Texture StarsTex3;
	public Texture StarsTex2;
	public Texture StarsTex1;
	
	/// <summary>
	/// When set, the next Update forces the pause on, ticks the pause button and clears the flag.
	/// </summary>
	private bool Pause_abilAdd = false;
	
	/// <summary>
	/// Set when the friend results have been sorted. The next result frame writes up to seven
	/// friend names into the labels and then clears it.
	/// </summary>
	private bool FBchangeNames = false;
	/// <summary>
	/// BestResultsSort and SortFriends are parallel arrays: entry i of one is the level result of
	/// entry i of the other, and the sort swaps both together.
	/// </summary>
	private int[] BestResultsSort;
	private SNUser[] SortFriends;
	public AWE_guiProc_button FBPublishButton;
	public AWE_guiProcText FBPublishButton_txt;
	public AWE_guiProcText FBPublishButton_starstxt;
	/// <summary>
	/// Stars earned this match, capped at 3. It selects the row of the share text and is the value
	/// submitted for the level. It stays 0 when no star was earned.
	/// </summary>
	private int PublishStarCount = 0;
	public AWE_guiProc_button ReplayPublish;
	public AWE_guiProcText ReplayText;
	public AWE_guiProc_image ReplayIcon;
	//------------UI WINDOW-----------------//
	
	
	
	public static void DestructArea (Vector3 pos, float radius, bool evenTurret)
	{
		// Unlike Sumo and Explosion, this compares the unsquared radius with FindDistance3D_opt.
		// Blocks in range are not destroyed; they get hidingTimer 10. Objects tagged
		// JustDestructable are destroyed. Objects tagged TheTuret are destroyed only when
		// evenTurret is true. Destroy takes effect after the current frame's updates, so the
		// arrays returned by FindGameObjectsWithTag stay usable through each loop.
		GameObject[] blocks = GameObject.FindGameObjectsWithTag("Block");
		foreach (GameObject block in blocks)
		{
			float dist = AWE.FindDistance3D_opt(pos, block.transform.position);
			
			if (dist < radius)
			{
				block.GetComponent<A_block>().hidingTimer = 10f;
			}
		}
		
		blocks = GameObject.FindGameObjectsWithTag("JustDestructable");
		foreach (GameObject block in blocks)
		{
			float dist = AWE.FindDistance3D_opt(pos, block.transform.position);
			
			if (dist < radius)
			{
				Destroy(block);
			}
		}
		
        if (evenTurret)
        {
            GameObject[] Turrets = GameObject.FindGameObjectsWithTag("TheTuret");
            foreach (GameObject Turret in Turrets)
            {
                float dist = AWE.FindDistance3D_opt(pos, Turret.transform.position);

                if (dist < radius)
                {
                    Destroy(Turret);
                }
            }
        }
	}
	
	/// <summary>
	/// Awake resets this to false. While it is true, Sumo and Explosion skip the local push on
	/// players and balls and only raise the sound flags. The ball ability also drops its ball from
	/// 2.2 instead of 0.25 above the cursor.
	/// </summary>
	public static bool IsMultiplayer = false;
	
	public AWE_guiProc_button GuardModeButton;
	public AWE_guiProc_button CameraButton;
	
	/// <summary>
	/// Ability type used in the current frame. Update resets it to -1 each frame, sets it to the
	/// ability type when one is used, and sets it to 100 when the pause button changes.
	/// </summary>
	public static int SendMultiplayerInstrument = -1;
	
	/// <summary>
	/// InstrumentSlot is the selected slot counted from 1, and -1 means none, which is why every
	/// array access subtracts one. InstrumentType is the ability type that SelectedAbilsType7 holds
	/// for that slot.
	/// </summary>
	public static int InstrumentType = -1;
	public static int InstrumentSlot = -1;
	
	/// <summary>
	/// Set by a win on level 59 whose grid value was 6. The next Win_next press then goes to render
	/// mode 4 instead of 2 and clears the flag.
	/// </summary>
	private static bool ReqireCredits = false;
	
	public AWE_window MainGameUI;
	public AudioClip Timer;
	private bool TimerSoundPlayed;
	
	/// <summary>
	/// These three fields scroll the rekl material. Every 5 seconds the phase rises by 0.1. When it
	/// passes 1, it restarts at 0 and the offset drops by a whole 1, so the offset keeps falling
	/// while the phase stays between 0 and 1.
	/// </summary>
	private float reklamaOffset;
	private float reklOfsTimer;
	private float reklamaOffsetPhase;
	public Material rekl;
	
	/// <summary>
	/// Countdown in seconds that Update lowers toward 0 and stops at 0. Nothing in this class sets
	/// it above 0.
	/// </summary>
	public static float BlockWhee;
	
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
	private bool changePrices;
	public AWE_guiProc_button WinLoseBuyExtra;
	public AWE_guiProc_button WinLoseNextExtra;
	public AWE_guiProcText ExtraBuyCost;
	/// <summary>
	/// True when a timed loss may be extended by buying time. Once the result is set, Update pauses
	/// the match and shows the offer. WinLoseNextExtra then turns the offer into a real loss.
	/// </summary>
	public static bool ExtraTime;
	private float extraTimeCostNumber;
	/// <summary>
	/// Price written into ExtraBuyCost for every language slot while the extra-time offer is shown.
	/// </summary>
	private int extraTimeCost = 150;
	private float extraTimeCostMul = 1.4f;
	
	public AudioClip StarGained;
	/// <summary>
	/// Reward screen state. starsShowed counts revealed stars (0 to 3) and stars counts earned
	/// stars. TempOutput is the number currently shown by the count-up, OutPutPhase is its stage (0
	/// to 6), Tracker is the time that both the count-up and the waits accumulate, and calc_revard
	/// is the base reward the count-up starts from.
	/// </summary>
	private int starsShowed;
	private int stars;
	private int TempOutput;
	private int OutPutPhase;
	private float Tracker;
	private int calc_revard;
	public AudioClip drrr;
	
	public GameObject kubok;
	public GameObject timer;
	public AWE_guiProcText TimerLabel;
	public GameObject TimerArrow;
	public GameObject Winner;
	public AudioClip looooser;
	public AudioClip Wheeener;
	public AudioClip Whizz;
	/// <summary>
	/// Seconds since the result was decided, counted up to 10. The result window opens after 2.5 s,
	/// and the three stars are revealed at 3, 3.25 and 3.5 s.
	/// </summary>
	public static float WinLosTimeToExit;
	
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
	/// Seconds accumulated toward the next pair of balls in GameModeType 3. Every 5 s of play it
	/// drops by 5 and may spawn two balls.
	/// </summary>
	public float KubokGenBalls;
	
	public AWE_guiProcText targetmain;
	public AWE_guiProcText targetsub1;
	public AWE_guiProcText targetsub2;
	/// <summary>
	/// State of the two bonus score targets: 0 still open, 1 reached, -1 missed. Once nonzero, the
	/// in-play check leaves them unchanged.
	/// </summary>
	private int Bonus1;
	private int Bonus2;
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
	/// Requests raised by the static helpers and played by Update, but only while the match runs
	/// and is not paused. ExplosionWhere and KickWhere keep the position of the last request.
	/// </summary>
	private static bool RequreExplosion;
	public static bool RequreWhee;
	public static Vector3 ExplosionWhere;
	private static bool RequreKick;
	private static Vector3 KickWhere;
	
	public static bool Pause;
	public AWE_guiProc_button Pause_Sound;
	public AWE_guiProc_button Pause_Menu;
	public AWE_guiProc_button Pause_Restart;
	public AWE_guiProc_button Pause_Pause;
	public AWE_window Pause_Settings;
	
	public AudioClip StartMatch;
	/// <summary>
	/// Pre-match countdown in seconds. Awake sets it to 7, and it is reset after each start so a
	/// later countdown begins from 5, or 6.1 in multiplayer.
	/// </summary>
	public static float BeginWaitTimer = 7f;
	
	public static Vector3 MultiplayerCoord;
	/// <summary>
	/// Remaining slow motion. The slow-motion ability sets it to 7. It is held at 1 while a
	/// purchase window is open, so play stays slowed behind the dialog.
	/// </summary>
	public static float turnSlowMo;
	public AWE_guiProc_image Selector;
	public Material BlockMtrlAnimate;
	private static float ofstexBlock;
	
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
	private float twistOffset;
	
	/// <summary>
	/// Sounds are picked at random from these arrays: RedCard by Random.Range(0,3), and the
	/// explosion, whee and kick arrays by their full lengths. FLAGS is indexed by country id, and
	/// ABIL by ability type.
	/// </summary>
	public AudioClip[] RedCard = new AudioClip[3];
	public Texture[] FLAGS = new Texture[40];
	
	public AWE_guiProcText[] AbilLabel = new AWE_guiProcText[7];
	public AWE_guiProc_button[] AbilButtons = new AWE_guiProc_button[7];
	public AWE_guiProc_button[] AbilAddButtons = new AWE_guiProc_button[7];
	public AWE_guiProcText[] AbilAddLabel = new AWE_guiProcText[7];
	public Texture[] ABIL = new Texture[26];
	/// <summary>
	/// Holding time for the gate ability in touch mode. One charge is taken for each full second of
	/// touch.
	/// </summary>
	private float TimerDec = 1f;
	
	public AudioClip[] ExplosionSound = new AudioClip[4];
	public AudioClip[] WheeSound = new AudioClip[6];
	public AudioClip[] KickSound = new AudioClip[4];
	
	/// <summary>
	/// Called when a slot button is pressed, so slow motion starts at once instead of waiting for a
	/// tap on the field. It acts only for type 6, only when no slow motion is running, and in pad
	/// action mode only during a pad press. It takes one charge. If the slot runs out, it dims the
	/// button in MapMenuMode 2, or with FreemiumOptions it disables the button and shows the
	/// 20-star refill button.
	/// </summary>
	private void SlowMoCheckZrazu()
    {
        if ((GamePadModeInGame.ActionOnGamePad ? BL_ButtonDown : true) && AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] > 0)
        {
            InstrumentType = AWE_trueGlobal.SelectedAbilsType7[InstrumentSlot - 1];
            if (InstrumentType == 6)
            {
                if (turnSlowMo <= 0)
                {
                    SendMultiplayerInstrument = InstrumentType;
                    turnSlowMo = 7f;
                    AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1]--;
                    
					AbilLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = 
										AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1].ToString();	
					AbilLabel[InstrumentSlot - 1].Refreh_Text_Lang();				
					
                    if (AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] == 0)
                    {
						if(AWE_trueGlobal.MapMenuMode == 2)	
                        	AbilButtons[InstrumentSlot - 1].GetComponent<AWE_gui>().OriginalColor = new Color(0.2f, 0.2f, 0.2f, 0.3f);
						else if (AWE_trueGlobal.FreemiumOptions){
							AbilButtons[InstrumentSlot - 1].Enabled = false;
							AbilAddButtons[InstrumentSlot - 1].SetVisible(true);
							AbilAddLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.Star+"20";
							AbilAddLabel[InstrumentSlot - 1].Refreh_Text_Lang();
						}
                    }
                }
            }
        }
    }
	
	/// <summary>
	/// Pushes every object with the given tag that is on the ground (fly == 0) away from pos. The
	/// radius is squared before the test against FindDistance3D_opt. The push scale is
	/// power*(radius² − dist*0.5): with radius 0.3 and dist 0.04 that is power*(0.09 − 0.02) =
	/// 0.07*power. Each hit requests a kick sound at pos, and in 2 of 10 random draws (8 or 9 from
	/// Random.Range(0,10)) also a whee sound.
	/// </summary>
	public static void Sumo (Vector3 pos, float radius, float power, string tag)
	{
		// Lowering the centre by 0.07 makes the direction from it to each player tilt upward, so
		// pushed players lift off.
		pos.y -= 0.07f;
		radius *= radius;
		GameObject[] players = GameObject.FindGameObjectsWithTag(tag);
		foreach (GameObject player in players)
		{
			if (player.GetComponent<A_PlayerAI>().fly == 0)
			{
				float dist = AWE.FindDistance3D_opt(pos, player.transform.position);
							
				if (dist < radius)
				{
					// In multiplayer only the sound requests below are raised; the local push is
					// skipped.
					if(!IsMultiplayer)
					{
						A_PlayerAI script = player.GetComponent<A_PlayerAI>();
						script.fly = 1;
						script.BlockedTime = 0.5f;
						script.ExplosionDir = player.transform.position - pos;
						Vector3.Normalize(script.ExplosionDir);
						script.ExplosionDir *= power*(radius - dist*0.5f);
						// y is scaled by 1.5 on every planet. When PlanetSelectedInSpace is not 0,
						// x and z are also halved below.
						script.ExplosionDir.y *= 1.5f;
						
						if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
						{
							script.ExplosionDir.x *= 0.5f;
							script.ExplosionDir.z *= 0.5f;
						}
					}
					if (Random.Range(0,10) > 7)
					{
						RequreWhee = true;
					}
					
					RequreKick = true;					
					KickWhere = pos;
				}
			}
		}
	}
	
	/// <summary>
	/// Same rules as Sumo, but for fans driven by A_PlayerFAN: ground check, squared radius, the
	/// 1.5 y factor, halved horizontal push when PlanetSelectedInSpace is not 0, and the same
	/// 2-in-10 whee chance.
	/// </summary>
	public static void SumoFAN (Vector3 pos, float radius, float power, string tag)
	{
		pos.y -= 0.07f;
		radius *= radius;
		GameObject[] players = GameObject.FindGameObjectsWithTag(tag);
		foreach (GameObject player in players)
		{
			if (player.GetComponent<A_PlayerFAN>().fly == 0)
			{
				float dist = AWE.FindDistance3D_opt(pos, player.transform.position);
							
				if (dist < radius)
				{
					if(!IsMultiplayer)
					{
						A_PlayerFAN script = player.GetComponent<A_PlayerFAN>();
						script.fly = 1;
						script.BlockedTime = 0.5f;
						script.ExplosionDir = player.transform.position - pos;
						Vector3.Normalize(script.ExplosionDir);
						script.ExplosionDir *= power*(radius - dist*0.5f);
						script.ExplosionDir.y *= 1.5f;
						
						if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
						{
							script.ExplosionDir.x *= 0.5f;
							script.ExplosionDir.z *= 0.5f;
						}
					}
					if (Random.Range(0,10) > 7)
					{
						RequreWhee = true;
					}
					
					RequreKick = true;					
					KickWhere = pos;
				}
			}
		}
	}
	
	/// <summary>
	/// Pushes team players, fans and balls away from pos, and optionally sets them and nearby cows
	/// burning. Code 1 counts hits toward Ach_BombsHit and Code 2 toward Ach_MeteorHit; any other
	/// code counts nothing. The effect, sound and camera shake are raised as requests, with a shake
	/// of 5, so Update creates the explosion object later.
	/// </summary>
	public static void Explosion (Vector3 pos, float radius, float power, bool BurnExplosed, int Code )
	{
		// pos2 is used only for the push direction, lowered so that blown players rise. Distances
		// are still measured from pos.
		Vector3 pos2 = pos;
		pos2.y -= 0.07f;
		radius *= radius;
		GameObject[] players = GameObject.FindGameObjectsWithTag("team1");
		foreach (GameObject player in players)
		{
			A_PlayerAI shldscript = player.GetComponent<A_PlayerAI>();
			
			// Players inside a shield ignore the blast entirely: no push, no burn and no
			// achievement count.
			if (!shldscript.InShield)
			{
				float dist = AWE.FindDistance3D_opt(pos, player.transform.position);
				
				if (dist < radius)
				{
					if(!IsMultiplayer)
					{
						A_PlayerAI script = player.GetComponent<A_PlayerAI>();
						script.fly = 1;
						// BlockedTime 0 here, against 0.5 in Sumo. Each hit adds 0.5 to Burning
						// when BurnExplosed is set.
						script.BlockedTime = 0f;
						if (BurnExplosed) script.Burning += 0.5f;
						script.ExplosionDir = player.transform.position - pos2;
						Vector3.Normalize(script.ExplosionDir);
						script.ExplosionDir *= power*(radius - dist*0.5f);
						
						if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
						{
							script.ExplosionDir.x *= 0.5f;
							script.ExplosionDir.z *= 0.5f;
						}
						else
						{
							// On the ground planet (PlanetSelectedInSpace 0) lift is scaled by
							// 1.7. Elsewhere only x and z are halved.
							script.ExplosionDir.y *= 1.7f;
						}
					}
					// 4 of 10 draws (6 to 9) request a whee sound, against 2 of 10 in Sumo.
					if (Random.Range(0,10) > 5)
					{
						RequreWhee = true;
					}
					
					if (Code == 1)
					AWE_trueGlobal.Ach_BombsHit ++;
					else if (Code == 2)
					AWE_trueGlobal.Ach_MeteorHit ++;
				}
			}
		}
		players = GameObject.FindGameObjectsWithTag("team2");
		foreach (GameObject player in players)
		{
			A_PlayerAI shldscript = player.GetComponent<A_PlayerAI>();
			
			if (!shldscript.InShield)
			{
				float dist = AWE.FindDistance3D_opt(pos, player.transform.position);
				
				if (dist < radius)
				{
					if(!IsMultiplayer)
					{
						A_PlayerAI script = player.GetComponent<A_PlayerAI>();
						script.fly = 1;
						script.BlockedTime = 0f;
						if (BurnExplosed) script.Burning += 0.5f;
						script.ExplosionDir = player.transform.position - pos2;
						Vector3.Normalize(script.ExplosionDir);
						script.ExplosionDir *= power*(radius - dist*0.5f);
						
						if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
						{
							script.ExplosionDir.x *= 0.5f;
							script.ExplosionDir.z *= 0.5f;
						}
						else
						{
							script.ExplosionDir.y *= 1.7f;
						}
					}
					if (Random.Range(0,10) > 5)
					{
						RequreWhee = true;
					}
					
					if (Code == 1)
					AWE_trueGlobal.Ach_BombsHit ++;
					else if (Code == 2)
					AWE_trueGlobal.Ach_MeteorHit ++;
				}
			}
		}
		
		// Fans are pushed even in multiplayer and have no shield check. They request a whee in
		// only 1 of 10 draws (a 9).
		GameObject[] FANS = GameObject.FindGameObjectsWithTag("FAN1");
		foreach (GameObject FAN in FANS)
		{
			float dist = AWE.FindDistance3D_opt(pos, FAN.transform.position);
			
			if (dist < radius)
			{
				A_PlayerFAN script = FAN.GetComponent<A_PlayerFAN>();
				script.fly = 1;
				script.BlockedTime = 0f;
				if (BurnExplosed) script.Burning += 0.5f;
				script.ExplosionDir = FAN.transform.position - pos2;
				Vector3.Normalize(script.ExplosionDir);
				script.ExplosionDir *= power*(radius - dist*0.5f);
				
				if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
				{
					script.ExplosionDir.x *= 0.5f;
					script.ExplosionDir.z *= 0.5f;
				}
				else
				{
					script.ExplosionDir.y *= 1.7f;
				}
				
				if (Random.Range(0,10) > 8)
				{
					RequreWhee = true;
				}
				
				if (Code == 1)
					AWE_trueGlobal.Ach_BombsHit ++;
				else if (Code == 2)
					AWE_trueGlobal.Ach_MeteorHit ++;
			}
		}
		
		FANS = GameObject.FindGameObjectsWithTag("FAN2");
		foreach (GameObject FAN in FANS)
		{
			float dist = AWE.FindDistance3D_opt(pos, FAN.transform.position);
			
			if (dist < radius)
			{
				A_PlayerFAN script = FAN.GetComponent<A_PlayerFAN>();
				script.fly = 1;
				script.BlockedTime = 0f;
				if (BurnExplosed) script.Burning += 0.5f;
				script.ExplosionDir = FAN.transform.position - pos2;
				Vector3.Normalize(script.ExplosionDir);
				script.ExplosionDir *= power*(radius - dist*0.5f);
				
				
				if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
				{
					script.ExplosionDir.x *= 0.5f;
					script.ExplosionDir.z *= 0.5f;
				}
				else
				{
					script.ExplosionDir.y *= 1.7f;
				}
				
				if (Random.Range(0,10) > 8)
				{
					RequreWhee = true;
				}
				
				if (Code == 1)
					AWE_trueGlobal.Ach_BombsHit ++;
				else if (Code == 2)
					AWE_trueGlobal.Ach_MeteorHit ++;
			}
		}
		
		if(!IsMultiplayer)
		{
			// Balls are pushed only in single-player. The direction is scaled by 1.2 and the
			// strength by power*0.75*(radius² − dist*0.5).
			GameObject[] Balls = GameObject.FindGameObjectsWithTag("Ball");
			foreach (GameObject Ball in Balls)
			{
				float dist = AWE.FindDistance3D_opt(pos, Ball.transform.position);
				
				if (dist < radius)
				{
					A_Ball script = Ball.GetComponent<A_Ball>();
					script.Dir = (Ball.transform.position - pos2)*1.2f;
					Vector3.Normalize(script.Dir);
					
					if (BurnExplosed) script.Burning += 0.5f;
					
					script.Dir *= power*0.75f*(radius - dist*0.5f);
				}
			}
		}
		
		// Cows in range are not pushed, only set burning when BurnExplosed is true.
		GameObject[] Cows = GameObject.FindGameObjectsWithTag("Cow");
		foreach (GameObject Cow in Cows)
		{
			float dist = AWE.FindDistance3D_opt(pos, Cow.transform.position);
			
			if (dist < radius)
			{
				A_Cow script = Cow.GetComponent<A_Cow>();
				
				if (BurnExplosed) script.Burning += 0.5f;
			}
		}
		
		RequreExplosion = true;
		ExplosionWhere = pos;
		AWE.CamShakeOnce(5f);
	}
	
	/// <summary>
	/// Makes the two teams' country ids look different by stepping one of them. A pair clashes when
	/// the ids are equal or both fall in the same listed group. Each of the three attempts moves
	/// the chosen team one step: ids above 15 go down and others go up. For example, team1 20 and
	/// team2 24 are both in the first group, so team2 becomes 23, which is in the third group, and
	/// the pair stops clashing. After three attempts the pair may still clash.
	/// </summary>
	public static void CheckTeamVisualCompatiblity (bool change_Team1, ref int team1, ref int team2)
	{
		for (int attempt = 0; attempt < 3; attempt ++)
			{
				if (team1 == team2 ||
					AWE.In(team1, new int[] {0, 20, 24, 26, 28}) && AWE.In(team2, new int[] {0, 20, 24, 26, 28}) ||
					AWE.In(team1, new int[] {1, 4, 6, 7, 16, 18, 25, 30}) && AWE.In(team2, new int[] {1, 4, 6, 7, 16, 18, 25, 30}) ||
					AWE.In(team1, new int[] {8, 9, 11, 13, 19, 27, 23, 29}) && AWE.In(team2, new int[] {8, 9, 11, 13, 19, 27, 23, 29}) ||
					AWE.In(team1, new int[] {36, 37}) && AWE.In(team2, new int[] {36, 37}) ||
					AWE.In(team1, new int[] {12, 29}) && AWE.In(team2, new int[] {12, 29})
					)
				{
					if (change_Team1)
					{
						if (team1 > 15)
							{ team1 -= 1;}
						else
							{ team1 += 1;}
					}
					else 
					{
						if (team2 > 15)
							{ team2 -= 1;}
						else
							{ team2 += 1;}
					}
				}
			}
	}
	
	private static bool UpdateVisual = false;

	private static int _team1_cntry;
	private static int _team1_hat;
	private static int _team2_cntry;
	private static int _team2_hat;
	

    /// <summary>
    /// Stores the countries and hats and raises UpdateVisual; the next Update applies them to the
    /// materials and players. A country of -1 becomes 0 for team1 and 2 for team2. When
    /// PlanetSelectedInSpace is not 0, both hats become -1, which the Update code treats as no hat.
    /// </summary>
    public static void SetTeamsVisual(int team1_cntry, int team1_hat, int team2_cntry, int team2_hat)
    {
        UpdateVisual = true;

		_team1_cntry = team1_cntry;
		if (_team1_cntry == -1) _team1_cntry = 0;
		
		_team1_hat = team1_hat;
		
		_team2_cntry = team2_cntry;
		if (_team2_cntry == -1) _team2_cntry = 2;
		
		_team2_hat = team2_hat;
		
		if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
		{
			_team1_hat = -1;
			_team2_hat = -1;
		}
    }
	
	/// <summary>
	/// Callback passed to FB.FeedShare. The share result is not examined.
	/// </summary>
	protected void HandleResult(IResult result)
    {
    }
	
	
	/// <summary>
	/// Update calls this again when AWE_trueGlobal.AwakeGame is set, so every step here must be
	/// safe to repeat. It places four flags, which means a second run adds four more. It also
	/// captures levelValue before any win changes the grid.
	/// </summary>
	private void Awake ()
	{
		// FB.Init is called only when the Facebook SDK is not yet initialized, so re-entering the
		// scene does not initialize it twice.
		if (!FB.IsInitialized) 
		{
			FB.Init();
        }
		
		Monetiz_Window_FREEMIUM.adVideoStart = false;
		
		CoreCmp.SDKDraw = false;
		
		if (AWE_trueGlobal.MapMenuMode == 2)
			Pause_Pause.GetComponent<AWE_gui>().SetVisible(false);
		
		levelValue = AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected];
		
		ExtraTime = false;
		
		AWE_trueGlobal.PhotonMaster = false;
		
		// Recording starts here only outside MapMenuMode 2; in that mode it starts when the
		// multiplayer countdown ends. The replay controls are hidden only when recording is
		// unsupported or turned off.
		if (Everyplay.IsSupported() && AWE_trueGlobal.MapMenuMode != 2 && AWE_trueGlobal.EveryplayOn)
		{			
			Everyplay.SetLowMemoryDevice(true);
			Everyplay.StartRecording();
		}
		else 
		{
			if (!(Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn))
			{
				ReplayPublish.GetComponent<AWE_gui>().SetVisible(false);
				ReplayText.SetVisible(false);
				ReplayIcon.GetComponent<AWE_gui>().SetVisible(false);	
			}
		}
		
		// A negative FBSocial hides the share button together with its two labels.
		if (AWE_trueGlobal.FBSocial < 0)
		{
			FBPublishButton.GetComponent<AWE_gui>().SetVisible(false);
			FBPublishButton_txt.SetVisible(false);
			FBPublishButton_starstxt.SetVisible(false);
		}
		
		// Freemium campaign levels show the 500 and 1000 target icons. Update later swaps them for
		// the Done or Fail textures.
		if(AWE.Freemium && AWE_trueGlobal.MapMenuMode == 0)
		{		
			target1.GetComponent<GUITexture>().texture = Target500;
			target2.GetComponent<GUITexture>().texture = Target1000;
		}
		
		Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
		
		IsMultiplayer = false;
		AWE_trueGlobal.ChWin = false;

		BeginWaitTimer = 7;
		// Clamps the stored ability points to MaxAbilsSum.
		if(AWE_trueGlobal.CurrentAbilPoints > AWE_trueGlobal.MaxAbilsSum)
		{
			AWE_trueGlobal.CurrentAbilPoints = AWE_trueGlobal.MaxAbilsSum;
		}
		

		AWE_trueGlobal.happyTeam1 = 0;
		AWE_trueGlobal.happyTeam2 = 0;
		
		AWE_trueGlobal.Guard_team1 = false;
		AWE_trueGlobal.Guard_team2 = false;
		
		// The cup object exists only in GameModeType 3. Flags stand at x = ±1.245 and ±0.965 in
		// other modes, and along x = −1.79 at z = ±0.78 and ±1.0 in mode 3.
		kubok.SetActive(AWE_trueGlobal.GameModeType == 3);
		
		if (AWE_trueGlobal.GameModeType != 3)
		{
			Instantiate(FlagTeam1Pref, new Vector3(1.245f, 0.401f, -1.0935f), Quaternion.Euler(-90f, 0,0));
			Instantiate(FlagTeam1Pref, new Vector3(0.965f, 0.401f, -1.0935f), Quaternion.Euler(-90f, 0,0));
			Instantiate(FlagTeam2Pref, new Vector3(-1.245f, 0.401f, -1.0935f), Quaternion.Euler(-90f, 0,0));
			Instantiate(FlagTeam2Pref, new Vector3(-0.965f, 0.401f, -1.0935f), Quaternion.Euler(-90f, 0,0));
		}
		else
		{
			Instantiate(FlagTeam1Pref, new Vector3(-1.79f, 0.401f, -0.7767f), Quaternion.Euler(-90f, 0,0));
			Instantiate(FlagTeam1Pref, new Vector3(-1.79f, 0.401f, -1.0033f), Quaternion.Euler(-90f, 0,0));
			Instantiate(FlagTeam2Pref, new Vector3(-1.79f, 0.401f, 0.7767f), Quaternion.Euler(-90f, 0,0));
			Instantiate(FlagTeam2Pref, new Vector3(-1.79f, 0.401f, 1.0033f), Quaternion.Euler(-90f, 0,0));
		}
		
		// PlanetSelectedInSpace 3 uses the blue texture for both team materials, other nonzero
		// planets use Space_yes, and 0 uses Space_no.
		if (AWE_trueGlobal.PlanetSelectedInSpace != 0)
		{
			if (AWE_trueGlobal.PlanetSelectedInSpace == 3)
			{
				Team1_Mtrl.mainTexture = Space_yes_blue;
				Team2_Mtrl.mainTexture = Space_yes_blue;
			}
			else
			{
				Team1_Mtrl.mainTexture = Space_yes;
				Team2_Mtrl.mainTexture = Space_yes;
			}
		}
		else
		{
			Team1_Mtrl.mainTexture = Space_no;
			Team2_Mtrl.mainTexture = Space_no;
		}
	}
	
	/// <summary>
	/// Picks which task caption and icon are shown for the current GameModeType and rolls the bonus
	/// score targets. For GameModeType 1 it also rolls the main target. t_type is column 1 of the
	/// level's TournamentTypeTime row, and most ranges scale with t_type+1. Start reconciles and
	/// clamps the rolled numbers afterwards.
	/// </summary>
	private void CurrentGameTask ()
	{
		int t_type = AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1];
		
		byTime.SetVisible(false);
		Zakaz.SetVisible(false);
		ZakazText.SetVisible(false);
		Otriv.SetVisible(false);
		byTime.SetVisible(false);
		CleanSheet.SetVisible(false);
		Draw.SetVisible(false);
		Lose.SetVisible(false);
		Fireballs.SetVisible(false);
		SpeedPlayers.SetVisible(false);
		Targ1.SetVisible(false);
		Targ2.SetVisible(false);
		Targ3.SetVisible(false);
		Targ4.SetVisible(false);
		Targ5.SetVisible(false);
		Targ6.SetVisible(false);
		Targ7.SetVisible(false);
		Targ8.SetVisible(false);
		
		// Exact-score mode. The caption's "~" marks become line breaks.
		if (AWE_trueGlobal.GameModeType == 1)
		{
			Targ2.SetVisible(true);
			Targ2.TextLANG[AWE.LANG] = Targ2.TextLANG[AWE.LANG].Replace("~", "\n");
			Targ2.Refreh_Text_Lang();
			Zakaz.SetVisible(true);
			ZakazText.SetVisible(true);

			int max_points = 0;
			
			// Integer Random.Range excludes its upper bound, so max_points is 3 to 5 on levels up
			// to 20, 4 to 6 up to 40, and 5 to 7 after that.
			if (A_MapPoints.PointSelected <= 20) max_points = Random.Range(3, 6);
			else if (A_MapPoints.PointSelected <= 40) max_points = Random.Range(4, 7);
			else 										max_points = Random.Range(5, 8);

			AWE_trueGlobal.team1_TargPoints = Random.Range(1, max_points);
			AWE_trueGlobal.team2_TargPoints = max_points - AWE_trueGlobal.team1_TargPoints;
			
			// The swap keeps team1's target at least team2's. With max_points 5 and a roll of 2,
			// team2 gets 3, so the targets become 3:2.
			if (AWE_trueGlobal.team1_TargPoints < AWE_trueGlobal.team2_TargPoints)
			{
				AWE_trueGlobal.team1_TargPoints = AWE_trueGlobal.team2_TargPoints;
				AWE_trueGlobal.team2_TargPoints = max_points - AWE_trueGlobal.team1_TargPoints;
				
			}
			
			// For 3:2 the first bonus is round(0.96):round(0.64) = 1:1. The second bonus crosses
			// over, round(2*0.52):round(3*0.52) = 1:2, because team1's second bonus is taken from
			// team2's target and the other way round.
			AWE_trueGlobal.team1_TargSmall1 = Mathf.RoundToInt(AWE_trueGlobal.team1_TargPoints*0.32f);
			AWE_trueGlobal.team2_TargSmall1 = Mathf.RoundToInt(AWE_trueGlobal.team2_TargPoints*0.32f);
			
			AWE_trueGlobal.team1_TargSmall2 = Mathf.RoundToInt(AWE_trueGlobal.team2_TargPoints*0.52f);
			AWE_trueGlobal.team2_TargSmall2 = Mathf.RoundToInt(AWE_trueGlobal.team1_TargPoints*0.52f);
		}
		else if (AWE_trueGlobal.GameModeType == 0 ||
				AWE_trueGlobal.GameModeType == 4 ||
				AWE_trueGlobal.GameModeType == 5
				)
		{
			if(AWE_trueGlobal.GameModeType == 4)
			{
				Targ4.SetVisible(true);
				CleanSheet.SetVisible(true);
				// Clean-sheet mode: team2's bonus targets are 0. With t_type 2, the first bonus is
				// rolled from 2.4 to 4.9 and the second from 4.9 to 7.9, then rounded.
				AWE_trueGlobal.team1_TargSmall1 = Mathf.RoundToInt(Random.Range((t_type+1)*0.8f, (t_type+1)*1.3f+1));
				AWE_trueGlobal.team2_TargSmall1 = 0;
				
				AWE_trueGlobal.team1_TargSmall2 = Mathf.RoundToInt(Random.Range((t_type+1)*1.3f+1, (t_type+1)*2.3f+1));
				AWE_trueGlobal.team2_TargSmall2 = 0;
			}
			else if(AWE_trueGlobal.GameModeType == 5)
			{
				Targ5.SetVisible(true);
				Draw.SetVisible(true);
				// Draw mode: both teams get independent bonus targets. Start still forces team2's
				// second target above its first.
				AWE_trueGlobal.team1_TargSmall1 = Mathf.RoundToInt(Random.Range((0), (t_type+1)*0.7f));
				AWE_trueGlobal.team2_TargSmall1 = Mathf.RoundToInt(Random.Range((1), (t_type+1)*1f));
				
				AWE_trueGlobal.team1_TargSmall2 = Mathf.RoundToInt(Random.Range((t_type+1)*0.7f, (t_type+1)*1.6f));
				AWE_trueGlobal.team2_TargSmall2 = Mathf.RoundToInt(Random.Range((t_type+1)*0.7f, (t_type+1)*1.6f));
			}
			else
			{
				// Timed mode 0 has the lowest ranges. byTime shows that the clock decides the
				// match.
				Targ1.SetVisible(true);
				AWE_trueGlobal.team1_TargSmall1 = Mathf.RoundToInt(Random.Range((t_type+1)*0.2f, (t_type+1)*0.8f));
				AWE_trueGlobal.team2_TargSmall1 = Mathf.RoundToInt(Random.Range(((0)), (t_type+1)*0.7f));
				
				AWE_trueGlobal.team1_TargSmall2 = Mathf.RoundToInt(Random.Range((t_type+1)*0.4f, (t_type+1)*1.7f));
				AWE_trueGlobal.team2_TargSmall2 = Mathf.RoundToInt(Random.Range((t_type+1)*0.6f, (t_type+1)*1.7f));
				byTime.SetVisible(true);
			}
		}
		else if (AWE_trueGlobal.GameModeType == 6)
		{
			Targ6.SetVisible(true);
			Lose.SetVisible(true);
			
			// The number of goals team1 must lose by. Integer Random.Range gives 3 to 5, 4 to 6 or
			// 5 to 7 by level band, and the value replaces the "@" in the caption.
			if (A_MapPoints.PointSelected <= 20) AWE_trueGlobal.lose_diff = Mathf.RoundToInt(Random.Range(3, 6));
			else if (A_MapPoints.PointSelected <= 40) AWE_trueGlobal.lose_diff = Mathf.RoundToInt(Random.Range(4, 7));
			else 										AWE_trueGlobal.lose_diff = Mathf.RoundToInt(Random.Range(5, 8));
			
			Targ6.TextLANG[AWE.LANG] = Targ6.TextLANG[AWE.LANG] .Replace("@", AWE_trueGlobal.lose_diff.ToString());
			
			// Mode 6 scales by t_type and adds 1 afterwards, so even t_type 0 gives bonus targets
			// of at least 1 before rounding.
			AWE_trueGlobal.team1_TargSmall1 = Mathf.RoundToInt(Random.Range((t_type)*0.2f, (t_type)*0.8f)+1);
			AWE_trueGlobal.team2_TargSmall1 = Mathf.RoundToInt(Random.Range(((0)), (t_type)*0.7f)+1);
			
			AWE_trueGlobal.team1_TargSmall2 = Mathf.RoundToInt(Random.Range((t_type)*0.4f, (t_type)*1.3f)+1);
			AWE_trueGlobal.team2_TargSmall2 = Mathf.RoundToInt(Random.Range((t_type)*1f, (t_type)*2f)+1);
		}
		
		else if (AWE_trueGlobal.GameModeType == 7)
		{
			Targ7.SetVisible(true);
			Fireballs.SetVisible(true);
			
			// The fireball goal follows the level's time code. Code 703 gives (3)/2 + 1.5 = 3
			// minutes, so fireball_need = round(24/1.5) = 16. Code 700 gives 1.5 minutes and 8
			// fireballs.
			float minutes = (AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][3] - 700)/2f + 1.5f;
			
			AWE_trueGlobal.fireball_need = Mathf.RoundToInt((8 * minutes)/1.5f);
			Targ7.TextLANG[AWE.LANG] = Targ7.TextLANG[AWE.LANG].Replace("@", AWE_trueGlobal.fireball_need.ToString());
			
			AWE_trueGlobal.team1_TargSmall1 = Mathf.RoundToInt(Random.Range((t_type+1)*0.2f, (t_type+1)*0.8f));
			AWE_trueGlobal.team2_TargSmall1 = Mathf.RoundToInt(Random.Range(((0)), (t_type+1)*0.7f));
			
			AWE_trueGlobal.team1_TargSmall2 = Mathf.RoundToInt(Random.Range((t_type+1)*0.4f, (t_type+1)*1.7f));
			AWE_trueGlobal.team2_TargSmall2 = Mathf.RoundToInt(Random.Range((t_type+1)*0.6f, (t_type+1)*1.7f));
		}
		
		else if (AWE_trueGlobal.GameModeType == 8)
		{
			Targ8.SetVisible(true);
			SpeedPlayers.SetVisible(true);
			
			AWE_trueGlobal.speedPl_count = 0;

			// Depends on min/sec having been set by Start before this call. Example: 2:30 gives
			// minutes = 2.5, so speedPl_need = 50. Any non-zero seconds count as half a minute.
			float minutes = AWE_trueGlobal.min;
			if (AWE_trueGlobal.sec > 0) minutes += 0.5f;
			
			AWE_trueGlobal.speedPl_need = Mathf.RoundToInt(20 * minutes);
			Targ8.TextLANG[AWE.LANG] = Targ8.TextLANG[AWE.LANG].Replace("@", AWE_trueGlobal.speedPl_need.ToString());
			
			AWE_trueGlobal.team1_TargSmall1 = Mathf.RoundToInt(Random.Range((t_type+1)*0.2f, (t_type+1)*0.8f));
			AWE_trueGlobal.team2_TargSmall1 = Mathf.RoundToInt(Random.Range(((0)), (t_type+1)*0.7f));
			
			AWE_trueGlobal.team1_TargSmall2 = Mathf.RoundToInt(Random.Range((t_type+1)*0.4f, (t_type+1)*1.7f));
			AWE_trueGlobal.team2_TargSmall2 = Mathf.RoundToInt(Random.Range((t_type+1)*0.6f, (t_type+1)*1.7f));			
		}
		else if (AWE_trueGlobal.GameModeType == 3)
		{

			// Cup mode (GameModeType 3) uses the widest ranges. Team2's first bonus may roll as
			// low as 0.
			Targ1.SetVisible(true);
			
			AWE_trueGlobal.team1_TargSmall1 = Mathf.RoundToInt(Random.Range((t_type+1)*0.4f, (t_type+1)*1.2f));
			AWE_trueGlobal.team2_TargSmall1 = Mathf.RoundToInt(Random.Range(0, (t_type+1)*1f));
			
			AWE_trueGlobal.team1_TargSmall2 = Mathf.RoundToInt(Random.Range((t_type+1)*0.7f, (t_type+1)*2.2f));
			AWE_trueGlobal.team2_TargSmall2 = Mathf.RoundToInt(Random.Range((t_type+1)*1f, (t_type+1)*2.2f));
			
			byTime.SetVisible(true);
		}
		else 
		{
			// Any other mode, including GameModeType 2, uses fixed integer ranges: first bonus
			// 0..3 : 1..3 and second 3..6 : 4..5. The Otriv icon is shown.
			Targ3.SetVisible(true);
			AWE_trueGlobal.team1_TargSmall1 = Random.Range(0, 4);
			AWE_trueGlobal.team2_TargSmall1 = Random.Range(1, 4);
			
			AWE_trueGlobal.team1_TargSmall2 = Random.Range(3, 7);
			AWE_trueGlobal.team2_TargSmall2 = Random.Range(4, 6);
			Otriv.SetVisible(true);
		}
	}
	
	/// <summary>
	/// Grants the bought extra minute: clears the result, sets the clock to one minute, closes the
	/// offer and unpauses. sec is left unchanged, so any seconds left at the time also remain.
	/// </summary>
	private void AddExtraMinute()
	{
		if(extraMinute)
		{	
			Analytics.Track("Extra_time", "Level="+A_MapPoints.PointSelected);
			Pause_Pause.GetComponent<AWE_gui>().SetVisible(true);
			ExtraTime = false;
			AWE_trueGlobal.WinLose = 0;
			AWE_trueGlobal.min = 1;
			WinLoseExtra.SetVisible(false);
			AWE_trueGlobal.Pause = false;
			
			if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
			{
				Everyplay.ResumeRecording();
			}
			
			timer.SetActive(true);
			TimerLabel.SetVisible(true);
			extraMinute = false;
		}
	}
	
	/// <summary>
	/// Pays the video bonus once: 20 percent of LevelMoney, rounded. With LevelMoney 1500 the
	/// player gets 300, LevelMoney becomes 1800, and result phase 6 then shows the total 300
	/// higher. The bonus controls are hidden only when all three references are assigned.
	/// </summary>
	private void AddBonusMoney()
	{
		if(bonusMoney)
		{
			if(VideoBonusBtn != null && VideoBonusTxt != null && VideoBonusIcon != null)
			{
				VideoBonusBtn.GetComponent<AWE_gui>().SetVisible(false);
				VideoBonusIcon.GetComponent<AWE_gui>().SetVisible(false);
				VideoBonusTxt.gameObject.SetActive(false);
			}
			
			bonusMoney = false;
			AWE_trueGlobal.ChangeMoney(Mathf.RoundToInt(LevelMoney*0.2f));
			Natives.ShowPopUp("+" + Mathf.RoundToInt(LevelMoney*0.2f).ToString() +"$\n\n\n");
			LevelMoney += Mathf.RoundToInt(LevelMoney*0.2f);
			Analytics.Track("Extra_cash", "Level="+A_MapPoints.PointSelected);
		}
	}

	/// <summary>
	/// Runs after Awake. It rolls the opponent's look, resets the achievement counters and slot
	/// counts, sets the clock from the level's time code, and then calls CurrentGameTask. After
	/// that it reconciles the target numbers so the main and bonus targets agree, and writes them
	/// into the labels.
	/// </summary>
	void Start () 
	{
		// Only MapMenuMode 2 keeps running in the background, so a networked match is not stopped
		// when the app loses focus.
		if(AWE_trueGlobal.MapMenuMode == 2)
			Application.runInBackground = true;
		else
			Application.runInBackground = false;
		
		GuardModeButton.SetCheced(false);
		
		AWE_trueGlobal.Ach_CowsInUfoCnt = 0;
		AWE_trueGlobal.Ach_CowsGoals = 0;
		AWE_trueGlobal.Ach_BombsHit = 0;
		AWE_trueGlobal.Ach_MeteorHit = 0;
		AWE_trueGlobal.Ach_PortalBallOnly = 0;
		AWE_trueGlobal.Ach_Resheto = 0;
				
		// Without local multiplayer the opponent is random: Random.Range(0,39) gives a country id
		// from 0 to 38. Outside MapMenuMode 2 it is re-rolled until it differs from team1's, and
		// then CheckTeamVisualCompatiblity may step it further.
		if (!AWE_trueGlobal.LocalMP)
		{
			AWE_trueGlobal.CountrySelectedTeam2 = UnityEngine.Random.Range(0,39);
			
			if(AWE_trueGlobal.MapMenuMode != 2)
			while (AWE_trueGlobal.CountrySelectedTeam1 == AWE_trueGlobal.CountrySelectedTeam2) 
			AWE_trueGlobal.CountrySelectedTeam2 = UnityEngine.Random.Range(0,39);
			
			A_AbilProc.CheckTeamVisualCompatiblity (false, ref AWE_trueGlobal.CountrySelectedTeam1, ref AWE_trueGlobal.CountrySelectedTeam2);

			// Hats are rolled from -7 to 6. Every negative roll ends as -1 at the last check
			// below, so half the 14 outcomes give no hat before the country lists are applied.
			AWE_trueGlobal.hatSelectedTeam2 = UnityEngine.Random.Range(-7, 7);
			if(AWE_trueGlobal.MapMenuMode != 2)
			while (AWE_trueGlobal.hatSelectedTeam1 == AWE_trueGlobal.hatSelectedTeam2) 
			AWE_trueGlobal.hatSelectedTeam2 = UnityEngine.Random.Range(-7, 7);
			
			// Each listed hat and country combination falls back to -1, which removes the hat for
			// that opponent.
			if (AWE_trueGlobal.hatSelectedTeam2 == 0 && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[] {2, 3, 4, 5, 6, 11, 14, 15, 16, 17, 20,21, 24, 27, 28, 29,  33, 36, 37, 38, 39})) {AWE_trueGlobal.hatSelectedTeam2 = -1;}
			if (AWE_trueGlobal.hatSelectedTeam2 == 1 && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[] {5, 13, 14, 15, 17, 24, 25, 37, 36	})) {AWE_trueGlobal.hatSelectedTeam2 = -1;}
			if (AWE_trueGlobal.hatSelectedTeam2 == 2 && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[] {2, 3, 5, 6, 7, 10, 11, 12, 13, 14, 15, 16, 17, 19, 20, 24, 25, 27, 28, 37, 36})) {AWE_trueGlobal.hatSelectedTeam2 = -1;}
			if (AWE_trueGlobal.hatSelectedTeam2 == 3 && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[] {2, 3, 5, 6, 7, 8, 9, 10, 12, 14, 15, 16, 17, 21, 22, 23, 24, 25, 26, 27, 28, 38})) {AWE_trueGlobal.hatSelectedTeam2 = -1;}
			if (AWE_trueGlobal.hatSelectedTeam2 == 4 && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[] {0, 1, 2, 3, 5, 6, 7, 8, 9, 11, 12, 13, 15, 16, 18, 19, 20, 21, 22, 23, 24, 26, 28})) {AWE_trueGlobal.hatSelectedTeam2 = -1;}
			if (AWE_trueGlobal.hatSelectedTeam2 == 5 && AWE.In(AWE_trueGlobal.CountrySelectedTeam2, new int[] {0, 1, 2, 3, 5, 6, 9, 11, 14, 16, 17, 18, 20, 21, 22, 23, 24, 26, 27})) {AWE_trueGlobal.hatSelectedTeam2 = -1;}
			if (AWE_trueGlobal.hatSelectedTeam2 < -1) {AWE_trueGlobal.hatSelectedTeam2 = -1;}
			
			// MapMenuMode 2 mirrors team1's country, hat and eyes onto team2.
			if(AWE_trueGlobal.MapMenuMode == 2)
			{
				AWE_trueGlobal.CountrySelectedTeam2 = AWE_trueGlobal.CountrySelectedTeam1;
				AWE_trueGlobal.hatSelectedTeam2 = AWE_trueGlobal.hatSelectedTeam1;
				AWE_trueGlobal.eyeSelectedTeam2 = AWE_trueGlobal.eyeSelectedTeam1;
			}
			else AWE_trueGlobal.eyeSelectedTeam2 = -1;
		}
		
		A_AbilProc.SetTeamsVisual (AWE_trueGlobal.CountrySelectedTeam1, AWE_trueGlobal.hatSelectedTeam1, AWE_trueGlobal.CountrySelectedTeam2, AWE_trueGlobal.hatSelectedTeam2);
		
		KubokGenBalls = 0;
		
		// Each slot's charges are reset from SelectedAbilsCountSaveOnStart7, and the types and
		// counts are copied into the Restore arrays.
		for (int c = 0; c < AWE_trueGlobal.SLOTS; c ++)
		{
			AWE_trueGlobal.RestoreAbils[c] = AWE_trueGlobal.SelectedAbilsType7[c];
			AWE_trueGlobal.SelectedAbilsCount7[c] = AWE_trueGlobal.RestoreAbilsCount[c] = AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[c];  
			AbilLabel[c].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount7[c].ToString();	
			AbilLabel[c].Refreh_Text_Lang();
		}
		
		// Starts the match at normal speed; turnSlowMo 0 means no slow motion is pending.
		AWE.SetSlowMo(1f, 100f);
		
		turnSlowMo = 0f;
		
		AWE_trueGlobal.team1_points = 0;
		AWE_trueGlobal.team2_points = 0;
		
		AWE_trueGlobal.WinLose = 0;
		Bonus1 = 0;
		Bonus2 = 0;
		
		AWE_trueGlobal.BeginMatch = false;
		// Only modes 0 and 3 through 8 have a clock. Modes 1 and 2 end on score alone.
		timer.SetActive(	AWE_trueGlobal.GameModeType == 0 ||
							AWE_trueGlobal.GameModeType == 3 ||
							AWE_trueGlobal.GameModeType == 4 ||
							AWE_trueGlobal.GameModeType == 5 ||	
							AWE_trueGlobal.GameModeType == 6 ||	
							AWE_trueGlobal.GameModeType == 7 ||	
							AWE_trueGlobal.GameModeType == 8
						);
		TimerLabel.SetVisible(
								AWE_trueGlobal.GameModeType == 0 ||
								AWE_trueGlobal.GameModeType == 3 ||
								AWE_trueGlobal.GameModeType == 4 ||
		AWE_trueGlobal.GameModeType == 5 ||	
								AWE_trueGlobal.GameModeType == 6 ||
								AWE_trueGlobal.GameModeType == 7 ||	
								AWE_trueGlobal.GameModeType == 8);
		int t_type = AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1];
		if (	AWE_trueGlobal.GameModeType == 0 ||
				AWE_trueGlobal.GameModeType == 3 ||
				AWE_trueGlobal.GameModeType == 4 || 
				AWE_trueGlobal.GameModeType == 5 ||	
				AWE_trueGlobal.GameModeType == 6 ||	
				AWE_trueGlobal.GameModeType == 7 ||	
				AWE_trueGlobal.GameModeType == 8)
		{
			if(AWE_trueGlobal.MapMenuMode == 0)
			{
				if (AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 6  || AWE_trueGlobal.GameModeType == 5 || AWE_trueGlobal.GameModeType == 4)
				{
					float timeCode = AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][3];
					
					// Time codes 700 to 799 encode half-minute steps. 700 gives min 1 + round(0.1)
					// = 1, and (0)/2 is whole, so 1:30. 701 gives 1 + round(0.6) = 2, and 0.5 is
					// not whole, so 2:00. 702 gives 2:30.
					if (timeCode >= 700 && timeCode < 800)
					{
						AWE_trueGlobal.min = 1 + Mathf.RoundToInt((timeCode - 700)/2 + 0.1f);
						
						if ((timeCode - 700)/2 == Mathf.RoundToInt((timeCode - 700)/2))
						{
							AWE_trueGlobal.sec = 30;
						}
						else 
						{
							AWE_trueGlobal.sec = 0;
						}
					}
				}
				else if (AWE_trueGlobal.GameModeType == 8)
				{
					float timeCode = AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][3];
					
					if (timeCode >= 800 && timeCode < 900)
					{
						// Timer code 800 to 899 works the other way round: whole halves give :00
						// and odd codes give :30. The 0.1 taken off rounds every half down.
						// Example: 801 gives 0.4, which rounds to 0, so 1:30; 802 gives 0.9, so 2:00.
						AWE_trueGlobal.min = 1 + Mathf.RoundToInt((timeCode - 800)/2 - 0.1f);
						
						if ((timeCode - 800)/2 == Mathf.RoundToInt((timeCode - 800)/2))
						{
							AWE_trueGlobal.sec = 0;
						}
						else 
						{
							AWE_trueGlobal.sec = 30;
						}
					}
					
					if (timeCode >= 700 && timeCode < 800)
					{
						AWE_trueGlobal.min = 1 + Mathf.RoundToInt((timeCode - 700)/2 + 0.1f);
						
						if ((timeCode - 700)/2 == Mathf.RoundToInt((timeCode - 700)/2))
						{
							AWE_trueGlobal.sec = 30;
						}
						else 
						{
							AWE_trueGlobal.sec = 0;
						}
					}
				}
				else 
				{
					// Without a special time code, t_type 0 gives 1:00, 1 gives 1:30, and larger
					// values give t_type whole minutes.
					if (t_type == 0) {AWE_trueGlobal.min = 1; AWE_trueGlobal.sec = 0;} 
					else if (t_type == 1) {AWE_trueGlobal.min = 1; AWE_trueGlobal.sec = 30;}
					else {AWE_trueGlobal.min = t_type; AWE_trueGlobal.sec = 0;}
				}
				
				// Level 59 gets one minute less than its code gives.
				if (A_MapPoints.PointSelected == 59) {AWE_trueGlobal.min --;}
			}
			else
			{
				// Outside the campaign every timed match lasts 3:00.
				AWE_trueGlobal.min = 3;
				AWE_trueGlobal.sec = 0;
			}			
			
			// The shown seconds are sec − 0.5 rounded. With sec 9.7 that is round(9.2) = 9, and
			// the ":0" branch prints "m:09".
			if(AWE_trueGlobal.sec < 10)
			TimerLabel.TextLANG[AWE.LANG] = AWE_trueGlobal.min.ToString()+ ":0" + Mathf.RoundToInt(AWE_trueGlobal.sec - 0.5f).ToString();
			else
			TimerLabel.TextLANG[AWE.LANG] = AWE_trueGlobal.min.ToString()+ ":" + Mathf.RoundToInt(AWE_trueGlobal.sec - 0.5f).ToString();
			TimerLabel.Refreh_Text_Lang();
		}
		
		// Fireball and speed modes (7 and 8) have no score bonus targets to show.
		if (AWE_trueGlobal.GameModeType != 7 && AWE_trueGlobal.GameModeType != 8)
		{
			targetsub1.SetVisible(true);
			targetsub2.SetVisible(true);
			target1.SetVisible(true);
			target2.SetVisible(true);
		}

		CurrentGameTask();
		
		
		bool isSpecialMode = 	AWE_trueGlobal.GameModeType == 4 || 
						AWE_trueGlobal.GameModeType == 5 ||	
						AWE_trueGlobal.GameModeType == 6 ||	
						AWE_trueGlobal.GameModeType == 7 ||	
						AWE_trueGlobal.GameModeType == 8;

		// For campaign levels with t_type 0 or 1, both bonus targets become 500 and are hidden;
		// with t_type 2 only the second does. The checks below skip values of 400 and above, so
		// the 500 stays out of the main target.
		if (AWE_trueGlobal.MapMenuMode == 0)
		if (AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1] <= 1 && !isSpecialMode)
		{
			AWE_trueGlobal.team1_TargSmall1 = 500;
			AWE_trueGlobal.team2_TargSmall1 = 500;
			
			AWE_trueGlobal.team1_TargSmall2 = 500;
			AWE_trueGlobal.team2_TargSmall2 = 500;
			
			targetsub1.SetVisible(false);
			targetsub2.SetVisible(false);
			target1.SetVisible(false);
			target2.SetVisible(false);
		}
		else
		if (AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1] == 2 && !isSpecialMode)
		{
			AWE_trueGlobal.team1_TargSmall2 = 500;
			AWE_trueGlobal.team2_TargSmall2 = 500;
			targetsub2.SetVisible(false);
			target2.SetVisible(false);
		}
		
		
		// Keeps the bonus targets consistent. Team1's second target is raised to at least its
		// first. Team2's second target must be strictly higher, except in clean-sheet mode 4,
		// where both are 0. For example, 2:2 becomes 2:3.
		if (AWE_trueGlobal.team1_TargSmall2 < AWE_trueGlobal.team1_TargSmall1)
		{
			AWE_trueGlobal.team1_TargSmall2 = AWE_trueGlobal.team1_TargSmall1;
		}
		if (AWE_trueGlobal.team2_TargSmall2 <= AWE_trueGlobal.team2_TargSmall1 && AWE_trueGlobal.GameModeType != 4)
		{
			AWE_trueGlobal.team2_TargSmall2 = AWE_trueGlobal.team2_TargSmall1 + 1;
		}
		// The main targets must be at least the bonus targets: team1's is raised to one above a
		// larger bonus, team2's to that bonus.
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
		
		// Team1's main target always ends above team2's. With 2:2 it becomes 3:2.
		if (AWE_trueGlobal.team1_TargPoints <= AWE_trueGlobal.team2_TargPoints)
		{
			AWE_trueGlobal.team1_TargPoints = AWE_trueGlobal.team2_TargPoints + 1;
		}
		
		if (AWE_trueGlobal.team1_TargPoints < 0) {AWE_trueGlobal.team1_TargPoints = 0;}
		if (AWE_trueGlobal.team2_TargPoints < 0) {AWE_trueGlobal.team2_TargPoints = 0;}
		if (AWE_trueGlobal.team1_TargSmall1 < 0) {AWE_trueGlobal.team1_TargSmall1 = 0;}
		if (AWE_trueGlobal.team2_TargSmall1 < 0) {AWE_trueGlobal.team2_TargSmall1 = 0;}
		if (AWE_trueGlobal.team1_TargSmall2 < 0) {AWE_trueGlobal.team1_TargSmall2 = 0;}
		if (AWE_trueGlobal.team2_TargSmall2 < 0) {AWE_trueGlobal.team2_TargSmall2 = 0;}
		
		// A MapMenuMode 2 client that is not the master takes the main targets from the
		// multiplayer values instead.
		if(AWE_trueGlobal.MapMenuMode == 2)
		if(!PhotonNetwork.isMasterClient)
		{
			AWE_trueGlobal.team1_TargPoints = AWE_trueGlobal.team1_MultyPoint;
			AWE_trueGlobal.team2_TargPoints = AWE_trueGlobal.team2_MultyPoint;
		}
		
		targetmain.	TextLANG[AWE.LANG] = AWE_trueGlobal.team1_TargPoints.ToString()+ ":"+AWE_trueGlobal.team2_TargPoints.ToString();		
		targetsub1.	TextLANG[AWE.LANG] = AWE_trueGlobal.team1_TargSmall1.ToString()+ ":"+AWE_trueGlobal.team2_TargSmall1.ToString();
		targetsub2.	TextLANG[AWE.LANG] = AWE_trueGlobal.team1_TargSmall2.ToString()+ ":"+AWE_trueGlobal.team2_TargSmall2.ToString();
		targetmain.	Refreh_Text_Lang();
		targetsub1.	Refreh_Text_Lang();
		targetsub2.	Refreh_Text_Lang();
		
		WinLosTimeToExit = 0f;
		
		twistOffset = 0;
		
		Pause_Pause.SetCheced( false);
		AWE_trueGlobal.Pause = false;
		
		// Slots holding either of the other two lock textures are changed to lockSlotTexture
		// before the button image is set from ABIL.
		for (int a = 0; a < AWE_trueGlobal.SLOTS; a++)
		{
			AbilLabel[a].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount7[a].ToString();	
			AbilLabel[a].Refreh_Text_Lang();
			
			if (AWE_trueGlobal.SelectedAbilsType7[a] == AWE_trueGlobal.lockSlotTexture2 || AWE_trueGlobal.SelectedAbilsType7[a] == AWE_trueGlobal.lockSlotTexture3)  {AWE_trueGlobal.SelectedAbilsType7[a] = AWE_trueGlobal.lockSlotTexture;}
			AbilButtons[a].GetComponent<GUITexture>().texture = ABIL[AWE_trueGlobal.SelectedAbilsType7[a]];
		}
		
		// With several Gate2 objects, the last one found decides VerticalDivide.
		GameObject[] Gates = GameObject.FindGameObjectsWithTag("Gate2");
		foreach (GameObject Gate in Gates)
		{
			VerticalDivide = (Gate.transform.position.x < 0f);
		}
	}
	
	/// <summary>
	/// The WinLoseWin child at childIndex shows its caption in the current language, followed by
	/// the value and "$".
	/// </summary>
	private void SetOutputText (int childIndex, int value)
	{
		Transform child = WinLoseWin.transform.GetChild(childIndex);
		child.GetComponent<GUIText>().text = child.GetComponent<AWE_guiProcText>().TextLANG[AWE.LANG] + value.ToString() + "$";
	}
	
	/// <summary>
	/// Advances the count-up toward target and returns false once TempOutput has reached it. Each
	/// time Tracker passes 0.01 s, TempOutput gains 5, then up to four more 5s while below target,
	/// so up to 25 per tick. A target of 500 takes 20 ticks. The drum clip plays when TempOutput is
	/// a multiple of 10, which at steps of 25 is every other tick.
	/// </summary>
	private bool CountUpOutput (int target, int childIndex)
	{
		if (TempOutput >= target)
			return false;
		
		Tracker += Time.deltaTime;
		if (Tracker > 0.01f)
		{
			Tracker -= 0.01f;
			TempOutput += 5;
			for (int step = 0; step < 4; step ++)
			{
				if (TempOutput < target) TempOutput += 5;
			}
			
			if (TempOutput % 10 == 0)
				AudioSource.PlayClipAtPoint(drrr, transform.position);
			
			SetOutputText(childIndex, TempOutput);
		}
		return true;
	}
	
	/// <summary>
	/// Waits 0.5 s, then moves to nextPhase and restarts TempOutput at 0, so each count-up begins
	/// from zero.
	/// </summary>
	private void WaitOutputPhase (int nextPhase)
	{
		Tracker += Time.deltaTime;
		if (Tracker > 0.5f)
		{
			Tracker = 0f;
			OutPutPhase = nextPhase;
			TempOutput = 0;
		}
	}
	
	/// <summary>
	/// Only visible stars whose tier is allowed are animated. Each frame the star rises 0.0015. Its
	/// alpha grows by 0.05 until YPercentOffset reaches 0.15, which takes 100 frames, and then
	/// shrinks by 0.05. The star is hidden when alpha reaches exactly 0.
	/// </summary>
	private void AnimateStarAdd (AWE_guiProcText star, bool allowed)
	{
		if (!star.enabled || !allowed)
			return;
		
		star.YPercentOffset += 0.0015f;
		GUIText starText = star.GetComponent<GUIText>();
		Color color = starText.color;
		if (star.YPercentOffset < 0.15f)
			starText.color = new Color(color.r, color.g, color.b, color.a + 0.05f);
		else
			starText.color = new Color(color.r, color.g, color.b, color.a - 0.05f);
		
		if (starText.color.a == 0f)
			star.SetVisible(false);
	}
	
	/// <summary>
	/// Each frame this runs in order: pending grants, a requested re-awake, material scrolls,
	/// achievements, decaying timers and team visuals, the restore window, the running match
	/// (clock, abilities, result), the result screen, and then the pause, menu, share and camera
	/// buttons. The else-if chain that starts at the publish button acts on at most one of those
	/// buttons per frame.
	/// </summary>
	void Update () 
	{
		// In gamepad mode the first slot is selected automatically once its button becomes
		// visible.
		if (currentAbilUse == -1 && AbilButtons[0].GetComponent<AWE_gui>().Visible && AWE_trueGlobal.GamePadMode)
		{
			currentAbilUse = 0;
			AbilButtons[currentAbilUse].Action = true;
		}
		
		if(extraMinute)
			AddExtraMinute();
		
		if(bonusMoney)
			AddBonusMoney();
		
		// Another script can request a re-setup. Awake runs again, and the clock visibility and
		// the game task are refreshed to match it.
		if (AWE_trueGlobal.AwakeGame)
		{
			AWE_trueGlobal.AwakeGame = false;
			Awake();
			timer.SetActive(	AWE_trueGlobal.GameModeType == 0 ||
							AWE_trueGlobal.GameModeType == 3 ||
							AWE_trueGlobal.GameModeType == 4 ||
							AWE_trueGlobal.GameModeType == 5 ||	
							AWE_trueGlobal.GameModeType == 6 ||	
							AWE_trueGlobal.GameModeType == 7 ||	
							AWE_trueGlobal.GameModeType == 8
						);
			TimerLabel.SetVisible(
								AWE_trueGlobal.GameModeType == 0 ||
								AWE_trueGlobal.GameModeType == 3 ||
								AWE_trueGlobal.GameModeType == 4 ||
								AWE_trueGlobal.GameModeType == 5 ||	
								AWE_trueGlobal.GameModeType == 6 ||
								AWE_trueGlobal.GameModeType == 7 ||	
								AWE_trueGlobal.GameModeType == 8);
			
			CurrentGameTask();
		}

		// The offset applied here is from the previous frame, because AWE.Fade updates
		// reklamaOffset only after the scroll step.
		rekl.mainTextureOffset = new Vector2(0,reklamaOffset);
		reklOfsTimer += Time.deltaTime;
		if (reklOfsTimer > 5)
		{
			reklOfsTimer = 0;
			reklamaOffsetPhase += 0.1f;
			if (reklamaOffsetPhase > 1)
			{
				reklamaOffsetPhase = 0f;
				reklamaOffset -= 1f;
			}
		}
		
		AWE.Fade(ref reklamaOffset, reklamaOffsetPhase, 0.1f);
		
		// Achievements 0 to 4 unlock when their counters reach thresholds: 50, 5, 250, 250 and 10.
		// Each is granted only while not yet gained.
		if (AWE_trueGlobal.Ach_CowsInUfoCnt >= 50) {if (!AWE.AchivesGained[0]) AWE.GainAhive(0);}
		if (AWE_trueGlobal.Ach_CowsGoals >= 5) {if (!AWE.AchivesGained[1]) AWE.GainAhive(1);}
		if (AWE_trueGlobal.Ach_BombsHit >= 250) {if (!AWE.AchivesGained[2]) AWE.GainAhive(2);}
		if (AWE_trueGlobal.Ach_MeteorHit >= 250) {if (!AWE.AchivesGained[3]) AWE.GainAhive(3);}
		if (AWE_trueGlobal.Ach_PortalBallOnly >= 10) {if (!AWE.AchivesGained[4]) AWE.GainAhive(4);}
		// The victory streak achievements test exact values 3, 5 and 10, so they are checked at
		// the moment Ach_Victories equals them. Freemium pays the listed star amount and other
		// builds pay 1000 money.
		if (AWE_trueGlobal.Ach_Victories == 3) 
		{
			if (!AWE.AchivesGained[5])	
			{
				AWE.GainAhive(5);
				if(AWE.Freemium)
					AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[0]));
				else
					AWE_trueGlobal.ChangeMoney(1000);
			}
		}
		if (AWE_trueGlobal.Ach_Victories == 5)
		{
			if (!AWE.AchivesGained[6]) 
			{
				AWE.GainAhive(6);
				if(AWE.Freemium)
					AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[1]));
				else
					AWE_trueGlobal.ChangeMoney(1000);
			}
		}
		if (AWE_trueGlobal.Ach_Victories == 10) 
		{
			if (!AWE.AchivesGained[7])
			{
				AWE.GainAhive(7);
				if(AWE.Freemium)
					AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[2]));
				else
					AWE_trueGlobal.ChangeMoney(1000);
			}
		}
		if (AWE_trueGlobal.Ach_Resheto >= 10) 
		{
			if (!AWE.AchivesGained[8]) 
			{
				AWE.GainAhive(8);
				if(AWE.Freemium)
					AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[3]));
				else
					AWE_trueGlobal.ChangeMoney(1000);
			}
		}
		// The fifth counted win (Ach_WebWins == 5) grants achievement 12. Freemium pays stars,
		// other builds grant one ability point, and the profile is saved.
		if(!AWE.AchivesGained[12])if (AWE_trueGlobal.Ach_WebWins == 5) {if (!AWE.AchivesGained[12]) 
		{
			AWE.GainAhive(12);
			if(AWE.Freemium)
				AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[7]));
			else
				AWE_trueGlobal.OpenedAbilPoints ++;
			
			A_menu_map.SAVE();
		}}
		// Achievement 14 requires achievements 0 to 13 to all be gained.
		if(!AWE.AchivesGained[14])
		{
			bool allGained = true;
			for (int i = 0; i < 14; i ++)
			{
				if (!AWE.AchivesGained[i]) allGained = false;
			}
			
			if (allGained)
			if (!AWE.AchivesGained[14]) 
			{
				if(AWE.Freemium)
					AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[9]));
				else
					AWE_trueGlobal.OpenedAbilPoints ++;
				AWE.GainAhive(14);
			}
		}
		
		// BlockWhee and both happyTeam timers count down by frame time and stop at 0.
		if (BlockWhee != 0)
		{
			BlockWhee -= Time.deltaTime;
			if (BlockWhee <= 0) 
			{BlockWhee = 0;}
		}
		
		
		if (AWE_trueGlobal.happyTeam1 > 0)
		{
			AWE_trueGlobal.happyTeam1 -= Time.deltaTime;
			if (AWE_trueGlobal.happyTeam1 <= 0) 
			{AWE_trueGlobal.happyTeam1 = 0;}
		}
		if (AWE_trueGlobal.happyTeam2 > 0)
		{
			AWE_trueGlobal.happyTeam2 -= Time.deltaTime;
			if (AWE_trueGlobal.happyTeam2 <= 0) 
			{AWE_trueGlobal.happyTeam2 = 0;}
		}
		
		// The twist texture scrolls 3.2 units per second and wraps into the range 0 to 1.
		twistOffset += Time.deltaTime*3.2f;
		if (twistOffset > 1)
		{
			twistOffset -=1;
		}
		
		twist.mainTextureOffset = new Vector2(0,twistOffset);
		
		// Cleared each frame; the ability and pause code below sets it again for this frame only.
		SendMultiplayerInstrument = -1;
		
		// Applies the looks stored by SetTeamsVisual. Country ids map to an atlas of 15 columns
		// and rows of 0.25. Country 17 gives column 2, so x = 2/15 × 0.99609375 ≈ 0.1328, and row
		// 1, so y = 1 − 0.25 = 0.75.
		if (UpdateVisual)
		{
            UpdateVisual = false;
				int row;
				int column;
				float offsetX;
				float offsetY;
				
				column = _team1_cntry%15;
				offsetX = column/15f;
				offsetX *= 0.99609375f;
				
				row = _team1_cntry/15;
				offsetY = 1 - row*0.25f;
				
				Team1_Mtrl.mainTextureOffset = new Vector2(	offsetX, offsetY);
				
				GameObject[] _players;
				_players = GameObject.FindGameObjectsWithTag("team1");
				foreach (GameObject _player in _players)
				{
					// Child 4 of each team player is shown only when that team has a hat.
					_player.transform.GetChild(4).gameObject.SetActive(_team1_hat != -1);
				}
				
				if (_team1_hat != -1)
				{
					// Hat index 0 to 7 selects a fixed horizontal offset in the hat texture; y
					// stays 0.
					if (_team1_hat == 0) Team1Hat_Mtrl.mainTextureOffset = new Vector2(	0.002f,	 0);
					if (_team1_hat == 1) Team1Hat_Mtrl.mainTextureOffset = new Vector2(	0.117f,	 0);
					if (_team1_hat == 2) Team1Hat_Mtrl.mainTextureOffset = new Vector2(	0.2275f, 0);
					if (_team1_hat == 3) Team1Hat_Mtrl.mainTextureOffset = new Vector2(	0.35f,	 0);
					if (_team1_hat == 4) Team1Hat_Mtrl.mainTextureOffset = new Vector2(	0.48f,	 0);
					if (_team1_hat == 5) Team1Hat_Mtrl.mainTextureOffset = new Vector2(	0.61f,	 0);
					if (_team1_hat == 6) Team1Hat_Mtrl.mainTextureOffset = new Vector2(	0.741f,	 0);
					if (_team1_hat == 7) Team1Hat_Mtrl.mainTextureOffset = new Vector2(	0.875f,	 0);
				}
				
				column = _team2_cntry%15;
				offsetX = column/15f;
				offsetX *= 0.99609375f;
				
				row = _team2_cntry/15;
				offsetY = 1 - row*0.25f;
				
				Team2_Mtrl.mainTextureOffset = new Vector2(	offsetX, offsetY);
				
				GameObject[] _players2;
				_players2 = GameObject.FindGameObjectsWithTag("team2");
				foreach (GameObject _player2 in _players2)
				{
					_player2.transform.GetChild(4).gameObject.SetActive(_team2_hat != -1);
				}
				
				if (_team2_hat != -1)
				{
					if (_team2_hat == 0) Team2Hat_Mtrl.mainTextureOffset = new Vector2(	0.002f,	 0);
					if (_team2_hat == 1) Team2Hat_Mtrl.mainTextureOffset = new Vector2(	0.117f,	 0);
					if (_team2_hat == 2) Team2Hat_Mtrl.mainTextureOffset = new Vector2(	0.2275f, 0);
					if (_team2_hat == 3) Team2Hat_Mtrl.mainTextureOffset = new Vector2(	0.35f,	 0);
					if (_team2_hat == 4) Team2Hat_Mtrl.mainTextureOffset = new Vector2(	0.48f,	 0);
					if (_team2_hat == 5) Team2Hat_Mtrl.mainTextureOffset = new Vector2(	0.61f,	 0);
					if (_team2_hat == 6) Team2Hat_Mtrl.mainTextureOffset = new Vector2(	0.741f,	 0);
					if (_team2_hat == 7) Team2Hat_Mtrl.mainTextureOffset = new Vector2(	0.875f,	 0);
				}
				
				// The flag materials reuse the team offsets, so flags match shirts.
				Team1_MtrlFLAG.mainTextureOffset = Team1_Mtrl.mainTextureOffset;
				Team2_MtrlFLAG.mainTextureOffset = Team2_Mtrl.mainTextureOffset;
				
				FlagTargTeam1.texture = FLAGS[_team1_cntry];
				FlagTargTeam2.texture = FLAGS[_team2_cntry];
				
				// Fireball and speed modes hide the flag targets.
				if (AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8)
				{
					FlagTargTeam1.GetComponent<AWE_gui>().SetVisible(false);
					FlagTargTeam2.GetComponent<AWE_gui>().SetVisible(false);
				}
		}
		
		// While either purchase window is open, slow motion is held at 1 second left, so it never
		// runs out behind the dialog.
		if (RestoreAbilityWindow.isVisible || NotEnoughMoney.isVisible)
		{
			turnSlowMo = 1;
		}
		
		slowMoExtra = RestoreAbilityWindow.isVisible || NotEnoughMoney.isVisible;
		
		// A pressed + button opens the restore window for its slot, but only with FreemiumOptions.
		// With several pressed at once, the last one wins.
		if (AbilAddButtons[0].Action || AbilAddButtons[1].Action || AbilAddButtons[2].Action || AbilAddButtons[3].Action ||
			AbilAddButtons[4].Action || AbilAddButtons[5].Action || AbilAddButtons[6].Action)
		{		
			if (AWE_trueGlobal.FreemiumOptions)
			for(int i = 0; i < AWE_trueGlobal.SLOTS; i ++)
			{
				if (AbilAddButtons[i].Action)
				{
					restoreAbilityId = i;
					RestoreAbilityWindow.SetVisible(true);
				}
			}
		}
		
		if (RestoreYesBtn.Action)
		{
			// A refill costs 20 MoneyStars. It restores the slot's starting charges, re-enables
			// the button and hides the + button. With fewer than 20 stars, the not-enough-money
			// window replaces the restore window.
			if(AWE_trueGlobal.MoneyStars >= 20)
			{
				AWE_trueGlobal.SelectedAbilsCount7[restoreAbilityId] = AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[restoreAbilityId];  
				AbilLabel[restoreAbilityId].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount7[restoreAbilityId].ToString();	
				AbilLabel[restoreAbilityId].Refreh_Text_Lang();
				AbilButtons[restoreAbilityId].GetComponent<AWE_gui>().OriginalColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
				AbilAddButtons[restoreAbilityId].SetVisible(false);
				AbilAddLabel[restoreAbilityId].TextLANG[AWE.LANG] = string.Empty;
				AbilAddLabel[restoreAbilityId].Refreh_Text_Lang();
				AbilButtons[restoreAbilityId].Enabled = true;
				AWE_trueGlobal.ChangeMoneyStars(-20);
				
				Analytics.Track("Extra_ability", "Level="+A_MapPoints.PointSelected);				
				
				RestoreAbilityWindow.SetVisible(false);
				
				firstRestore = false;
			}
			else
			{
				NotEnoughMoney.SetVisible(true);
				RestoreAbilityWindow.SetVisible(false);
			}
		}
		
		// Either cancel button closes both windows.
		if (RestoreNoBtn.Action || NotEnoughMoneyClose.Action)
		{
			RestoreAbilityWindow.SetVisible(false);
			NotEnoughMoney.SetVisible(false);
		}

		// Everything in this block runs only while the match has begun and is not paused.
		if (AWE_trueGlobal.BeginMatch && !AWE_trueGlobal.Pause)
		{	
			if(AWE_trueGlobal.MapMenuMode != 2)
			if(AWE_trueGlobal.GameModeType != 3)
			{
				// In single-player modes other than 3, team2 goes into guard mode while team1
				// leads by more than 6, for example 8:1, and leaves it once the gap is 6 or less.
				if (AWE_trueGlobal.team1_points > AWE_trueGlobal.team2_points + 6)
				{
					AWE_trueGlobal.Guard_team2 = true;
				}
				else 
				{
					AWE_trueGlobal.Guard_team2 = false;
				}
			}
			
			// In cup mode, while undecided, every 5 s two balls are spawned at the cup if fewer
			// than 9 exist. With 8 balls that gives 10. Subtracting 5 instead of zeroing keeps the
			// leftover time.
			if(AWE_trueGlobal.GameModeType == 3)
			{
				if(AWE_trueGlobal.WinLose == 0)
				{
					KubokGenBalls += Time.deltaTime;
					
					if(KubokGenBalls > 5)
					{
						int ballCount = GameObject.FindGameObjectsWithTag("Ball").Length;
						
						if(ballCount < 9)
						for(int i = 0; i < 2; i ++)
						{
							GameObject _go = Instantiate(BallPref, new Vector3(0.814f, 0.284f, 0f), Quaternion.Euler(0f,0,0)) as GameObject;
							_go.GetComponent<A_Ball>().Dir = new Vector3(Random.Range(-1f,-0.6f), Random.Range(0.25f,0.4f), Random.Range(-0.2f,0.2f));
						}
						KubokGenBalls -= 5;
					}
				}
			}
			
			// The clock runs while more than half a second is left. When sec drops below 0, it
			// wraps: min 1, sec 0.01 minus 0.02 gives min 0, sec 59.99.
			if (AWE_trueGlobal.min + AWE_trueGlobal.sec > 0.5f)
			if (AWE_trueGlobal.GameModeType == 0 ||
				AWE_trueGlobal.GameModeType == 3 ||
				AWE_trueGlobal.GameModeType == 4 ||
				AWE_trueGlobal.GameModeType == 5 ||	
				AWE_trueGlobal.GameModeType == 6 ||
				AWE_trueGlobal.GameModeType == 7 ||	
				AWE_trueGlobal.GameModeType == 8)
			{
				AWE_trueGlobal.sec -= Time.deltaTime;
				if (AWE_trueGlobal.sec < 0) 
				{
					AWE_trueGlobal.sec += 60;
					AWE_trueGlobal.min -= 1;
				}
				
				// The timer sound plays once, when the last minute reaches 10.5 seconds.
				if (AWE_trueGlobal.min == 0 && !TimerSoundPlayed)
				if (AWE_trueGlobal.sec < 10.5f)
				{
					TimerSoundPlayed = true;
					AudioSource.PlayClipAtPoint(Timer, new Vector3(0,0,0));
				}
			}
				
			if (AWE_trueGlobal.sec < 10)
			{
				TimerLabel.TextLANG[AWE.LANG] = AWE_trueGlobal.min.ToString()+ ":0" + Mathf.RoundToInt(AWE_trueGlobal.sec - 0.5f).ToString();
			}
			else
			{
				TimerLabel.TextLANG[AWE.LANG] = AWE_trueGlobal.min.ToString()+ ":" + Mathf.RoundToInt(AWE_trueGlobal.sec - 0.5f).ToString();
			}
			
			TimerLabel.Refreh_Text_Lang();
			
			// The game UI appears in the first running frame. Slots whose type is below
			// emptySlotTexture get a button and a label, and all + refill buttons are hidden.
			if(!MainGameUI.isVisible)
			{
				MainGameUI.SetVisible(true);
				
				for(int i = 0; i < AWE_trueGlobal.SLOTS; i ++)
				{
					
					AbilButtons[i].SetVisible((AWE_trueGlobal.SelectedAbilsType7[i] < AWE_trueGlobal.emptySlotTexture));
					AbilAddButtons[i].SetVisible(false);
					AbilAddLabel[i].TextLANG[AWE.LANG] = string.Empty;
					AbilAddLabel[i].Refreh_Text_Lang();
					AbilLabel[i].SetVisible((AWE_trueGlobal.SelectedAbilsType7[i] < AWE_trueGlobal.emptySlotTexture));
				}
				
				// The guard button appears in the campaign from level 10 on and in every other
				// menu mode, never in cup mode 3.
				if(AWE_trueGlobal.MapMenuMode == 0)
				
				GuardModeButton.SetVisible( (A_MapPoints.PointSelected >= 10) && !(AWE_trueGlobal.GameModeType == 3));
				else
				GuardModeButton.SetVisible( !(AWE_trueGlobal.GameModeType == 3));
			}
			
			
			ofstexBlock += Time.deltaTime;
			if (ofstexBlock > 1) ofstexBlock -= 1;
			BlockMtrlAnimate.SetTextureOffset("_MainTex",new Vector2(0,ofstexBlock));

			// Slow motion runs at 0.35, or 0.05 behind a purchase window, until turnSlowMo runs
			// out. It is reduced by deltaTime/AWE.SlowMo, so at 0.35 each frame removes about 2.9
			// times its deltaTime.
			if (turnSlowMo > 0)
			{ 
				if (slowMoExtra)
				{
					AWE.SetSlowMo(0.05f, 0.5f);
				}
				else
				{
					AWE.SetSlowMo(0.35f, 0.5f);
				}
				turnSlowMo -= Time.deltaTime/AWE.SlowMo;
			}
			else 
			{
				AWE.SetSlowMo(1f, 0.5f);
			}
			
			// A kick plays one of four clips at KickWhere, with volume 0.65 to 1.1. A pending whee
			// plays with it. A whee left over from an explosion plays at ExplosionWhere below.
			if (RequreKick)
			{
				RequreKick = false;
				AudioSource.PlayClipAtPoint(KickSound[Random.Range(0,4)], KickWhere, Random.Range(0.65f,1.1f));
				if (RequreWhee)
				{
					RequreWhee = false;
					AudioSource.PlayClipAtPoint(WheeSound[Random.Range(0,6)], KickWhere);
				}
			}
			if (RequreExplosion)
			{
				RequreExplosion = false;
				Instantiate(ExplosionPref, ExplosionWhere, Quaternion.Euler(-90f, 0,0));
				AudioSource.PlayClipAtPoint(ExplosionSound[Random.Range(0,4)],	ExplosionWhere, 1.1f);
			}
			
			if (RequreWhee)
			{
				RequreWhee = false;
				AudioSource.PlayClipAtPoint(WheeSound[Random.Range(0,6)], ExplosionWhere);
			}
			
			if (!AWE_trueGlobal.Pause)
			{
				// In MapMenuMode 2 a joined client that is not the master controls team2's guard;
				// every other case controls team1's.
				if (GuardModeButton.Action)
				{
					if(AWE_trueGlobal.MapMenuMode == 2 && !PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined)
					{
						AWE_trueGlobal.Guard_team2 = GuardModeButton.State;
					}
					else 
					{
						AWE_trueGlobal.Guard_team1 = GuardModeButton.State;
					}
				}
				
				// A slot button selects that slot (1 to 7), moves the selector under it and
				// triggers slow motion at once for type 6. Only the first pressed button in the
				// chain is taken.
				if (AbilButtons[0].Action)
				{
					InstrumentSlot = 1;
					Selector.alignHorizontal = AbilButtons[0].alignHorizontal;
					SlowMoCheckZrazu();
				}
				else if (AbilButtons[1].Action)
				{
					InstrumentSlot = 2;
					Selector.alignHorizontal = AbilButtons[1].alignHorizontal;
					SlowMoCheckZrazu();
				}
				else if (AbilButtons[2].Action)
				{
					InstrumentSlot = 3;
					Selector.alignHorizontal = AbilButtons[2].alignHorizontal;
					SlowMoCheckZrazu();
				}
				else if (AbilButtons[3].Action)
				{
					InstrumentSlot = 4;
					Selector.alignHorizontal = AbilButtons[3].alignHorizontal;
					SlowMoCheckZrazu();
				}
				else if (AbilButtons[4].Action)
				{
					InstrumentSlot = 5;
					Selector.alignHorizontal = AbilButtons[4].alignHorizontal;
					SlowMoCheckZrazu();
				}
				else if (AbilButtons[5].Action)
				{
					InstrumentSlot = 6;
					Selector.alignHorizontal = AbilButtons[5].alignHorizontal;
					SlowMoCheckZrazu();
				}
				else if (AbilButtons[6].Action)
				{
					InstrumentSlot = 7;
					Selector.alignHorizontal = AbilButtons[6].alignHorizontal;
					SlowMoCheckZrazu();
				}
				
				// The field use fires on a new press of the first pointer off the GUI, with the
				// second pointer neither pressed nor held, or on a pad press. Abilities are placed
				// at PlaneIntersect.Cursor3D, and MultiplayerCoord records where for
				// SendMultiplayerInstrument.
				if ( (!AWE.Input_OnGui[0] && !AWE.Input_OnGui[1] && AWE.Input_Down[0] && !AWE.Input_Down[1] && !AWE.Input_Downed[1]) || BL_ButtonDown)
				{
				if(GamePadModeInGame.ActionOnGamePad)
				{
					InstrumentSlot = InstrumentSlottemp;
				}
					// Nothing happens without a selected slot or with no charges left in it.
					if (InstrumentSlot != -1 && AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] > 0)
					{
						InstrumentType = AWE_trueGlobal.SelectedAbilsType7[InstrumentSlot - 1];
						
						if (InstrumentType == 0)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							Instantiate(MinePref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90f, 0,0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 1)
						{
							// Targeted abilities pick the player nearest the cursor in x and z
							// across both teams. closest starts at 100, so only players with a
							// FindDistance2D_opt result under 100 qualify.
							float closest = 100f;
							GameObject closestPlayer = null;
							GameObject[] players = GameObject.FindGameObjectsWithTag("team1");
							foreach (GameObject player in players)
							{
								float dist= AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), 
								                               new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
							
								if (closest > dist)
								{
									closest = dist;
									closestPlayer = player;
								}
							}
							GameObject[] players2 = GameObject.FindGameObjectsWithTag("team2");
							foreach (GameObject player in players2)
							{
								float dist= AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), 
								                               new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
							
								if (closest > dist)
								{
									closest = dist;
									closestPlayer = player;
								}
							}
							if (closestPlayer != null)
							{
								A_PlayerAI shldscript2 = closestPlayer.GetComponent<A_PlayerAI>();

								// A shielded player cannot get another shield, and no charge is
								// used. The shield follows the player through MeAttachedTo.
								if (!shldscript2.InShield)
								{
									SendMultiplayerInstrument = InstrumentType;
									MultiplayerCoord = closestPlayer.transform.position;
									MultiplayerCoord.y += 0.04f;
									MultiplayerCoord.z += 0.02f;
									GameObject Shld = Instantiate(ShldPref, MultiplayerCoord, Quaternion.Euler(-90f, 0, 0)) as GameObject;
									AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] --;
									Shld.GetComponent<A_Shield>().MeAttachedTo = closestPlayer;
									closestPlayer.GetComponent<A_PlayerAI>().InShield = true;
								}
							}
						}
						else if (InstrumentType == 2)
						{
							float closest = 100f;
							GameObject closestPlayer = null;
							GameObject[] players = GameObject.FindGameObjectsWithTag("team1");
							foreach (GameObject player in players)
							{
								float dist= AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), 
								                               new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
							
								if (closest > dist)
								{
									closest = dist;
									closestPlayer = player;
								}
							}
							GameObject[] players2 = GameObject.FindGameObjectsWithTag("team2");
							foreach (GameObject player in players2)
							{
								float dist= AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), 
								                               new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
							
								if (closest > dist)
								{
									closest = dist;
									closestPlayer = player;
								}
							}
							if (closestPlayer != null)
							{
								// A player already sped up is skipped without using a charge.
								if(!closestPlayer.GetComponent<A_PlayerAI>().InSpeed)
								{
									SendMultiplayerInstrument = InstrumentType;
									MultiplayerCoord = closestPlayer.transform.position;
									MultiplayerCoord.y += 0.04f;
									MultiplayerCoord.z += 0.02f;
									Instantiate(SpeedPrefFX, MultiplayerCoord, Quaternion.Euler(0f, 0, 0));
									GameObject speedUp = Instantiate(SpeedPref, MultiplayerCoord, Quaternion.Euler(-90f, 0, 0)) as GameObject;
									speedUp.GetComponent<A_SpeedUp>().MeAttachedTo = closestPlayer;
									closestPlayer.GetComponent<A_PlayerAI>().InSpeed = true;
									AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
								}
							}
						}
						else if (InstrumentType == 3)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							Instantiate(GluePref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90f, UnityEngine.Random.Range(0,360), 0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 4)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							
							// The dropped ball's x is kept within ±1.35. It falls from 0.25 above
							// the cursor, or from 2.2 in multiplayer.
							if(MultiplayerCoord.x > 1.35f)
								MultiplayerCoord.x = 1.35f;
							if(MultiplayerCoord.x < -1.35f)
								MultiplayerCoord.x = -1.35f;
							if(!IsMultiplayer)
								Instantiate(BallPref, MultiplayerCoord + new Vector3(0, 0.25f, 0), Quaternion.Euler(-90f, 0, 0));
							else
								Instantiate(BallPref, MultiplayerCoord + new Vector3(0, 2.2f, 0), Quaternion.Euler(-90f, 0, 0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 5)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							Instantiate(BlockPref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90f, UnityEngine.Random.Range(0,360), 0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 6)
						{
							// From the field, slow motion fires only on a pad press, and only when
							// none is running.
							if (BL_ButtonDown)
							if (turnSlowMo <= 0)
							{
								SendMultiplayerInstrument = InstrumentType;
								turnSlowMo = 7f;
								AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] --;
							}
						}
						else if (InstrumentType == 7)
						{
							SendMultiplayerInstrument = InstrumentType;
							// Meteors start 1 up in x, 1.5 in y and 0.5 in z from the cursor, with
							// a random rotation, plus a smoke effect.
							MultiplayerCoord = PlaneIntersect.Cursor3D + new Vector3(1, 1.5f, 0.5f);
							Instantiate(MeteorPref, 
											MultiplayerCoord,
											Quaternion.Euler(UnityEngine.Random.Range(0,360), UnityEngine.Random.Range(0,360), UnityEngine.Random.Range(0,360))
										);
							Instantiate(MeteorSmokePref, MultiplayerCoord, Quaternion.Euler(0f, 0, 0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 8)
						{
							// The nearest ball is set burning for 5. A ball that is already
							// burning is skipped without using a charge.
							float closest = 100f;
							GameObject closestBall = null;
							GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
							foreach (GameObject ball in balls)
							{
								float dist= AWE.FindDistance2D_opt(new Vector2(ball.transform.position.x, ball.transform.position.z), 
								                               new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
							
								if (closest > dist)
								{
									closest = dist;
									closestBall = ball;
								}
							}
							if (closestBall != null)
							{
								if(closestBall.GetComponent<A_Ball>().Burning <= 0)
								{
									SendMultiplayerInstrument = InstrumentType;
									MultiplayerCoord = closestBall.transform.position;
									MultiplayerCoord.y += 0.04f;
									MultiplayerCoord.z += 0.02f;
									closestBall.GetComponent<A_Ball>().Burning = 5;
									AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
								}
							}
						}
						else if (InstrumentType == 9)
						{	
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							Instantiate(PortalPref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90f, 0,0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 10)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							Instantiate(FirewallPref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90f, 0,0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 11)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							Instantiate(RainPref, PlaneIntersect.Cursor3D, Quaternion.Euler(-90f, 0,0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 12)
						{
							float closest = 100f;
							GameObject closestPlayer = null;
							GameObject[] players = GameObject.FindGameObjectsWithTag("team1");
							foreach (GameObject player in players)
							{
								float dist= AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), 
								                               new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
							
								if (closest > dist)
								{
									closest = dist;
									closestPlayer = player;
								}
							}
							GameObject[] players2 = GameObject.FindGameObjectsWithTag("team2");
							foreach (GameObject player in players2)
							{
								float dist= AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), 
								                               new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
							
								if (closest > dist)
								{
									closest = dist;
									closestPlayer = player;
								}
							}
							if (closestPlayer != null)
							{	
								// Only a player without a red card can get one. The card lasts 20
								// and turns on child 5, but only in single-player; the sound and
								// the charge apply in every case.
								if (closestPlayer.GetComponent<A_PlayerAI>().RedCard == 0)
								{
									SendMultiplayerInstrument = InstrumentType;
									MultiplayerCoord = closestPlayer.transform.position;
									
									if (!IsMultiplayer)
									{
										closestPlayer.GetComponent<A_PlayerAI>().RedCard = 20;
										closestPlayer.transform.GetChild(5).gameObject.SetActive(true);
									}
									
									AudioSource.PlayClipAtPoint(RedCard[Random.Range(0,3)], this.transform.position);
									
									AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
								}
							}
						}
						else if (InstrumentType == 13)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							MultiplayerCoord.y = 0.05348875f;
							Instantiate(FansPrefab, MultiplayerCoord, Quaternion.Euler(0f, 0,0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 14)
						{
							float closest = 100f;
							GameObject closestPlayer = null;
							GameObject[] players = GameObject.FindGameObjectsWithTag("team1");
							foreach (GameObject player in players)
							{
								float dist= AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), 
								                               new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
							
								if (closest > dist)
								{
									closest = dist;
									closestPlayer = player;
								}
							}
							GameObject[] players2 = GameObject.FindGameObjectsWithTag("team2");
							foreach (GameObject player in players2)
							{
								float dist= AWE.FindDistance2D_opt(new Vector2(player.transform.position.x, player.transform.position.z), 
								                               new Vector2(PlaneIntersect.Cursor3D.x, PlaneIntersect.Cursor3D.z));
							
								if (closest > dist)
								{
									closest = dist;
									closestPlayer = player;
								}
							}
							if (closestPlayer != null)
							{	
								// Sparta lasts 15, turns on children 6 to 8 of the nearest player,
								// and attaches the effect to that player.
								if (closestPlayer.GetComponent<A_PlayerAI>().Sparta == 0)
								{
									SendMultiplayerInstrument = InstrumentType;
									MultiplayerCoord = closestPlayer.transform.position;
									closestPlayer.GetComponent<A_PlayerAI>().Sparta = 15;
									closestPlayer.transform.GetChild(6).gameObject.SetActive(true);
									closestPlayer.transform.GetChild(7).gameObject.SetActive(true);
									closestPlayer.transform.GetChild(8).gameObject.SetActive(true);
									GameObject sparta = Instantiate(SpartaPref, MultiplayerCoord, Quaternion.Euler(0f, 0, 0)) as GameObject;
									sparta.GetComponent<_A_sparta>().MeAttachedTo = closestPlayer;
									AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
								}
							}
						}
						else if (InstrumentType == 15)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							// Cage, cannon, cow, rocket, tornado and turret drop from a fixed
							// height of 1.1 over the cursor. Type 17 has no branch here; the
							// held-input block below handles it.
							MultiplayerCoord.y = 1.1f;
							Instantiate(CagePref, MultiplayerCoord, Quaternion.Euler(-90f, 0,0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 16)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							MultiplayerCoord.y = 1.1f;
							Instantiate(CanonPref, MultiplayerCoord, Quaternion.Euler(-90f, 0,0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 18)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							MultiplayerCoord.y = 1.1f;
							Instantiate(CowPref, MultiplayerCoord, Quaternion.Euler(-90f, 0,0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 19)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							// The UFO enters 3.5 to the side of the cursor at height 0.709. The
							// plane starts offset in x and z and turned 32 degrees.
							MultiplayerCoord.y = 0.709f;
							MultiplayerCoord.x -= 3.5f;
							Instantiate(UfoPref, MultiplayerCoord, Quaternion.Euler(-90f, 0,0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 20)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							MultiplayerCoord.y = 0.8603432f;
							MultiplayerCoord.x -= 2.968f;
							MultiplayerCoord.z += 1.85465f;
							Instantiate(PlanePref, MultiplayerCoord, Quaternion.Euler(0,  32f, 0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 21)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							MultiplayerCoord.y = 1.1f;
							Instantiate(RocketPref, MultiplayerCoord, Quaternion.Euler(0, 0, 0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						
						else if (InstrumentType == 22)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							MultiplayerCoord.y = 1.1f;
							Instantiate(TornadoPref, MultiplayerCoord, Quaternion.Euler(0, 0, 0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}
						else if (InstrumentType == 23)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							MultiplayerCoord.y = 1.1f;
							Instantiate(TurretPref, MultiplayerCoord, Quaternion.Euler(0, 0, 0));
							AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
						}

						// After any use, the slot label is refreshed. An exhausted slot is dimmed
						// in MapMenuMode 2, or with FreemiumOptions swapped for a 20-star refill
						// button.
						AbilLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1].ToString();	
						AbilLabel[InstrumentSlot - 1].Refreh_Text_Lang();
						
						if (AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] == 0)
						{
							if(AWE_trueGlobal.MapMenuMode == 2)
								AbilButtons[InstrumentSlot - 1].GetComponent<AWE_gui>().OriginalColor = new Color(0.2f, 0.2f, 0.2f, 0.3f);
							else if (AWE_trueGlobal.FreemiumOptions){
								AbilButtons[InstrumentSlot - 1].Enabled = false;
								AbilAddButtons[InstrumentSlot - 1].SetVisible(true);
								AbilAddLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.Star+"20";
								AbilAddLabel[InstrumentSlot - 1].Refreh_Text_Lang();
							}
						}
					}
				}

				// This block runs on every frame the first pointer stays down off the GUI, or on a
				// pad press, so the gate ability (type 17) follows a held touch.
				if(AWE.Input_Downed[0] && !AWE.Input_OnGui[0] && !AWE.Input_OnGui[1] || BL_ButtonDown)
				{
					if(GamePadModeInGame.ActionOnGamePad)
					{
						InstrumentSlot = InstrumentSlottemp;
					}
					if (InstrumentSlot != -1 && AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] > 0)
					{
						InstrumentType = AWE_trueGlobal.SelectedAbilsType7[InstrumentSlot - 1];
						if (InstrumentType == 17)
						{
							SendMultiplayerInstrument = InstrumentType;
							MultiplayerCoord = PlaneIntersect.Cursor3D;
							// Without VerticalDivide, a cursor at x < 0 moves the Gate1 gates and
							// otherwise the Gate2 gates; with it the sides are swapped. The gate
							// target is the cursor's z, clamped to ±0.9.
							if(!VerticalDivide)
							if (PlaneIntersect.Cursor3D.x < 0)
							{
								GameObject[] Gates = GameObject.FindGameObjectsWithTag("Gate1");
								foreach (GameObject Gate in Gates)
								{
									float target = PlaneIntersect.Cursor3D.z;
									if (target > 0.9) target = 0.9f;
									else if (target < -0.9) target = -0.9f;
									
									Gate.GetComponent<A_Gates>().Target = target;
								}
							}
							else 
							{
								GameObject[] Gates = GameObject.FindGameObjectsWithTag("Gate2");
								foreach (GameObject Gate in Gates)
								{
									float target = PlaneIntersect.Cursor3D.z;
									if (target > 0.9) target = 0.9f;
									else if (target < -0.9) target = -0.9f;
									
									Gate.GetComponent<A_Gates>().Target = target;
								}
							}
							else 
							{
								if (PlaneIntersect.Cursor3D.x < 0)
								{
									GameObject[] Gates = GameObject.FindGameObjectsWithTag("Gate2");
									foreach (GameObject Gate in Gates)
									{
										float target = PlaneIntersect.Cursor3D.z;
										if (target > 0.9f) target = 0.9f;
										else if (target < -0.9f) target = -0.9f;
										
										Gate.GetComponent<A_Gates>().Target = target;
									}
								}
								else 
								{
									GameObject[] Gates = GameObject.FindGameObjectsWithTag("Gate1");
									foreach (GameObject Gate in Gates)
									{
										float target = PlaneIntersect.Cursor3D.z;
										if (target > 0.9f) target = 0.9f;
										else if (target < -0.9f) target = -0.9f;
										
										Gate.GetComponent<A_Gates>().Target = target;
									}
								}
							}
							// A pad press costs one charge. A held touch costs one charge for each
							// full second held, so 2.5 s held uses 2 charges and leaves 0.5 toward
							// the next.
							if(GamePadModeInGame.ActionOnGamePad)
							{
								AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
							}
							else
							{
								TimerDec -= Time.deltaTime;
								if (TimerDec <= 0)
								{
									TimerDec += 1;
									AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] -= 1;
								}
							}
						}
						
						AbilLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1].ToString();	
						AbilLabel[InstrumentSlot - 1].Refreh_Text_Lang();
						
						if (AWE_trueGlobal.SelectedAbilsCount7[InstrumentSlot - 1] == 0)
						{
							if(AWE_trueGlobal.MapMenuMode == 2)
								AbilButtons[InstrumentSlot - 1].GetComponent<AWE_gui>().OriginalColor = new Color(0.2f, 0.2f, 0.2f, 0.3f);
							else if (AWE_trueGlobal.FreemiumOptions){
								AbilButtons[InstrumentSlot - 1].Enabled = false;
								AbilAddButtons[InstrumentSlot - 1].SetVisible(true);
								AbilAddLabel[InstrumentSlot - 1].TextLANG[AWE.LANG] = AWE_trueGlobal.Star+"20";
								AbilAddLabel[InstrumentSlot - 1].Refreh_Text_Lang();
							}
						}
					}
				}
				// The pad press is used in the frame its fixed step set it; a frame without a step
				// must not use it again.
				BL_ButtonDown = false;
			}
			
			// The result is decided only while WinLose is 0. Both bonus targets are checked first,
			// except in modes 7 and 8.
			if (AWE_trueGlobal.WinLose == 0)
			{
				if (AWE_trueGlobal.GameModeType != 7 && AWE_trueGlobal.GameModeType != 8)
				{
				// A bonus is reached when the score equals its target at some moment, and missed
				// as soon as either team passes its number. With target 2:1, a score of 2:1
				// reaches it, while 3:0 misses it.
				if (Bonus1 == 0)
				{
					if (AWE_trueGlobal.team1_points == AWE_trueGlobal.team1_TargSmall1 && AWE_trueGlobal.team2_points == AWE_trueGlobal.team2_TargSmall1)
					{
						Bonus1 = 1;
					}
					else if (AWE_trueGlobal.team1_points > AWE_trueGlobal.team1_TargSmall1 || AWE_trueGlobal.team2_points > AWE_trueGlobal.team2_TargSmall1)
					{
						Bonus1 = -1;
					}
					if (Bonus1 == 1)
					{
						if (AWE_trueGlobal.MapMenuMode == 0)
							target1.GetComponent<GUITexture>().texture = Done500;
						else 
							target1.GetComponent<GUITexture>().texture = Done;
					}
					else if (Bonus1 == -1)
					{
						target1.GetComponent<GUITexture>().texture = Fail;
					}
				}
				
				if (Bonus2 == 0)
				{
					if (AWE_trueGlobal.team1_points == AWE_trueGlobal.team1_TargSmall2 && AWE_trueGlobal.team2_points == AWE_trueGlobal.team2_TargSmall2)
					{
						Bonus2 = 1;
					}
					else if (AWE_trueGlobal.team1_points > AWE_trueGlobal.team1_TargSmall2 || AWE_trueGlobal.team2_points > AWE_trueGlobal.team2_TargSmall2)
					{
						Bonus2 = -1;
					}
					if (Bonus2 == 1)
					{
						if (AWE_trueGlobal.MapMenuMode == 0)
							target2.GetComponent<GUITexture>().texture = Done1000;
						else 
							target2.GetComponent<GUITexture>().texture = Done;
					}
					else if (Bonus2 == -1)
					{
						target2.GetComponent<GUITexture>().texture = Fail;
					}
				}
				}
				
				// In timed modes 0 and 3, at the end the leader decides. In local multiplayer a
				// loss or draw still counts as 1. Single-player freemium may offer extra time on a
				// loss or draw. A joined MapMenuMode 2 player that is not PhotonMaster gets the
				// result flipped.
				if (AWE_trueGlobal.GameModeType == 0 || AWE_trueGlobal.GameModeType == 3)
				{		
					if(AWE_trueGlobal.min + AWE_trueGlobal.sec <= 0.5f)
					{	
						if (AWE_trueGlobal.team1_points > AWE_trueGlobal.team2_points)
						{	
							AWE_trueGlobal.WinLose = 1;
							
							if(AWE_trueGlobal.MapMenuMode == 2 && !AWE_trueGlobal.PhotonMaster)
							if(PhotonNetwork.connectionStateDetailed == PeerState.Joined)
							{
								AWE_trueGlobal.WinLose = -1;
							}
						}
						else if (AWE_trueGlobal.team1_points < AWE_trueGlobal.team2_points)
						{
							if(AWE_trueGlobal.LocalMP)
							{
								AWE_trueGlobal.WinLose = 1;
							}
							else
							{
								AWE_trueGlobal.WinLose = -1;
							}
							
							if(AWE_trueGlobal.FreemiumOptions && AWE_trueGlobal.MapMenuMode != 2 && !AWE_trueGlobal.LocalMP)
								ExtraTime = true;
							
							if(AWE_trueGlobal.MapMenuMode == 2 && !AWE_trueGlobal.PhotonMaster)
							if(PhotonNetwork.connectionStateDetailed == PeerState.Joined)
							{
								AWE_trueGlobal.WinLose = 1;
							}
						}
						else 
						{
							if(AWE_trueGlobal.LocalMP)
							{
								AWE_trueGlobal.WinLose = 1;
							}
							else
							{
								AWE_trueGlobal.WinLose = -1;
							}
							
							if(AWE_trueGlobal.FreemiumOptions && AWE_trueGlobal.MapMenuMode != 2 && !AWE_trueGlobal.LocalMP)
								ExtraTime = true;
						}
					}
				}
				
				else if (AWE_trueGlobal.GameModeType == 1)
				{
					// Exact-score mode: reaching both targets exactly wins and passing either one
					// loses. In local multiplayer, passing also counts as 1.
					if(AWE_trueGlobal.MapMenuMode != 2){
						if (AWE_trueGlobal.team1_points == AWE_trueGlobal.team1_TargPoints && AWE_trueGlobal.team2_points == AWE_trueGlobal.team2_TargPoints)
						{
							AWE_trueGlobal.WinLose = 1;
						}
						else if (AWE_trueGlobal.team1_points > AWE_trueGlobal.team1_TargPoints || AWE_trueGlobal.team2_points > AWE_trueGlobal.team2_TargPoints)
						{
							if(AWE_trueGlobal.LocalMP)
							{
								AWE_trueGlobal.WinLose = 1;
							}
							else
							{
								AWE_trueGlobal.WinLose = -1;
							}
						}
					}
					else if(AWE_trueGlobal.PhotonMaster){
						if (AWE_trueGlobal.team1_points == AWE_trueGlobal.team1_TargPoints && AWE_trueGlobal.team2_points == AWE_trueGlobal.team2_TargPoints)
						{
							AWE_trueGlobal.WinLose = 1;
						}
						else if (AWE_trueGlobal.team1_points > AWE_trueGlobal.team1_TargPoints || AWE_trueGlobal.team2_points > AWE_trueGlobal.team2_TargPoints)
						{
							AWE_trueGlobal.WinLose = -1;
						}
					}
					else{
						// A joined player who is not the master sees the match from the other
						// side, so the team scores are compared with swapped targets.
						if (AWE_trueGlobal.team2_points == AWE_trueGlobal.team1_TargPoints && AWE_trueGlobal.team1_points == AWE_trueGlobal.team2_TargPoints)
						{
							AWE_trueGlobal.WinLose = 1;
						}
						else if (AWE_trueGlobal.team2_points > AWE_trueGlobal.team1_TargPoints || AWE_trueGlobal.team1_points > AWE_trueGlobal.team2_TargPoints)
						{
							AWE_trueGlobal.WinLose = -1;
						}
					}
				}
				else if (AWE_trueGlobal.GameModeType == 2)
				{	
					// First to a five-goal lead. For example, 7:2 wins and 2:7 loses, with the
					// same side swap for a client that is not the master.
					if(AWE_trueGlobal.MapMenuMode != 2){
						if (AWE_trueGlobal.team1_points == AWE_trueGlobal.team2_points + 5)
						{
							AWE_trueGlobal.WinLose = 1;
						}
						else if (AWE_trueGlobal.team1_points + 5 == AWE_trueGlobal.team2_points)
						{
							if(AWE_trueGlobal.LocalMP)
							{
								AWE_trueGlobal.WinLose = 1;
							}
							else
							{
								AWE_trueGlobal.WinLose = -1;
							}
						}
					}
					else if(AWE_trueGlobal.PhotonMaster){
						if (AWE_trueGlobal.team1_points == AWE_trueGlobal.team2_points + 5)
						{
							AWE_trueGlobal.WinLose = 1;
						}
						else if (AWE_trueGlobal.team1_points + 5 == AWE_trueGlobal.team2_points)
						{
							AWE_trueGlobal.WinLose = -1;
						}
					}
					else{
						if (AWE_trueGlobal.team2_points == AWE_trueGlobal.team1_points + 5)
						{
							AWE_trueGlobal.WinLose = 1;
						}
						else if (AWE_trueGlobal.team2_points + 5 == AWE_trueGlobal.team1_points)
						{
							AWE_trueGlobal.WinLose = -1;
						}
					}
				}
				else if (AWE_trueGlobal.GameModeType == 4)
				{
					// Clean-sheet mode: any goal by team2 loses at once. At the end, a win needs
					// at least one team1 goal and none conceded.
					if(AWE_trueGlobal.min + AWE_trueGlobal.sec <= 0.5f)
					{
						if (AWE_trueGlobal.team1_points > 0  && AWE_trueGlobal.team2_points == 0)
						{
							AWE_trueGlobal.WinLose = 1;
						}
						else
						{
							AWE_trueGlobal.WinLose = -1;
							if(AWE_trueGlobal.FreemiumOptions)
								ExtraTime = true;
						}
					}
					
					if (AWE_trueGlobal.team2_points > 0)
					{
						AWE_trueGlobal.WinLose = -1;
					}
				}
				else if (AWE_trueGlobal.GameModeType == 5)
				{
					// Draw mode wins only if the final score is level, for example 2:2.
					if(AWE_trueGlobal.min + AWE_trueGlobal.sec <= 0.5f)
					{
						if (AWE_trueGlobal.team1_points == AWE_trueGlobal.team2_points)
						{
							AWE_trueGlobal.WinLose = 1;
						}
						else
						{
							AWE_trueGlobal.WinLose = -1;
							if(AWE_trueGlobal.FreemiumOptions)
								ExtraTime = true;
						}
					}
				}
				else if (AWE_trueGlobal.GameModeType == 6)
				{
					// Mode 6 wins when team1 ends behind by at least lose_diff. With lose_diff 4,
					// 1:5 wins and 2:5 loses.
					if(AWE_trueGlobal.min + AWE_trueGlobal.sec <= 0.5f)
					{
						if (AWE_trueGlobal.team2_points - AWE_trueGlobal.team1_points >= AWE_trueGlobal.lose_diff)
						{
							AWE_trueGlobal.WinLose = 1;
						}
						else
						{
							AWE_trueGlobal.WinLose = -1;
							if(AWE_trueGlobal.FreemiumOptions)
								ExtraTime = true;
						}
					}
				}
				else if (AWE_trueGlobal.GameModeType == 7)
				{
					// Fireball and speed modes lose when time runs out and win as soon as the
					// counted total reaches the goal.
					if(AWE_trueGlobal.min + AWE_trueGlobal.sec <= 0.5f)
					{	
						AWE_trueGlobal.WinLose = -1;
						if(AWE_trueGlobal.FreemiumOptions)
							ExtraTime = true;
					}
					else if (AWE_trueGlobal.team1_points >= AWE_trueGlobal.fireball_need)
					{
						AWE_trueGlobal.WinLose = 1;
					}
				}
				else if (AWE_trueGlobal.GameModeType == 8)
				{
					if(AWE_trueGlobal.min + AWE_trueGlobal.sec <= 0.5f)
					{	
						AWE_trueGlobal.WinLose = -1;
						if(AWE_trueGlobal.FreemiumOptions)
							ExtraTime = true;
					}
					else if (AWE_trueGlobal.speedPl_count >= AWE_trueGlobal.speedPl_need)
					{
						AWE_trueGlobal.WinLose = 1;
					}
				}
				
				
				// A real win, or a win forced by ChWin, stops the clock and recording, settles the
				// bonuses of modes 7 and 8, updates the level grid and unlocks, pays stars, counts
				// achievements and saves.
				if (AWE_trueGlobal.WinLose == 1 || AWE_trueGlobal.ChWin)
				{
					
					timer.SetActive(false);
					TimerLabel.SetVisible(false);
					
					if (Everyplay.IsSupported() && Everyplay.IsRecording() && AWE_trueGlobal.EveryplayOn)
					{
						Everyplay.StopRecording();
					}
					
					if(AWE_trueGlobal.ChWin)
						AWE_trueGlobal.WinLose = 1;
						
					AWE_trueGlobal.ChWin = false;
						
					// In modes 7 and 8 the bonuses depend on the seconds part of the time left: 6
					// or more for the first and 12 or more for the second. With 1:03 left, sec is
					// 3, so both are -1.
					if (Bonus1 == 0)
					if (AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8)
					{
						if (AWE_trueGlobal.min >= 0 && AWE_trueGlobal.sec >= 6)
						{
							Bonus1 = 1;
						}
						else 
						{
							Bonus1 = -1;
						}
						if (Bonus1 == 1)
						{
							target1.GetComponent<GUITexture>().texture = Done500;
						}
						else if (Bonus1 == -1)
						{
							target1.GetComponent<GUITexture>().texture = Fail;
						}
					}
					
					if (Bonus2 == 0)
					if (AWE_trueGlobal.GameModeType == 7 || AWE_trueGlobal.GameModeType == 8)
					{
						if (AWE_trueGlobal.min >= 0 && AWE_trueGlobal.sec >= 12)
						{
							Bonus2 = 1;
						}
						else 
						{
							Bonus2 = -1;
						}
						if (Bonus2 == 1)
						{
							target2.GetComponent<GUITexture>().texture = Done1000;
						}
						else if (Bonus2 == -1)
						{
							target2.GetComponent<GUITexture>().texture = Fail;
						}
					}
					
					WinLoseBG.GetComponent<AWE_gui>().OriginalColor 	= Color.grey;
					WinLoseBG1.GetComponent<AWE_gui>().OriginalColor 	= Color.grey;
					WinLoseBG2.GetComponent<AWE_gui>().OriginalColor 	= Color.grey;
					WinLoseBG3.GetComponent<AWE_gui>().OriginalColor 	= Color.grey;
					Win_next.GetComponent<AWE_gui>().OriginalColor 		= Color.grey;
					Win_restart.GetComponent<AWE_gui>().OriginalColor 	= Color.grey;
					
					// The campaign grid value goes only up. A plain level counts 2 plus one per
					// bonus reached, up to 4, and short levels (t_type 0 or 1) get the full 4. Cup
					// mode counts 7 to 9 the same way. Special modes count 2 plus their bonuses.
					// With t_type 3 and both bonuses, a plain level scores 4.
					if (AWE_trueGlobal.MapMenuMode == 0)
					{
						Analytics.Track("Level_won", "Level="+A_MapPoints.PointSelected);
						bool isSpecialMode = AWE_trueGlobal.GameModeType == 4 ||
												AWE_trueGlobal.GameModeType == 5 ||
												AWE_trueGlobal.GameModeType == 6 ||
												AWE_trueGlobal.GameModeType == 7 ||
												AWE_trueGlobal.GameModeType == 8;
						int local_stars = AWE_trueGlobal.GameModeType == 3 ? 6 : 1;
						int level_value = levelValue;
						
						if (local_stars >= 1 && local_stars <= 4 && !isSpecialMode)
						{
							local_stars = 2;
							if (AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1] <= 1) { local_stars += 2;}
							else if (AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1] == 2) 
							{
								local_stars ++;
								if (Bonus1 == 1) { local_stars++;}
							}
							else 
							{
								if (Bonus1 == 1) { local_stars ++;}
								if (Bonus2 == 1) { local_stars ++;}
							}
							
							if (level_value < local_stars)
							{
								AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected] = local_stars;
							}
						}
						else if (local_stars >= 6 && local_stars <= 9 && !isSpecialMode)
						{
							local_stars = 7;
							if (AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1] <= 1) { local_stars += 2;}
							else if (AWE_trueGlobal.TournamentTypeTime[A_MapPoints.PointSelected][1] == 2) 
							{
								local_stars ++;
								if (Bonus1 == 1) { local_stars++;}
							}
							else 
							{
								if (Bonus1 == 1) { local_stars ++;}
								if (Bonus2 == 1) { local_stars ++;}
							}
							
							if(level_value == 6 && A_MapPoints.PointSelected == 59)
								ReqireCredits = true;
							
							if (level_value < local_stars)
							{
								AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected] = local_stars;
							}
						}
						else 
						{
							local_stars = 2;
							if (Bonus1 == 1) { local_stars ++;}
							if (Bonus2 == 1) { local_stars ++;}
							if (level_value < local_stars)
							{
								AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected] = local_stars;
							}
						}
						
						// Freemium pays 40 stars per new tier. Tiers are grid values 2 or 7, 3 or
						// 8, and 4 or 9. Going from 2 to 4 skips the first tier, pays the second
						// and third, and totals 80, which is reported as Silver. Paid stars are
						// also added to RecordStars when logged in.
						if(AWE.Freemium)
						if (level_value < local_stars)
						{
							int starsPaid = 0;
							if (	levelValue != 2 && levelValue != 7 &&
									levelValue != 3 && levelValue != 8 &&
									levelValue != 4 && levelValue != 9
									)
							{
							if( local_stars == 2 || local_stars == 3 || local_stars == 4 ||
								local_stars == 7 || local_stars == 8 || local_stars == 9)
							{
								AWE_trueGlobal.ChangeMoneyStars(40);
								starsPaid += 40;
							}
							}
							if (	levelValue != 3 && levelValue != 8 &&
									levelValue != 4 && levelValue != 9	
								)
							{
							if( local_stars == 3 || local_stars == 4 ||
								local_stars == 8 || local_stars == 9)
							{
								AWE_trueGlobal.ChangeMoneyStars(40);
								starsPaid += 40;
							}
							}
							if (	levelValue != 4 && levelValue != 9	
								)
							{
							if( local_stars == 4 || local_stars == 9)
							{
								AWE_trueGlobal.ChangeMoneyStars(40);
								starsPaid += 40;
							}
							}
							if(starsPaid > 0)
							{
								if (AWE_trueGlobal.FBLogin) 
								{
									AWE_trueGlobal.RecordStars += starsPaid;
									AWE.SAVE_int("RecordStars", AWE_trueGlobal.RecordStars);
									Natives.SubmitScores(1, AWE_trueGlobal.RecordStars);			
								}
									
								if(starsPaid == 40)
									Analytics.Track("Level_stars", "Bronze=Level"+A_MapPoints.PointSelected);
								else if(starsPaid == 80)
									Analytics.Track("Level_stars", "Silver=Level"+A_MapPoints.PointSelected);
								else if(starsPaid == 120)
									Analytics.Track("Level_stars", "Gold=Level"+A_MapPoints.PointSelected);
							}
						}
						
						// The win unlocks the next level, except where the next index is 30, 40,
						// 50 or 60. A next grid value of 0 or 5 steps up by one, its five
						// TournamentAbils below 24 are opened, and the slot count grows at fixed
						// levels.
						if (A_MapPoints.PointSelected + 1 != 30 && 
							A_MapPoints.PointSelected + 1 != 40 &&
							A_MapPoints.PointSelected + 1 != 50 &&
							A_MapPoints.PointSelected + 1 != 60
							)
						{
							if (A_MapPoints.PointSelected + 1 == 7 && !AWE_trueGlobal.FreemiumOptions)
							{
								AWE_trueGlobal.ProfileOpenedAbilities[16] = true;
								AWE_trueGlobal.ProfileOpenedAbilities[18] = true;
								AWE_trueGlobal.ProfileOpenedAbilities[19] = true;
								AWE_trueGlobal.ProfileOpenedAbilities[20] = true;
							}
							else if (A_MapPoints.PointSelected + 1 == 31)
							{
								AWE_trueGlobal.ProfileOpenedAbilities[16] = true;
							}
							
							if (A_MapPoints.PointSelected + 1 == 51)
							{
								AWE_trueGlobal.ProfileOpenedAbilities[12] = true;
							}
							
							if (AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected + 1] == 0 || AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected + 1] == 5)
							{
								AWE_trueGlobal.LevelsGRID[A_MapPoints.PointSelected + 1] += 1;
								
								for (int i = 0; i < 5; i ++)
								{
									int abilityId = AWE_trueGlobal.TournamentAbils[A_MapPoints.PointSelected + 1][i];
									if (abilityId < 24)
									AWE_trueGlobal.ProfileOpenedAbilities[abilityId] = true;
								}
								
								A_menu_map.SAVE();
								
								if(A_MapPoints.PointSelected + 1 == 1)
								{
									AWE_trueGlobal.SlotsOpened = 2;
								}
								if(!AWE.Freemium)
								{
									if (A_MapPoints.PointSelected + 1 == 9)
									{
										AWE_trueGlobal.SlotsOpened = 3;
									}
									if (A_MapPoints.PointSelected + 1 == 14)
									{
										AWE_trueGlobal.SlotsOpened = 4;
									}
									if (A_MapPoints.PointSelected + 1 == 34)
									{
										AWE_trueGlobal.SlotsOpened = 5;
									}
								}
							}
						}
					}
					else if (!AWE_trueGlobal.LocalMP)
					{
						// Outside the campaign, without local multiplayer, a win pays stars: 5
						// with FreemiumOptions, otherwise 40, plus the same again for each bonus
						// reached.
						AWE_trueGlobal.ChangeMoneyStars(AWE_trueGlobal.FreemiumOptions ? 5 : 40);
						if(Bonus1 == 1)
							AWE_trueGlobal.ChangeMoneyStars(AWE_trueGlobal.FreemiumOptions ? 5 : 40);
						if(Bonus2 == 1)
							AWE_trueGlobal.ChangeMoneyStars(AWE_trueGlobal.FreemiumOptions ? 5 : 40);
					}
					
					// Online, every win while joined counts toward Ach_WebWins. Offline, a win
					// counts only when every used slot has run out of charges.
					if (AWE.Multiplayer)
					{
						if(PhotonNetwork.connectionStateDetailed == PeerState.Joined)
						{
							AWE_trueGlobal.Ach_WebWins ++;
							AWE.SAVE_int("Ach_2", AWE_trueGlobal.Ach_WebWins);
						}
					}
					else 
					{
						bool allAbilsUsed = true;
						
						for (int i = 0; i < AWE_trueGlobal.SLOTS; i ++)
						{
							if (AWE_trueGlobal.SelectedAbilsType7[i] < AWE_trueGlobal.emptySlotTexture && AWE_trueGlobal.SelectedAbilsCount7[i] != 0)
								allAbilsUsed = false;
						}
						
						if(allAbilsUsed)
						{
							AWE_trueGlobal.Ach_WebWins ++;
							AWE.SAVE_int("Ach_2", AWE_trueGlobal.Ach_WebWins);
						}
					}
					
					AWE_trueGlobal.Ach_Victories ++;
					
					Instantiate(Winner, Vector3.zero, Quaternion.Euler(0f, 0,0));
					
					AudioSource.PlayClipAtPoint(Wheeener, new Vector3(0,0,0));
					AudioSource.PlayClipAtPoint(Whizz, new Vector3(0,0,0));
					
					AWE_trueGlobal.happyTeam1 = 20f;
					AWE_trueGlobal.happyTeam2 = 20f;

					AWE_trueGlobal.WinsCounter ++;
					
					// Achievement 11 needs every player on both teams to carry a red card at the
					// win.
					bool anyWithoutRedCard = false;
					GameObject[] _players;
					_players = GameObject.FindGameObjectsWithTag("team1");
					foreach (GameObject _player in _players)
					{
						if (_player.GetComponent<A_PlayerAI>().RedCard == 0)
						{
							anyWithoutRedCard = true;
							break;
						}
					}
					_players = GameObject.FindGameObjectsWithTag("team2");
					foreach (GameObject _player in _players)
					{
						if (_player.GetComponent<A_PlayerAI>().RedCard == 0)
						{
							anyWithoutRedCard = true;
							break;
						}
					}
					if (!anyWithoutRedCard && !AWE.AchivesGained[11]) 
					{
						if(AWE.Freemium)
							AWE_trueGlobal.ChangeMoneyStars(Mathf.Abs(AWE_trueGlobal.AchiveBringStars[6]));
						else
							AWE_trueGlobal.OpenedAbilPoints ++;
						AWE.GainAhive(11);
					}
					
					A_menu_map.SAVE();
				}
				else 
				if (AWE_trueGlobal.WinLose == -1)
				{
					// A loss either shows the buy-time offer (pausing the recording) or becomes
					// final: recording stops, the window turns brown, the victory streak resets
					// and the loser clip plays.
					timer.SetActive(false);
					TimerLabel.SetVisible(false);

					if(AWE_trueGlobal.MapMenuMode == 2)
					{
						ExtraTime = false;
					}
					
					if (ExtraTime && AWE_trueGlobal.MapMenuMode != 2)
					{
						
						if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
						{
							Everyplay.PauseRecording();
						}
						
						WinLoseExtra.SetVisible(true);
					}
					else
					{
						if (Everyplay.IsSupported() && Everyplay.IsRecording() && AWE_trueGlobal.EveryplayOn)
						{
							Everyplay.StopRecording();
						}
						
						if (AWE_trueGlobal.MapMenuMode == 0)
						{
							Analytics.Track("Level_failed", "Level="+A_MapPoints.PointSelected);
						}
					
						Color orgColor = new Color(0.6f,0.25f,0.1f);

						WinLoseBG.GetComponent<AWE_gui>().OriginalColor = orgColor;
						WinLoseBG1.GetComponent<AWE_gui>().OriginalColor = orgColor;
						WinLoseBG2.GetComponent<AWE_gui>().OriginalColor = orgColor;
						WinLoseBG3.GetComponent<AWE_gui>().OriginalColor = orgColor;
						Win_next.GetComponent<AWE_gui>().OriginalColor = orgColor;
						Win_restart.GetComponent<AWE_gui>().OriginalColor = orgColor;
						
						AWE_trueGlobal.Ach_Victories = 0;
						
						AudioSource.PlayClipAtPoint(looooser, new Vector3(0,0,0));
					}
				}
			}
			else if (ExtraTime)
			{
				// While the extra-time offer is open, the match is held paused and the price is
				// written into every language slot up to the current one.
				Pause_Pause.GetComponent<AWE_gui>().SetVisible(false);
				AWE_trueGlobal.Pause = true;
				
				ExtraBuyCost.GetComponent<GUIText>().text = string.Empty + extraTimeCost;
				for (int i = 0; i < AWE.LANG; i++)
					ExtraBuyCost.TextLANG[i] = string.Empty + extraTimeCost;
			}
			else
			{
				// Result screen. The share button is hidden after a loss, outside the campaign, or
				// without a login. The replay controls are hidden when recording is not possible.
				MainGameUI.SetVisible(false);
				
				if (!AWE_trueGlobal.FBLogin || AWE_trueGlobal.WinLose == -1 || AWE_trueGlobal.MapMenuMode != 0)
				{
					FBPublishButton.GetComponent<AWE_gui>().SetVisible(false);
					FBPublishButton_txt.SetVisible(false);
					
					if (AWE_trueGlobal.WinLose == -1)
						WinLoseWin.transform.GetChild(11).GetComponent<AWE_guiProcText>().SetVisible(false);
				}
				
				if (!Everyplay.IsSupported() || !Everyplay.IsRecordingSupported() || !AWE_trueGlobal.EveryplayOn)
				{
					ReplayPublish.GetComponent<AWE_gui>().SetVisible(false);
					ReplayText.SetVisible(false);
					ReplayIcon.GetComponent<AWE_gui>().SetVisible(false);
				}
				
				if (FBchangeNames)
				{
					string friendName = string.Empty;
					// Up to seven friend names are shown; names longer than 10 characters are cut
					// to 10 plus ".".
					for (int i = 0; i < SortFriends.Length; i++)
					{
						if (i < 7)
						{
							friendName = SortFriends[i].name;
							if (SortFriends[i].name.Length > 10)
								friendName = SortFriends[i].name.Substring(0, 10) + ".";
							
							FBFriendNames[i].GetComponent<GUIText>().text = friendName;
							for (int k = 0; k < AWE.LANG; k++)
								FBFriendNames[i].TextLANG[k] = friendName;
						}
					}
					FBchangeNames = false;
				}
				
				if (WinLosTimeToExit < 10f)
					WinLosTimeToExit += Time.deltaTime;
				
				if (WinLosTimeToExit > 2.5f)
				{
					// The window opens once, 2.5 s after the result. Opening it hides the pause
					// controls, clears the selected ability and computes the reward.
					if (!WinLoseWin.isVisible)
					{
						Pause_Sound.SetVisible(false);
						Pause_Menu.SetVisible(false);
						Pause_Restart.SetVisible(false);
						Pause_Pause.SetVisible(false);
						Pause_Settings.SetVisible(false);
						
						InstrumentType = -1;
						InstrumentSlot = -1;
						
						WinLoseWin.SetVisible(true);
						CoreCmp.SDKDraw = true;
						
						// The video bonus controls are hidden when all three are assigned and the
						// match was lost, or whenever FreemiumOptions is off.
						if (VideoBonusBtn != null && VideoBonusTxt != null && VideoBonusIcon != null && AWE_trueGlobal.WinLose == -1 || !AWE_trueGlobal.FreemiumOptions)
						{
							VideoBonusBtn.GetComponent<AWE_gui>().SetVisible(false);
							VideoBonusIcon.GetComponent<AWE_gui>().SetVisible(false);
							VideoBonusTxt.gameObject.SetActive(false);
						}
						
						Star_1_Add.SetVisible(false);
						Star_2_Add.SetVisible(false);
						Star_3_Add.SetVisible(false);
						WinLoseWin.transform.GetChild(4).GetComponent<AWE_guiProc_image>().SetVisible(false);
						WinLoseWin.transform.GetChild(5).GetComponent<AWE_guiProc_image>().SetVisible(false);
						WinLoseWin.transform.GetChild(6).GetComponent<AWE_guiProc_image>().SetVisible(false);
						
						calc_revard = 0;
						
						bool isSpecialMode = AWE_trueGlobal.GameModeType == 4 ||
												AWE_trueGlobal.GameModeType == 5 ||
												AWE_trueGlobal.GameModeType == 6 ||
												AWE_trueGlobal.GameModeType == 7 ||
												AWE_trueGlobal.GameModeType == 8;
						
						if (AWE_trueGlobal.WinLose == 1)
						{
							if (AWE_trueGlobal.MapMenuMode == 0)
							{
								bool target1Visible = target1.GetComponent<AWE_gui>().Visible;
								bool target2Visible = target2.GetComponent<AWE_gui>().Visible;
								
								// The campaign reward follows which bonus targets were visible.
								// With neither shown, a win gives 3 stars and 2000, or 500 plus
								// the grade bonus. With only the first shown, a win counts 2
								// stars. Otherwise a win counts 1 star plus one per bonus.
								if (!target1Visible && !target2Visible && !isSpecialMode)
								{
									if (AWE_trueGlobal.WinLose == 1)
									{
										stars += 3;
										if (AWE.Freemium)
										{
											calc_revard += 2000;
											AWE_trueGlobal.ChangeMoney(2000);
										}
										else
										{
											calc_revard += 500;
											AWE_trueGlobal.ChangeMoney(500 + AWE_trueGlobal.GradesCur[2] * 25);
										}
									}
								}
								else if (target1Visible && !target2Visible && !isSpecialMode)
								{
									if (AWE.Freemium)
									{
										if (Bonus1 == 1)
										{
											calc_revard += 500;
											stars++;
											AWE_trueGlobal.ChangeMoney(500);
										}
										if (AWE_trueGlobal.WinLose == 1)
										{
											calc_revard += 1500;
											stars += 2;
											AWE_trueGlobal.ChangeMoney(1500);
										}
									}
									else
									{
										if (Bonus1 == 1)
										{
											calc_revard += 250;
											stars++;
											// Grade bonuses use integer division from the left:
											// with GradesCur[2] 3, 3*25/2 = 37.
											AWE_trueGlobal.ChangeMoney(250 + AWE_trueGlobal.GradesCur[2] * 25 / 2);
										}
										if (AWE_trueGlobal.WinLose == 1)
										{
											calc_revard += 500;
											stars += 2;
											AWE_trueGlobal.ChangeMoney(500 + AWE_trueGlobal.GradesCur[2] * 25);
										}
									}
								}
								else if (AWE.Freemium)
								{
									if (Bonus1 == 1)
									{
										calc_revard += 500;
										stars++;
										AWE_trueGlobal.ChangeMoney(500);
									}
									if (Bonus2 == 1)
									{
										calc_revard += 1000;
										stars++;
										AWE_trueGlobal.ChangeMoney(1000);
									}
									if (AWE_trueGlobal.WinLose == 1)
									{
										calc_revard += A_MapPoints.PointSelected < 30 ? 500 : 1000;
										stars++;
										AWE_trueGlobal.ChangeMoney(A_MapPoints.PointSelected < 30 ? 500 : 1000);
									}
								}
								else
								{
									if (Bonus1 == 1)
									{
										calc_revard += 250;
										stars++;
										AWE_trueGlobal.ChangeMoney(250 + AWE_trueGlobal.GradesCur[2] * 25 / 2);
									}
									if (Bonus2 == 1)
									{
										calc_revard += 250;
										stars++;
										AWE_trueGlobal.ChangeMoney(250 + AWE_trueGlobal.GradesCur[2] * 25 / 2);
									}
									if (AWE_trueGlobal.WinLose == 1)
									{
										calc_revard += 500;
										stars++;
										AWE_trueGlobal.ChangeMoney(500 + AWE_trueGlobal.GradesCur[2] * 25);
									}
								}
								
								// Freemium adds a grade bonus of calc_revard/250 ×
								// GradesCur[2]*50. With 2000 and grade 2, that is 8 × 100 = 800.
								if (AWE.Freemium)
									AWE_trueGlobal.ChangeMoney(calc_revard / 250 * (AWE_trueGlobal.GradesCur[2] * 50));
							}
							else if (AWE.Freemium)
							{
								if (Bonus1 == 1)
								{
									calc_revard += 250;
									stars++;
									AWE_trueGlobal.ChangeMoney(250 + AWE_trueGlobal.GradesCur[2] * 50);
								}
								if (Bonus2 == 1)
								{
									calc_revard += 250;
									stars++;
									AWE_trueGlobal.ChangeMoney(250 + AWE_trueGlobal.GradesCur[2] * 100);
								}
								if (AWE_trueGlobal.WinLose == 1)
								{
									calc_revard += 500;
									stars++;
									AWE_trueGlobal.ChangeMoney(500 + AWE_trueGlobal.GradesCur[2] * 50);
								}
							}
							else if (!AWE_trueGlobal.LocalMP)
							{
								if (Bonus1 == 1)
								{
									calc_revard += 250;
									stars++;
									AWE_trueGlobal.ChangeMoney(250 + AWE_trueGlobal.GradesCur[2] * 25 / 2);
								}
								if (Bonus2 == 1)
								{
									calc_revard += 250;
									stars++;
									AWE_trueGlobal.ChangeMoney(250 + AWE_trueGlobal.GradesCur[2] * 25 / 2);
								}
								if (AWE_trueGlobal.WinLose == 1)
								{
									calc_revard += 500;
									stars++;
									AWE_trueGlobal.ChangeMoney(500 + AWE_trueGlobal.GradesCur[2] * 25);
								}
							}
						}
						
						// LevelMoney starts equal to the base reward, and the video bonus offer
						// shows 20 percent of it, for example 1500 gives "+300$".
						LevelMoney = calc_revard;
						
						if (VideoBonusTxt != null)
							VideoBonusTxt.TextLANG[AWE.LANG] = VideoBonusTxt.GetComponent<GUIText>().text = "+" + Mathf.RoundToInt(calc_revard * 0.2f).ToString() + "$";
						
						FinalScore.TextLANG[AWE.LANG] = AWE_trueGlobal.team1_points + ":" + AWE_trueGlobal.team2_points;
						FinalScore.GetComponent<GUIText>().text = AWE_trueGlobal.team1_points + ":" + AWE_trueGlobal.team2_points;
						
						SetOutputText(0, 0);
						WinLoseWin.transform.GetChild(0).GetComponent<GUIText>().text = WinLoseWin.transform.GetChild(0).GetComponent<AWE_guiProcText>().TextLANG[AWE.LANG] + "0";
						WinLoseWin.transform.GetChild(1).GetComponent<GUIText>().text = " ";
						WinLoseWin.transform.GetChild(11).GetComponent<GUIText>().text = " ";
						
						if (AWE_trueGlobal.MapMenuMode == 2)
							WinLoseWin.transform.GetChild(3).GetComponent<AWE_gui>().SetVisible(false);
						
						if (stars >= 1) PublishStarCount = 1;
						if (stars >= 2) PublishStarCount = 2;
						if (stars >= 3) PublishStarCount = 3;
						
						// Logged-in campaign wins submit the star count under the key "level_"
						// plus the level number counted from 1.
						if (Core.Initialized() && AWE_trueGlobal.FBLogin && AWE_trueGlobal.WinLose == 1 && AWE_trueGlobal.MapMenuMode == 0)
						{
							ProfileManager.SubmitData(default(ProfileManager.SocialNetworkProfiler), "level_" + (A_menu_map.PointSelected_curr + 1), System.BitConverter.GetBytes(PublishStarCount), false, false);
						}
						
						if (Core.Initialized() && AWE_trueGlobal.FBLogin && AWE_trueGlobal.friends != null && AWE_trueGlobal.MapMenuMode == 0)
						{
							FBLevelResultWindow.SetVisible(true);
							FBFriendNullResults.SetVisible(true);
							
							for (int i = 0; i < 7; i++)
							{
								FBFriendNames[i].SetVisible(false);
								FBFriendStars[i].SetVisible(false);
								if (i < 6)
									FBResulSeparator[i].SetVisible(false);
							}
							
							// Friend results are bubble-sorted with sortOrder -1, which puts the
							// best first: results 1, 3, 2 become 3, 2, 1, and the friends are
							// swapped with them.
							int sortOrder = -1;
							BestResultsSort = new int[AWE_trueGlobal.friends.Length];
							SortFriends = (SNUser[])AWE_trueGlobal.friends.Clone();
							
							for (int i = 0; i < AWE_trueGlobal.friends.Length; i++)
							{
								BestResultsSort[i] = AWE_trueGlobal.FBFriendsLevelResult[i][A_menu_map.PointSelected_curr];
							}
							
							for (int i = 0; i < AWE_trueGlobal.friends.Length; i++)
							{
								for (int j = 0; j < AWE_trueGlobal.friends.Length - 1; j++)
								{
									if (BestResultsSort[j] * sortOrder > BestResultsSort[j + 1] * sortOrder)
									{
										int tempResult = BestResultsSort[j];
										BestResultsSort[j] = BestResultsSort[j + 1];
										BestResultsSort[j + 1] = tempResult;
										
										SNUser tempFriend = SortFriends[j];
										SortFriends[j] = SortFriends[j + 1];
										SortFriends[j + 1] = tempFriend;
									}
								}
							}
							
							for (int i = 0; i < SortFriends.Length; i++)
							{
								if (i < 7)
								{
									FBchangeNames = true;
									
									if (BestResultsSort[i] == 1)
										FBFriendStars[i].GetComponent<GUITexture>().texture = StarsTex1;
									else if (BestResultsSort[i] == 2)
										FBFriendStars[i].GetComponent<GUITexture>().texture = StarsTex2;
									else if (BestResultsSort[i] == 3)
										FBFriendStars[i].GetComponent<GUITexture>().texture = StarsTex3;
									
									// Only friends with a positive result get a name, stars and a
									// separator, and the first such friend hides the no-results
									// text.
									if (BestResultsSort[i] > 0)
									{
										FBFriendNullResults.SetVisible(false);
										if (i < 6)
											FBResulSeparator[i].SetVisible(true);
										FBFriendStars[i].SetVisible(true);
										FBFriendNames[i].SetVisible(true);
									}
								}
							}
						}
					}
					
					if (!AWE_trueGlobal.LocalMP)
					{
						// The money display counts up in stages: wait, base reward into child 0,
						// wait, grade bonus into child 1 (hidden at grade 0), wait, total into
						// child 11. The last stage then adds any video bonus.
						if (OutPutPhase == 0)
						{
							WaitOutputPhase(1);
						}
						else if (OutPutPhase == 1)
						{
							if (!CountUpOutput(calc_revard, 0))
							{
								OutPutPhase = 2;
								SetOutputText(0, TempOutput);
							}
						}
						else if (OutPutPhase == 2)
						{
							WaitOutputPhase(3);
						}
						else if (OutPutPhase == 3)
						{
							// The shown grade bonus is calc_revard/250 × GradesCur[2]*10, or ×50
							// in freemium. With 1000 and grade 2 that is 4 × 20 = 80.
							int gradeBonus = calc_revard / 250 * (AWE_trueGlobal.GradesCur[2] * 10);
							if (AWE.Freemium)
								gradeBonus = calc_revard / 250 * (AWE_trueGlobal.GradesCur[2] * 50);
							
							WinLoseWin.transform.GetChild(1).GetComponent<AWE_guiProcText>().SetVisible(true);
							if (AWE_trueGlobal.GradesCur[2] == 0)
								WinLoseWin.transform.GetChild(1).GetComponent<AWE_guiProcText>().SetVisible(false);
							
							if (!CountUpOutput(gradeBonus, 1))
							{
								OutPutPhase = 4;
								SetOutputText(1, TempOutput);
							}
						}
						else if (OutPutPhase == 4)
						{
							WaitOutputPhase(5);
						}
						else if (OutPutPhase == 5)
						{
							int totalReward = calc_revard + calc_revard / 250 * (AWE_trueGlobal.GradesCur[2] * 10);
							if (AWE.Freemium)
								totalReward = calc_revard + calc_revard / 250 * (AWE_trueGlobal.GradesCur[2] * 50);
							
							if (!CountUpOutput(totalReward, 11))
								OutPutPhase = 6;
						}
						else if (OutPutPhase == 6 && LevelMoney != calc_revard)
						{
							// Once the video bonus has raised LevelMoney, the total shown grows by
							// the same amount.
							SetOutputText(11, LevelMoney - calc_revard + TempOutput);
						}
					}
					
					if (!AWE_trueGlobal.LocalMP)
					{
						// In the campaign a star floats only if its tier is new for this level;
						// other modes always let it float.
						AnimateStarAdd(Star_1_Add, AWE_trueGlobal.MapMenuMode != 0 ||
							levelValue != 2 && levelValue != 7 && levelValue != 3 && levelValue != 8 && levelValue != 4 && levelValue != 9);
						AnimateStarAdd(Star_2_Add, AWE_trueGlobal.MapMenuMode != 0 ||
							levelValue != 3 && levelValue != 8 && levelValue != 4 && levelValue != 9);
						AnimateStarAdd(Star_3_Add, AWE_trueGlobal.MapMenuMode != 0 ||
							levelValue != 4 && levelValue != 9);
						
						// Stars are revealed one at a time at 3, 3.25 and 3.5 s, and each reveal
						// plays the star sound. starsShowed advances even when that star was not
						// earned.
						if (WinLosTimeToExit > 3f && starsShowed == 0)
						{
							if (stars >= 1)
							{
								Star_1_Add.SetVisible(true);
								WinLoseWin.transform.GetChild(4).GetComponent<AWE_gui>().SetVisible(true);
								AudioSource.PlayClipAtPoint(StarGained, new Vector3(0,0,0));
							}
							starsShowed++;
						}
						if (WinLosTimeToExit > 3.25f && starsShowed == 1)
						{
							if (stars >= 2)
							{
								Star_2_Add.SetVisible(true);
								WinLoseWin.transform.GetChild(5).GetComponent<AWE_gui>().SetVisible(true);
								AudioSource.PlayClipAtPoint(StarGained, new Vector3(0,0,0));
							}
							starsShowed++;
						}
						if (WinLosTimeToExit > 3.5f && starsShowed == 2)
						{
							if (stars >= 3)
							{
								Star_3_Add.SetVisible(true);
								WinLoseWin.transform.GetChild(6).GetComponent<AWE_gui>().SetVisible(true);
								AudioSource.PlayClipAtPoint(StarGained, new Vector3(0,0,0));
							}
							starsShowed++;
						}
					}
				}
			}
		}
		else
		{
			// Before the match has begun, or while paused, the extra-time offer is handled. Next
			// makes the loss final. Buy requests a purchase through the ad window with currency
			// type 2.
			if(ExtraTime)
			{
				
				if(WinLoseNextExtra.Downed)
				{
					Pause_Pause.GetComponent<AWE_gui>().SetVisible(true);
					AWE_trueGlobal.Pause = false;
					
					ExtraTime = false;
					WinLoseExtra.SetVisible(false);
					Analytics.Track("Level_failed", "Level="+A_MapPoints.PointSelected);
				
					Color orgColor = new Color(0.6f,0.25f,0.1f);

					WinLoseBG.GetComponent<AWE_gui>().OriginalColor = orgColor;
					WinLoseBG1.GetComponent<AWE_gui>().OriginalColor = orgColor;
					WinLoseBG2.GetComponent<AWE_gui>().OriginalColor = orgColor;
					WinLoseBG3.GetComponent<AWE_gui>().OriginalColor = orgColor;
					Win_next.GetComponent<AWE_gui>().OriginalColor = orgColor;
					Win_restart.GetComponent<AWE_gui>().OriginalColor = orgColor;
					
					AWE_trueGlobal.Ach_Victories = 0;
					
					AudioSource.PlayClipAtPoint(looooser, new Vector3(0,0,0));
					
					if (Everyplay.IsSupported() && Everyplay.IsRecording() && AWE_trueGlobal.EveryplayOn)
					{
						Everyplay.StopRecording();
					}
					
					Monetiz_Window_FREEMIUM.adVideoStart = false;
				}
				
				if(WinLoseBuyExtra.Downed)
				{
					Monetiz_Window_FREEMIUM.CurrencyType = 2;
					Monetiz_Window_FREEMIUM.adVideoStart = true;
				}
			}
				
			if (!AWE_trueGlobal.Pause)
			{ 
				if(AWE_trueGlobal.MapMenuMode == 2)
				{
					// In MapMenuMode 2 the countdown runs for a joined client, or for the master
					// once two players are in. It only advances while BeginWaitTimer is 3 or less,
					// then starts the match and recording.
					if	(
						(!PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined) ||
						(AWE_multiplayer.PlayersCount == 2 && PhotonNetwork.isMasterClient && PhotonNetwork.connectionStateDetailed == PeerState.Joined))
					{
						Pause_Pause.GetComponent<AWE_gui>().SetVisible(true);
						
						if(BeginWaitTimer <= 3)
						{
						BeginWaitTimer -= Time.deltaTime; 
						if (BeginWaitTimer <= 0)
						{
							BeginWaitTimer = 6.1f;
							AWE_trueGlobal.BeginMatch = true;
							
							if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
							{
								Everyplay.SetLowMemoryDevice(true);
								Everyplay.StartRecording();
							}
							
							AudioSource.PlayClipAtPoint(StartMatch, Camera.main.transform.position);
						}}
					}
				}
				else
				{
				// Single-player counts down from 7 (set in Awake) and then starts the match,
				// leaving 5 for a later countdown.
				BeginWaitTimer -= Time.deltaTime; 
				if (BeginWaitTimer <= 0)
				{
					AWE_trueGlobal.BeginMatch = true;
					BeginWaitTimer = 5f;
					AudioSource.PlayClipAtPoint(StartMatch, Camera.main.transform.position);
				}}
				
				if(MainGameUI.isVisible)
					MainGameUI.SetVisible(false);
			}
		}
		
		if (AWE_trueGlobal.GameModeType == 0 ||
				AWE_trueGlobal.GameModeType == 3 ||
				AWE_trueGlobal.GameModeType == 4 ||
				AWE_trueGlobal.GameModeType == 5 ||	
				AWE_trueGlobal.GameModeType == 6 ||
				AWE_trueGlobal.GameModeType == 7 ||	
				AWE_trueGlobal.GameModeType == 8)
		{
			// The arrow turns with the seconds: with sec 15 the z angle is −73.1 + 90 = 16.9
			// degrees.
			TimerArrow.transform.localRotation = Quaternion.Euler(0f,180f,-73.1f + (AWE_trueGlobal.sec/60) * 360);
		}
		
		// After a successful share is reported through FBPublished, the share button is hidden and
		// the flag cleared.
		if(AWE_trueGlobal.FBPublished && FBPublishButton.GetComponent<AWE_gui>().Visible)
		{
			FBPublishButton.GetComponent<AWE_gui>().SetVisible(false);
			FBPublishButton_txt.SetVisible(false);
			FBPublishButton_starstxt.SetVisible(false);
			AWE_trueGlobal.FBPublished = false;
		}
		
		if(ReplayPublish.Action)
		{
			if (Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
			{
				// The replay is tagged with the mode name and, in the campaign, with the level
				// counted from 1 before the sharing dialog opens.
				Everyplay.SetMetadata("Game Mode", AWE_trueGlobal.ModeLang[AWE_trueGlobal.MapMenuMode, 1]);
				if(AWE_trueGlobal.MapMenuMode == 0)
					Everyplay.SetMetadata("Level", A_MapPoints.PointSelected + 1);
				
				Everyplay.ShowSharingModal();
			}
		}
		
		if(FBPublishButton.Action)
		{
			// The share text comes from the row for the earned star count, with "%levelnum%"
			// replaced by the level counted from 1.
			string publish = AWE_trueGlobal.PublishText_star[PublishStarCount - 1, AWE.LANG];
			publish = publish.Replace("%levelnum%", string.Empty + (A_MapPoints.PointSelected + 1));
			
			if(FB.IsInitialized)
			{
				FB.FeedShare(string.Empty, new System.Uri("http://www.game.example"), "FootLOL: Crazy Football!", "game.example", publish , new System.Uri("http://res.game.example/res/game_files/game/"+PublishStarCount+"z.png"), string.Empty, HandleResult);
			}
			
		}
		else if (Pause_Pause.Action || Pause_abilAdd)
		{
    			// A forced pause from Pause_abilAdd sets and ticks the button. Otherwise the pause
    			// follows the button state. Either way, the pause controls and the button size
    			// follow the new state.
    			if (Pause_abilAdd) {
			AWE_trueGlobal.Pause = Pause_Pause.State = Pause_abilAdd;
			Pause_Pause.SetCheced(AWE_trueGlobal.Pause);
			Pause_abilAdd = false;
		}
		else AWE_trueGlobal.Pause = Pause_Pause.State;
			SendMultiplayerInstrument = 100;
			Pause_Sound.SetCheced(!(AWE.Volume == 0));
			Pause_Sound.SetVisible(AWE_trueGlobal.Pause);
			Pause_Menu.SetVisible(AWE_trueGlobal.Pause);
			Pause_Settings.SetVisible(false);
			
			if(AWE_trueGlobal.MapMenuMode != 2)
				Pause_Restart.SetVisible(AWE_trueGlobal.Pause);
			
			if (AWE_trueGlobal.Pause) 
			{
				if(Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
				{
					Everyplay.PauseRecording();
				}
				
				Pause_Pause.PercentWidth = 0.12f;
				Pause_Pause.PercentHeight = 0.06f;
			}
			else 
			{
				if(Everyplay.IsSupported() && AWE_trueGlobal.EveryplayOn)
				{
					Everyplay.ResumeRecording();
				}
				
				Pause_Pause.PercentWidth = 0.1f;
				Pause_Pause.PercentHeight = 0.05f;
			}
		}
		else if (Pause_Sound.Action)
		{
			// Muting stores the current volume in WasSound, and unmuting restores it.
			if (AWE.Volume == 0) 
			{
				AWE.SetGlobalVolume(AWE.WasSound);
			}
			else
			{
				AWE.WasSound = AWE.Volume;
				AWE.SetGlobalVolume(0f);
			}
		}
		else if (Pause_Menu.Action)
		{
			// Leaving a joined room counts the match toward the free limit up to 3. When a
			// freemium player without an unlock reaches the limit, render mode 1 is chosen and
			// Update returns at once.
			if(PhotonNetwork.connectionStateDetailed == PeerState.Joined)
			{
				AWE_multiplayer.PlayersCount = 0;
				if(AWE_trueGlobal.MultiplayerMatchPlayed < 3 && !AWE_trueGlobal.MultiplayerUnlocked)
				{
					AWE_trueGlobal.MultiplayerMatchPlayed ++;
					AWE.SAVE_int("N69J6TLR", AWE_trueGlobal.MultiplayerMatchPlayed);
				}
				if(AWE_trueGlobal.FreemiumOptions && !AWE_trueGlobal.MultiplayerUnlocked && AWE_trueGlobal.MultiplayerMatchLimit - AWE_trueGlobal.MultiplayerMatchPlayed == 0)
				{
					AWE.SetRenderMode(1);
					return;
				}
			}
			
			if (Everyplay.IsSupported() && Everyplay.IsRecording() && AWE_trueGlobal.EveryplayOn)
			{
				Everyplay.StopRecording();
			}
			
			// Render mode 2 is chosen, and a joined room is then left and disconnected.
			AWE.SetRenderMode(2);  
			if(PhotonNetwork.connectionStateDetailed == PeerState.Joined)
			{
				PhotonNetwork.LeaveRoom();
				PhotonNetwork.Disconnect();
			}
		}
		else if (Pause_Restart.Action)
		{
			if (Everyplay.IsSupported() && Everyplay.IsRecording() && AWE_trueGlobal.EveryplayOn)
			{
				Everyplay.StopRecording();
			}
			
			// Restart stops any recording, reloads the scene and reports a replay.
			AWE.ReloadScene();
			Analytics.Track("Level_replay", "Level="+A_MapPoints.PointSelected);
		}
		
		else if (Win_next.Action)
		{
			FBLevelResultWindow.SetVisible(false);
			
			if(PhotonNetwork.connectionStateDetailed == PeerState.Joined)
			{
				if(AWE_trueGlobal.MultiplayerMatchPlayed < 3 && !AWE_trueGlobal.MultiplayerUnlocked)
				{
					AWE_trueGlobal.MultiplayerMatchPlayed ++;
					AWE.SAVE_int("N69J6TLR", AWE_trueGlobal.MultiplayerMatchPlayed);
				}
				if(AWE_trueGlobal.FreemiumOptions && !AWE_trueGlobal.MultiplayerUnlocked && AWE_trueGlobal.MultiplayerMatchLimit - AWE_trueGlobal.MultiplayerMatchPlayed == 0)
				{
					AWE.SetRenderMode(1);
					return;
				}
			}
				
			// Next goes to render mode 4 once when ReqireCredits is set, and to mode 2 otherwise,
			// after the same match-limit check as the menu.
			if(ReqireCredits)
				{ ReqireCredits = false; AWE.SetRenderMode(4); }
			else
				AWE.SetRenderMode(2);
			
			if(PhotonNetwork.connectionStateDetailed == PeerState.Joined)
			{
				PhotonNetwork.LeaveRoom();
				PhotonNetwork.Disconnect();
			}
		}
		
		else if (Win_restart.Action)
		{
			FBLevelResultWindow.SetVisible(false);
			AWE.ReloadScene();
		}

		if (CameraButton.Action)
		{
			// Toggling the camera mode also ends any zoom in progress and saves the setting.
			AWE_trueGlobal.FixedCamera = !AWE_trueGlobal.FixedCamera;
			AWE.Input_Current_Zoom = AWE.Input_Target_Zoom;
			A_menu_map.SAVE();
		}
		
		
		if(AWE.Input_Target_Zoom != AWE.Input_Current_Zoom)
		{
			bool wasFixed = AWE_trueGlobal.FixedCamera;
			// Zooming in switches to the fixed camera and zooming out to the free one. The zoom
			// snaps to its target and the setting is saved only when the mode actually changes.
			if (AWE.Input_Target_Zoom > AWE.Input_Current_Zoom)
			{
				AWE_trueGlobal.FixedCamera = true;
			}
			else if (AWE.Input_Target_Zoom < AWE.Input_Current_Zoom)
			{
				AWE_trueGlobal.FixedCamera = false; 
			}
			
			if(wasFixed != AWE_trueGlobal.FixedCamera)
			{
				AWE.Input_Current_Zoom = AWE.Input_Target_Zoom;
				A_menu_map.SAVE();
			}
		}
		
		if(VideoBonusBtn.Action)
		{
			// The video bonus button requests an ad through the freemium window with currency type
			// 3.
			Monetiz_Window_FREEMIUM.CurrencyType = 3;
			Monetiz_Window_FREEMIUM.adVideoStart = true;
		}
	}
}
