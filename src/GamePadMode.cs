/*
 * Drives the game's menus and in-game screens from a gamepad. Each Update reads both players'
 * sticks and moves a highlight frame (tempRect) and its pulsing glow (NL) to the nearest button in
 * the pushed direction, choosing among the entries GamePadModePlayer2.FillIndexes lists. It turns
 * Submit, Start and Cancel into RemoteAction presses on whichever screen flag (MnMenu, SCMenu,
 * inGame) is set, and on the side-choice screen the sticks instead slide each player's pad icon
 * left or right. FixedUpdate watches held-button combos for debug toggles and writes to the
 * on-screen cons console, which the controller-polling coroutine and PublicConsoleLine also feed.
 * LateUpdate runs after Update to step the first two map levels' tutorial and to decide whether
 * the next Submit may press buttons.
 */
using UnityEngine;
using System.Collections;
using System;



public class GamePadMode : MonoBehaviour
{
	/// <summary>
	/// True only when player one's stick sat inside the ±0.5 dead zone on both axes at the end of
	/// the previous Update, so one push moves the highlight one step and the stick must return to
	/// centre before the next step.
	/// </summary>
	bool BL_DownAxis = true;
	bool BL_CutIndexes; 

	bool BL_Exit;

	/// <summary>
	/// Static, so its value survives scene loads. The Submit+Start+Cancel+left combo in FixedUpdate
	/// flips it, and Awake reads it to switch off the social services and multiplayer flags when
	/// gamepad mode starts.
	/// </summary>
	public static bool ChangeUI = true;

	/// <summary>
	/// True while the top-level main menu is showing. The first Start press there presses Play and
	/// clears it, and Cancel's back handling sets it again.
	/// </summary>
	public static bool GMenu = true;
	/// <summary>
	/// Any code may put one line here. The next FixedUpdate appends it to cons and empties it, so
	/// only the last value set between two steps is shown.
	/// </summary>
	public static string PublicConsoleLine = string.Empty;
	bool BL_Options;
	bool BL_NewMulti;
    /// <summary>
    /// Set on every Submit press in Update.
    /// </summary>
    public bool BL_submit;

    public static string GamePadContrlNameP1;
    public static string GamePadContrlNameP2;

	/// <summary>
	/// Multiplayer unlock widgets, hidden by Awake on the main menu when freemium options are off.
	/// </summary>
	public GUIText ZUI_MP_Count;
	public GUIText ZUI_MP_Descr;
	public GUITexture ZUI_MP_unlock;
	public GUITexture ZUI_MP_CountBG;
	/// <summary>
	/// The ability window behind AMM.Win_AbilList. It is fetched in Start only when SCMenu is set,
	/// and every read of it in Update sits behind SCMenu as well.
	/// </summary>
	AbilsWindow AWtemp;
	public bool bl_cons;
	byte ModeSelection;
	int countfrm;
	/// <summary>
	/// Static handle to cons, set in Start, so other classes can write to the same console.
	/// </summary>
	public static GUIText consStatic;
	/// <summary>
	/// Latest stick values of player one (HS, VS) and player two (HS2, VS2), refreshed each Update.
	/// FixedUpdate's combo reads HS as the last Update left it.
	/// </summary>
	float HS;
	float VS;
	float HS2;
	float VS2;
	/// <summary>
	/// Held at 1 while ChangeSecondUI.BL_FirstPlayerReady is set, then counts down by frame time.
	/// BL_Cancel turns true only once it drops below zero, and only then may Cancel on the map
	/// press the exit button. Starting at 0, it goes negative after the first frame, so Cancel is
	/// allowed almost at once after load.
	/// </summary>
	float TimerForCancel;
	bool BL_Cancel;

	// Use this for initialization
	void Awake()
	{
		// Without freemium, all ten premium store flags are set true.
		if (!AWE.Freemium)
		{
			for (int i = 0; i < 10; i++)
			{
				AWE_trueGlobal.FlagStorePremium[i] = true;
			}
		}
		if (MnMenu && !AWE_trueGlobal.FreemiumOptions)
		{
			ZUI_MP_Count.enabled = false;
			ZUI_MP_Descr.enabled = false;
			ZUI_MP_unlock.enabled = false;
			ZUI_MP_CountBG.enabled = false;
		}
		// Each scene load starts at the top-level menu.
		GMenu = true;
		if (AWE_trueGlobal.GamePadMode)
		{
			// With ChangeUI set, the social services are turned off and ChangeMainUI's multiplayer
			// and side-choice flags are cleared before any menu reads them.
			if (ChangeUI)
			{
				AWE_trueGlobal.FacebookOn = false;
				AWE_trueGlobal.GPGSkOn = false;
				ChangeMainUI.BL_NewMulti = false;
				ChangeMainUI.BL_ChooseYourDestiny = false;
			}
			// Polls joysticks every five seconds for as long as this object stays active.
			StartCoroutine(CheckForControllers());
			if (SCMenu)
			{
				GamePadModeInGame.ActionOnGamePad = false;
			}

		}
		else
		{
			// Gamepad mode off: the highlight and this whole GameObject are deactivated, so
			// Update, FixedUpdate and LateUpdate never run. AWEGPB_NewMulti may be unassigned,
			// hence the null check.
			if (AWEGPB_NewMulti != null)
			{
				AWEGPB_NewMulti.GetComponent<GUITexture>().enabled = false;
			}
			tempRect.gameObject.SetActive(false);
			gameObject.SetActive(false);
		}
	}

