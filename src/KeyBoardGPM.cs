/*
 * Drives an on-screen keyboard. Every fixed step it polls the on-screen buttons and a few
 * player-one pad buttons, edits the input field's text in the current AWE.LANG slot, and rewrites
 * the letter keys when the case or layout changes. Each key has a latch flag that fires its action
 * once and rearms only on release, so a held button types one character. Letter keys share index i
 * across AWEGPB_Buttons, AWEGPT_Letters and BL_oneTime; key 10 is the hyphen/underscore key and 11
 * to 42 are the letters. Exit or Enter hides this window, shows the multiplayer window and clears
 * both ChangeInGameUI flags.
 */
using UnityEngine;

public class KeyBoardGPM : MonoBehaviour
{
	public AWE_guiProcText[] AWEGPT_Letters;
	public AWE_guiProc_button[] AWEGPB_Buttons;
	public AWE_guiProc_button AWEGPB_Enter;
	public AWE_guiProc_button AWEGPB_Space;
	public AWE_guiProc_button AWEGPB_Exit;
	public AWE_guiProc_button AWEGPB_Lang;
	public AWE_guiProc_button AWEGPB_Shift;
	public AWE_guiProc_button AWEGPB_BackSpace;
	public AWE_guiProcText AWEGPT_InputField;
	public GameObject MultiPlayerWindowBG;
	public GameObject MultiPlayerWindow;
	public AWE_guiProcTextBar AWEGPTB_Name;
	public AWE_guiProcTextBar AWEGPTB_NetName;
	public GamePadMode GPM;
	/// <summary>
	/// Case toggle for the on-screen Shift key; false means lowercase. The pad shift below neither
	/// reads nor changes it.
	/// </summary>
	bool shift;
	/// <summary>
	/// Layout toggle for the Lang key: false means LangRus was the last layout loaded by a press.
	/// It starts false whatever Start chose, so the first press always loads LangEng.
	/// </summary>
	bool RusEng;
	/// <summary>
	/// One latch per letter button, indexed like AWEGPB_Buttons, so there can be at most 43
	/// buttons; true means armed. Every entry is false until Start arms it.
	/// </summary>
	bool[] BL_oneTime = new bool[43];
	bool BL_oneTimeSpace = true;
	bool BL_oneTimeBS = true;
	bool BL_oneTimeLang = true;
	bool BL_oneTimeShift = true;
	/// <summary>
	/// Latch for the pad shift; false also records that holding it applied uppercase, which must be
	/// undone on release.
	/// </summary>
	bool BL_oneTimeBTShift = true;

	void Start ()
	{
		// The layout follows the language index: 0 loads the Cyrillic set and 1 the Latin set. Any
		// other value leaves the letter keys as they were set in the scene.
		if (AWE.LANG == 0)
			LangRus ();
		if (AWE.LANG == 1)
			LangEng ();

		for (int i = 0; i < BL_oneTime.Length; i ++) {
			BL_oneTime [i] = true;
		}
	}
	
