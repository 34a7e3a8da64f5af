/*
 * Switches a Unity main menu between its standard layout and a gamepad layout, and runs the
 * gamepad menu's buttons. The switch follows GamePadMode.ChangeUI: ChangeMUItoGMM and
 * UnChangeMUItoGMM move, resize, reparent and retexture the shared menu elements held by AMMP.
 * Awake clears the static submenu flags. Start either applies the gamepad layout or disables the
 * component so FixedUpdate is never called. While the gamepad layout is active, FixedUpdate treats
 * each button press as a toggle, guarded so a held button toggles only once. The static BL_ flags
 * record which submenu is open, and the match-mode buttons read them to choose which play action
 * to fire.
 */
using UnityEngine;

public class ChangeMainUI : MonoBehaviour
{

    /// <summary>
    /// Menu controller whose buttons, lock hints, options widgets and social buttons this component
    /// repositions, shows, hides or triggers through Action and RemoteAction.
    /// </summary>
    public A_MainMenuProc AMMP;
    public AWE_guiProc_image AWEGPI_Logo;
    public AWE_guiProc_image AWEGPI_OptionsBG;
    public AWE_gui AWEG_GamePadP1;
    public AWE_gui AWEG_GamePadP2;
    public GameObject MainTXT;
    public AWE_guiProc_button AWEGPB_NewMulti;
    public AWE_guiProc_button AWEGPB_LocalMulti;
    public AWE_guiProc_button AWEGPB_NewQuick;
    /// <summary>
    /// Enabled in FixedUpdate only when more than one controller is counted. Pressing it swaps the
    /// local and web labels for the match-mode window.
    /// </summary>
    public AWE_guiProc_button AWEGPB_FakeLocalMulti;
    /// <summary>
    /// Pressing it opens the match-mode window with four buttons re-spaced into three slots. While
    /// BL_FakeNetMulti is set, match-mode presses fire PlayMulty.
    /// </summary>
    public AWE_guiProc_button AWEGPB_FakeNetMulti;
    /// <summary>
    /// Indexed 0 to 3 directly, so the code needs at least four elements. The index pressed becomes
    /// AWE_trueGlobal.GameModeType.
    /// </summary>
    public AWE_guiProc_button[] AWEGPB_MatchMode;
    /// <summary>
    /// Parallel to AWEGPB_MatchMode: element i labels button i and is moved along with it.
    /// </summary>
    public AWE_guiProcText[] AWEGPB_MatchModeLabel;
    public AWE_window AWEW_MatchModeSelect;
    public AWE_guiProcText AWEGPT_Tounament;
    public AWE_guiProcText AWEGPT_Quick;
    public AWE_guiProcText AWEGPT_Multi;
    public AWE_guiProcText AWEGPT_Options;
    public AWE_guiProcText AWEGPT_NewMultiWeb;
    public AWE_guiProcText AWEGPT_NewMultiLocal;

    /// <summary>
    /// Textures given to the Tournament, Quick and Multi buttons by ChangeMUItoGMM.
    /// </summary>
    public Texture2D texTournament;
    public Texture2D texQuick;
    public Texture2D texMulti;

    /// <summary>
    /// texOptions is used in the gamepad layout and texUnOptions in the standard layout.
    /// </summary>
    public Texture2D texOptions;
    public Texture2D texUnOptions;

    public Texture2D texLock;

    public Texture2D texSoundMute;
    public Texture2D texSoundUnMute;

    /// <summary>
    /// Background object that is shown in the standard layout and hidden in the gamepad layout.
    /// </summary>
    public GameObject UIBGE;
    public GameObject NewBack;

    /// <summary>
    /// Scene objects that ChangeMUItoGMM moves far from the origin when GSbuild is true. NewBack is
    /// activated at the same point.
    /// </summary>
    public GameObject room;
    public GameObject oldBack;
    public GameObject TVScreenShine;
    public GameObject TVScreen;
    public GameObject WindowShine;

    /// <summary>
    /// Its _Color is white in the gamepad layout. Start sets it to alpha 0.43 when the standard
    /// layout is kept.
    /// </summary>
    public Material AttentionText;

    /// <summary>
    /// Static and true by default. It controls whether ChangeMUItoGMM swaps the scene backdrop.
    /// </summary>
    public static bool GSbuild = true;

    /// <summary>
    /// Each flag is true while its submenu or mode is open. They are static, so every instance
    /// shares them and they keep their values across scene loads, which is why Awake clears them.
    /// </summary>
    public static bool BL_Options;
    public static bool BL_NewMulti;
    public static bool BL_QuickMatch;
    public static bool BL_FakeLocalMulti;
    public static bool BL_FakeNetMulti;
    public static bool BL_ChooseYourDestiny;
    /// <summary>
    /// Layout-transition latches, used so each layout is applied once per change of ChangeUI.
    /// BL_oneChange starts false because Start has already applied the gamepad layout.
    /// BL_oneUnChange starts true so that a later switch back restores the standard layout.
    /// </summary>
    private bool BL_oneChange;