	void Start()
	{
		if (SCMenu)
		{
			// Needed before Update runs, because the map's Submit, Cancel and QuickAbilY branches
			// read AWtemp.
			AWtemp = AMM.Win_AbilList.GetComponent<AbilsWindow>();
		}



		// On scene index 2 in map mode, MS slots take the GameMode buttons in the order 1, 4, 3,
		// 2, not by their numbers.
		if (Application.loadedLevel == 2 && AWE_trueGlobal.MapMenuMode > 0)
		{
			MS[0] = GameObject.Find("GameMode_1").GetComponent<AWE_guiProc_button>();
			MS[1] = GameObject.Find("GameMode_4").GetComponent<AWE_guiProc_button>();
			MS[2] = GameObject.Find("GameMode_3").GetComponent<AWE_guiProc_button>();
			MS[3] = GameObject.Find("GameMode_2").GetComponent<AWE_guiProc_button>();
		}
		// cons must be assigned in the Inspector. It is published statically and its first log
		// line is the current quality level.
		consStatic = cons;
		cons.text += "Quality:" + QualitySettings.GetQualityLevel().ToString() + System.Environment.NewLine;
	}
	int frm = 0;
	/// <summary>
	/// Per physics step: debug combos and console logging. The combos read held buttons, so each
	/// uses a latch to fire once per hold.
	/// </summary>
	void FixedUpdate()
	{
		// WaitonStart runs when the counter reaches 12, then the count restarts. Submit in Update
		// sets frm to 7, which brings the next call closer. Example: 7 is raised to 12 over five
		// steps, and the sixth step calls it.
		if (frm == 12)
		{
			WaitonStart();
			frm = 0;
		}

		frm++;

		// With bl_cons set, logs the key of any IMGUI event present during this step.
		if (bl_cons && Event.current != null)
		{
			cons.text += Event.current.keyCode.ToString() + System.Environment.NewLine;
		}
		// Submit, Start and Cancel held with the stick pushed left flips ChangeUI. BL_OneSwitch1
		// limits it to one flip until the combination breaks.
		if (TeamUtility.IO.InputManager.GetButton("Submit", TeamUtility.IO.PlayerID.One) && TeamUtility.IO.InputManager.GetButton("Start", TeamUtility.IO.PlayerID.One) && HS < -0.5f && TeamUtility.IO.InputManager.GetButton("Cancel", TeamUtility.IO.PlayerID.One))
		{
			if (BL_OneSwitch1)
			{
				BL_OneSwitch1 = false;
				ChangeUI = !ChangeUI;
			}
		}
		else
			BL_OneSwitch1 = true;
		// Submit, both goal buttons and Cancel together switch CheaterWin.Cheats on. Nothing in
		// this class turns it off again.
		if (TeamUtility.IO.InputManager.GetButton("Submit", TeamUtility.IO.PlayerID.One) && TeamUtility.IO.InputManager.GetButton("CheatGoalTeam1", TeamUtility.IO.PlayerID.One) && TeamUtility.IO.InputManager.GetButton("CheatGoalTeam2", TeamUtility.IO.PlayerID.One) && TeamUtility.IO.InputManager.GetButton("Cancel", TeamUtility.IO.PlayerID.One))
		{
			if (BL_OneSwitch2)
			{
				BL_OneSwitch2 = false;
				CheaterWin.Cheats = true;
				cons.text += "Cheater!!!";
				cons.text += System.Environment.NewLine;
			}
		}
		else
			BL_OneSwitch2 = true;

		if (CheaterWin.Cheats)
		{
			// With cheats on, holding both goal buttons while both planet-switch buttons go down
			// in the same step sets AWE_trueGlobal.ChWin.
			if (TeamUtility.IO.InputManager.GetButton("CheatGoalTeam1", TeamUtility.IO.PlayerID.One) && TeamUtility.IO.InputManager.GetButton("CheatGoalTeam2", TeamUtility.IO.PlayerID.One) && TeamUtility.IO.InputManager.GetButtonDown("SwitchPlanetRight", TeamUtility.IO.PlayerID.One) && TeamUtility.IO.InputManager.GetButtonDown("SwitchPlanetLeft", TeamUtility.IO.PlayerID.One))
			{
				if (BL_OneSwitch6)
				{
					BL_OneSwitch6 = false;
					AWE_trueGlobal.ChWin = true;
				}
			}
			else
				BL_OneSwitch6 = true;
		}

		// Start plus Cancel shows or hides the console. Update's own Start and Cancel handling
		// still acts on the same press.
		if (TeamUtility.IO.InputManager.GetButton("Start", TeamUtility.IO.PlayerID.One) && TeamUtility.IO.InputManager.GetButton("Cancel", TeamUtility.IO.PlayerID.One))
		{
			if (BL_OneSwitch3)
			{
				BL_OneSwitch3 = false;
				cons.gameObject.SetActive(!cons.gameObject.activeSelf);
			}
		}
		else
			BL_OneSwitch3 = true;
		
		// Logs each raw joystick-1 button from 0 to 19 on the step it goes down, so the console
		// shows which raw numbers a pad sends.
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button0))
		{
			cons.text += "Joystick1Button0" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button1))
		{
			cons.text += "Joystick1Button1" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button2))
		{
			cons.text += "Joystick1Button2" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button3))
		{
			cons.text += "Joystick1Button3" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button4))
		{
			cons.text += "Joystick1Button4" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button5))
		{
			cons.text += "Joystick1Button5" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button6))
		{
			cons.text += "Joystick1Button6" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button7))
		{
			cons.text += "Joystick1Button7" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button8))
		{
			cons.text += "Joystick1Button8" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button9))
		{
			cons.text += "Joystick1Button9" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button10))
		{
			cons.text += "Joystick1Button10" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button11))
		{
			cons.text += "Joystick1Button11" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button12))
		{
			cons.text += "Joystick1Button12" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button13))
		{
			cons.text += "Joystick1Button13" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button14))
		{
			cons.text += "Joystick1Button14" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button15))
		{
			cons.text += "Joystick1Button15" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button16))
		{
			cons.text += "Joystick1Button16" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button17))
		{
			cons.text += "Joystick1Button17" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button18))
		{
			cons.text += "Joystick1Button18" + System.Environment.NewLine;
		}
		if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Joystick1Button19))
		{
			cons.text += "Joystick1Button19" + System.Environment.NewLine;
		}
        if (PublicConsoleLine != string.Empty)
        {
            cons.text += PublicConsoleLine + System.Environment.NewLine;
            PublicConsoleLine = string.Empty;
        }
	}

	/// <summary>
	/// Base glow colour. Its alpha is where each pulse starts, and LocalMP swaps the colour itself
	/// for red.
	/// </summary>
	public Color ColorOfOriol = Color.red;

	/// <summary>
	/// Working colour and alpha for the glow pulse in Update.
	/// </summary>
	Color COOtemp;
	float COOfloat;
	/// <summary>
	/// Glow object. Update pulses its GUITexture colour, and ChangeOriolSelect sets its texture,
	/// scale and depth for each button.
	/// </summary>
	public GameObject NL;
	public GameObject NL2;
	/// <summary>
	/// Highlight frame over the selected button. Setting PercentWidth to 0 hides it after an
	/// action, and ChangeOriolSelect restores the size from the next button chosen.
	/// </summary>
	public AWE_guiProc_image tempRect;
	public Texture SquareGlow;
	public Texture CycleGlow;
	public Texture LangGlow;
	public Texture AbilGlow;
	public Texture BigGlow;
	public bool MnMenu;
	public AbilsPanel AP;
	public A_MainMenuProc AMMP;
	public A_menu_map AMM;
    public AWE_guiProc_button AWEGPB_NewMulti;
	public AWE_guiProc_button AWEGPB_LocalMulti;
	public AWE_guiProc_button AWEGPB_NewQuick;
	public AWE_guiProc_button AWEGPB_FakeLocalMulti;
	public AWE_guiProc_button AWEGPB_FakeNetMulti;
	public AWE_guiProc_image AWEGPI_GamePadP1;
	public AWE_guiProc_image AWEGPI_GamePadP2;
	public bool SCMenu;
	public AWE_guiProc_button AWEGPB_AdditionalMenu;
	int frm2 = 0;
	/// <summary>
	/// Half-width of the band a candidate must lie in across the push direction. It is widened
	/// during a search and restored afterwards.
	/// </summary>
	public float interval = 0.1f;
	public PlanetRotor PR;

	public Tutorz tutorial;
	public bool inGame;
	public A_AbilProc AAP;

	ushort[] IndexesOfButton = new ushort[100];
	ushort[] IndexesOfButtonEnd = new ushort[100];

	/// <summary>
	/// Positions in IndexesOfButtonTempX, not indexes into AWE.UI_btn_list. tempIndex holds the
	/// latest search result, with 99 meaning none found. tempIndex2 keeps the last position
	/// actually found, which Submit falls back on.
	/// </summary>
	ushort tempIndex = 99;
	ushort tempIndex2 = 99;
    ushort tempIndex3 = 999;

	public int CountOfButton;
	public int CountOfButtonX;
	public int CountOfButtonY;
	/// <summary>
	/// Filled each Update by GamePadModePlayer2.FillIndexes with indexes into AWE.UI_btn_list. Only
	/// the first CountOfButtonTemp entries are read, and entries of 999 are skipped.
	/// </summary>
	public ushort[] IndexesOfButtonTempX = new ushort[100];
	public ushort[] IndexesOfButtonTempY = new ushort[100];
	public int CountOfButtonTemp;
	public int CountOfButtonEnd;
    private bool BL_DownAxisTemp = true;

	// Update is called once per frame
	void Update ()
	{
		// Glow pulse from frame 20 on. On multiples of 20 the colour resets to red (LocalMP) or
		// ColorOfOriol, and the alpha resets to its base. Other frames move alpha by 0.06: down
		// when frm2 mod 24 is 0 to 12, and up otherwise. Example: frame 25 gives 1, so alpha
		// falls; frame 37 gives 13, so it rises.
		if (frm2 > 19)
		{
		 if (frm2 % 20 != 0)
		{
			if (frm2 % 24 <= 12)
			{
				COOfloat-=0.06f;
				COOtemp.a=COOfloat;
				NL.GetComponent<GUITexture>().color = COOtemp;
			}
			if (frm2 % 24 > 12)
			{
				COOfloat+=0.06f;
				COOtemp.a=COOfloat;
				NL.GetComponent<GUITexture>().color = COOtemp;
			}
		}
		else
		{
			if(AWE_trueGlobal.LocalMP)
				COOtemp=Color.red;
			else
				COOtemp=ColorOfOriol;
			COOfloat=ColorOfOriol.a;
		}
	}
		frm2 ++;


        // Each stick value falls back to the second axis name only when the first reads exactly 0,
        // so either binding can drive navigation.
        HS = TeamUtility.IO.InputManager.GetAxis("HorizontalSwitch", TeamUtility.IO.PlayerID.One);
        if(HS==0.0f)
            HS=TeamUtility.IO.InputManager.GetAxis("HorizontalSwitch2", TeamUtility.IO.PlayerID.One);
        VS=TeamUtility.IO.InputManager.GetAxis("VerticalSwitch", TeamUtility.IO.PlayerID.One);
        if(VS==0.0f)
            VS=TeamUtility.IO.InputManager.GetAxis("VerticalSwitch2", TeamUtility.IO.PlayerID.One);
        HS2=TeamUtility.IO.InputManager.GetAxis("HorizontalSwitch", TeamUtility.IO.PlayerID.Two);
        if(HS2==0.0f)
            HS2=TeamUtility.IO.InputManager.GetAxis("HorizontalSwitch2", TeamUtility.IO.PlayerID.Two);
        VS2=TeamUtility.IO.InputManager.GetAxis("VerticalSwitch", TeamUtility.IO.PlayerID.Two);
        if(VS2==0.0f)
            VS2=TeamUtility.IO.InputManager.GetAxis("VerticalSwitch2", TeamUtility.IO.PlayerID.Two);
        // Refilled every frame, so the searches below see the button list as it currently is.
        CountOfButtonTemp = GamePadModePlayer2.FillIndexes(IndexesOfButtonTempX);
		// Side-choice screen: each player's stick moves its pad icon in 0.7 steps between left
		// (-0.7, red), centre (0, grey) and right (0.7, blue). An icon leaving the centre may not
		// take a side the other icon already holds. BL_OneSwitch4 and 5 allow one step per push
		// until the stick returns inside ±0.5.
		if (ChangeMainUI.BL_ChooseYourDestiny)
		{
			if (HS < -0.5f && AWEGPI_GamePadP1.alignHorizontal > -0.6f&&BL_OneSwitch4)
			{
				BL_OneSwitch4=false;
				// The exact-zero test holds because adding 0.7f and then subtracting it returns to
				// 0 exactly.
				if (AWEGPI_GamePadP1.alignHorizontal == 0)
				{
					if(AWEGPI_GamePadP2.alignHorizontal>-0.6f)
					{
						AWEGPI_GamePadP1.alignHorizontal -= 0.7f;
						if (AWEGPI_GamePadP1.alignHorizontal < -0.6f)
							AWEGPI_GamePadP1.GetComponent<AWE_gui>().OriginalColor = Color.red;
					}
				}
				else
				{
					AWEGPI_GamePadP1.alignHorizontal -= 0.7f;
					if (AWEGPI_GamePadP1.alignHorizontal < -0.6f)
						AWEGPI_GamePadP1.GetComponent<AWE_gui>().OriginalColor = Color.red;
				}
			}
			if (HS > 0.5f && AWEGPI_GamePadP1.alignHorizontal < 0.6f&&BL_OneSwitch4)
				{
				BL_OneSwitch4=false;
				if (AWEGPI_GamePadP1.alignHorizontal == 0)
				{
					if(AWEGPI_GamePadP2.alignHorizontal<0.6f)
					{
						AWEGPI_GamePadP1.alignHorizontal += 0.7f;
						if (AWEGPI_GamePadP1.alignHorizontal > 0.6f)
							AWEGPI_GamePadP1.GetComponent<AWE_gui>().OriginalColor = Color.blue;
					}
				}
				else
				{
					AWEGPI_GamePadP1.alignHorizontal += 0.7f;
					if (AWEGPI_GamePadP1.alignHorizontal > 0.6f)
						AWEGPI_GamePadP1.GetComponent<AWE_gui>().OriginalColor = Color.blue;
				}
			}
			if (HS >-0.5f && HS < 0.5f)
				BL_OneSwitch4=true;
			
			
			if (HS2 < -0.5f && AWEGPI_GamePadP2.alignHorizontal > -0.6f&&BL_OneSwitch5)
			{
				BL_OneSwitch5=false;
				if (AWEGPI_GamePadP2.alignHorizontal == 0)
				{
					if(AWEGPI_GamePadP1.alignHorizontal>-0.6f)
					{
						AWEGPI_GamePadP2.alignHorizontal -= 0.7f;
						
						if (AWEGPI_GamePadP2.alignHorizontal < -0.6f)
							AWEGPI_GamePadP2.GetComponent<AWE_gui>().OriginalColor = Color.red;
					}
				}
				else
				{
					AWEGPI_GamePadP2.alignHorizontal -= 0.7f;
					if (AWEGPI_GamePadP2.alignHorizontal < -0.6f)
						AWEGPI_GamePadP2.GetComponent<AWE_gui>().OriginalColor = Color.red;
				}
			}
			if (HS2 > 0.5f && AWEGPI_GamePadP2.alignHorizontal < 0.6f&&BL_OneSwitch5)
			{
				BL_OneSwitch5=false;
				if (AWEGPI_GamePadP2.alignHorizontal == 0)
				{
					if(AWEGPI_GamePadP1.alignHorizontal<0.6f)
					{
						AWEGPI_GamePadP2.alignHorizontal += 0.7f;
						if (AWEGPI_GamePadP2.alignHorizontal > 0.6f)
							AWEGPI_GamePadP2.GetComponent<AWE_gui>().OriginalColor = Color.blue;
					}
				}
				else
				{
					AWEGPI_GamePadP2.alignHorizontal += 0.7f;
					if (AWEGPI_GamePadP2.alignHorizontal > 0.6f)
						AWEGPI_GamePadP2.GetComponent<AWE_gui>().OriginalColor = Color.blue;
				}
			}
			if (HS2 > -0.5f && HS2 < 0.5f)
				BL_OneSwitch5=true;
			
			
			// Any icon between the two sides is painted grey every frame, which covers icons that
			// came back to the centre.
			if(AWEGPI_GamePadP1.alignHorizontal<0.6f && AWEGPI_GamePadP1.alignHorizontal>-0.6f)
				AWEGPI_GamePadP1.GetComponent<AWE_gui>().OriginalColor = Color.grey;
			if(AWEGPI_GamePadP2.alignHorizontal<0.6f && AWEGPI_GamePadP2.alignHorizontal>-0.6f)
				AWEGPI_GamePadP2.GetComponent<AWE_gui>().OriginalColor = Color.grey;
		}
		else
		{
			// The four searches below follow one pattern. They skip 999 entries and the button the
			// highlight already covers, keep buttons strictly beyond the highlight in the push
			// direction and inside the band across it, and pick the closest along the push
			// direction. With a single listed button that button is taken directly; with none,
			// nothing is chosen. The direction checks are separate, so a diagonal push can run a
			// horizontal and a vertical search in the same frame.
			if (BL_DownAxis)
			{
				if (HS < -0.5f)
				{
				 // The left search runs only while the highlight sits at x 0 or more. Candidates
				 // lie left of it, and the one with the largest x wins.
				 if(tempRect.gameObject.transform.position.x>=0f)
				 {
					tempIndex = 99;
						bool searching=true;
						// Nearest-button search. The vertical band starts at interval and doubles
						// each pass while nothing is found, for at most 8 passes and only while
						// the band stays under 1. For example 0.1 becomes 0.2, 0.4 and 0.8, then
						// 1.6 stops the search. interval is restored from startInterval afterwards, so the
						// widening never carries over to the next press.
						float startInterval=interval;
						for(int j=2 ; j<10 ; j++)
						{
					if (interval < 1&&searching)
					{				
					if (CountOfButtonTemp > 1)
					{
							bool first=true;
							for (int i = 0; i < CountOfButtonTemp; i++)
							{
							if (IndexesOfButtonTempX[i] != 999)
							{
								// A candidate at exactly the highlight's position is the current
								// button and is passed over.
								if (AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.x == tempRect.gameObject.transform.position.x && AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.y == tempRect.gameObject.transform.position.y)
								{
								}
								else
								{
								float touchY=AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.y;
								float touchX=AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.x;
							if (tempRect.gameObject.transform.position.x > touchX )							
							{
							if (tempRect.gameObject.transform.position.y - interval <= touchY)
								{
							if (tempRect.gameObject.transform.position.y + interval >= touchY)
								{
									if(first)
									{
										// tempIndex stores the loop position i, so later reads go
										// through IndexesOfButtonTempX again.
										tempIndex = Convert.ToByte(i);
										first=false;
									}
									else
									{
									// Replaces the kept candidate when this one lies nearer on the
									// left. Example: with the highlight at x 0.8 and candidates at
									// 0.2 and 0.5 inside the band, 0.5 wins.
									if(AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].gameObject.transform.position.x<touchX)
										tempIndex = Convert.ToByte(i);
									}
								}
								}

							}
							}
							}
							}
						}
						else if (CountOfButtonTemp != 0)
							tempIndex = 0;

						if(tempIndex==99)
						{
							interval=interval*2;
						}
						else
							searching=false;
					}
						}
					// tempIndex2 keeps the last successful pick, so Submit still has a target
					// after a search that found nothing.
					if (tempIndex2 != tempIndex)
					{
						if (tempIndex != 99)
							tempIndex2 = tempIndex;
					}
					Debug.Log(tempIndex);
						// A failed search leaves the highlight where it was.
						if (tempIndex != 99)
							ChangeOriolSelect(tempIndex);
						BL_DownAxis = false;
						interval=startInterval;
				}
				}
				if (HS > 0.5f)
				{
				 // Right search, mirroring the left one: candidates lie right of the highlight,
				 // and the smallest x wins.
				 if(tempRect.gameObject.transform.position.x<=1f)
				 {
					tempIndex = 99;
						bool searching=true;
						float startInterval=interval;
						for(int j=2 ; j<10 ; j++)
						{
						if (interval < 1&&searching)
						{	
					if (CountOfButtonTemp > 1)
					{
							bool first=true;
							for (int i = 0; i < CountOfButtonTemp; i++)
							{
							if (IndexesOfButtonTempX[i] != 999)
							{
								if (AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.x == tempRect.gameObject.transform.position.x && AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.y == tempRect.gameObject.transform.position.y)
								{
								}
								else
								{
								float touchY=AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.y;
								float touchX=AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.x;
							if (tempRect.gameObject.transform.position.x < touchX )							
							{
							if (tempRect.gameObject.transform.position.y - interval <= touchY)
								{
							if (tempRect.gameObject.transform.position.y + interval >= touchY)
								{
									if(first)
									{
										tempIndex = Convert.ToByte(i);
										first=false;
									}
									else
									{
									if(AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].gameObject.transform.position.x>touchX)
										tempIndex = Convert.ToByte(i);
									}
								}
								}
								

							}
							}
							}
							}
						}
						else if (CountOfButtonTemp != 0)
							tempIndex = 0;

						if(tempIndex==99)
						{
							interval=interval*2;
						}
						else
							searching=false;
					}
						}
					if (tempIndex2 != tempIndex)
					{
						if (tempIndex != 99)
							tempIndex2 = tempIndex;
					}
					Debug.Log(tempIndex);
						if (tempIndex != 99)
							ChangeOriolSelect(tempIndex);
						BL_DownAxis = false;
						interval=startInterval;
				}
				}

				if (VS < -0.5f)
				{
				 // Down search: candidates lie below the highlight (lower y) and inside the band
				 // on x. The highest y wins.
				 if(tempRect.gameObject.transform.position.y>=0f)
				 {
					tempIndex = 99;
						bool searching=true;
						float startInterval=interval;
						for(int j=2 ; j<10 ; j++)
						{
						if (interval < 1&&searching)
					{		
					if (CountOfButtonTemp > 1)
					{
							bool first=true;
							for (int i = 0; i < CountOfButtonTemp; i++)
							{
							if (IndexesOfButtonTempX[i] != 999)
							{
								if (AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.x == tempRect.gameObject.transform.position.x && AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.y == tempRect.gameObject.transform.position.y)
								{
								}
								else
								{
								float touchY=AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.y;
								float touchX=AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.x;
							if (tempRect.gameObject.transform.position.y > touchY)
							{
							if (tempRect.gameObject.transform.position.x - interval <= touchX)
								{
							if (tempRect.gameObject.transform.position.x + interval >= touchX)
								{
									if(first)
									{
										tempIndex = Convert.ToByte(i);
										first=false;
									}
									else
									{
									if(AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].gameObject.transform.position.y<touchY)
										tempIndex = Convert.ToByte(i);
									}
								}
								}
								

							}
							}
							}
							}
						}
						else if (CountOfButtonTemp != 0)
							tempIndex = 0;

						if(tempIndex==99)
						{
							interval=interval*2;
						}
						else
							searching=false;
					}
						}
					if (tempIndex2 != tempIndex)
					{
						if (tempIndex != 99)
							tempIndex2 = tempIndex;
					}
					Debug.Log(tempIndex);
						if (tempIndex != 99)
							ChangeOriolSelect(tempIndex);
						BL_DownAxis = false;
						interval=startInterval;
				}
				}

				if (VS > 0.5f)
				{
				 // Up search: candidates lie above the highlight (higher y), and the lowest y
				 // wins.
				 if(tempRect.gameObject.transform.position.y<=1f)
				 {
						BL_DownAxis = false;
					tempIndex = 99;
						bool searching=true;
						float startInterval=interval;
						for(int j=2 ; j<10 ; j++)
						{
						if (interval < 1&&searching)
						{	
					if (CountOfButtonTemp > 1)
					{
							bool first=true;
							for (int i = 0; i < CountOfButtonTemp; i++)
							{
							if (IndexesOfButtonTempX[i] != 999)
							{
								if (AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.x == tempRect.gameObject.transform.position.x && AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.y == tempRect.gameObject.transform.position.y)
								{
								}
								else
								{
								float touchY=AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.y;
								float touchX=AWE.UI_btn_list[IndexesOfButtonTempX[i]].gameObject.transform.position.x;
							if (tempRect.gameObject.transform.position.y < touchY )							
							{
							if (tempRect.gameObject.transform.position.x - interval <= touchX)
								{
							if (tempRect.gameObject.transform.position.x + interval >= touchX)
								{
									if(first)
									{
										tempIndex = Convert.ToByte(i);
										first=false;
									}
									else
									{
									if(AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].gameObject.transform.position.y>touchY)
										tempIndex = Convert.ToByte(i);
									}
								}
								}
								

							}
							}
							}
							}
						}
						else if (CountOfButtonTemp != 0)
							tempIndex = 0;

						if(tempIndex==99)
						{
							interval=interval*2;
						}
						else
							searching=false;
					}
						}
					if (tempIndex2 != tempIndex)
					{
						if (tempIndex != 99)
							tempIndex2 = tempIndex;
					}
						if (tempIndex != 99)
							ChangeOriolSelect(tempIndex);
						BL_DownAxis = false;
						interval=startInterval;
					Debug.Log(tempIndex);
				}
				}

			}
			}
			// Submit sets AbilsWindow.submitButton, which LateUpdate clears on any frame without
			// the press, then presses the highlighted button through its Remote flags.
			if (TeamUtility.IO.InputManager.GetButtonDown("Submit", TeamUtility.IO.PlayerID.One))
			{
			BL_submit = true;
			AbilsWindow.submitButton=true;
			// On the main menu, once the tournament entry is active, both options buttons are
			// hidden.
			if (!SCMenu && !inGame && AMMP!=null && AMMP.PlayTournament.Action)
			{
				AMMP.OptionsButton.SetVisible(false);
				gameObject.GetComponent<ChangeMainUI>().AWEGPT_Options.SetVisible(false);
			}
            // In local multiplayer on the map, with no window open and no button ever selected by
            // the stick, Submit presses the first ability button.
            if (SCMenu && AWE_trueGlobal.LocalMP && !AMM.Win_AbilList.isVisible && !AMM.Garderobe.isVisible && tempIndex == 99 && tempIndex2 == 99)
                AP.AbilBtn[0].RemoteAction = true;

            // Outside the map the tutorial gate never applies. On the map, BL_Tutorial as the
            // previous LateUpdate left it decides whether this Submit may press anything.
            if (!SCMenu)
                BL_Tutorial = false;
			if (!BL_Tutorial)
			{
				if (ChangeMainUI.BL_ChooseYourDestiny)
				{
					tempRect.PercentWidth = 0f;
					// Play starts only when both icons have left the centre and sit on different
					// sides. P1's side is handed to ChangeControllers.
					if (AWEGPI_GamePadP1.alignHorizontal != 0 && AWEGPI_GamePadP2.alignHorizontal != 0 && AWEGPI_GamePadP1.alignHorizontal != AWEGPI_GamePadP2.alignHorizontal)
					{
						AWE_trueGlobal.LocalMP = true;
						ChangeControllers.ChangeControllerAfterChoose(AWEGPI_GamePadP1.alignHorizontal);
						AMMP.PlayQuick.Action = true;
					}
				}
				else
				{
					// A Submit after a search that found nothing uses the last button found.
					if (tempIndex == 99)
						tempIndex = tempIndex2;
					Debug.Log(tempIndex.ToString() + "/\\" + tempIndex2.ToString());
					tempRect.PercentWidth = 0f;
					if (IndexesOfButtonTempX[tempIndex] != 999)
					{
						// Buy buttons inside the store window are routed to the store window's own
						// buy button instead of being pressed themselves.
						if (AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].transform.parent != null && AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].transform.parent.name == "UI_window_Store" && AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].gameObject.name.Contains("Buy"))
						{
							AMM.Store.GetComponent<Store_Window>().ButBtn.RemoteAction = true;
						}
						else
						{
							AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].RemoteDowned = true;
							AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].RemoteAction = true;
							cons.text += "ButtonName: " + AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].name + System.Environment.NewLine;
						}
						// Brings WaitonStart's next run closer; see FixedUpdate.
						frm = 7;
						// Remembers which main-menu entries were opened. BL_Exit is read by the
						// Cancel chain below.
						if (AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].gameObject.name.ToLower() == "ui_options")
							BL_Options = true;
						if (AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].gameObject.name.ToLower() == "ui_mode_2_0")
							BL_NewMulti = true;
						if (AWE.UI_btn_list[IndexesOfButtonTempX[tempIndex]].gameObject.name.ToLower() == "ui_exit")
							BL_Exit = true;
					}
				}
			}
			// Submit also dismisses the no-free-slots notice on the map.
			if (SCMenu && AWtemp.NoFreeSlots.isVisible)
				AWtemp.CloseNoFrPlace.RemoteAction = true;
		}
		// Start does different things per screen. On the main menu it presses Play once (while
		// GMenu is set) and confirms the side choice as Submit does. On the map without local
		// multiplayer it hides the highlight. In a match it presses AAP.Win_next.
		if (TeamUtility.IO.InputManager.GetButtonDown("Start", TeamUtility.IO.PlayerID.One))
		{
			if (!SCMenu && !inGame)
			{
				if (GMenu)
				{
					AMMP.Play.RemoteDowned = true;
					AMMP.Play.RemoteAction = true;
					GMenu = false;
				}
				if (ChangeMainUI.BL_ChooseYourDestiny)
				{
					tempRect.PercentWidth = 0f;
					if (AWEGPI_GamePadP1.alignHorizontal != 0 && AWEGPI_GamePadP2.alignHorizontal != 0 && AWEGPI_GamePadP1.alignHorizontal != AWEGPI_GamePadP2.alignHorizontal)
					{
						AWE_trueGlobal.LocalMP = true;
						ChangeControllers.ChangeControllerAfterChoose(AWEGPI_GamePadP1.alignHorizontal);
						AMMP.PlayQuick.Action = true;
					}
				}
			}
			if (SCMenu && !AWE_trueGlobal.LocalMP)
				tempRect.PercentWidth = 0f;
			if (inGame)
				AAP.Win_next.RemoteAction = true;
		}
		// Cancel closes the topmost open thing, checked in priority order, and only the first
		// match acts.
		if (TeamUtility.IO.InputManager.GetButtonDown("Cancel", TeamUtility.IO.PlayerID.One))
		{
			if (MnMenu)
			{
				tempRect.PercentWidth = 0f;
				if (ChangeMainUI.BL_Options)
				{
					AMMP.OptionsButton.RemoteAction = true;
					BL_Options = false;
				}
				else if (BL_Exit)
				{
					AMMP.ExitButton.RemoteAction = true;
					BL_Exit = false;
				}
				else if (ChangeMainUI.BL_ChooseYourDestiny)
				{
					AWEGPB_LocalMulti.RemoteAction = true;
				}
				else if (ChangeMainUI.BL_FakeLocalMulti)
				{
					AWEGPB_FakeLocalMulti.RemoteAction = true;
				}
				else if (ChangeMainUI.BL_FakeNetMulti)
				{
					AWEGPB_FakeNetMulti.RemoteAction = true;
				}
				else if (ChangeMainUI.BL_NewMulti)
				{
					AWEGPB_NewMulti.RemoteAction = true;
					BL_NewMulti = false;
				}
				else if (ChangeMainUI.BL_QuickMatch)
				{
					AWEGPB_NewQuick.RemoteAction = true;
				}
				else
				{
					// When Back is visible it is pressed and GMenu is set, so the exit check just
					// below also fires for the same press.
					if (AMMP.BackButton.gameObject.GetComponent<AWE_gui>().Visible)
					{
						AMMP.BackButton.RemoteAction = true;
						GMenu = true;
					}
					if (GMenu)
					{
						AMMP.ExitButton.RemoteAction = true;
					}
				}
				BL_CutIndexes = false;
			}
			// The map checks in this order: additional-menu subwindows, the wardrobe in local
			// multiplayer, then the notice windows. Only when none of these is open, and BL_Cancel
			// allows it, is the exit button pressed.
			if (SCMenu)
			{
				tempRect.PercentWidth = 0f;
				if (ChangeSecondUI.BL_AdditionalMenu)
				{
					if (ChangeSecondUI.BL_AdditionalMenu_Achivment)
					{
						AchiveWindow AC = AMM.AchiveWindow.GetComponent<AchiveWindow>();
						AC.Close.RemoteDowned = true;
						AC.Close.RemoteAction = true;
					}
					else if (ChangeSecondUI.BL_AdditionalMenu_Garderob)
					{
						Garderobe_Window GW = AMM.Garderobe.GetComponent<Garderobe_Window>();
						GW.Close.RemoteDowned = true;
						GW.Close.RemoteAction = true;
					}
					else if (ChangeSecondUI.BL_AdditionalMenu_Store)
					{
						Store_Window SW = AMM.Store.GetComponent<Store_Window>();
						SW.CloseBtn.RemoteDowned = true;
						SW.CloseBtn.RemoteAction = true;
					}
					else
						AWEGPB_AdditionalMenu.RemoteAction = true;
				}
				else if (AMM.Garderobe.isVisible && AWE_trueGlobal.LocalMP)
				{
					Garderobe_Window GW = AMM.Garderobe.GetComponent<Garderobe_Window>();
					GW.Close.RemoteDowned = true;
					GW.Close.RemoteAction = true;
				}
				else if (AWtemp.NoFreeSlots.isVisible)
				{
					AWtemp.CloseNoFrPlace.RemoteDowned = true;
					AWtemp.CloseNoFrPlace.RemoteAction = true;
				}
				else if (AMM.Win_AbilList.isVisible)
				{
					AWtemp.Close.RemoteDowned = true;
					AWtemp.Close.RemoteAction = true;
				}
				else if (AMM.LockedSlot.isVisible)
				{
					AP.ClosedSlotClose.RemoteDowned = true;
					AP.ClosedSlotClose.RemoteAction = true;
				}
				else if (AMM.NotEnoughtAbils.isVisible)
				{
					AMM.Ab_NotEn_Close.RemoteDowned = true;
					AMM.Ab_NotEn_Close.RemoteAction = true;
				}
				else if (AMM.NotAllAbilsUsedWin.isVisible)
				{
					AMM.Ab_Used_No.RemoteDowned = true;
					AMM.Ab_Used_No.RemoteAction = true;
				}
				else if (BL_Cancel)
					AMM.ExitButton.RemoteAction = true;
			}
			// In a match Cancel presses AAP.Win_restart.
			if (inGame)
				AAP.Win_restart.RemoteAction = true;
		}
		if (ChangeSecondUI.BL_FirstPlayerReady)
		{
			BL_Cancel = false;
			TimerForCancel = 1f;
		}

		if (TimerForCancel < 0f)
			BL_Cancel = true;
		else
			TimerForCancel -= Time.deltaTime;

		if (SCMenu)
		{
			// Not while a planet switch is on its way to PlanetRotor: the bar set for the next planet stays.
			if (!ChangeSecondUI.BL_AdditionalMenu && !AWE_trueGlobal.PlanetsOpen[AWE_trueGlobal.PlanetSelectedInSpace] && !PR.PlanetPrev.Action && !PR.PlanetNext.Action)
			{
				AMM.Win_AbilDownPanel.gameObject.SetActive(false);
			}
			// Planet switching needs the ability list and the additional menu closed, and
			// AWE_trueGlobal.LevelsGRID[29] above 6. The four planets wrap: left from 0 goes to 3,
			// and right from 3 goes to 0. The down panel is set ahead of the rotation and shows
			// only if the target planet is open.
			if (!AMM.Win_AbilList.isVisible && !ChangeSecondUI.BL_AdditionalMenu&&AWE_trueGlobal.LevelsGRID[29]>6)
			{
				if (TeamUtility.IO.InputManager.GetButtonDown("SwitchPlanetLeft", TeamUtility.IO.PlayerID.One))
				{
					tempRect.PercentWidth = 0f;
					if (AWE_trueGlobal.PlanetSelectedInSpace == 0)
						AMM.Win_AbilDownPanel.gameObject.SetActive(AWE_trueGlobal.PlanetsOpen[3]);
					else
						AMM.Win_AbilDownPanel.gameObject.SetActive(AWE_trueGlobal.PlanetsOpen[AWE_trueGlobal.PlanetSelectedInSpace-1]);
					PR.PlanetPrev.RemoteAction = true;
				}
				if (TeamUtility.IO.InputManager.GetButtonDown("SwitchPlanetRight", TeamUtility.IO.PlayerID.One))
				{
					tempRect.PercentWidth = 0f;
					if (AWE_trueGlobal.PlanetSelectedInSpace == 3)
						AMM.Win_AbilDownPanel.gameObject.SetActive(AWE_trueGlobal.PlanetsOpen[0]);
					else
						AMM.Win_AbilDownPanel.gameObject.SetActive(AWE_trueGlobal.PlanetsOpen[AWE_trueGlobal.PlanetSelectedInSpace+1]);
					PR.PlanetNext.RemoteAction = true;
				}
			}
			// Level stepping keeps A_MapPoints.PointSelected within the current planet's range:
			// 0–29 for planet 0, 30–39 for planet 1, 40–49 for planet 2 and 50–59 for planet 3.
			// Example: on planet 1 at point 31, left goes to 30 and stops there.
			if (!AMM.Win_AbilList.isVisible && !ChangeSecondUI.BL_AdditionalMenu && AWE_trueGlobal.MapMenuMode < 1)
			{
				if (AWE_trueGlobal.PlanetsOpen[AWE_trueGlobal.PlanetSelectedInSpace])
				{
					if (TeamUtility.IO.InputManager.GetButtonDown("SwitchLevelLeft", TeamUtility.IO.PlayerID.One))
					{

						if ((A_MapPoints.PointSelected > 0 && AWE_trueGlobal.PlanetSelectedInSpace == 0) || (A_MapPoints.PointSelected > 30 && AWE_trueGlobal.PlanetSelectedInSpace == 1) || (A_MapPoints.PointSelected > 40 && AWE_trueGlobal.PlanetSelectedInSpace == 2) || (A_MapPoints.PointSelected > 50 && AWE_trueGlobal.PlanetSelectedInSpace == 3))
						{
							A_MapPoints.PointSelected--;
							GameObject.Find("A_Levelpoint" + A_MapPoints.PointSelected.ToString()).transform.GetChild(0).GetComponent<AWE_guiProc_button>().RemoteAction = true;
						}
					}
					if (TeamUtility.IO.InputManager.GetButtonDown("SwitchLevelRight", TeamUtility.IO.PlayerID.One))
					{
						if ((A_MapPoints.PointSelected < 29 && AWE_trueGlobal.PlanetSelectedInSpace == 0) || (A_MapPoints.PointSelected < 39 && AWE_trueGlobal.PlanetSelectedInSpace == 1) || (A_MapPoints.PointSelected < 49 && AWE_trueGlobal.PlanetSelectedInSpace == 2) || (A_MapPoints.PointSelected < 59 && AWE_trueGlobal.PlanetSelectedInSpace == 3))
						{
							// Stepping right also needs the next level point's button to be
							// Enabled. The point is looked up by name on each press.
							if (GameObject.Find("A_Levelpoint" + (A_MapPoints.PointSelected+1).ToString()).transform.GetChild(0).GetComponent<AWE_guiProc_button>().Enabled)
							{
								A_MapPoints.PointSelected++;
								GameObject.Find("A_Levelpoint" + A_MapPoints.PointSelected.ToString()).transform.GetChild(0).GetComponent<AWE_guiProc_button>().RemoteAction = true;
							}
						}
					}
				}
			}

			// && binds tighter than ||, so QuickAbilY always acts when MapMenuMode is above 0, and
			// otherwise only beyond map point 1.
			if (A_MapPoints.PointSelected > 1 && AWE_trueGlobal.MapMenuMode < 1||AWE_trueGlobal.MapMenuMode>0)
			{
				if (TeamUtility.IO.InputManager.GetButtonDown("QuickAbilY", TeamUtility.IO.PlayerID.One))
				 if(SCMenu)
				 if(AWEGPB_AdditionalMenu!=null)
				{
				// A single player opens the additional menu when no other window is up; local
				// multiplayer calls the wardrobe instead.
				if(!AWE_trueGlobal.LocalMP){

					if (!tutorial.Win_AbilList.isVisible && !ChangeSecondUI.BL_AdditionalMenu_Achivment && !ChangeSecondUI.BL_AdditionalMenu_Garderob && !ChangeSecondUI.BL_AdditionalMenu_Store && !AMM.NotEnoughtAbils.isVisible && !AMM.NotAllAbilsUsedWin.isVisible && !AWtemp.NoFreeSlots.isVisible)
					{
						AWEGPB_AdditionalMenu.RemoteDowned = true;
						AWEGPB_AdditionalMenu.RemoteAction = true;
						tempRect.PercentWidth = 0f;
					}
				}
				else
				{
						AMM.callgarder.Action=true;
				}
				}
			}
		}
		if (A_MapPoints.PointSelected != PStemp)
		{
			if (A_MapPoints.PointSelected == 0)
				BL_Tutorial = true;
		}
		// Cleared first and set again only inside the dead zone, so any frame that ends with the
		// stick pushed blocks the next frame's search.
		BL_DownAxis = false;
		if (HS > -0.5f && HS < 0.5f && VS > -0.5f && VS < 0.5f)
			BL_DownAxis = true;
    }

    /// <summary>
    /// Tutorial gate: while it is true on the map, Submit in Update presses no buttons and
    /// LateUpdate steps the tutorial instead.
    /// </summary>
    bool BL_Tutorial = false;

    int PStemp;
	/// <summary>
	/// Runs after Update each frame, so the gate set here governs the next frame's Submit.
	/// </summary>
	void LateUpdate()
	{
		// The list reads submitButton with the pressed entry's Action, which comes the frame after Submit.
		if (!TeamUtility.IO.InputManager.GetButtonDown("Submit", TeamUtility.IO.PlayerID.One))
			AbilsWindow.submitButton = false;
		// Points 0 and 1 raise the gate again every frame until their tutorial steps are done.
		if (SCMenu&&A_MapPoints.PointSelected == 1 && AWE_trueGlobal.MapMenuMode < 1)
		 if(tutorial.Win_AbilList.isVisible)
		 if(AWE_trueGlobal.SelectedAbilsType7[0]!=24)
		 if(!tutorial.ClickAnywhere5)
			BL_Tutorial = true;

		if (SCMenu&&A_MapPoints.PointSelected == 0 && AWE_trueGlobal.MapMenuMode < 1)
		 if(!tutorial.Garderobe.isVisible)
		 if(!tutorial.ClickAnywhere1)
			BL_Tutorial = true;

		// On point 0 the first Submit sets ClickAnywhere1 and calls AP.CallRand, and the second
		// sets ClickAnywhere2 and opens the gate. Both presses were already swallowed in Update,
		// because the gate was still up when Update ran. On point 1, a single Submit while the
		// ability list shows completes ClickAnywhere5. Other points and screens simply open the
		// gate.
		if (TeamUtility.IO.InputManager.GetButtonDown("Submit", TeamUtility.IO.PlayerID.One) && AWE_trueGlobal.MapMenuMode < 1)
		{
			if (SCMenu)
			{
				if (A_MapPoints.PointSelected == 0)
				{
					if (!tutorial.Garderobe.isVisible)
					{
						if (!tutorial.ClickAnywhere1)
						{
							tutorial.ClickAnywhere1 = true;
							AP.CallRand();
						}
						else if (!tutorial.ClickAnywhere2)
						{
							tutorial.ClickAnywhere2 = true;
							BL_Tutorial = false;
						}
					}
				}
				else if (A_MapPoints.PointSelected == 1)
				{
					if (tutorial.Win_AbilList.isVisible)
					{
						if (AWE_trueGlobal.SelectedAbilsType7[0] != 24)
						{
							if (!tutorial.ClickAnywhere5)
							{
								tutorial.ClickAnywhere5 = true;
								BL_Tutorial = false;
							}
						}
					}
				}
				else
					BL_Tutorial = false;
			}
			else
				BL_Tutorial = false;
		}
	}
	/// <summary>
	/// Moves the highlight onto the button at position x of IndexesOfButtonTempX by copying its
	/// alignment, offset and size to tempRect. It then picks the glow texture and scale from
	/// substrings of the button name for the current screen. Within each screen the first match
	/// wins, so 'ui_mode_quick' has to be tested before the bare 'ui'. An unmatched name keeps the
	/// previous texture, while scale and depth are reset at the top.
	/// </summary>
	private void ChangeOriolSelect(int x)
	{
		tempRect.alignHorizontal = AWE.UI_btn_list[IndexesOfButtonTempX[x]].alignHorizontal;
		tempRect.alignVertical = AWE.UI_btn_list[IndexesOfButtonTempX[x]].alignVertical;
		tempRect.YPercentOffset = AWE.UI_btn_list[IndexesOfButtonTempX[x]].YPercentOffset;
		tempRect.PercentHeight = AWE.UI_btn_list[IndexesOfButtonTempX[x]].PercentHeight;
		tempRect.PercentWidth = AWE.UI_btn_list[IndexesOfButtonTempX[x]].PercentWidth;
		// Glow depth follows the button's own z. Several map buttons below use z+1 instead.
		NL.transform.localPosition = new Vector3 (0,0,AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.transform.position.z-0.0001f);
		NL.transform.localScale = new Vector3 (1.1f, 1.1f, 1f);
		// The glow joins the button's window so it is laid out as the button is (the wardrobe's
		// items sit 20% lower); a window that closed around it had hidden it.
		tempRect.transform.parent = AWE.UI_btn_list[IndexesOfButtonTempX[x]].transform.parent;
		tempRect.SetVisible(true);
		if (MnMenu)
		{
			if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("lang") || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("col"))
			{
				NL.GetComponent<GUITexture>().texture = LangGlow;
				NL.transform.localScale = new Vector3 (1.3f, 1.3f, 1f);
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("sound"))
			{
				NL.GetComponent<GUITexture>().texture = CycleGlow;
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("exit_bt"))
			{
				NL.transform.localScale = new Vector3 (1.1f, 0.85f, 1f);
				NL.GetComponent<GUITexture>().texture = BigGlow;
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("ui_mode_quick"))
			{
				NL.GetComponent<GUITexture>().texture = SquareGlow;
				NL.transform.localScale = new Vector3 (1.07f, 1.07f, 1f);
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("ui"))
				NL.GetComponent<GUITexture>().texture = SquareGlow;
		}
		if (SCMenu)
		{
			if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("lang") || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("col"))
			{
				NL.GetComponent<GUITexture>().texture = LangGlow;
				NL.transform.localScale = new Vector3 (1.3f, 1.3f, 1f);
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("abilunlock"))
			{
				NL.GetComponent<GUITexture>().texture = AbilGlow;
				NL.transform.localPosition = new Vector3 (0,0,AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.transform.position.z+1);
				NL.transform.localScale = new Vector3 (1.05f, 1f, 1f);
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("select_instrument"))
			{
				NL.GetComponent<GUITexture>().texture = AbilGlow;
				NL.transform.localScale = new Vector3 (0.85f, 1.15f, 1f);
				NL.transform.localPosition = new Vector3 (0,0,AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.transform.position.z+1);
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("tournament"))
			{
				NL.GetComponent<GUITexture>().texture = AbilGlow;
				NL.transform.localScale = new Vector3 (0.85f, 1f, 1f);
				NL.transform.localPosition = new Vector3 (0,0,AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.transform.position.z+1);
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("openplanet"))
			{
				NL.GetComponent<GUITexture>().texture = AbilGlow;
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("clear_choose") || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("random") || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("ui_achives") || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("ui_gardercall") || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("ui_storecall"))
			{
				NL.GetComponent<GUITexture>().texture = CycleGlow;
				NL.transform.localScale = new Vector3 (1.1f, 1.1f, 1f);
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("garderob"))
			{
				NL.GetComponent<GUITexture>().texture = CycleGlow;
				NL.transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("abilsclose") || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("cose") || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("close") || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("zzz_buyconfirm") || (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("xxbuy") && AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.transform.parent.name.ToLower() == "ui_window_store") ||  (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("buy") && AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.transform.parent.name.ToLower() == "ui_window_confirm") ||  (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("buy") && AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.transform.parent.name.ToLower() == "ui_window_restabils"))
			{
				NL.GetComponent<GUITexture>().texture = BigGlow;
				NL.transform.localScale = new Vector3 (1.1f, 0.85f, 1f);
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("buy"))
			{
				NL.GetComponent<GUITexture>().texture = BigGlow;
				NL.transform.localScale = new Vector3 (1.07f, 1.15f, 1f);
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("ach_"))
			{
				NL.GetComponent<GUITexture>().texture = SquareGlow;
			}
		}
		if (inGame)
		{
			if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower() == "ui_pause")
			{
				NL.GetComponent<GUITexture>().texture = CycleGlow;
				NL.transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
				// Pause button: the glow is raised within its parent, and the highlight is fixed
				// at 0.12 by 0.12.
				NL.transform.localPosition = new Vector3 (0,0.43f,AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.transform.position.z-0.0001f);
				tempRect.PercentHeight = 0.12f;
				tempRect.PercentWidth = 0.12f;
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("button_exit"))
			{
				NL.GetComponent<GUITexture>().texture = BigGlow;
				NL.transform.localScale = new Vector3 (0.75f, 0.85f, 1f);
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("ui_multiplayer") || AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("button"))
			{
				NL.GetComponent<GUITexture>().texture = BigGlow;
				NL.transform.localScale = new Vector3 (1.1f, 0.85f, 1f);
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("ui"))
			{
				NL.GetComponent<GUITexture>().texture = CycleGlow;
				NL.transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
			}
			else if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("textbar_btns"))
			{
				NL.GetComponent<GUITexture>().texture = BigGlow;
			}
		}
		// Local multiplayer tints the glow red; the pulse in Update also resets to red on its next
		// reset frame.
		if(AWE_trueGlobal.LocalMP)
			NL.GetComponent<GUITexture>().color=Color.red;
		if (SCMenu)
		{
			// Achievement entries and store Buy buttons are pressed as soon as the highlight lands
			// on them, without Submit.
			if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("ach_") && AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.transform.parent.name=="UI_Window_Achive")
			{
				AWE.UI_btn_list[IndexesOfButtonTempX[x]].RemoteAction = true;
			}
			if (AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.name.ToLower().Contains("buy") && AWE.UI_btn_list[IndexesOfButtonTempX[x]].gameObject.transform.parent.name=="UI_window_Store")
			{
				AWE.UI_btn_list[IndexesOfButtonTempX[x]].RemoteAction = true;
			}
		}
	}
    /// <summary>
    /// Edge latches: each combo or stick action fires once, then its latch stays false until the
    /// inputs are released, so holding does not repeat the action every step.
    /// </summary>
    bool BL_OneSwitch1 = true;
    bool BL_OneSwitch2 = true;
    bool BL_OneSwitch3 = true;
    bool BL_OneSwitch4 = true;
    bool BL_OneSwitch5 = true;
    bool BL_OneSwitch6 = true;
	/// <summary>
	/// Filled in Start only on scene 2 in map mode.
	/// </summary>
	AWE_guiProc_button[] MS = new AWE_guiProc_button[4];

	float Xtemp1;
	float Ytemp1;
	float Xtemp2;
	float Ytemp2;
	/// <summary>
	/// On-screen debug console, assigned in the Inspector. Every log line in this class is appended
	/// to its text.
	/// </summary>
	public GUIText cons;

	/// <summary>
	/// Clears RemoteDowned on every non-null ability button of AP, but only while
	/// GamePadModeInGame.ActionOnGamePad is set. The loop condition also stops it when AP is
	/// unassigned.
	/// </summary>
	void WaitonStart()
	{
		if(GamePadModeInGame.ActionOnGamePad){
		for (int i = 0; AP != null && i < AP.AbilBtn.Length; i++)
		{
			if (AP.AbilBtn[i] != null)
				AP.AbilBtn[i].RemoteDowned = false;
		}
		}
	}
	bool connected;

    /// <summary>
    /// Every five seconds of scaled game time, logs the connected joystick names and device
    /// details, or 'Disconnected' when the list is empty, and records the result in connected. The
    /// loop never ends by itself and only stops along with the object.
    /// </summary>
    System.Collections.IEnumerator CheckForControllers()
    {
        while (true)
        {
            string[] controllers = Input.GetJoystickNames();
            if (controllers.Length > 0)
            {
                connected = true;
                cons.text += System.Environment.NewLine;
                cons.text += "Connected " + ChangeControllers.CountControllers + System.Environment.NewLine;
                for (int i = 0; i < controllers.Length; i++)
                    cons.text += i + " " + controllers[i] + System.Environment.NewLine;
                cons.text += SystemInfo.deviceName + System.Environment.NewLine;
                cons.text += SystemInfo.deviceModel + System.Environment.NewLine;
                cons.text += SystemInfo.operatingSystem + System.Environment.NewLine;
            }
            else if (controllers.Length == 0)
            {
                connected = false;
                cons.text += "Disconnected" + System.Environment.NewLine;
            }
            yield return new WaitForSeconds(5);
        }
    }
}