	void FixedUpdate ()
	{
		// A letter is appended once per press: the latch clears on the first step the button is
		// active and rearms on the first step it is not. A key whose text is an empty string
		// appends nothing.
		for (int i = 0; i < AWEGPB_Buttons.Length; i ++) {

			if (AWEGPB_Buttons [i].Action) {
				if (BL_oneTime [i]) {
					BL_oneTime [i] = false;
					AWEGPT_InputField.TextLANG [AWE.LANG] += AWEGPT_Letters [i].TextLANG [AWE.LANG];
					AWEGPT_InputField.Refreh_Text_Lang ();
				}
			} else {
				BL_oneTime [i] = true;
			}
		}

		// Space and backspace also accept pad buttons for player one, read as held behind the same
		// latch as the on-screen key, so a frame without a fixed step cannot drop the press.
		if (AWEGPB_Space.Action || TeamUtility.IO.InputManager.GetButton ("QuickAbilX", TeamUtility.IO.PlayerID.One)) {
			if (BL_oneTimeSpace) {
				BL_oneTimeSpace = false;
				AWEGPT_InputField.TextLANG [AWE.LANG] += " ";
				AWEGPT_InputField.Refreh_Text_Lang ();
			}
		} else {
			BL_oneTimeSpace = true;
		}

		if (AWEGPB_BackSpace.Action || TeamUtility.IO.InputManager.GetButton("Cancel", TeamUtility.IO.PlayerID.One)) {
			if (BL_oneTimeBS) {
				BL_oneTimeBS = false;
				// The guard makes backspace on empty text do nothing; "ab" becomes "a". The
				// display is refreshed either way.
				if (!string.IsNullOrEmpty (AWEGPT_InputField.TextLANG [AWE.LANG]))
					AWEGPT_InputField.TextLANG [AWE.LANG] = AWEGPT_InputField.TextLANG [AWE.LANG].Remove (AWEGPT_InputField.TextLANG [AWE.LANG].Length - 1);
				AWEGPT_InputField.Refreh_Text_Lang ();
			}
		} else {
			BL_oneTimeBS = true;
		}

		if (AWEGPB_Shift.Action) {
			if (BL_oneTimeShift) {
				BL_oneTimeShift = false;

				// The on-screen Shift flips case. Key 10 swaps between "-" and "_", and every
				// non-empty letter from 11 on is lower- or uppercased in place, so the next press
				// of a letter appends the new case. Empty keys are skipped.
				if (shift) {
					shift = false;

					AWEGPT_Letters [10].TextLANG [AWE.LANG] = "-";
					AWEGPT_Letters [10].Refreh_Text_Lang ();

					for (int i = 11; i < AWEGPT_Letters.Length; i ++) {
						if(AWEGPT_Letters [i].TextLANG [AWE.LANG] != string.Empty) {
							AWEGPT_Letters [i].TextLANG [AWE.LANG] = AWEGPT_Letters [i].TextLANG [AWE.LANG].ToLower ();
							AWEGPT_Letters [i].Refreh_Text_Lang ();
						}
					}
					
				} else {
					shift = true;

					AWEGPT_Letters [10].TextLANG [AWE.LANG] = "_";
					AWEGPT_Letters [10].Refreh_Text_Lang ();

					for (int i = 11; i < AWEGPT_Letters.Length; i ++) {
						if(AWEGPT_Letters [i].TextLANG [AWE.LANG] != string.Empty) {
							AWEGPT_Letters [i].TextLANG [AWE.LANG] = AWEGPT_Letters [i].TextLANG [AWE.LANG].ToUpper ();
							AWEGPT_Letters [i].Refreh_Text_Lang ();
						}
					}
				}
			}
		} else {
			BL_oneTimeShift = true;
		}

		// Pad shift works while held. On the first step it is down it uppercases the keys, and on
		// the step after release it lowers them again, but only if it had fired. The else-if guard
		// stops an unpressed button from rewriting the keys every step.
		if (TeamUtility.IO.InputManager.GetButton ("SwitchLevelLeft", TeamUtility.IO.PlayerID.One)) {
			if (BL_oneTimeBTShift) {
				BL_oneTimeBTShift = false;

				AWEGPT_Letters [10].TextLANG [AWE.LANG] = "_";
				AWEGPT_Letters [10].Refreh_Text_Lang ();
				
				for (int i = 11; i < AWEGPT_Letters.Length; i ++) {
					if(AWEGPT_Letters [i].TextLANG [AWE.LANG] != string.Empty) {
						AWEGPT_Letters [i].TextLANG [AWE.LANG] = AWEGPT_Letters [i].TextLANG [AWE.LANG].ToUpper ();
						AWEGPT_Letters [i].Refreh_Text_Lang ();
					}
				}
			}
		} else if (!BL_oneTimeBTShift){
			BL_oneTimeBTShift = true;

			AWEGPT_Letters [10].TextLANG [AWE.LANG] = "-";
			AWEGPT_Letters [10].Refreh_Text_Lang ();
			
			for (int i = 11; i < AWEGPT_Letters.Length; i ++) {
				if(AWEGPT_Letters [i].TextLANG [AWE.LANG] != string.Empty) {
					AWEGPT_Letters [i].TextLANG [AWE.LANG] = AWEGPT_Letters [i].TextLANG [AWE.LANG].ToLower ();
					AWEGPT_Letters [i].Refreh_Text_Lang ();
				}
			}
		}

		if (AWEGPB_Lang.Action) {
			if (BL_oneTimeLang) {
				BL_oneTimeLang = false;

				// Presses alternate between the two layouts, and both write lowercase letters.
				if (RusEng) {
					RusEng = false;

					LangRus();
				} else {
					RusEng = true;

					LangEng();
				}
			}			
		} else {
			BL_oneTimeLang = true;
		}

		// Exit closes the window without copying the typed text to either bar. It has no latch, so
		// it repeats every step the button stays active.
		if (AWEGPB_Exit.Action) {
			MultiPlayerWindow.SetActive(true);
			MultiPlayerWindowBG.SetActive(true);
			this.gameObject.GetComponent<AWE_window>().SetVisible(false);
			
			ChangeInGameUI.BL_Name = false;
			ChangeInGameUI.BL_NetName = false;
		}

		// Enter and the pad Start both confirm. The pad press, read as a down edge, also sets
		// GPM.tempRect.PercentWidth to 0.
		if (AWEGPB_Enter.Action || TeamUtility.IO.InputManager.GetButtonDown("Start", TeamUtility.IO.PlayerID.One)) {
			if(TeamUtility.IO.InputManager.GetButtonDown("Start", TeamUtility.IO.PlayerID.One))
				GPM.tempRect.PercentWidth = 0;

			// BL_Name wins when both flags are set. With neither set, the text is copied nowhere
			// but the window still closes.
			if (ChangeInGameUI.BL_Name) {
				// The target is overwritten only when the typed text is not empty or one to
				// three spaces.
				if (AWEGPT_InputField.TextLANG [AWE.LANG] != string.Empty && AWEGPT_InputField.TextLANG [AWE.LANG] != " " && AWEGPT_InputField.TextLANG [AWE.LANG] != "  " && AWEGPT_InputField.TextLANG [AWE.LANG] != "   ")
					AWEGPTB_Name.text = AWEGPT_InputField.TextLANG [AWE.LANG];
			} else if (ChangeInGameUI.BL_NetName) {
				// Only those four exact strings are rejected, so text such as " a" or four spaces
				// is copied.
				if (AWEGPT_InputField.TextLANG [AWE.LANG] != string.Empty && AWEGPT_InputField.TextLANG [AWE.LANG] != " " && AWEGPT_InputField.TextLANG [AWE.LANG] != "  " && AWEGPT_InputField.TextLANG [AWE.LANG] != "   ")
					AWEGPTB_NetName.text = AWEGPT_InputField.TextLANG [AWE.LANG];
			}

			MultiPlayerWindowBG.SetActive(true);
			MultiPlayerWindow.SetActive(true);
			this.gameObject.GetComponent<AWE_window>().SetVisible(false);
			
			// Both flags are cleared after copying, so a later Enter with no new target set copies
			// nothing.
			ChangeInGameUI.BL_Name = false;
			ChangeInGameUI.BL_NetName = false;
		}
	}