    /// <summary>
    /// Press latches: 1 Options, 2 NewMulti, 3 LocalMulti, 4 NewQuick, 5 FakeLocalMulti, 6
    /// FakeNetMulti. Each is cleared on the first step its button's Action is true and set again
    /// once Action reads false. A press held over several fixed steps therefore toggles its submenu
    /// only once.
    /// </summary>
    private bool BL_oneTime1 = true;
    private bool BL_oneTime2 = true;
    private bool BL_oneTime3 = true;
    private bool BL_oneTime4 = true;
    private bool BL_oneTime5 = true;
    private bool BL_oneTime6 = true;
    private bool BL_oneUnChange = true;

    /// <summary>
    /// Resets the shared static state before any Start runs, so a reloaded menu always opens with
    /// every submenu closed and local multiplayer off.
    /// </summary>
    void Awake()
    {
        BL_Options = false;
        BL_NewMulti = false;
        BL_QuickMatch = false;
        BL_FakeLocalMulti = false;
        BL_FakeNetMulti = false;
        BL_ChooseYourDestiny = false;

        AWE_trueGlobal.LocalMP = false;
    }

    void Start()
    {
        if (GamePadMode.ChangeUI == true)
        {
            ChangeMUItoGMM();
        }
        else
        {
            // Keeps the standard layout and dims the attention text to 43% opacity.
            AttentionText.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, 0.43f));
            // A disabled MonoBehaviour gets no FixedUpdate calls, so none of the gamepad handling
            // below runs for this instance.
            enabled = false;
        }
    }

    void FixedUpdate()
    {

        // With zero or one controller counted the fake local multiplayer button is disabled, and
        // with two or more it is enabled. This is rechecked every fixed step, so plugging in or
        // removing a pad takes effect immediately.
        if (ChangeControllers.CountControllers > 1)
        {
            AWEGPB_FakeLocalMulti.Enabled = true;
        }
        else
        {
            AWEGPB_FakeLocalMulti.Enabled = false;
        }

        // Applies a layout only on a change of ChangeUI. Each branch re-arms the other latch, so
        // true→false→true calls UnChangeMUItoGMM once and then ChangeMUItoGMM once.
        if (GamePadMode.ChangeUI == true)
        {
            if (BL_oneChange == true)
            {
                ChangeMUItoGMM();
                BL_oneChange = false;
                BL_oneUnChange = true;
            }
        }
        else
        {
            if (BL_oneUnChange == true)
            {
                UnChangeMUItoGMM();
                BL_oneChange = true;
                BL_oneUnChange = false;
            }
        }

        // Everything from here on handles gamepad-layout buttons and is skipped entirely in the
        // standard layout.
        if (GamePadMode.ChangeUI == true)
        {

            //play
            if (AMMP.Play.Action == true)
            {
                // Restores the Options button to its visible width and shows NewQuick only when
                // GMenu is false, with MainTXT shown in the opposite case.
                AMMP.OptionsButton.PercentWidth = 0.14f;
                AWEGPB_NewQuick.SetVisible(!GamePadMode.GMenu);
                MainTXT.SetActive(GamePadMode.GMenu);
            }

            //-- Back
            if (AMMP.BackButton.Action == true)
            {
                AWEGPB_NewQuick.SetVisible(!GamePadMode.GMenu);
                MainTXT.SetActive(GamePadMode.GMenu);
            }

            //Options Texture
            if ((AMMP.OptionsButton.gameObject.activeSelf == true) && (AMMP.OptionsButton.GetComponent<AWE_gui>().Visible == true) && (AMMP.OptionsButton.PercentWidth > 0.0f))
            {
                // The options label follows its button. A zero PercentWidth counts as hidden here,
                // matching how this class collapses buttons by setting their width to 0.
                AWEGPT_Options.SetVisible(true);
            }
            else
            {
                AWEGPT_Options.SetVisible(false);
            }

            // Tournament
            if (AMMP.PlayTournament.Action == true)
            {
                AWEGPB_NewQuick.SetVisible(false);
            }

            //Multiplayers
            if (AWEGPB_NewMulti.Action == true)
            {

                // When this lock condition holds, the submenu is not opened and the press is
                // forwarded to PlayMulty through RemoteAction instead.
                if ((AWE_trueGlobal.LevelsGRID[9] <= 6) && (AWE_trueGlobal.FreemiumOptions == false) && (BuildMenu.UnlockMPQM == false))
                {
                    AMMP.PlayMulty.RemoteAction = true;
                }
                else if (BL_NewMulti == true)
                {

                    // Closes the multiplayer submenu: the Tournament, Quick and Multi buttons and
                    // labels come back, and the web, local and fake buttons are hidden.
                    if (BL_oneTime2 == true)
                    {
                        BL_oneTime2 = false;
                        BL_NewMulti = false;


                        AMMP.PlayTournament.SetVisible(true);
                        AWEGPB_NewQuick.SetVisible(true);

                        AWEGPT_Tounament.SetVisible(true);
                        AWEGPT_Quick.SetVisible(true);
                        AWEGPT_Multi.SetVisible(true);

                        AWEGPT_NewMultiLocal.SetVisible(false);
                        AWEGPT_NewMultiWeb.SetVisible(false);

                        // 0.14 is the width the gamepad layout gives its row buttons, and 0.0
                        // collapses one. The same pair is used for every toggle below.
                        AWEGPB_NewMulti.PercentWidth = 0.14f;
                        AMMP.OptionsButton.SetVisible(true);
                        AWEGPB_FakeNetMulti.SetVisible(false);
                        AWEGPB_FakeLocalMulti.SetVisible(false);
                    }
                }
                else
                {
                    // Opens the multiplayer submenu. It hides the main row, including NewMulti
                    // itself and Options, and shows the local and network choices in its place.
                    if (BL_oneTime2 == true)
                    {
                        BL_oneTime2 = false;
                        BL_NewMulti = true;

                        AMMP.PlayTournament.SetVisible(false);
                        AWEGPB_NewQuick.SetVisible(false);

                        AWEGPT_Tounament.SetVisible(false);
                        AWEGPT_Quick.SetVisible(false);
                        AWEGPT_Multi.SetVisible(false);

                        AWEGPT_NewMultiLocal.SetVisible(true);
                        AWEGPT_NewMultiWeb.SetVisible(true);

                        AWEGPB_NewMulti.PercentWidth = 0.0f;
                        AMMP.OptionsButton.SetVisible(false);
                        AWEGPB_FakeNetMulti.SetVisible(true);
                        AWEGPB_FakeLocalMulti.SetVisible(true);
                    }
                }

            }
            else
            {
                // Re-arms the NewMulti toggle once the button is no longer reporting Action.
                BL_oneTime2 = true;
            }

            //Options
            if (AMMP.OptionsButton.Action == true)
            {

                // Toggles the options panel by collapsing or restoring the main row. Each lock
                // hint is shown or hidden only if its own lock condition still holds, so a mode
                // that is already unlocked never shows its padlock again.
                if (BL_Options == true)
                {
                    if (BL_oneTime1 == true)
                    {
                        BL_oneTime1 = false;
                        BL_Options = false;

                        AMMP.PlayTournament.SetVisible(true);
                        AWEGPB_NewQuick.SetVisible(true);

                        AMMP.OptionsButton.PercentWidth = 0.14f;

                        AWEGPB_NewMulti.SetVisible(true);

                        AWEGPT_Tounament.SetVisible(true);
                        AWEGPT_Quick.SetVisible(true);
                        AWEGPT_Multi.SetVisible(true);

                        // Hint 1 depends on LevelsGRID[4] and UnlockMPQM only. Hint 2 also checks
                        // FreemiumOptions.
                        if ((AWE_trueGlobal.LevelsGRID[4] <= 1) && (BuildMenu.UnlockMPQM == false))
                        {
                            AMMP.LockHint_1_locker.SetVisible(true);
                        }

                        if ((AWE_trueGlobal.LevelsGRID[9] <= 6) && (AWE_trueGlobal.FreemiumOptions == false) && (BuildMenu.UnlockMPQM == false))
                        {
                            AMMP.LockHint_2_locker.SetVisible(true);
                        }

                    }
                }
                else
                {
                    if (BL_oneTime1 == true)
                    {
                        BL_oneTime1 = false;
                        BL_Options = true;

                        AMMP.PlayTournament.SetVisible(false);
                        AWEGPB_NewQuick.SetVisible(false);

                        AMMP.OptionsButton.PercentWidth = 0.0f;

                        AWEGPB_NewMulti.SetVisible(false);

                        AWEGPT_Tounament.SetVisible(false);
                        AWEGPT_Quick.SetVisible(false);
                        AWEGPT_Multi.SetVisible(false);

                        if ((AWE_trueGlobal.LevelsGRID[4] <= 1) && (BuildMenu.UnlockMPQM == false))
                        {
                            AMMP.LockHint_1_locker.SetVisible(false);
                        }

                        if ((AWE_trueGlobal.LevelsGRID[9] <= 6) && (AWE_trueGlobal.FreemiumOptions == false) && (BuildMenu.UnlockMPQM == false))
                        {
                            AMMP.LockHint_2_locker.SetVisible(false);
                        }

                    }
                }

            }
            else
            {
                BL_oneTime1 = true;
            }


            //Quick Play
            if (AWEGPB_NewQuick.Action == true)
            {

                // With the quick-play lock condition true, the press is passed to PlayQuick
                // through RemoteAction instead of opening the match-mode window.
                if ((AWE_trueGlobal.LevelsGRID[4] <= 1) && (AWE_trueGlobal.FreemiumOptions == false) && (BuildMenu.UnlockMPQM == false))
                {
                    AMMP.PlayQuick.RemoteAction = true;
                }
                else if (BL_QuickMatch == true)
                {

                    // Closes match-mode selection and brings back the mode row. BL_QuickMatch
                    // false means later match-mode presses fall through to PlayQuick.
                    if (BL_oneTime4 == true)
                    {
                        BL_oneTime4 = false;
                        AWEGPB_NewQuick.PercentWidth = 0.14f;
                        AWEW_MatchModeSelect.SetVisible(false);
                        AMMP.ModeSelection.SetVisible(true);
                        BL_QuickMatch = false;
                    }
                }
                else
                {
                    // Opens match-mode selection and collapses the NewQuick button, so the window
                    // takes the row's place.
                    if (BL_oneTime4 == true)
                    {
                        BL_oneTime4 = false;
                        AWEGPB_NewQuick.PercentWidth = 0.0f;
                        AWEW_MatchModeSelect.SetVisible(true);
                        AMMP.ModeSelection.SetVisible(false);
                        BL_QuickMatch = true;
                    }
                }

            }
            else
            {
                BL_oneTime4 = true;
            }

            //local multiplayer
            if (AWEGPB_LocalMulti.Action == true)
            {
                // Swaps between the match-mode window and the two player gamepad icons. Besides
                // direct presses, this is reached when a match-mode button sets
                // LocalMulti.RemoteAction while BL_FakeLocalMulti is true.
                if (BL_ChooseYourDestiny == true)
                {
                    if (BL_oneTime3 == true)
                    {
                        BL_oneTime3 = false;

                        AWEW_MatchModeSelect.SetVisible(true);

                        AWEG_GamePadP1.SetVisible(false);
                        AWEG_GamePadP2.SetVisible(false);

                        BL_ChooseYourDestiny = false;
                    }
                }
                else
                {
                    if (BL_oneTime3 == true)
                    {
                        BL_oneTime3 = false;

                        AWEW_MatchModeSelect.SetVisible(false);

                        AWEG_GamePadP1.SetVisible(true);
                        AWEG_GamePadP2.SetVisible(true);

                        BL_ChooseYourDestiny = true;
                    }

                }
            }
            else
            {
                BL_oneTime3 = true;
            }

            //FakeLocal Multiplayer
            if (AWEGPB_FakeLocalMulti.Action == true)
            {
                // Toggles local multiplayer mode selection. While it is open the web option and
                // its labels are hidden, so a match-mode press routes to LocalMulti.
                if (BL_FakeLocalMulti == true)
                {
                    if (BL_oneTime5 == true)
                    {
                        BL_oneTime5 = false;
                        AWEGPB_FakeLocalMulti.PercentWidth = 0.14f;
                        AWEGPT_NewMultiLocal.SetVisible(true);
                        AWEGPT_NewMultiWeb.SetVisible(true);
                        AWEGPB_FakeNetMulti.SetVisible(true);
                        AWEW_MatchModeSelect.SetVisible(false);
                        BL_FakeLocalMulti = false;
                    }
                }
                else
                {
                    if (BL_oneTime5 == true)
                    {
                        BL_oneTime5 = false;
                        AWEGPB_FakeLocalMulti.PercentWidth = 0.0f;
                        AWEGPT_NewMultiLocal.SetVisible(false);
                        AWEGPT_NewMultiWeb.SetVisible(false);
                        AWEGPB_FakeNetMulti.SetVisible(false);
                        AWEW_MatchModeSelect.SetVisible(true);
                        BL_FakeLocalMulti = true;
                    }
                }
            }
            else
            {
                BL_oneTime5 = true;
            }

            //FakeNerwork Multiplayer
            if (AWEGPB_FakeNetMulti.Action == true)
            {
                // Closing network mode restores the four-slot spacing: buttons at -0.6, 0.2 and
                // 0.6 with button 1 widened again to 0.14, and labels at -0.515, 0.173 and 0.515.
                if (BL_FakeNetMulti == true)
                {
                    if (BL_oneTime6 == true)
                    {
                        BL_oneTime6 = false;
                        AWEGPB_FakeNetMulti.PercentWidth = 0.14f;
                        AWEGPB_FakeLocalMulti.SetVisible(true);
                        AWEGPT_NewMultiLocal.SetVisible(true);
                        AWEGPT_NewMultiWeb.SetVisible(true);

                        AWEGPB_MatchMode[0].alignHorizontal = -0.6f;
                        AWEGPB_MatchMode[1].PercentWidth = 0.14f;
                        AWEGPB_MatchMode[2].alignHorizontal = 0.2f;
                        AWEGPB_MatchMode[3].alignHorizontal = 0.6f;

                        AWEGPB_MatchModeLabel[0].alignHorizontal = -0.515f;
                        AWEGPB_MatchModeLabel[1].FontPercentWidth = 0.09f;
                        AWEGPB_MatchModeLabel[2].alignHorizontal = 0.173f;
                        AWEGPB_MatchModeLabel[3].alignHorizontal = 0.515f;

                        AWEW_MatchModeSelect.SetVisible(false);
                        BL_FakeNetMulti = false;
                    }
                }
                else
                {
                    if (BL_oneTime6 == true)
                    {
                        // Opening network mode collapses match mode 1 and its label to zero. The
                        // other three are re-spaced across the row, for example button 2 moves
                        // from 0.2 to the centre at 0.0.
                        BL_oneTime6 = false;
                        AWEGPB_FakeNetMulti.PercentWidth = 0.0f;
                        AWEGPB_FakeLocalMulti.SetVisible(false);
                        AWEGPT_NewMultiLocal.SetVisible(false);
                        AWEGPT_NewMultiWeb.SetVisible(false);

                        AWEGPB_MatchMode[0].alignHorizontal = -0.4f;
                        AWEGPB_MatchMode[1].PercentWidth = 0.0f;
                        AWEGPB_MatchMode[2].alignHorizontal = 0.0f;
                        AWEGPB_MatchMode[3].alignHorizontal = 0.39f;

                        AWEGPB_MatchModeLabel[0].alignHorizontal = -0.345f;
                        AWEGPB_MatchModeLabel[1].FontPercentWidth = 0.0f;
                        AWEGPB_MatchModeLabel[2].alignHorizontal = 0.0f;
                        AWEGPB_MatchModeLabel[3].alignHorizontal = 0.345f;

                        AWEW_MatchModeSelect.SetVisible(true);
                        BL_FakeNetMulti = true;
                    }
                }
            }
            else
            {
                BL_oneTime6 = true;
            }

            // Each match-mode button records its index as GameModeType and then fires one action.
            // Network mode takes priority, then local mode, then quick play as the default.
            if (AWEGPB_MatchMode[0].Action == true)
            {
                AWE_trueGlobal.GameModeType = 0;

                if (BL_FakeNetMulti == true)
                {
                    AMMP.PlayMulty.Action = true;
                }
                else if (BL_FakeLocalMulti == true)
                {
                    AWEGPB_LocalMulti.RemoteAction = true;
                }
                else
                {
                    AMMP.PlayQuick.Action = true;
                }
            }

            // Mode 1 has no network branch. In network mode this button is collapsed to zero
            // width, so only the local and quick cases are handled.
            if (AWEGPB_MatchMode[1].Action == true)
            {
                AWE_trueGlobal.GameModeType = 1;

                if (BL_FakeLocalMulti == true)
                {
                    AWEGPB_LocalMulti.RemoteAction = true;
                }
                else
                {
                    AMMP.PlayQuick.Action = true;
                }
            }

            if (AWEGPB_MatchMode[2].Action == true)
            {
                AWE_trueGlobal.GameModeType = 2;

                if (BL_FakeNetMulti == true)
                {
                    AMMP.PlayMulty.Action = true;
                }
                else if (BL_FakeLocalMulti == true)
                {
                    AWEGPB_LocalMulti.RemoteAction = true;
                }
                else
                {
                    AMMP.PlayQuick.Action = true;
                }
            }

            if (AWEGPB_MatchMode[3].Action == true)
            {
                AWE_trueGlobal.GameModeType = 3;

                if (BL_FakeNetMulti == true)
                {
                    AMMP.PlayMulty.Action = true;
                }
                else if (BL_FakeLocalMulti == true)
                {
                    AWEGPB_LocalMulti.RemoteAction = true;
                }
                else
                {
                    AMMP.PlayQuick.Action = true;
                }
            }

        }
    } //--end function 

    /// <summary>
    /// Restores the standard layout. It re-widens the Play, Options and Exit buttons, stacks
    /// Tournament, Quick and Multi vertically at 0.15, 0.0 and -0.15, and places each padlock
    /// beside its row.
    /// </summary>
    void UnChangeMUItoGMM()
    {

        //set visible all UI elements
        AMMP.Credits.gameObject.SetActive(true);

        AMMP.Play.PercentWidth = 0.17f;
        AMMP.OptionsButton.PercentWidth = 0.11f;
        AMMP.ExitButton.PercentWidth = 0.12f;

        UIBGE.SetActive(true);


        AMMP.PlayTournament.YPercentOffset = 0.15f;
        AMMP.PlayTournament.alignHorizontal = -0.54f;

        AWEGPT_Tounament.YPercentOffset = 0.101f;
        AWEGPT_Tounament.alignVertical = 0.0f;
        AWEGPT_Tounament.alignHorizontal = -0.47f;



        AMMP.PlayQuick.YPercentOffset = 0.0f;
        AMMP.PlayQuick.alignHorizontal = -0.54f;
        // Quick and Multi copy Tournament's width so the three stacked buttons match in size,
        // replacing the 0.0 set by the gamepad layout.
        AMMP.PlayQuick.PercentWidth = AMMP.PlayTournament.PercentWidth;

        AWEGPT_Quick.YPercentOffset = -0.051f;
        AWEGPT_Quick.alignVertical = 0.0f;
        AWEGPT_Quick.alignHorizontal = -0.47f;



        AMMP.LockHint_1_locker.GetComponent<AWE_guiProc_image>().alignHorizontal = -0.37f;
        AMMP.LockHint_1_locker.GetComponent<AWE_guiProc_image>().YPercentOffset = 0.0f;
        AMMP.LockHint_1.GetComponent<AWE_guiProc_image>().alignHorizontal = -0.01f;
        AMMP.LockHint_1.GetComponent<AWE_guiProc_image>().YPercentOffset = 0.0f;
        AMMP.LockHint_1_lockerLabel.GetComponent<AWE_guiProcText>().alignHorizontal = 0.0f;
        AMMP.LockHint_1_lockerLabel.GetComponent<AWE_guiProcText>().YPercentOffset = 0.002f;



        AMMP.PlayMulty.YPercentOffset = -0.15f;
        AMMP.PlayMulty.alignHorizontal = -0.54f;
        AMMP.PlayMulty.PercentWidth = AMMP.PlayTournament.PercentWidth;
        // Moves PlayMulty back under ModeSelection, undoing its reparent to UI_MultiWin in the
        // gamepad layout.
        AMMP.PlayMulty.gameObject.transform.parent = AMMP.ModeSelection.transform;

        AWEGPT_Multi.YPercentOffset = -0.201f;
        AWEGPT_Multi.alignVertical = 0.0f;
        AWEGPT_Multi.alignHorizontal = -0.47f;



        AMMP.LockHint_2_locker.GetComponent<AWE_guiProc_image>().alignHorizontal = -0.37f;
        AMMP.LockHint_2_locker.GetComponent<AWE_guiProc_image>().YPercentOffset = -0.15f;
        AMMP.LockHint_2.GetComponent<AWE_guiProc_image>().alignHorizontal = -0.01f;
        AMMP.LockHint_2.GetComponent<AWE_guiProc_image>().YPercentOffset = -0.15f;
        AMMP.LockHint_2_lockerLabel.GetComponent<AWE_guiProcText>().alignHorizontal = 0.0f;
        AMMP.LockHint_2_lockerLabel.GetComponent<AWE_guiProcText>().YPercentOffset = -0.148f;



        AMMP.OptionsButton.YPercentOffset = -0.18f;
        AMMP.OptionsButton.alignHorizontal = 1.04f;
        AMMP.OptionsButton.alignVertical = 1.0f;
        AMMP.OptionsButton.PercentHeight = 0.17f;
        AMMP.OptionsButton.PercentWidth = 0.11f;


        AMMP.OptionsButton.GetComponent<GUITexture>().texture = texUnOptions;
        // A null parent moves the Options button to the scene root, taking it out of
        // UI_ModeSelection so it is positioned on its own again.
        AMMP.OptionsButton.gameObject.transform.parent = null;


        AMMP.BackButton.PercentWidth = 0.12f;

        // Sets the logo's vertical alignment to -1.01, compared with 0.88 in the gamepad layout.
        AWEGPI_Logo.alignVertical = -1.01f;

        // Hides the gamepad-only text shown by ChangeMUItoGMM.
        MainTXT.SetActive(false);
    }

    /// <summary>
    /// Builds the gamepad layout. It collapses the standard buttons, lays Tournament, Quick, Multi
    /// and Options in one row at -0.6, -0.2, 0.2 and 0.6 with labels set slightly inward, restyles
    /// the options widgets, and hides the social and freemium controls. PlayMulty and OptionsButton
    /// are reparented by GameObject.Find, so objects named UI_MultiWin and UI_ModeSelection must be
    /// active in the scene.
    /// </summary>
    void ChangeMUItoGMM()
    {

        AMMP.Credits.gameObject.SetActive(false);

        // Zero width collapses these buttons. The Play handler in FixedUpdate later restores
        // Options to 0.14.
        AMMP.Play.PercentWidth = 0.0f;
        AMMP.OptionsButton.PercentWidth = 0.0f;
        AMMP.ExitButton.PercentWidth = 0.0f;

        UIBGE.SetActive(false);



        //Tournament Mode
        AMMP.PlayTournament.YPercentOffset = 0.0f;
        AMMP.PlayTournament.alignHorizontal = -0.6f;
        AMMP.PlayTournament.GetComponent<GUITexture>().texture = texTournament;

        AWEGPT_Tounament.YPercentOffset = -0.053f;
        AWEGPT_Tounament.alignVertical = 0.0f;
        AWEGPT_Tounament.alignHorizontal = -0.515f;



        AMMP.PlayQuick.YPercentOffset = 0.0f;
        AMMP.PlayQuick.alignHorizontal = -0.2f;
        // Quick and Multi are collapsed in the row. The NewQuick and NewMulti buttons stand in
        // their place and forward to them through RemoteAction or Action.
        AMMP.PlayQuick.PercentWidth = 0.0f;
        AMMP.PlayQuick.GetComponent<GUITexture>().texture = texQuick;

        AWEGPT_Quick.YPercentOffset = -0.053f;
        AWEGPT_Quick.alignVertical = 0.0f;
        AWEGPT_Quick.alignHorizontal = -0.173f;


        //LockHint_1
        AMMP.LockHint_1.GetComponent<GUITexture>().texture = texLock;

        AMMP.LockHint_1_locker.GetComponent<AWE_guiProc_image>().alignHorizontal = -0.186f;
        AMMP.LockHint_1_locker.GetComponent<AWE_guiProc_image>().YPercentOffset = 0.06f;
        AMMP.LockHint_1.GetComponent<AWE_guiProc_image>().alignHorizontal = -0.23f;
        // The padlock for hint 1 sits above and just left of the Quick slot, where Quick's
        // alignment is -0.2 and the padlock's is -0.23.
        AMMP.LockHint_1.GetComponent<AWE_guiProc_image>().YPercentOffset = 0.112f;

        AMMP.LockHint_1_lockerLabel.GetComponent<AWE_guiProcText>().alignHorizontal = -0.17f;
        AMMP.LockHint_1_lockerLabel.GetComponent<AWE_guiProcText>().YPercentOffset = 0.113f;


        //Multi Mode
        AMMP.PlayMulty.YPercentOffset = 0.0f;
        AMMP.PlayMulty.alignHorizontal = 0.2f;
        AMMP.PlayMulty.PercentWidth = 0.0f;

        AWEGPT_Multi.YPercentOffset = -0.053f;
        AWEGPT_Multi.alignVertical = 0.0f;
        AWEGPT_Multi.alignHorizontal = 0.169f;
        // Overwrites the label's first language entry at run time.
        AWEGPT_Multi.TextLANG[0] = "Мультиплеер";
        // Takes PlayMulty out of ModeSelection so it stays usable from the multiplayer window.
        // UnChangeMUItoGMM moves it back.
        AMMP.PlayMulty.gameObject.transform.parent = GameObject.Find("UI_MultiWin").transform;



        //LockHint_2
        AMMP.LockHint_2.GetComponent<GUITexture>().texture = texLock;

        AMMP.LockHint_2_locker.GetComponent<AWE_guiProc_image>().alignHorizontal = 0.186f;
        AMMP.LockHint_2_locker.GetComponent<AWE_guiProc_image>().YPercentOffset = 0.06f;
        AMMP.LockHint_2.GetComponent<AWE_guiProc_image>().alignHorizontal = 0.23f;
        // Mirrors hint 1 around the centre: the same offsets with the horizontal sign flipped,
        // placing it over the Multi slot.
        AMMP.LockHint_2.GetComponent<AWE_guiProc_image>().YPercentOffset = 0.112f;

        AMMP.LockHint_2_lockerLabel.GetComponent<AWE_guiProcText>().alignHorizontal = 0.17f;
        AMMP.LockHint_2_lockerLabel.GetComponent<AWE_guiProcText>().YPercentOffset = 0.113f;

        //Options Mode
        AMMP.OptionsButton.YPercentOffset = 0.0f;
        AMMP.OptionsButton.alignHorizontal = 0.6f;
        AMMP.OptionsButton.alignVertical = 0.0f;
        AMMP.OptionsButton.PercentHeight = 0.14f;

        AMMP.OptionsButton.GetComponent<GUITexture>().texture = texOptions;
        // Options joins the mode row's parent so it is shown and hidden with the rest of the row.
        AMMP.OptionsButton.gameObject.transform.parent = GameObject.Find("UI_ModeSelection").transform;


        AWEGPI_OptionsBG.SetVisible(false);

        // CheckStateON is given the unmuted icon and CheckStateOFF the muted one.
        AMMP._Opt_Mute.CheckStateON = texSoundUnMute;
        AMMP._Opt_Mute.CheckStateOFF = texSoundMute;
        AMMP._Opt_Mute.YPercentOffset = 0.0f;
        AMMP._Opt_Mute.alignHorizontal = -0.15f;
        AMMP._Opt_Mute.alignVertical = 0.0f;
        AMMP._Opt_Mute.PercentHeight = 0.14f;
        AMMP._Opt_Mute.PercentWidth = 0.14f;

        // Hides exactly seven volume widgets, so AMMP.Vol must hold at least seven.
        for (int i = 0; i < 7; i++)
        {
            AMMP.Vol[i].SetVisible(false);
        }

        // The six language buttons form a two-column grid at 0.15 and 0.35, with rows at 0.07, 0.0
        // and -0.07. Every cell is 0.08 wide and 0.055 high.
        AMMP.Lang0.YPercentOffset = 0.07f;
        AMMP.Lang0.alignHorizontal = 0.15f;
        AMMP.Lang0.alignVertical = 0.0f;
        AMMP.Lang0.PercentHeight = 0.055f;
        AMMP.Lang0.PercentWidth = 0.08f;

        AMMP.Lang1.YPercentOffset = 0.07f;
        AMMP.Lang1.alignHorizontal = 0.35f;
        AMMP.Lang1.alignVertical = 0.0f;
        AMMP.Lang1.PercentHeight = 0.055f;
        AMMP.Lang1.PercentWidth = 0.08f;

        AMMP.Lang2.YPercentOffset = 0.0f;
        AMMP.Lang2.alignHorizontal = 0.15f;
        AMMP.Lang2.alignVertical = 0.0f;
        AMMP.Lang2.PercentHeight = 0.055f;
        AMMP.Lang2.PercentWidth = 0.08f;

        AMMP.Lang3.YPercentOffset = 0.0f;
        AMMP.Lang3.alignHorizontal = 0.35f;
        AMMP.Lang3.alignVertical = 0.0f;
        AMMP.Lang3.PercentHeight = 0.055f;
        AMMP.Lang3.PercentWidth = 0.08f;


        AMMP.Lang4.YPercentOffset = -0.07f;
        AMMP.Lang4.alignHorizontal = 0.15f;
        AMMP.Lang4.alignVertical = 0.0f;
        AMMP.Lang4.PercentHeight = 0.055f;
        AMMP.Lang4.PercentWidth = 0.08f;

        AMMP.Lang5.YPercentOffset = -0.07f;
        AMMP.Lang5.alignHorizontal = 0.35f;
        AMMP.Lang5.alignVertical = 0.0f;
        AMMP.Lang5.PercentHeight = 0.055f;
        AMMP.Lang5.PercentWidth = 0.08f;

        // Collapses the back button. The Back handler in FixedUpdate still reacts to its Action.
        AMMP.BackButton.PercentWidth = 0.0f;

        // Moves the logo to the top, at 0.88.
        AWEGPI_Logo.alignVertical = 0.88f;

        MainTXT.SetActive(true);

        //social buttons
        AMMP.FacebookButton.PercentWidth = 0.0f;
        // Every social and promotion button is collapsed to zero width.
        AMMP.VKButton.PercentWidth = 0.0f;
        AMMP.TwitterButton.PercentWidth = 0.0f;
        AMMP.MoreGamesButton.PercentWidth = 0.0f;
        AMMP.EveryPlayButton.PercentWidth = 0.0f;

        //disbale FREEMIUM interface
        AMMP.FREEMUL_count.FontPercentWidth = 0.0f;
        // Collapses the freemium counter, price text and unlock button. Text elements use
        // FontPercentWidth and images use PercentWidth.
        AMMP.FREEMUL_CountBG.PercentWidth = 0.0f;
        AMMP.FREEMUL_describePrice.FontPercentWidth = 0.0f;
        AMMP.FREEMUL_Unlock.PercentWidth = 0.0f;

        // Turns off the GPGSkOn global flag whenever the gamepad layout is applied.
        AWE_trueGlobal.GPGSkOn = false;

        // The old backdrop objects stay active but are moved to (10000, 10000, 10000), away from
        // the menu scene, while NewBack is switched on.
        if (GSbuild == true)
        {
            //disbale dinner
            NewBack.SetActive(true);
            room.transform.position = new Vector3(10000, 10000, 10000);
            TVScreenShine.transform.position = new Vector3(10000, 10000, 10000);
            oldBack.transform.position = new Vector3(10000, 10000, 10000);
            TVScreen.transform.position = new Vector3(10000, 10000, 10000);
            WindowShine.transform.position = new Vector3(10000, 10000, 10000);
        }

        // Gives the new multiplayer button its row width of 0.14.
        AWEGPB_NewMulti.PercentWidth = 0.14f;

        // Raises the attention text to full opacity, compared with the 0.43 alpha Start uses for
        // the standard layout.
        AttentionText.SetColor("_Color", Color.white);
    }

}//-- end class