	/// <summary>
	/// Keys 11..42 in Russian keyboard row order, lowercase.
	/// </summary>
	void LangRus()
	{
		AWEGPT_Letters [11].TextLANG [AWE.LANG] = "й";
		AWEGPT_Letters [12].TextLANG [AWE.LANG] = "ц";
		AWEGPT_Letters [13].TextLANG [AWE.LANG] = "у";
		AWEGPT_Letters [14].TextLANG [AWE.LANG] = "к";
		AWEGPT_Letters [15].TextLANG [AWE.LANG] = "е";
		AWEGPT_Letters [16].TextLANG [AWE.LANG] = "н";
		AWEGPT_Letters [17].TextLANG [AWE.LANG] = "г";
		AWEGPT_Letters [18].TextLANG [AWE.LANG] = "ш";
		AWEGPT_Letters [19].TextLANG [AWE.LANG] = "щ";
		AWEGPT_Letters [20].TextLANG [AWE.LANG] = "з";
		AWEGPT_Letters [21].TextLANG [AWE.LANG] = "х";
		AWEGPT_Letters [22].TextLANG [AWE.LANG] = "ъ";
		AWEGPT_Letters [23].TextLANG [AWE.LANG] = "ф";
		AWEGPT_Letters [24].TextLANG [AWE.LANG] = "ы";
		AWEGPT_Letters [25].TextLANG [AWE.LANG] = "в";
		AWEGPT_Letters [26].TextLANG [AWE.LANG] = "а";
		AWEGPT_Letters [27].TextLANG [AWE.LANG] = "п";
		AWEGPT_Letters [28].TextLANG [AWE.LANG] = "р";
		AWEGPT_Letters [29].TextLANG [AWE.LANG] = "о";
		AWEGPT_Letters [30].TextLANG [AWE.LANG] = "л";
		AWEGPT_Letters [31].TextLANG [AWE.LANG] = "д";
		AWEGPT_Letters [32].TextLANG [AWE.LANG] = "ж";
		AWEGPT_Letters [33].TextLANG [AWE.LANG] = "э";
		AWEGPT_Letters [34].TextLANG [AWE.LANG] = "я";
		AWEGPT_Letters [35].TextLANG [AWE.LANG] = "ч";
		AWEGPT_Letters [36].TextLANG [AWE.LANG] = "с";
		AWEGPT_Letters [37].TextLANG [AWE.LANG] = "м";
		AWEGPT_Letters [38].TextLANG [AWE.LANG] = "и";
		AWEGPT_Letters [39].TextLANG [AWE.LANG] = "т";
		AWEGPT_Letters [40].TextLANG [AWE.LANG] = "ь";
		AWEGPT_Letters [41].TextLANG [AWE.LANG] = "б";
		AWEGPT_Letters [42].TextLANG [AWE.LANG] = "ю";

		// Only the letter keys are refreshed; key 10 and the input field keep their text.
		for (int i = 11; i < AWEGPT_Letters.Length; i ++) {
			AWEGPT_Letters [i].Refreh_Text_Lang ();
		}
	}

	void LangEng()
	{
		AWEGPT_Letters [11].TextLANG [AWE.LANG] = "q";
		AWEGPT_Letters [12].TextLANG [AWE.LANG] = "w";
		AWEGPT_Letters [13].TextLANG [AWE.LANG] = "e";
		AWEGPT_Letters [14].TextLANG [AWE.LANG] = "r";
		AWEGPT_Letters [15].TextLANG [AWE.LANG] = "t";
		AWEGPT_Letters [16].TextLANG [AWE.LANG] = "y";
		AWEGPT_Letters [17].TextLANG [AWE.LANG] = "u";
		AWEGPT_Letters [18].TextLANG [AWE.LANG] = "i";
		AWEGPT_Letters [19].TextLANG [AWE.LANG] = "o";
		AWEGPT_Letters [20].TextLANG [AWE.LANG] = "p";
		// Keys 21, 22, 32, 33, 41 and 42 get empty strings. Pressing them appends nothing, and the
		// shift loops skip them.
		AWEGPT_Letters [21].TextLANG [AWE.LANG] = "";
		AWEGPT_Letters [22].TextLANG [AWE.LANG] = "";
		AWEGPT_Letters [23].TextLANG [AWE.LANG] = "a";
		AWEGPT_Letters [24].TextLANG [AWE.LANG] = "s";
		AWEGPT_Letters [25].TextLANG [AWE.LANG] = "d";
		AWEGPT_Letters [26].TextLANG [AWE.LANG] = "f";
		AWEGPT_Letters [27].TextLANG [AWE.LANG] = "g";
		AWEGPT_Letters [28].TextLANG [AWE.LANG] = "h";
		AWEGPT_Letters [29].TextLANG [AWE.LANG] = "j";
		AWEGPT_Letters [30].TextLANG [AWE.LANG] = "k";
		AWEGPT_Letters [31].TextLANG [AWE.LANG] = "l";
		AWEGPT_Letters [32].TextLANG [AWE.LANG] = "";
		AWEGPT_Letters [33].TextLANG [AWE.LANG] = "";
		AWEGPT_Letters [34].TextLANG [AWE.LANG] = "z";
		AWEGPT_Letters [35].TextLANG [AWE.LANG] = "x";
		AWEGPT_Letters [36].TextLANG [AWE.LANG] = "c";
		AWEGPT_Letters [37].TextLANG [AWE.LANG] = "v";
		AWEGPT_Letters [38].TextLANG [AWE.LANG] = "b";
		AWEGPT_Letters [39].TextLANG [AWE.LANG] = "n";
		AWEGPT_Letters [40].TextLANG [AWE.LANG] = "m";
		AWEGPT_Letters [41].TextLANG [AWE.LANG] = "";
		AWEGPT_Letters [42].TextLANG [AWE.LANG] = "";
		
		for (int i = 11; i < AWEGPT_Letters.Length; i ++) {
			AWEGPT_Letters [i].Refreh_Text_Lang ();
		}
	}
}
