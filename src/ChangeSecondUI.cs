/*
 * Adapts the map menu to gamepad control and then drives it by polling on each fixed step. Start
 * calls ChangeMUItoGMM once when GamePadMode.ChangeUI is set. That call hides the touch-only
 * widgets and restyles the additional-menu buttons. In local two-player mode it also lays out the
 * first player's ability panel and shows the second player's; without ChangeUI the component
 * disables itself. FixedUpdate reads window visibility, button Action flags,
 * A_MapPoints.PointSelected, AWE_trueGlobal state and both pads' Start and Cancel, then toggles
 * widgets and texts, gated by the BL_oneTime fields so each change applies once per transition.
 * The LangChange methods fill T.TapAnywhere's six texts and move the Key icons into their blank
 * gaps for the current AWE.LANG. The public static flags carry menu and ready state, and the
 * HintPlayer flags are one-step requests that FixedUpdate shows and clears.
 */
using UnityEngine;

/// <summary>
/// Holds the inspector references that ChangeMUItoGMM restyles and FixedUpdate toggles, plus the
/// edge-guard booleans that let FixedUpdate act on a change of state once instead of repeating the
/// same writes on every step.
/// </summary>
public class ChangeSecondUI : MonoBehaviour
{
    /// <summary>
    /// Ready marker for the first player: FixedUpdate shows this background together with
    /// HintPlayer1Ready when BL_FirstPlayerReady becomes true in local two-player mode and hides
    /// both when it is cleared by Start or Cancel.
    /// </summary>
    public AWE_gui BGPlayer1Ready;
    public AWE_guiProcText HintPlayer1Ready;

    /// <summary>
    /// Second player's ready marker, toggled together with HintPlayer2Ready by the player two Start
    /// and Cancel buttons in the same way as the first player's.
    /// </summary>
    public AWE_gui BGPlayer2Ready;
    public AWE_guiProcText HintPlayer2Ready;

    /// <summary>
    /// Map-menu component whose windows, buttons and bars are read for visibility every step and
    /// restyled in ChangeMUItoGMM; Start expects Win_AbilList, Trener and Store to carry
    /// AbilsWindow, AWE_guiProc_image and Store_Window components.
    /// </summary>
    public A_menu_map AMM;
    public Tutorz T;

    public AWE_guiProc_button AWEGPB_Menu;
    /// <summary>
    /// Its Action flag opens or closes the additional menu; FixedUpdate reads it only while
    /// AMM.Win_AbilList is hidden, so the button does nothing while the ability list is open.
    /// </summary>
    public AWE_guiProc_button AWEGPB_AdditionalMenu;

    /// <summary>
    /// Background shown when the additional menu opens and hidden again when it closes.
    /// </summary>
    public AWE_guiProc_image MenuBG;

    public PlanetRotor PR;
    public AbilsPanel2 AP2;

    /// <summary>
    /// Second player's ability window; Start caches its Close button, and in local two-player mode
    /// FixedUpdate keeps its visibility paired with AMM.Win_AbilList so both players' windows open
    /// and close together.
    /// </summary>
    public AWE_window AWEW_abilwin2;
    public AWE_window AWEW_ModeSel;
    /// <summary>
    /// Second player's wardrobe window; ChangeMUItoGMM activates it in local mode and FixedUpdate
    /// hides it on the step after AMM.Garderobe closes.
    /// </summary>
    public AWE_window AWEW_garderob2;

    /// <summary>
    /// Background of the ability-points bar; in local mode ChangeMUItoGMM gives it angle90BarBG and
    /// swaps its width and height in the same way as the current and limit bars.
    /// </summary>
    public AWE_guiProc_image AWEGPI_UIBARBG;

    /// <summary>
    /// Textures that ChangeMUItoGMM puts on AMM.callachive, callgarder and callstore when it
    /// restyles them as a row.
    /// </summary>
    public Texture NewAchivButton;
    public Texture NewGarderobButton;
    public Texture NewStoreButton;

    /// <summary>
    /// Check-state textures handed to AMM.MusicMute by ChangeMUItoGMM.
    /// </summary>
    public Texture NewMusicOnButton;
    public Texture NewMusicOffButton;

    /// <summary>
    /// Replacement progress-bar frames: ChangeMUItoGMM copies elements 1 through 12 into
    /// AMM.ProgressBARAbils and ProgressBARAbilsEMPTY, so both arrays need at least 13 entries;
    /// element 0 is not copied and the target keeps its own.
    /// </summary>
    public Texture[] angle90Bar;
    public Texture[] angle90BarEmpty;
    public Texture   angle90BarBG;
    public Texture   GarderobBGtexture;

    /// <summary>
    /// GUITexture that receives GarderobBGtexture in local two-player mode.
    /// </summary>
    public GUITexture GArderobBG;

    /// <summary>
    /// Tint given to each first-player ability button in local mode through its AWE_gui
    /// OriginalColor.
    /// </summary>
    public Color ColorForLocalTeam1 = Color.red;
    public Color ColorForLocalTeam2 = Color.blue;

    /// <summary>
    /// Mode-select buttons and their labels; ChangeMUItoGMM collapses all eight to zero width so
    /// they take no space in gamepad mode.
    /// </summary>
    public AWE_guiProc_button AWEGPB_ModeSel1;
    public AWE_guiProc_button AWEGPB_ModeSel2;
    public AWE_guiProc_button AWEGPB_ModeSel3;
    public AWE_guiProc_button AWEGPB_ModeSel4;

    public AWE_guiProcText AWEGPT_ModeText1;
    public AWE_guiProcText AWEGPT_ModeText2;
    public AWE_guiProcText AWEGPT_ModeText3;
    public AWE_guiProcText AWEGPT_ModeText4;

    /// <summary>
    /// Label of the ability window's Close button, centred along with the button in local mode.
    /// </summary>
    public AWE_guiProcText AbilCloseText;

    public Texture AbilLocalTexture;

    /// <summary>
    /// Last nonzero width of the trainer image seen in single-player map mode 0; closing the
    /// additional menu writes it back, because opening the menu sets that width to 0 and the zero
    /// is never captured here.
    /// </summary>
    private float tempPercentTrener;
    /// <summary>
    /// Trainer image and the store's Garder button, looked up once in Start so FixedUpdate reads
    /// them without calling GetComponent on every step.
    /// </summary>
    private          AWE_guiProc_image  AWEGPI_tempTrener;
    private          AWE_guiProc_button AWEGPB_tempGardeBut;

    /// <summary>
    /// Button icons that the LangChange methods move into the blank gaps of the T.TapAnywhere text;
    /// FixedUpdate hides all ten on any step in which BGtextHint is inactive.
    /// </summary>
    public AWE_guiProc_image KeyA;
    public AWE_guiProc_image KeyB;
    public AWE_guiProc_image KeyX;
    public AWE_guiProc_image KeyY;
    public AWE_guiProc_image KeyStart;
    public AWE_guiProc_image KeySelect;
    public AWE_guiProc_image KeyLB;
    public AWE_guiProc_image KeyRB;
    public AWE_guiProc_image KeyLT;
    public AWE_guiProc_image KeyRT;

    /// <summary>
    /// Hint panel and its text; FixedUpdate shows and hides them as a pair, usually right after a
    /// LangChange call has rewritten the text.
    /// </summary>
    public AWE_gui                               BGtextHint;
    public AWE_guiProcText                       textHint;

    public AWE_window        AWEW_Legends;

    /// <summary>
    /// Background of the button legend; FixedUpdate sets its PercentHeight to 0.105, 0.191 or
    /// 0.241, growing with the number of keys it shows.
    /// </summary>
    public AWE_guiProc_image AWEGPI_Legends_BG;

    /// <summary>
    /// Legend icons, one per pad button, shown in the sets chosen by the PointSelected ranges near
    /// the end of FixedUpdate.
    /// </summary>
    public AWE_guiProc_image AWEGPI_Legends_KeyA;
    public AWE_guiProc_image AWEGPI_Legends_KeyB;
    public AWE_guiProc_image AWEGPI_Legends_KeyX;
    public AWE_guiProc_image AWEGPI_Legends_KeyY;
    public AWE_guiProc_image AWEGPI_Legends_KeyStart;
    public AWE_guiProc_image AWEGPI_Legends_KeySelect;
    public AWE_guiProc_image AWEGPI_Legends_KeyLB;
    public AWE_guiProc_image AWEGPI_Legends_KeyRB;
    public AWE_guiProc_image AWEGPI_Legends_KeyLT;
    public AWE_guiProc_image AWEGPI_Legends_KeyRT;

    /// <summary>
    /// Legend labels paired with the icons above; in single-player mode LegendsReplace rewrites the
    /// B and Y labels.
    /// </summary>
    public AWE_guiProcText AWEGPT_AHint;
    public AWE_guiProcText AWEGPT_BHint;
    public AWE_guiProcText AWEGPT_XHint;
    public AWE_guiProcText AWEGPT_YHint;
    public AWE_guiProcText AWEGPT_StartHint;
    public AWE_guiProcText AWEGPT_SelectHint;
    public AWE_guiProcText AWEGPT_LBHint;
    public AWE_guiProcText AWEGPT_RBHint;
    public AWE_guiProcText AWEGPT_LTHint;
    public AWE_guiProcText AWEGPT_RTHint;

    /// <summary>
    /// Gamepad helpers for the two players; when one player's ability window is closed FixedUpdate
    /// sets the other helper's tempRect.PercentWidth to 0.
    /// </summary>
    public GamePadMode GPM;
    public GamePadModePlayer2 GPMP2;
    /// <summary>
    /// True only on the fixed step in which A_MapPoints.PointSelected differs from tempSelectLevel,
    /// so the legend sets are written once per selection change instead of every step.
    /// </summary>
    private bool BL_NewSelectedLevel;

    /// <summary>
    /// Previous PointSelected; starting at -1 makes the first step count as a change unless
    /// PointSelected is itself -1.
    /// </summary>
    private          int tempSelectLevel = -1;

    /// <summary>
    /// Which part of the additional menu is open. Being static they keep their values across scene
    /// loads; this class sets one when its sub-window first appears and clears all three together
    /// when none is visible.
    /// </summary>
    public static             bool BL_AdditionalMenu_Achivment;
    public static             bool BL_AdditionalMenu_Garderob;
    public static             bool BL_AdditionalMenu_Store;
    /// <summary>
    /// True while the additional menu is open; flipped by AWEGPB_AdditionalMenu and read by several
    /// hint blocks that hide the hint while any menu is up.
    /// </summary>
    public static             bool BL_AdditionalMenu = false;

    /// <summary>
    /// Edge guard for AWEGPB_AdditionalMenu: cleared when a toggle is handled and rearmed on any
    /// step in which the button's Action is false, so an Action that stays true over several steps
    /// toggles the menu once.
    /// </summary>
    private bool BL_oneTime1 = true;
    /// <summary>
    /// Armed while no sub-window is being shown; together with BL_oneTime3 it makes the open and
    /// close handling of the achievement, wardrobe and store windows run once per appearance.
    /// </summary>
    private bool BL_oneTime2 = true;

    /// <summary>
    /// Per-player text used for the one-line notices requested through the HintPlayer flags.
    /// </summary>
    public AWE_guiProcText AWEGPT_HintPlayer1;
    public AWE_guiProcText AWEGPT_HintPlayer2;

    /// <summary>
    /// Ready state of each player in local two-player mode; Start resets both, the pad Start and
    /// Cancel buttons set and clear them, and while both are true FixedUpdate presses the play
    /// button.
    /// </summary>
    public static        bool BL_FirstPlayerReady;
    public static        bool BL_SecondPlayerReady;

    /// <summary>
    /// Edge guards for the single-player hint texts; each is cleared when its LangChange runs and
    /// rearmed by the branches for other selected points, so a text is rewritten once per visit
    /// rather than on every step.
    /// </summary>
    private                 bool  BL_oneTime8 = true;
    private                 bool  BL_oneTime9 = true;
    private                 bool  BL_oneTime10 = true;
    private                 bool  BL_oneTime11 = true;
    private                 bool  BL_oneTime12 = true;
    private                 bool  BL_oneTime13 = true;
    private                 bool  BL_oneTime14 = true;
    private                 bool  BL_oneTime15 = true;
    private                 bool  BL_oneTime16 = true;
    /// <summary>
    /// Starts false, so a Start button already held when this screen appears does not press the
    /// play button.
    /// </summary>
    private                 bool  BL_oneTime17;

    /// <summary>
    /// Notice requests: the first digit is the player, the second picks one of three fixed texts.
    /// FixedUpdate shows at most one request per player per step and clears it; this class itself
    /// raises HintPlayer13 and HintPlayer23.
    /// </summary>
    public static bool HintPlayer11;
    public static bool HintPlayer12;
    public static bool HintPlayer13;
    public static bool HintPlayer21;
    public static bool HintPlayer22;
    public static bool HintPlayer23;

    /// <summary>
    /// Step counter shared by two delays: in local mode it counts steps with both ability windows
    /// closed before rearming their mirror guards, and at tutorial point 0 it delays the first
    /// hint; the point 1 branch sets it to 4 so a later return to point 0 passes that delay at
    /// once.
    /// </summary>
    private byte countFRM = 0;

    /// <summary>
    /// Close buttons of the two ability windows, cached in Start and watched in local mode so that
    /// closing one window closes the other.
    /// </summary>
    private AWE_guiProc_button AWEGPB_tempCloseButtonPLR2;
    private AWE_guiProc_button AWEGPB_tempCloseButtonPLR1;

    /// <summary>
    /// Notice window; while it or AMM.NotEnoughtAbils is visible in single-player mode, the ability
    /// panel and list are hidden.
    /// </summary>
    public AWE_window AWEW_NoReeSlots;

    /// <summary>
    /// Further edge guards: 3 pairs with BL_oneTime2, 4 and 16 gate the ability-window mirroring, 5
    /// and 6 the two players' Start buttons, 7 tracks an open wardrobe, and 18 and 19 remember
    /// which notice hid the ability panel.
    /// </summary>
    private bool BL_oneTime3;
    private bool BL_oneTime4;
    private bool BL_oneTime5;
    private bool BL_oneTime6;
    private bool BL_oneTime7;
    private bool BL_oneTime18;
    private bool BL_oneTime19;

    private bool BL_RndAbilChg = true;

    /// <summary>
    /// Resets the counters and, when gamepad mode and ChangeUI are both on, writes the TapAnywhere
    /// texts and key layout already in Awake, with LangChange6 for local two-player mode and
    /// LangChange1 otherwise; Start writes the same texts again through ChangeMUItoGMM.
    /// </summary>
    void Awake()
    {
        tempSelectLevel = -1;
        countFRM        = 0;
        if (AWE_trueGlobal.GamePadMode && GamePadMode.ChangeUI)
        {
            if (AWE_trueGlobal.LocalMP)
            {
                LangChange6();
            }
            else
            {
                LangChange1();
            }
        }
    }

    /// <summary>
    /// Caches the close buttons and resets both ready flags, which are static and would otherwise
    /// carry values over from an earlier visit. Setting enabled to false stops FixedUpdate but does
    /// not end this call, so the trainer image and wardrobe button are cached in either case.
    /// </summary>
    void Start()
    {
        // The window objects must carry AbilsWindow and AbilsWindow2; FixedUpdate reads both Close
        // buttons on every step in local mode.
        AWEGPB_tempCloseButtonPLR1 = AMM.Win_AbilList.GetComponent<AbilsWindow>().Close;
        AWEGPB_tempCloseButtonPLR2 = AWEW_abilwin2.GetComponent<AbilsWindow2>().Close;

        BL_FirstPlayerReady  = false;
        BL_SecondPlayerReady = false;

        // ChangeMUItoGMM runs here, before the first FixedUpdate, so every step sees the gamepad
        // layout.
        if (GamePadMode.ChangeUI) ChangeMUItoGMM();
        else
            this.enabled = false;

        AWEGPI_tempTrener = AMM.Trener.GetComponent<AWE_guiProc_image>();

        AWEGPB_tempGardeBut = AMM.Store.GetComponent<Store_Window>().Garder;
    }

    /// <summary>
    /// Runs a fixed sequence of independent blocks on each physics step. Later blocks can overwrite
    /// what earlier ones set in the same step, so the order matters; for example the MapMenuMode
    /// legend near the end replaces the per-point legend written just before it.
    /// </summary>
    void FixedUpdate()
    {
        // Local two-player map menu: shows requested notices and keeps the two players' ability
        // windows opening and closing together.
        if (AWE_trueGlobal.MapMenuMode > 0 && AWE_trueGlobal.LocalMP)
        {
            // The else-if chain handles one notice per player per step: if HintPlayer11 and
            // HintPlayer13 are both set, the first step shows the first and clears it, and the
            // next step shows the other. Only TextLANG[0] is written before Refreh_Text_Lang
            // redraws it.
            if (HintPlayer11)
            {
                AWEGPT_HintPlayer1.gameObject.SetActive(true);
                AWEGPT_HintPlayer1.TextLANG[0] = "Нет свободных слотов";

                AWEGPT_HintPlayer1.Refreh_Text_Lang();
                HintPlayer11 = false;
            }
            else if (HintPlayer12)
            {
                AWEGPT_HintPlayer1.gameObject.SetActive(true);
                AWEGPT_HintPlayer1.TextLANG[0] = "Очки умений израсходованы";

                AWEGPT_HintPlayer1.Refreh_Text_Lang();
                HintPlayer12 = false;
            }
            else if (HintPlayer13)
            {
                AWEGPT_HintPlayer1.gameObject.SetActive(true);
                AWEGPT_HintPlayer1.TextLANG[0] = "Использованы не все очки умений";

                AWEGPT_HintPlayer1.Refreh_Text_Lang();
                HintPlayer13 = false;
            }

            if (HintPlayer21)
            {
                AWEGPT_HintPlayer2.gameObject.SetActive(true);
                AWEGPT_HintPlayer2.TextLANG[0] = "Нет свободных слотов";

                AWEGPT_HintPlayer2.Refreh_Text_Lang();
                HintPlayer21 = false;
            }
            else if (HintPlayer22)
            {
                AWEGPT_HintPlayer2.gameObject.SetActive(true);
                AWEGPT_HintPlayer2.TextLANG[0] = "Очки умений израсходованы";

                AWEGPT_HintPlayer2.Refreh_Text_Lang();
                HintPlayer22 = false;
            }
            else if (HintPlayer23)
            {
                AWEGPT_HintPlayer2.gameObject.SetActive(true);
                AWEGPT_HintPlayer2.TextLANG[0] = "Использованы не все очки умений";

                AWEGPT_HintPlayer2.Refreh_Text_Lang();
                HintPlayer23 = false;
            }


            // When the first player's ability list opens without the second's window, one remote
            // press goes to the second panel's first ability button; BL_oneTime4 stops it
            // repeating until the guards are rearmed below.
            if (!AWEW_abilwin2.isVisible && AMM.Win_AbilList.isVisible && BL_oneTime4)
            {
                BL_oneTime4                = false;
                AP2.AbilBtn[0].RemoteAction = true;
            }

            // Mirror case: the second player's window is open without the first's, so the first
            // panel's first ability button gets one remote press.
            if (AWEW_abilwin2.isVisible && !AMM.Win_AbilList.isVisible && BL_oneTime16)
            {
                BL_oneTime16 = false;

                AMM.Win_AbilDownPanel.GetComponent<AbilsPanel>().AbilBtn[0].RemoteAction = true;
            }

            // Closing either window remotely presses the other's Close and disarms both mirror
            // guards, so the windows, which are briefly open one without the other, do not trigger
            // a fresh mirror press; the other player's helper width is zeroed.
            if (AWEGPB_tempCloseButtonPLR1.Action)
            {
                AWEGPB_tempCloseButtonPLR2.RemoteAction = true;
                BL_oneTime16                              = false;
                BL_oneTime4                               = false;
                GPMP2.tempRect.PercentWidth              = 0;
            }
            else if (AWEGPB_tempCloseButtonPLR2.Action)
            {
                AMM.Win_AbilList.GetComponent<AbilsWindow>().Close.RemoteAction = true;
                BL_oneTime16                                                   = false;
                BL_oneTime4                                                    = false;
                GPM.tempRect.PercentWidth                                     = 0;
            }

            // Guards rearm only after both windows stay closed for a run of steps: starting from
            // 0, countFRM climbs to 11 over eleven steps and the twelfth passes the > 10 test,
            // while any step with a window open resets it to 0.
            if (!AWEW_abilwin2.isVisible && !AMM.Win_AbilList.isVisible)
            {
                if (countFRM > 10)
                {
                    BL_oneTime16 = true;
                    BL_oneTime4  = true;
                }
                else countFRM++;
            }
            else countFRM = 0;
        }

        // BL_oneTime7 records that AMM.Garderobe was open; on the first step after it closes, the
        // second player's wardrobe window is hidden too and the second helper's width is zeroed.
        if (AWE_trueGlobal.LocalMP)
        {
            if (AMM.Garderobe.isVisible)
            {
                if (!BL_oneTime7)
                {
                    BL_oneTime7 = true;
                }
            }
            else if (BL_oneTime7)
            {
                AWEW_garderob2.SetVisible(false);
                GPMP2.tempRect.PercentWidth = 0f;
                BL_oneTime7 = false;
            }
        }

        // Keeps the last nonzero trainer width; the zero written when the additional menu opens
        // fails the != 0 test, so the value restored on close is the width from before opening.
        if (AWE_trueGlobal.MapMenuMode == 0 && !AWE_trueGlobal.LocalMP && AWEGPI_tempTrener.PercentWidth != 0)
        {
            tempPercentTrener = AWEGPI_tempTrener.PercentWidth;
        }

        // The additional-menu button is only read while the ability list is hidden.
        if (!AMM.Win_AbilList.isVisible)
        {
            if (AWEGPB_AdditionalMenu.Action)
            {
                if (BL_AdditionalMenu)
                {
                    // Closing the menu: hides the three call buttons and MenuBG, brings back the
                    // trainer image and text in single-player mode 0, and shows the money widgets
                    // again.
                    if (BL_oneTime1)
                    {
                        BL_oneTime1         = false;
                        BL_AdditionalMenu = false;

                        AMM.callachive.SetVisible(false);
                        AMM.callgarder.SetVisible(false);
                        AMM.callstore.SetVisible(false);

                        if (AWE_trueGlobal.MapMenuMode == 0 && !AWE_trueGlobal.LocalMP)
                        {
                            AMM.Trener.GetComponent<AWE_guiProc_image>().PercentWidth = tempPercentTrener;
                            AMM.Trener_text.GetComponent<GUIText>().enabled           = true;
                        }

                        // The ability panel returns only if the planet selected in space is open
                        // in PlanetsOpen, so on a locked planet it stays hidden.
                        if (AWE_trueGlobal.PlanetsOpen[AWE_trueGlobal.PlanetSelectedInSpace])
                        {
                            AMM.Win_AbilDownPanel.gameObject.SetActive(true);
                        }

                        MenuBG.SetVisible(false);

                        AMM.MoneyAddButton.SetVisible(true);
                        AMM.MoneyLabel.SetVisible(true);

                        if (AWE_trueGlobal.MapMenuMode == 0 && !AWE_trueGlobal.LocalMP) AMM.EnemyAbils_Output.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // Opening the menu undoes each of those steps and hides the ability panel
                    // whatever planet is selected.
                    if (BL_oneTime1)
                    {
                        BL_oneTime1         = false;
                        BL_AdditionalMenu = true;

                        AMM.callachive.SetVisible(true);
                        AMM.callgarder.SetVisible(true);
                        AMM.callstore.SetVisible(true);

                        if (AWE_trueGlobal.MapMenuMode == 0 && !AWE_trueGlobal.LocalMP)
                        {
                            AMM.Trener.GetComponent<AWE_guiProc_image>().PercentWidth = 0;
                            AMM.Trener_text.GetComponent<GUIText>().enabled           = false;
                        }

                        AMM.Win_AbilDownPanel.gameObject.SetActive(false);

                        MenuBG.SetVisible(true);

                        AMM.MoneyAddButton.SetVisible(false);
                        AMM.MoneyLabel.SetVisible(false);

                        if (AWE_trueGlobal.MapMenuMode == 0 && !AWE_trueGlobal.LocalMP) AMM.EnemyAbils_Output.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                BL_oneTime1 = true;
            }
        }

        // While the menu is open, notes which sub-window has appeared. The checks run in the order
        // achievement, wardrobe, store, so if two are visible on the same step only the first sets
        // its flag.
        if (BL_AdditionalMenu)
        {
            if (AMM.AchiveWindow.isVisible || AMM.Garderobe.isVisible || (AMM.Store.isVisible))
            {
                // BL_oneTime2 limits this to the first step a sub-window is visible and arms
                // BL_oneTime3 for the close path below.
                if (BL_oneTime2)
                {
                    BL_oneTime2                       = false;
                    BL_oneTime3                       = true;
                    // The achievement window leaves the money widgets hidden; the wardrobe and
                    // store both show them.
                    if (AMM.AchiveWindow.isVisible) BL_AdditionalMenu_Achivment = true;
                    else if (AMM.Garderobe.isVisible)
                    {
                        AMM.MoneyAddButton.SetVisible(true);
                        AMM.MoneyLabel.SetVisible(true);
                        BL_AdditionalMenu_Garderob = true;
                    }
                    else if (AMM.Store.isVisible)
                    {
                        AMM.MoneyAddButton.SetVisible(true);
                        AMM.MoneyLabel.SetVisible(true);
                        BL_AdditionalMenu_Store = true;
                    }
                    AMM.callachive.SetVisible(false);
                    AMM.callgarder.SetVisible(false);
                    AMM.callstore.SetVisible(false);
                }
            }
            else
            {
                // On the first step with no sub-window after one was open, all three flags clear
                // together and the call buttons return; the money widgets and trainer text are
                // hidden again, as they are while the bare menu is open.
                if (BL_oneTime3)
                {
                    BL_oneTime2                       = true;
                    BL_oneTime3                       = false;
                    BL_AdditionalMenu_Store          = false;
                    BL_AdditionalMenu_Garderob       = false;
                    BL_AdditionalMenu_Achivment      = false;
                    AMM.callachive.SetVisible(true);
                    AMM.callgarder.SetVisible(true);
                    AMM.callstore.SetVisible(true);
                    AMM.MoneyAddButton.SetVisible(false);
                    AMM.MoneyLabel.SetVisible(false);
                    AMM.Trener_text.GetComponent<GUIText>().enabled = false;
                }
            }

            // A press of the store's Garder button sets the wardrobe flag at once, without waiting
            // for AMM.Garderobe to become visible.
            if (AWEGPB_tempGardeBut.Action)
            {
                BL_AdditionalMenu_Garderob = true;
            }
        }

        // Places T.RandomBTN from slots 5 and 6 of SelectedAbilsType7: both above 24 gives 0.58,
        // only slot 6 above 24 gives 0.76, and anything else, including only slot 5 above 24,
        // gives 0.95; the vertical offset is 0.015 in each case.
        if (!AWE_trueGlobal.LocalMP)
        {
            if (AWE_trueGlobal.SelectedAbilsType7[5] > 24 && AWE_trueGlobal.SelectedAbilsType7[6] > 24)
            {
                T.RandomBTN.alignHorizontal = 0.58f;
                T.RandomBTN.YPercentOffset  = 0.015f;
            }
            else if (AWE_trueGlobal.SelectedAbilsType7[6] > 24)
            {
                T.RandomBTN.alignHorizontal = 0.76f;
                T.RandomBTN.YPercentOffset  = 0.015f;
            }
            else
            {
                T.RandomBTN.alignHorizontal = 0.95f;
                T.RandomBTN.YPercentOffset  = 0.015f;
            }
        }


        // While either no-slot notice is up, the ability panel and list are hidden and
        // BL_oneTime18 remembers it. They come back on the first step after both close, but only
        // if the not-all-used notice below has not also hidden them, that is while BL_oneTime19 is
        // clear.
        if (!AWE_trueGlobal.LocalMP)
        {
            if (AMM.NotEnoughtAbils.isVisible || AWEW_NoReeSlots.isVisible)
            {
                BL_oneTime18 = true;
                AMM.Win_AbilDownPanel.gameObject.SetActive(false);
                AMM.Win_AbilList.SetVisible(false);
            }
            else if (!BL_oneTime19 && BL_oneTime18)
            {
                BL_oneTime18 = false;
                AMM.Win_AbilDownPanel.gameObject.SetActive(true);
                AMM.Win_AbilList.SetVisible(true);
            }
        }

        // Same scheme for AMM.NotAllAbilsUsedWin with BL_oneTime19 as its marker; on close only
        // the panel is reactivated and the ability list stays hidden.
        if (!AWE_trueGlobal.LocalMP)
        {
            if (AMM.NotAllAbilsUsedWin.isVisible)
            {
                BL_oneTime19 = true;
                AMM.Win_AbilDownPanel.gameObject.SetActive(false);
                AMM.Win_AbilList.SetVisible(false);
            }
            else if (!BL_oneTime18 && BL_oneTime19)
            {
                BL_oneTime19 = false;
                AMM.Win_AbilDownPanel.gameObject.SetActive(true);
            }
        }

        // Key icons are placed relative to the hint text, so they are hidden on every step in
        // which BGtextHint is inactive.
        if (!BGtextHint.gameObject.activeSelf)
        {
            KeyA.GetComponent<AWE_gui>().SetVisible(false);
            KeyB.GetComponent<AWE_gui>().SetVisible(false);
            KeyX.GetComponent<AWE_gui>().SetVisible(false);
            KeyY.GetComponent<AWE_gui>().SetVisible(false);
            KeyStart.GetComponent<AWE_gui>().SetVisible(false);
            KeySelect.GetComponent<AWE_gui>().SetVisible(false);
            KeyLB.GetComponent<AWE_gui>().SetVisible(false);
            KeyRB.GetComponent<AWE_gui>().SetVisible(false);
            KeyLT.GetComponent<AWE_gui>().SetVisible(false);
            KeyRT.GetComponent<AWE_gui>().SetVisible(false);
        }

        // Tutorial point 0 in single-player mode with the wardrobe closed. Until both
        // ClickAnywhere flags are set, LangChange1 is applied once after countFRM passes 3, which
        // from 0 takes five steps. Once both are set, LangChange2 runs and the hint shows, but it
        // needs BL_oneTime8 false, which only the LangChange1 path sets, so the two alternate.
        if (!AWE_trueGlobal.LocalMP && A_MapPoints.PointSelected == 0)
        {
            if (!AMM.Garderobe.isVisible)
            {
                if (T.ClickAnywhere1 == false || T.ClickAnywhere2 == false)
                {
                    if (countFRM > 3)
                    {
                        if (BL_oneTime8)
                        {
                            BL_oneTime8 = false;

                            LangChange1();
                        }
                    }
                    else countFRM++;
                }
                else
                {
                    if (!BL_oneTime8)
                    {
                        BL_oneTime8 = true;

                        LangChange2();
                        BGtextHint.SetVisible(true);
                        textHint.SetVisible(true);
                    }
                }
            }
            // Being at point 0 rearms the guards used at points 1 and 5, so their texts show again
            // on the next visit there.
            BL_oneTime9 = true;

            BL_oneTime12 = true;
            BL_oneTime11 = true;
        }

        // Tutorial point 1 with the ability list open: while ClickAnywhere5 is false the hint is
        // LangChange5 if ability slot 0 holds 24 and LangChange3 otherwise; each is written once
        // and rearmed when ClickAnywhere5 becomes true.
        if (!AWE_trueGlobal.LocalMP && A_MapPoints.PointSelected == 1)
        {
            if (T.Win_AbilList.isVisible)
            {
                if (AWE_trueGlobal.SelectedAbilsType7[0] == 24)
                {
                    if (T.ClickAnywhere5 == false)
                    {
                        if (BL_oneTime12)
                        {
                            LangChange5();
                            BL_oneTime12 = false;
                        }
                    }
                    else
                    {
                        BL_oneTime12 = true;
                    }
                }
                else
                {
                    if (T.ClickAnywhere5 == false)
                    {
                        if (BL_oneTime9)
                        {
                            LangChange3();
                            BL_oneTime9 = false;
                        }
                    }
                    else
                    {
                        BL_oneTime9 = true;
                    }
                }
            }

            // Rearms the point 0 and later hint guards and sets countFRM to 4, so coming back to
            // point 0 skips its five-step delay.
            BL_oneTime8     = true;
            BL_oneTime10    = true;
            BL_oneTime13    = true;
            countFRM = 4;
        }

        // Point 2 rearms the earlier guards and clears ClickAnywhere5, so the point 1 prompt
        // applies again on a later visit.
        if (!AWE_trueGlobal.LocalMP && A_MapPoints.PointSelected == 2)
        {
            BL_oneTime9  = true;
            BL_oneTime12 = true;
            BL_oneTime11 = true;
            T.ClickAnywhere5 = false;
        }

        // At point 5, opening any menu or the ability list hides the hint once and arms
        // BL_oneTime14 so the hint is shown again when they close.
        if (!AWE_trueGlobal.LocalMP && A_MapPoints.PointSelected == 5)
        {
            if (BL_AdditionalMenu_Achivment || BL_AdditionalMenu_Garderob || BL_AdditionalMenu_Store || BL_AdditionalMenu || AMM.Win_AbilList.isVisible)
            {
                if (BL_oneTime9)
                {
                    BGtextHint.SetVisible(false);
                    textHint.SetVisible(false);

                    BL_oneTime9  = false;
                    BL_oneTime14 = true;
                }
            }
        }

        // Runs only while neither the additional menu, any of its sub-windows nor the ability list
        // is open.
        if (!BL_AdditionalMenu_Achivment && !BL_AdditionalMenu_Garderob && !BL_AdditionalMenu_Store && !BL_AdditionalMenu && !AMM.Win_AbilList.isVisible)
        {
            if (!AWE_trueGlobal.LocalMP)
            {
                if (AWE_trueGlobal.MapMenuMode == 0)
                {
                    // Single-player map mode 0 picks one hint per selected point: point 0 after
                    // both clicks, or point 1 after ClickAnywhere5, gets LangChange9; point 1
                    // before it gets LangChange4; point 5 gets LangChange7 on any planet, as it is
                    // tested before the catch-all; point 29 on planet 0 with LevelsGRID[29] above
                    // 6 gets LangChange8. LevelsGRID[29] = 7 selects LangChange8, while 6 falls to
                    // the last branch and hides the hint. Unmatched points, such as 3 on planet 0,
                    // leave the hint as it is.
                    if ((A_MapPoints.PointSelected == 0 && T.ClickAnywhere1 && T.ClickAnywhere2) || (A_MapPoints.PointSelected == 1 && T.ClickAnywhere5))
                    {
                        if (BL_oneTime10)
                        {
                            BL_oneTime10 = false;

                            LangChange9();
                            BGtextHint.SetVisible(true);
                            textHint.SetVisible(true);
                        }
                    }
                    else if (A_MapPoints.PointSelected == 1 && !T.ClickAnywhere5)
                    {
                        if (BL_oneTime11)
                        {
                            BL_oneTime11 = false;

                            LangChange4();
                            BGtextHint.SetVisible(true);
                            textHint.SetVisible(true);
                        }
                    }
                    else if (A_MapPoints.PointSelected == 5)
                    {
                        if (BL_oneTime14)
                        {
                            // Rearming BL_oneTime9 lets the point 5 blocks hide this text again
                            // when a menu opens.
                            BL_oneTime9  = true;
                            BL_oneTime14 = false;

                            LangChange7();
                            BGtextHint.SetVisible(true);
                            textHint.SetVisible(true);
                        }
                    }
                    else if (A_MapPoints.PointSelected == 29 && AWE_trueGlobal.LevelsGRID[29] > 6 && AWE_trueGlobal.PlanetSelectedInSpace==0)
                    {
                        if (BL_oneTime15)
                        {
                            BL_oneTime15 = false;
                            LangChange8();
                            BGtextHint.SetVisible(true);
                            textHint.SetVisible(true);
                        }
                    }
                    else if (A_MapPoints.PointSelected == 2 || A_MapPoints.PointSelected == 4 || A_MapPoints.PointSelected == 6 || A_MapPoints.PointSelected == 28 || A_MapPoints.PointSelected > 29 || (A_MapPoints.PointSelected == 29 && AWE_trueGlobal.LevelsGRID[29] < 7 && AWE_trueGlobal.PlanetSelectedInSpace==0) || AWE_trueGlobal.PlanetSelectedInSpace>0)
                    {
                        // Rearms the point 5 and point 29 guards so their texts show again when
                        // those points are reselected.
                        BL_oneTime14 = true;
                        BL_oneTime15 = true;
                        BGtextHint.SetVisible(false);
                        textHint.SetVisible(false);
                    }
                }
                // Logs the selected point and planet on each step of this branch.
                Debug.Log(A_MapPoints.PointSelected + " " + AWE_trueGlobal.PlanetSelectedInSpace);

                // Start is read as held, so a frame without a fixed step cannot drop the press.
                // BL_oneTime17 arms only on a tick without Start, so a press counts once and one
                // held over from the last screen does not count.
                if (T.PlayButton.Enabled && TeamUtility.IO.InputManager.GetButton("Start", TeamUtility.IO.PlayerID.One) && BL_oneTime17)
                {
                    GamePadModeInGame.ActionOnGamePad = true;
                    T.PlayButton.RemoteDowned         = true;
                    T.PlayButton.RemoteAction         = true;
                }
                BL_oneTime17 = !TeamUtility.IO.InputManager.GetButton("Start", TeamUtility.IO.PlayerID.One);
            }
            else
            {
                // Start toggles ready. Readying needs zero ability points left, otherwise a "not
                // all points used" notice is requested. Start and Cancel are read as held, so a
                // frame without a fixed step cannot drop the press; BL_oneTime5 and BL_oneTime6 act
                // as edge guards so that holding Start does not toggle it every tick.
                if (TeamUtility.IO.InputManager.GetButton("Start", TeamUtility.IO.PlayerID.One))
                {
                    if (BL_oneTime5)
                    {
                        // Start toggles: a ready player becomes unready and gets the exit button
                        // back; an unready one becomes ready only with zero points left, which
                        // also disables the exit button.
                        if (BL_FirstPlayerReady)
                        {
                            BGPlayer1Ready.SetVisible(false);
                            HintPlayer1Ready.SetVisible(false);
                            BL_FirstPlayerReady = false;
                            AMM.ExitButton.Enabled       = true;
                        }
                        else if (AWE_trueGlobal.CurrentAbilPoints == 0)
                        {
                            BGPlayer1Ready.SetVisible(true);
                            HintPlayer1Ready.SetVisible(true);
                            BL_FirstPlayerReady = true;
                            AMM.ExitButton.Enabled       = false;
                        }
                        else
                        {
                            // Points are left, so instead of readying a notice request is raised;
                            // the notice block at the top shows it while MapMenuMode is above 0.
                            HintPlayer13 = true;
                        }
                    }
                    BL_oneTime5 = false;
                }
                else
                {
                    BL_oneTime5 = true;
                }

                // Cancel only clears readiness, so it needs no edge guard: holding it just keeps
                // the player unready.
                if (TeamUtility.IO.InputManager.GetButton("Cancel", TeamUtility.IO.PlayerID.One))
                {
                    if (BL_FirstPlayerReady)
                    {
                        BGPlayer1Ready.SetVisible(false);
                        HintPlayer1Ready.SetVisible(false);
                        BL_FirstPlayerReady = false;
                        AMM.ExitButton.Enabled       = true;
                    }
                }

                // Second player's Start, same scheme with BL_oneTime6 and CurrentAbilPoints2;
                // unlike the first player's, it does not touch AMM.ExitButton.
                if (TeamUtility.IO.InputManager.GetButton("Start", TeamUtility.IO.PlayerID.Two))
                {
                    if (BL_oneTime6)
                    {
                        if (BL_SecondPlayerReady)
                        {
                            BGPlayer2Ready.SetVisible(false);
                            HintPlayer2Ready.SetVisible(false);
                            BL_SecondPlayerReady = false;
                        }
                        else if (AWE_trueGlobal.CurrentAbilPoints2 == 0)
                        {
                            BGPlayer2Ready.SetVisible(true);
                            HintPlayer2Ready.SetVisible(true);
                            BL_SecondPlayerReady = true;
                        }
                        else
                        {
                            HintPlayer23 = true;
                        }
                    }
                    BL_oneTime6 = false;
                }
                else
                {
                    BL_oneTime6 = true;
                }

                if (TeamUtility.IO.InputManager.GetButton("Cancel", TeamUtility.IO.PlayerID.Two))
                {
                    if (BL_SecondPlayerReady)
                    {
                        BGPlayer2Ready.SetVisible(false);
                        HintPlayer2Ready.SetVisible(false);
                        BL_SecondPlayerReady = false;
                    }
                }
            }
        }
        else if (!AWE_trueGlobal.LocalMP)
        {
            if (A_MapPoints.PointSelected == 5)
            {
                if (BL_oneTime9)
                {
                    BGtextHint.SetVisible(false);
                    textHint.SetVisible(false);

                    BL_oneTime9  = false;
                    BL_oneTime14 = true;
                }
            }
            else if (A_MapPoints.PointSelected == 29)
            {
                if (!BL_oneTime15)
                {
                    BGtextHint.SetVisible(false);
                    textHint.SetVisible(false);

                    BL_oneTime15 = true;
                }
            }
        }

        // Local two-player hint: LangChange6 shows while nothing is open and neither player is
        // ready; opening anything or readying hides it. BL_oneTime14 starts true, so the first
        // qualifying step shows the hint.
        if (AWE_trueGlobal.LocalMP)
        {
            if (!BL_AdditionalMenu_Achivment && !AMM.Garderobe.isVisible && !BL_AdditionalMenu_Store && !BL_AdditionalMenu && !AMM.Win_AbilList.isVisible && !BL_FirstPlayerReady && !BL_SecondPlayerReady)
            {
                if (BL_oneTime14)
                {
                    BL_oneTime14 = false;

                    LangChange6();

                    BGtextHint.SetVisible(true);
                    textHint.SetVisible(true);
                }
            }
            else
            {
                if (!BL_oneTime14)
                {
                    BL_oneTime14 = true;
        
                    BGtextHint.SetVisible(false);
                    textHint.SetVisible(false);
                }
            }
        }
        

        // Must run before the legend block, which acts only on the step of change.
        if (tempSelectLevel != A_MapPoints.PointSelected)
        {
            tempSelectLevel = A_MapPoints.PointSelected;
            BL_NewSelectedLevel = true;
        }
        else
        {
            BL_NewSelectedLevel = false;
        }

        // Single-player legend by selected point: 2 to 4 show A, B and Start; 6 to 28 add Y, LB
        // and RB; above 29 add LT and RT too; the rest, such as 0, 1, 5 and 29, hide the legend.
        // Each set is written only on the step the selection changes.
        if (!AWE_trueGlobal.LocalMP)
        {
            if (A_MapPoints.PointSelected > 1 && A_MapPoints.PointSelected < 5)
            {
                if (BL_NewSelectedLevel)
                {
                    AWEGPI_Legends_BG.SetVisible(true);

                    AWEGPI_Legends_KeyA.SetVisible(true);
                    AWEGPI_Legends_KeyB.SetVisible(true);
                    AWEGPI_Legends_KeyX.SetVisible(false);
                    AWEGPI_Legends_KeyY.SetVisible(false);
                    AWEGPI_Legends_KeyStart.SetVisible(true);
                    AWEGPI_Legends_KeySelect.SetVisible(false);
                    AWEGPI_Legends_KeyLB.SetVisible(false);
                    AWEGPI_Legends_KeyRB.SetVisible(false);
                    AWEGPI_Legends_KeyLT.SetVisible(false);
                    AWEGPI_Legends_KeyRT.SetVisible(false);

                    AWEGPT_AHint.SetVisible(true);
                    AWEGPT_BHint.SetVisible(true);
                    AWEGPT_XHint.SetVisible(false);
                    AWEGPT_YHint.SetVisible(false);
                    AWEGPT_StartHint.SetVisible(true);
                    AWEGPT_SelectHint.SetVisible(false);
                    AWEGPT_LBHint.SetVisible(false);
                    AWEGPT_RBHint.SetVisible(false);
                    AWEGPT_LTHint.SetVisible(false);
                    AWEGPT_RTHint.SetVisible(false);

                    AWEGPI_Legends_BG.PercentHeight = 0.105f;
                }
            }
            else if (A_MapPoints.PointSelected > 5 && A_MapPoints.PointSelected < 29)
            {
                if (BL_NewSelectedLevel)
                {
                    AWEGPI_Legends_BG.SetVisible(true);

                    AWEGPI_Legends_KeyA.SetVisible(true);
                    AWEGPI_Legends_KeyB.SetVisible(true);
                    AWEGPI_Legends_KeyX.SetVisible(false);
                    AWEGPI_Legends_KeyY.SetVisible(true);
                    AWEGPI_Legends_KeyStart.SetVisible(true);
                    AWEGPI_Legends_KeySelect.SetVisible(false);
                    AWEGPI_Legends_KeyLB.SetVisible(true);
                    AWEGPI_Legends_KeyRB.SetVisible(true);
                    AWEGPI_Legends_KeyLT.SetVisible(false);
                    AWEGPI_Legends_KeyRT.SetVisible(false);

                    AWEGPT_AHint.SetVisible(true);
                    AWEGPT_BHint.SetVisible(true);
                    AWEGPT_XHint.SetVisible(false);
                    AWEGPT_YHint.SetVisible(true);
                    AWEGPT_StartHint.SetVisible(true);
                    AWEGPT_SelectHint.SetVisible(false);
                    AWEGPT_LBHint.SetVisible(true);
                    AWEGPT_RBHint.SetVisible(true);
                    AWEGPT_LTHint.SetVisible(false);
                    AWEGPT_RTHint.SetVisible(false);

                    AWEGPI_Legends_BG.PercentHeight = 0.191f;
                }
            } else if (A_MapPoints.PointSelected > 29) {
                if (BL_NewSelectedLevel) {
                    AWEGPI_Legends_BG.SetVisible(true);
                    
                    AWEGPI_Legends_KeyA.SetVisible(true);
                    AWEGPI_Legends_KeyB.SetVisible(true);
                    AWEGPI_Legends_KeyX.SetVisible(false);
                    AWEGPI_Legends_KeyY.SetVisible(true);
                    AWEGPI_Legends_KeyStart.SetVisible(true);
                    AWEGPI_Legends_KeySelect.SetVisible(false);
                    AWEGPI_Legends_KeyLB.SetVisible(true);
                    AWEGPI_Legends_KeyRB.SetVisible(true);
                    AWEGPI_Legends_KeyLT.SetVisible(true);
                    AWEGPI_Legends_KeyRT.SetVisible(true);
                    
                    AWEGPT_AHint.SetVisible(true);
                    AWEGPT_BHint.SetVisible(true);
                    AWEGPT_XHint.SetVisible(false);
                    AWEGPT_YHint.SetVisible(true);
                    AWEGPT_StartHint.SetVisible(true);
                    AWEGPT_SelectHint.SetVisible(false);
                    AWEGPT_LBHint.SetVisible(true);
                    AWEGPT_RBHint.SetVisible(true);
                    AWEGPT_LTHint.SetVisible(true);
                    AWEGPT_RTHint.SetVisible(true);
                    
                    AWEGPI_Legends_BG.PercentHeight = 0.241f;
                }
            }
            else
            {
                if (BL_NewSelectedLevel) {
                    AWEGPI_Legends_BG.SetVisible(false);

                    AWEGPI_Legends_KeyA.SetVisible(false);
                    AWEGPI_Legends_KeyB.SetVisible(false);
                    AWEGPI_Legends_KeyX.SetVisible(false);
                    AWEGPI_Legends_KeyY.SetVisible(false);
                    AWEGPI_Legends_KeyStart.SetVisible(false);
                    AWEGPI_Legends_KeySelect.SetVisible(false);
                    AWEGPI_Legends_KeyLB.SetVisible(false);
                    AWEGPI_Legends_KeyRB.SetVisible(false);
                    AWEGPI_Legends_KeyLT.SetVisible(false);
                    AWEGPI_Legends_KeyRT.SetVisible(false);

                    AWEGPT_AHint.SetVisible(false);
                    AWEGPT_BHint.SetVisible(false);
                    AWEGPT_XHint.SetVisible(false);
                    AWEGPT_YHint.SetVisible(false);
                    AWEGPT_StartHint.SetVisible(false);
                    AWEGPT_SelectHint.SetVisible(false);
                    AWEGPT_LBHint.SetVisible(false);
                    AWEGPT_RBHint.SetVisible(false);
                    AWEGPT_LTHint.SetVisible(false);
                    AWEGPT_RTHint.SetVisible(false);
                }
            }

            // In map mode 1 or above the A, B and Start set is written on every step after the
            // per-point block, so it applies whatever point is selected.
            if (AWE_trueGlobal.MapMenuMode >= 1)
            {
                AWEGPI_Legends_BG.SetVisible(true);

                AWEGPI_Legends_KeyA.SetVisible(true);
                AWEGPI_Legends_KeyB.SetVisible(true);
                AWEGPI_Legends_KeyX.SetVisible(false);
                AWEGPI_Legends_KeyY.SetVisible(false);
                AWEGPI_Legends_KeyStart.SetVisible(true);
                AWEGPI_Legends_KeySelect.SetVisible(false);
                AWEGPI_Legends_KeyLB.SetVisible(false);
                AWEGPI_Legends_KeyRB.SetVisible(false);
                AWEGPI_Legends_KeyLT.SetVisible(false);
                AWEGPI_Legends_KeyRT.SetVisible(false);

                AWEGPT_AHint.SetVisible(true);
                AWEGPT_BHint.SetVisible(true);
                AWEGPT_XHint.SetVisible(false);
                AWEGPT_YHint.SetVisible(false);
                AWEGPT_StartHint.SetVisible(true);
                AWEGPT_SelectHint.SetVisible(false);
                AWEGPT_LBHint.SetVisible(false);
                AWEGPT_RBHint.SetVisible(false);
                AWEGPT_LTHint.SetVisible(false);
                AWEGPT_RTHint.SetVisible(false);

                AWEGPI_Legends_BG.PercentHeight = 0.105f;
            }
        }


        // With both players ready the play button gets a remote press on each step until one of
        // the flags is cleared.
        if (BL_FirstPlayerReady && BL_SecondPlayerReady)
        {
            T.PlayButton.RemoteDowned = true;
            T.PlayButton.RemoteAction = true;
        }
    }

    /// <summary>
    /// Hint for tutorial point 0 before its clicks: lines for A and B. Each string keeps runs of
    /// spaces where icons sit, and the branch for AWE.LANG moves KeyA and KeyB into those gaps; the
    /// six TextLANG entries follow the order of the six branches. For LANG 2 the German text wraps
    /// to three lines and uses offsets 0.253 and 0.204 instead of 0.228 and 0.178. A LANG outside 0
    /// to 5 gets the text but keeps earlier icon positions.
    /// </summary>
    void LangChange1()
    {
        T.TapAnywhere.TextLANG[0] = "Нажмите       ,чтобы продолжить.\nНажмите       для возврата в главное меню.";
        T.TapAnywhere.TextLANG[1] = "Press        to continue.\nPress       for return to mainmenu.";
        T.TapAnywhere.TextLANG[2] = "Drücken Sie        ,um fortzufahren.\nDrücken Sie       ,um zum Hauptmenü\nzurückzukehren.";
        T.TapAnywhere.TextLANG[3] = "Appuyez sur       pour continuer.\nAppuyez sur       pour revenir au menu.";
        T.TapAnywhere.TextLANG[4] = "Presione       para continuar.\nPresione      para regresar al menu.";
        T.TapAnywhere.TextLANG[5] = "Premere       per continuare.\nPremere       per tornare al menu.";
        T.TapAnywhere.Refreh_Text_Lang();

        // Each LangChange sets the visibility of all ten icons, so icons from the previous hint do
        // not linger.
        KeyA.GetComponent<AWE_gui>().SetVisible(true);
        KeyB.GetComponent<AWE_gui>().SetVisible(true);
        KeyX.GetComponent<AWE_gui>().SetVisible(false);
        KeyY.GetComponent<AWE_gui>().SetVisible(false);
        KeyStart.GetComponent<AWE_gui>().SetVisible(false);
        KeySelect.GetComponent<AWE_gui>().SetVisible(false);
        KeyLB.GetComponent<AWE_gui>().SetVisible(false);
        KeyRB.GetComponent<AWE_gui>().SetVisible(false);
        KeyLT.GetComponent<AWE_gui>().SetVisible(false);
        KeyRT.GetComponent<AWE_gui>().SetVisible(false);

        if (AWE.LANG == 0)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.1f;
            KeyA.YPercentOffset         = 0.228f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = -0.02f;
            KeyB.YPercentOffset         = 0.178f;
        }
        else if (AWE.LANG == 1)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.16f;
            KeyA.YPercentOffset         = 0.228f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.023f;
            KeyB.YPercentOffset         = 0.178f;
        }
        else if (AWE.LANG == 2)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.185f;
            KeyA.YPercentOffset         = 0.253f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.145f;
            KeyB.YPercentOffset         = 0.204f;
        }
        else if (AWE.LANG == 3)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.21f;
            KeyA.YPercentOffset         = 0.228f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.13f;
            KeyB.YPercentOffset         = 0.178f;
        }
        else if (AWE.LANG == 4)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.17f;
            KeyA.YPercentOffset         = 0.228f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.08f;
            KeyB.YPercentOffset         = 0.178f;
        }
        else if (AWE.LANG == 5)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.165f;
            KeyA.YPercentOffset         = 0.228f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.1f;
            KeyB.YPercentOffset         = 0.178f;
        }
    }

    /// <summary>
    /// Point 0 after both clicks: same layout as LangChange1, but the first line names Start, so
    /// KeyStart takes KeyA's place and KeyA is hidden. Positions match LangChange1 except KeyB for
    /// LANG 0, at -0.01 instead of -0.02.
    /// </summary>
    void LangChange2()
    {
        T.TapAnywhere.TextLANG[0] = "Нажмите       ,чтобы начать матч.\nНажмите       для возврата в главное меню.";
        T.TapAnywhere.TextLANG[1] = "Press        to continue.\nPress       for return to mainmenu.";
        T.TapAnywhere.TextLANG[2] = "Drücken Sie        ,um fortzufahren.\nDrücken Sie       ,um zum Hauptmenü\nzurückzukehren.";
        T.TapAnywhere.TextLANG[3] = "Appuyez sur       pour continuer.\nAppuyez sur       pour revenir au menu.";
        T.TapAnywhere.TextLANG[4] = "Presione       para continuar.\nPresione      para regresar al menu.";
        T.TapAnywhere.TextLANG[5] = "Premere       per continuare.\nPremere       per tornare al menu.";
        T.TapAnywhere.Refreh_Text_Lang();

        KeyA.GetComponent<AWE_gui>().SetVisible(false);
        KeyB.GetComponent<AWE_gui>().SetVisible(true);
        KeyX.GetComponent<AWE_gui>().SetVisible(false);
        KeyY.GetComponent<AWE_gui>().SetVisible(false);
        KeyStart.GetComponent<AWE_gui>().SetVisible(true);
        KeySelect.GetComponent<AWE_gui>().SetVisible(false);
        KeyLB.GetComponent<AWE_gui>().SetVisible(false);
        KeyRB.GetComponent<AWE_gui>().SetVisible(false);
        KeyLT.GetComponent<AWE_gui>().SetVisible(false);
        KeyRT.GetComponent<AWE_gui>().SetVisible(false);

        if (AWE.LANG == 0)
        {
            KeyStart.alignVertical      = -1f;
            KeyStart.alignHorizontal    = 0.1f;
            KeyStart.YPercentOffset     = 0.228f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = -0.01f;
            KeyB.YPercentOffset         = 0.178f;
        }
        else if (AWE.LANG == 1)
        {
            KeyStart.alignVertical      = -1f;
            KeyStart.alignHorizontal    = 0.16f;
            KeyStart.YPercentOffset     = 0.228f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.023f;
            KeyB.YPercentOffset         = 0.178f;
        }
        else if (AWE.LANG == 2)
        {
            KeyStart.alignVertical      = -1f;
            KeyStart.alignHorizontal    = 0.185f;
            KeyStart.YPercentOffset     = 0.253f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.145f;
            KeyB.YPercentOffset         = 0.204f;
        }
        else if (AWE.LANG == 3)
        {
            KeyStart.alignVertical      = -1f;
            KeyStart.alignHorizontal    = 0.21f;
            KeyStart.YPercentOffset     = 0.228f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.13f;
            KeyB.YPercentOffset         = 0.178f;
        }
        else if (AWE.LANG == 4)
        {
            KeyStart.alignVertical      = -1f;
            KeyStart.alignHorizontal    = 0.17f;
            KeyStart.YPercentOffset     = 0.228f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.08f;
            KeyB.YPercentOffset         = 0.178f;
        }
        else if (AWE.LANG == 5)
        {
            KeyStart.alignVertical      = -1f;
            KeyStart.alignHorizontal    = 0.165f;
            KeyStart.YPercentOffset     = 0.228f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.1f;
            KeyB.YPercentOffset         = 0.178f;
        }
    }

    /// <summary>
    /// One-line prompt with A only, used at point 1 when ability slot 0 is not 24; the offset is
    /// 0.205 for each LANG except 3, which uses 0.228.
    /// </summary>
    void LangChange3()
    {
        T.TapAnywhere.TextLANG[0] = "Нажмите       ,чтобы продолжить.";
        T.TapAnywhere.TextLANG[1] = "Press        to continue.";
        T.TapAnywhere.TextLANG[2] = "Drücken Sie        ,um fortzufahren.";
        T.TapAnywhere.TextLANG[3] = "Appuyez sur       pour continuer.";
        T.TapAnywhere.TextLANG[4] = "Presione       para continuar.";
        T.TapAnywhere.TextLANG[5] = "Premere       per continuare.";
        T.TapAnywhere.Refreh_Text_Lang();

        KeyA.GetComponent<AWE_gui>().SetVisible(true);
        KeyB.GetComponent<AWE_gui>().SetVisible(false);
        KeyX.GetComponent<AWE_gui>().SetVisible(false);
        KeyY.GetComponent<AWE_gui>().SetVisible(false);
        KeyStart.GetComponent<AWE_gui>().SetVisible(false);
        KeySelect.GetComponent<AWE_gui>().SetVisible(false);
        KeyLB.GetComponent<AWE_gui>().SetVisible(false);
        KeyRB.GetComponent<AWE_gui>().SetVisible(false);
        KeyLT.GetComponent<AWE_gui>().SetVisible(false);
        KeyRT.GetComponent<AWE_gui>().SetVisible(false);

        if (AWE.LANG == 0)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.1f;
            KeyA.YPercentOffset         = 0.205f;
        }
        else if (AWE.LANG == 1)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.16f;
            KeyA.YPercentOffset         = 0.205f;
        }
        else if (AWE.LANG == 2)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.185f;
            KeyA.YPercentOffset         = 0.205f;
        }
        else if (AWE.LANG == 3)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.21f;
            KeyA.YPercentOffset         = 0.228f;
        }
        else if (AWE.LANG == 4)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.17f;
            KeyA.YPercentOffset         = 0.205f;
        }
        else if (AWE.LANG == 5)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.165f;
            KeyA.YPercentOffset         = 0.205f;
        }
    }

    /// <summary>
    /// Point 1 before ClickAnywhere5: in LANG 0 and 1 the text has three lines with the A gap at
    /// the end of the first, hence the large horizontal values 0.72 and 0.61; LANG 2 to 5 reuse
    /// LangChange1's text and positions unchanged.
    /// </summary>
    void LangChange4()
    {
        T.TapAnywhere.TextLANG[0] = "Выберите пустой слот умения и нажмите       ,\nчтобы открыть окно умений.\nНажмите       для возврата в главное меню.";
        T.TapAnywhere.TextLANG[1] = "Select free slot ability and Press        \nto open ability window.\nPress       for return to mainmenu.";
        T.TapAnywhere.TextLANG[2] = "Drücken Sie        ,um fortzufahren.\nDrücken Sie       ,um zum Hauptmenü\nzurückzukehren.";
        T.TapAnywhere.TextLANG[3] = "Appuyez sur       pour continuer.\nAppuyez sur       pour revenir au menu.";
        T.TapAnywhere.TextLANG[4] = "Presione       para continuar.\nPresione      para regresar al menu.";
        T.TapAnywhere.TextLANG[5] = "Premere       per continuare.\nPremere       per tornare al menu.";
        T.TapAnywhere.Refreh_Text_Lang();

        KeyA.GetComponent<AWE_gui>().SetVisible(true);
        KeyB.GetComponent<AWE_gui>().SetVisible(true);
        KeyX.GetComponent<AWE_gui>().SetVisible(false);
        KeyY.GetComponent<AWE_gui>().SetVisible(false);
        KeyStart.GetComponent<AWE_gui>().SetVisible(false);
        KeySelect.GetComponent<AWE_gui>().SetVisible(false);
        KeyLB.GetComponent<AWE_gui>().SetVisible(false);
        KeyRB.GetComponent<AWE_gui>().SetVisible(false);
        KeyLT.GetComponent<AWE_gui>().SetVisible(false);
        KeyRT.GetComponent<AWE_gui>().SetVisible(false);

        if (AWE.LANG == 0)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.72f;
            KeyA.YPercentOffset         = 0.251f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = -0.01f;
            KeyB.YPercentOffset         = 0.155f;
        }
        else if (AWE.LANG == 1)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.61f;
            KeyA.YPercentOffset         = 0.251f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.023f;
            KeyB.YPercentOffset         = 0.155f;
        }
        else if (AWE.LANG == 2)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.185f;
            KeyA.YPercentOffset         = 0.253f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.145f;
            KeyB.YPercentOffset         = 0.204f;
        }
        else if (AWE.LANG == 3)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.21f;
            KeyA.YPercentOffset         = 0.228f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.13f;
            KeyB.YPercentOffset         = 0.178f;
        }
        else if (AWE.LANG == 4)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.17f;
            KeyA.YPercentOffset         = 0.228f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.08f;
            KeyB.YPercentOffset         = 0.178f;
        }
        else if (AWE.LANG == 5)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.165f;
            KeyA.YPercentOffset         = 0.228f;

            KeyB.alignVertical          = -1f;
            KeyB.alignHorizontal        = 0.1f;
            KeyB.YPercentOffset         = 0.178f;
        }
    }

    /// <summary>
    /// Point 1 when ability slot 0 holds 24: one line with A. Offsets match LangChange3 except the
    /// horizontal values for LANG 0 and 1, which are 0.059 and 0.12.
    /// </summary>
    void LangChange5()
    {
        T.TapAnywhere.TextLANG[0] = "Нажмите       ,чтобы выбрать умение.";
        T.TapAnywhere.TextLANG[1] = "Press        to select ability.";
        T.TapAnywhere.TextLANG[2] = "Drücken Sie        ,um fortzufahren.";
        T.TapAnywhere.TextLANG[3] = "Appuyez sur       pour continuer.";
        T.TapAnywhere.TextLANG[4] = "Presione       para continuar.";
        T.TapAnywhere.TextLANG[5] = "Premere       per continuare.";
        T.TapAnywhere.Refreh_Text_Lang();

        KeyA.GetComponent<AWE_gui>().SetVisible(true);
        KeyB.GetComponent<AWE_gui>().SetVisible(false);
        KeyX.GetComponent<AWE_gui>().SetVisible(false);
        KeyY.GetComponent<AWE_gui>().SetVisible(false);
        KeyStart.GetComponent<AWE_gui>().SetVisible(false);
        KeySelect.GetComponent<AWE_gui>().SetVisible(false);
        KeyLB.GetComponent<AWE_gui>().SetVisible(false);
        KeyRB.GetComponent<AWE_gui>().SetVisible(false);
        KeyLT.GetComponent<AWE_gui>().SetVisible(false);
        KeyRT.GetComponent<AWE_gui>().SetVisible(false);

        if (AWE.LANG == 0)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.059f;
            KeyA.YPercentOffset         = 0.205f;
        }
        else if (AWE.LANG == 1)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.12f;
            KeyA.YPercentOffset         = 0.205f;
        }
        else if (AWE.LANG == 2)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.185f;
            KeyA.YPercentOffset         = 0.205f;
        }
        else if (AWE.LANG == 3)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.21f;
            KeyA.YPercentOffset         = 0.228f;
        }
        else if (AWE.LANG == 4)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.17f;
            KeyA.YPercentOffset         = 0.205f;
        }
        else if (AWE.LANG == 5)
        {
            KeyA.alignVertical          = -1f;
            KeyA.alignHorizontal        = 0.165f;
            KeyA.YPercentOffset         = 0.205f;
        }
    }
    /// <summary>
    /// Local two-player legend with A, B, Y and Start. In LANG 0 all four share horizontal value
    /// -0.2 with offsets 0.275 for A, 0.228 for Y, 0.18 for B and 0.138 for Start. The other
    /// branches place A, B and Y only, so there KeyStart keeps whatever position it had before.
    /// </summary>
    void LangChange6()
    {
        T.TapAnywhere.TextLANG[0] = "Окно умений\nВыбор команд\nВыход в главное меню\nПодтвердить готовность";
        T.TapAnywhere.TextLANG[1] = "Press       for open ability window.\nPress       for open team select window.\nPress       for return to mainmenu.";
        T.TapAnywhere.TextLANG[2] = "Drücken Sie      für Open-Fähigkeit-Fenster.\nDrücken Sie      für offene Teamwahl.\nDrücken Sie      , um zum Hauptmenü zurückzukehren.";
        T.TapAnywhere.TextLANG[3] = "Appuyez sur        pour ouvrir la fenêtre de capacité.\nAppuyez sur        pour sélectionner une équipe ouverte.\nAppuyez sur        pour revenir au menu.";
        T.TapAnywhere.TextLANG[4] = "Presione        para abrir la ventana de habilidad.\nPresione        para seleccionar el equipo abierto.\nPresione        para volver al menú .";
        T.TapAnywhere.TextLANG[5] = "Premere        per la finestra aperta capacità.\nPremere        per la squadra aperta selezionare.\nPremere        per il ritorno a mainmenu.";
        T.TapAnywhere.Refreh_Text_Lang();

        KeyA.GetComponent<AWE_gui>().SetVisible(true);
        KeyB.GetComponent<AWE_gui>().SetVisible(true);
        KeyX.GetComponent<AWE_gui>().SetVisible(false);
        KeyY.GetComponent<AWE_gui>().SetVisible(true);
        KeyStart.GetComponent<AWE_gui>().SetVisible(true);
        KeySelect.GetComponent<AWE_gui>().SetVisible(false);
        KeyLB.GetComponent<AWE_gui>().SetVisible(false);
        KeyRB.GetComponent<AWE_gui>().SetVisible(false);
        KeyLT.GetComponent<AWE_gui>().SetVisible(false);
        KeyRT.GetComponent<AWE_gui>().SetVisible(false);

        if (AWE.LANG == 0)
        {
            KeyA.alignVertical = -1f;
            KeyA.alignHorizontal = -0.2f;
            KeyA.YPercentOffset = 0.275f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = -0.2f;
            KeyB.YPercentOffset = 0.18f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = -0.2f;
            KeyY.YPercentOffset = 0.228f;

            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = -0.2f;
            KeyStart.YPercentOffset = 0.138f;
        }
        else if (AWE.LANG == 1)
        {
            KeyA.alignVertical = -1f;
            KeyA.alignHorizontal = 0.02f;
            KeyA.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = 0.023f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = -0.04f;
            KeyY.YPercentOffset = 0.2f;
        }
        else if (AWE.LANG == 2)
        {
            KeyA.alignVertical = -1f;
            KeyA.alignHorizontal = 0.065f;
            KeyA.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = -0.06f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = 0.14f;
            KeyY.YPercentOffset = 0.2f;
        }
        else if (AWE.LANG == 3)
        {
            KeyA.alignVertical = -1f;
            KeyA.alignHorizontal = -0.01f;
            KeyA.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = 0.13f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = -0.055f;
            KeyY.YPercentOffset = 0.2f;
        }
        else if (AWE.LANG == 4)
        {
            KeyA.alignVertical = -1f;
            KeyA.alignHorizontal = -0.055f;
            KeyA.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = 0.1f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = -0.055f;
            KeyY.YPercentOffset = 0.2f;
        }
        else if (AWE.LANG == 5)
        {
            KeyA.alignVertical = -1f;
            KeyA.alignHorizontal = -0.01f;
            KeyA.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = 0.035f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = -0.05f;
            KeyY.YPercentOffset = 0.2f;
        }
    }

    /// <summary>
    /// Hint for point 5 with B, Y and Start. For LANG 0 Y goes to -0.27 on offset 0.251, Start to
    /// 0.21 and B to 0.155; LANG 1 to 5 reuse LangChange6's values, with KeyStart where LangChange6
    /// puts KeyA.
    /// </summary>
    void LangChange7()
    {
        T.TapAnywhere.TextLANG[0] = "Нажмите      , чтобы открыть окно с дополнительными опциями.\nНажмите      , что бы начать матч.\nНажмите      , для выхода в главное меню.";
        T.TapAnywhere.TextLANG[1] = "Press       for open ability window.\nPress       for open team select window.\nPress       for return to mainmenu.";
        T.TapAnywhere.TextLANG[2] = "Drücken Sie      für Open-Fähigkeit-Fenster.\nDrücken Sie      für offene Teamwahl.\nDrücken Sie      , um zum Hauptmenü zurückzukehren.";
        T.TapAnywhere.TextLANG[3] = "Appuyez sur        pour ouvrir la fenêtre de capacité.\nAppuyez sur        pour sélectionner une équipe ouverte.\nAppuyez sur        pour revenir au menu.";
        T.TapAnywhere.TextLANG[4] = "Presione        para abrir la ventana de habilidad.\nPresione        para seleccionar el equipo abierto.\nPresione        para volver al menú .";
        T.TapAnywhere.TextLANG[5] = "Premere        per la finestra aperta capacità.\nPremere        per la squadra aperta selezionare.\nPremere        per il ritorno a mainmenu.";
        T.TapAnywhere.Refreh_Text_Lang();

        KeyA.GetComponent<AWE_gui>().SetVisible(false);
        KeyB.GetComponent<AWE_gui>().SetVisible(true);
        KeyX.GetComponent<AWE_gui>().SetVisible(false);
        KeyY.GetComponent<AWE_gui>().SetVisible(true);
        KeyStart.GetComponent<AWE_gui>().SetVisible(true);
        KeySelect.GetComponent<AWE_gui>().SetVisible(false);
        KeyLB.GetComponent<AWE_gui>().SetVisible(false);
        KeyRB.GetComponent<AWE_gui>().SetVisible(false);
        KeyLT.GetComponent<AWE_gui>().SetVisible(false);
        KeyRT.GetComponent<AWE_gui>().SetVisible(false);

        if (AWE.LANG == 0)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = 0.1f;
            KeyStart.YPercentOffset = 0.21f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = 0f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = -0.27f;
            KeyY.YPercentOffset = 0.251f;
        }
        else if (AWE.LANG == 1)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = 0.02f;
            KeyStart.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = 0.023f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = -0.04f;
            KeyY.YPercentOffset = 0.2f;
        }
        else if (AWE.LANG == 2)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = 0.065f;
            KeyStart.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = -0.06f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = 0.14f;
            KeyY.YPercentOffset = 0.2f;
        }
        else if (AWE.LANG == 3)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = -0.01f;
            KeyStart.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = 0.13f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = -0.055f;
            KeyY.YPercentOffset = 0.2f;
        }
        else if (AWE.LANG == 4)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = -0.055f;
            KeyStart.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = 0.1f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = -0.055f;
            KeyY.YPercentOffset = 0.2f;
        }
        else if (AWE.LANG == 5)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = -0.01f;
            KeyStart.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = 0.035f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = -0.05f;
            KeyY.YPercentOffset = 0.2f;
        }
    }
    /// <summary>
    /// Hint for point 29 on planet 0 with B, Start, LT and RT. The LANG 0 branch places LT and RT
    /// at 0.69 and 0.79 on offset 0.253; in every branch the KeyStart and KeyB values match
    /// LangChange7.
    /// </summary>
    void LangChange8()
    {
        T.TapAnywhere.TextLANG[0] = "Для смены планет воспользуйтесь кнопками                  \nНажмите       , что бы начать матч.\nНажмите      , для выхода в главное меню.";
        T.TapAnywhere.TextLANG[1] = "Press       for open ability window.\nPress       for open team select window.\nPress       for return to mainmenu.";
        T.TapAnywhere.TextLANG[2] = "Drücken Sie      für Open-Fähigkeit-Fenster.\nDrücken Sie      für offene Teamwahl.\nDrücken Sie      , um zum Hauptmenü zurückzukehren.";
        T.TapAnywhere.TextLANG[3] = "Appuyez sur        pour ouvrir la fenêtre de capacité.\nAppuyez sur        pour sélectionner une équipe ouverte.\nAppuyez sur        pour revenir au menu.";
        T.TapAnywhere.TextLANG[4] = "Presione        para abrir la ventana de habilidad.\nPresione        para seleccionar el equipo abierto.\nPresione        para volver al menú .";
        T.TapAnywhere.TextLANG[5] = "Premere        per la finestra aperta capacità.\nPremere        per la squadra aperta selezionare.\nPremere        per il ritorno a mainmenu.";
        T.TapAnywhere.Refreh_Text_Lang();

        KeyA.GetComponent<AWE_gui>().SetVisible(false);
        KeyB.GetComponent<AWE_gui>().SetVisible(true);
        KeyX.GetComponent<AWE_gui>().SetVisible(false);
        KeyY.GetComponent<AWE_gui>().SetVisible(false);
        KeyStart.GetComponent<AWE_gui>().SetVisible(true);
        KeySelect.GetComponent<AWE_gui>().SetVisible(false);
        KeyLB.GetComponent<AWE_gui>().SetVisible(false);
        KeyRB.GetComponent<AWE_gui>().SetVisible(false);
        KeyLT.GetComponent<AWE_gui>().SetVisible(true);
        KeyRT.GetComponent<AWE_gui>().SetVisible(true);

        if (AWE.LANG == 0)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = 0.1f;
            KeyStart.YPercentOffset = 0.21f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = 0f;
            KeyB.YPercentOffset = 0.155f;

            KeyLT.alignVertical = -1f;
            KeyLT.alignHorizontal = 0.69f;
            KeyLT.YPercentOffset = 0.253f;

            KeyRT.alignVertical = -1f;
            KeyRT.alignHorizontal = 0.79f;
            KeyRT.YPercentOffset = 0.253f;
        }
        else if (AWE.LANG == 1)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = 0.02f;
            KeyStart.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = 0.023f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = -0.04f;
            KeyY.YPercentOffset = 0.2f;
        }
        else if (AWE.LANG == 2)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = 0.065f;
            KeyStart.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = -0.06f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = 0.14f;
            KeyY.YPercentOffset = 0.2f;
        }
        else if (AWE.LANG == 3)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = -0.01f;
            KeyStart.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = 0.13f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = -0.055f;
            KeyY.YPercentOffset = 0.2f;
        }
        else if (AWE.LANG == 4)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = -0.055f;
            KeyStart.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = 0.1f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = -0.055f;
            KeyY.YPercentOffset = 0.2f;
        }
        else if (AWE.LANG == 5)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = -0.01f;
            KeyStart.YPercentOffset = 0.251f;

            KeyB.alignVertical = -1f;
            KeyB.alignHorizontal = 0.035f;
            KeyB.YPercentOffset = 0.155f;

            KeyY.alignVertical = -1f;
            KeyY.alignHorizontal = -0.05f;
            KeyY.YPercentOffset = 0.2f;
        }
    }

    /// <summary>
    /// One-line prompt with Start only; the horizontal value is 0.11 in each branch, and only LANG
    /// 2 differs, with offset 0.253 instead of 0.21.
    /// </summary>
    void LangChange9()
    {
        T.TapAnywhere.TextLANG[0] = "Нажмите       ,чтобы начать матч.";
        T.TapAnywhere.TextLANG[1] = "Press        to continue.";
        T.TapAnywhere.TextLANG[2] = "Drücken Sie        ,um fortzufahren.";
        T.TapAnywhere.TextLANG[3] = "Appuyez sur       pour continuer.";
        T.TapAnywhere.TextLANG[4] = "Presione       para continuar.";
        T.TapAnywhere.TextLANG[5] = "Premere       per continuare.";
        T.TapAnywhere.Refreh_Text_Lang();

        KeyA.GetComponent<AWE_gui>().SetVisible(false);
        KeyB.GetComponent<AWE_gui>().SetVisible(false);
        KeyX.GetComponent<AWE_gui>().SetVisible(false);
        KeyY.GetComponent<AWE_gui>().SetVisible(false);
        KeyStart.GetComponent<AWE_gui>().SetVisible(true);
        KeySelect.GetComponent<AWE_gui>().SetVisible(false);
        KeyLB.GetComponent<AWE_gui>().SetVisible(false);
        KeyRB.GetComponent<AWE_gui>().SetVisible(false);
        KeyLT.GetComponent<AWE_gui>().SetVisible(false);
        KeyRT.GetComponent<AWE_gui>().SetVisible(false);

        if (AWE.LANG == 0)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = 0.11f;
            KeyStart.YPercentOffset = 0.21f;
        }
        else if (AWE.LANG == 1)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = 0.11f;
            KeyStart.YPercentOffset = 0.21f;
        }
        else if (AWE.LANG == 2)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = 0.11f;
            KeyStart.YPercentOffset = 0.253f;
        }
        else if (AWE.LANG == 3)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = 0.11f;
            KeyStart.YPercentOffset = 0.21f;
        }
        else if (AWE.LANG == 4)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = 0.11f;
            KeyStart.YPercentOffset = 0.21f;
        }
        else if (AWE.LANG == 5)
        {
            KeyStart.alignVertical = -1f;
            KeyStart.alignHorizontal = 0.11f;
            KeyStart.YPercentOffset = 0.21f;
        }
    }

    /// <summary>
    /// Rewrites the B and Y legend labels in six languages; ChangeMUItoGMM calls it for
    /// single-player mode.
    /// </summary>
    void LegendsReplace()
    {
        AWEGPT_BHint.TextLANG[0] = "Отмена/\nВозврат в меню";
        AWEGPT_BHint.TextLANG[1] = "Cancel/\nBack to menu";
        AWEGPT_BHint.TextLANG[2] = "Abbrechen/\nZurück zum Menü";
        AWEGPT_BHint.TextLANG[3] = "Annuler/\nRetour au menu";
        AWEGPT_BHint.TextLANG[4] = "Cancelar/\nVolver al menú";
        AWEGPT_BHint.TextLANG[5] = "Annulla/\nTorna al menu";

        AWEGPT_YHint.TextLANG[0] = "Дополнительное\nменю";
        AWEGPT_YHint.TextLANG[1] = "Additional menu";
        AWEGPT_YHint.TextLANG[2] = "Zusatzmenü";
        AWEGPT_YHint.TextLANG[3] = "Menu\nsupplémentaire";
        AWEGPT_YHint.TextLANG[4] = "Menú adicional";
        AWEGPT_YHint.TextLANG[5] = "menu aggiuntivo";
    }

    /// <summary>
    /// Overwrites one trainer line per language in the shared AWE_trueGlobal.TranerSpeech table;
    /// the six indices are 70 apart, 55 then 125 up to 405, so the table needs at least 406
    /// entries.
    /// </summary>
    void TrainerSpeechReplace()
    {
        AWE_trueGlobal.TranerSpeech[55]  = "Нажми на кнопку СТАРТ,\n чтобы начать матч.";
        AWE_trueGlobal.TranerSpeech[125] = "Press START button\n to begin the match.";
        AWE_trueGlobal.TranerSpeech[195] = "Drücken Sie die START-\nTaste, um das Spiel\n zu starten.";
        AWE_trueGlobal.TranerSpeech[265] = "Appuyer sur la touche\n START pour démarrer\n le match.";
        AWE_trueGlobal.TranerSpeech[335] = "Pulse el botón START\n para iniciar la\n coincidencia.";
        AWE_trueGlobal.TranerSpeech[405] = "Premere il pulsante\n START per avviare \nla partita.";
    }

    /// <summary>
    /// One-time conversion of the map menu to pad control, called from Start. The local two-player
    /// branch reshapes the first player's ability panel and bars and brings up the second player's
    /// windows; the single-player branch swaps legend texts and disables the money button. Both
    /// then hide touch buttons, restyle the additional-menu buttons and lay out TapAnywhere. A
    /// second call would swap the bar dimensions back and brighten the money button again.
    /// </summary>
    void ChangeMUItoGMM()
    {
        if (AWE_trueGlobal.LocalMP)
        {
            // Money widgets are hidden by zero width, leaving their objects active.
            AMM.MoneyAddButton.PercentWidth = 0f;
            AMM.MoneyLabel.FontPercentWidth = 0f;

            AbilsPanel abilsPanel = AMM.Win_AbilDownPanel.gameObject.GetComponent<AbilsPanel>();
            // Slot buttons are spaced 0.2 apart from -1: slot 0 at -1.0, slot 2 at -0.6, slot 4 at
            // -0.2; each slot's count label goes to -0.31.
            for (int i = 0; i < AWE_trueGlobal.SLOTS; i++)
            {
                abilsPanel.AbilBtn[i].alignHorizontal = -1f + 0.2f * i;
                abilsPanel.AbilBtn[i].GetComponent<AWE_gui>().OriginalColor = ColorForLocalTeam1;
                abilsPanel.AbilBtnBack[i].alignHorizontal = -1f + 0.2f * i;
                abilsPanel.AbilCount[i].alignHorizontal = -0.31f;
            }

            // Slots 5 and 6 are then moved to -1.2 and -1.4 and their buttons collapsed to zero
            // width, overriding the loop; this needs at least seven entries in AbilBtn and
            // AbilBtnBack.
            abilsPanel.AbilBtn[5].alignHorizontal = -1.2f;
            abilsPanel.AbilBtn[6].alignHorizontal = -1.4f;
            abilsPanel.AbilBtn[5].PercentWidth    = 0f;
            abilsPanel.AbilBtn[6].PercentWidth    = 0f;
            abilsPanel.AbilBtnBack[5].alignHorizontal = -1.2f;
            abilsPanel.AbilBtnBack[6].alignHorizontal = -1.4f;

            // Clear and random buttons are stacked at horizontal -0.99 with offsets -0.09 and
            // -0.16.
            abilsPanel.ClearAbils.alignHorizontal = -0.99f;
            abilsPanel.ClearAbils.alignVertical   = 0f;
            abilsPanel.ClearAbils.YPercentOffset  = -0.09f;

            abilsPanel.RandomAbils.alignHorizontal = -0.99f;
            abilsPanel.RandomAbils.alignVertical   = 0f;
            abilsPanel.RandomAbils.YPercentOffset  = -0.16f;

            // Copies frames 1 to 12 only; index 0 keeps its original texture.
            for (int i = 1; i < 13; i++)
            {
                AMM.ProgressBARAbils[i]      = angle90Bar[i];
                AMM.ProgressBARAbilsEMPTY[i] = angle90BarEmpty[i];
            }

            AWEGPI_UIBARBG.GetComponent<GUITexture>().texture = angle90BarBG;

            // Each bar swaps PercentWidth and PercentHeight, so a 0.3 by 0.05 bar becomes 0.05 by
            // 0.3 to match the angle90 textures; the three share offset 0.05, with horizontal
            // values a few thousandths apart.
            float swap;

            AWE_guiProc_image barCur = AMM.AbilsBar_CUR.GetComponent<AWE_guiProc_image>();
            barCur.alignHorizontal = -0.95f;
            barCur.alignVertical   = 0f;
            barCur.YPercentOffset  = 0.05f;
            swap                 = barCur.PercentWidth;
            barCur.PercentWidth  = barCur.PercentHeight;
            barCur.PercentHeight = swap;

            AWE_guiProc_image barLim = AMM.AbilsBar_LIM.GetComponent<AWE_guiProc_image>();
            barLim.alignHorizontal = -0.954f;
            barLim.alignVertical   = 0f;
            barLim.YPercentOffset  = 0.05f;
            swap                 = barLim.PercentWidth;
            barLim.PercentWidth  = barLim.PercentHeight;
            barLim.PercentHeight = swap;

            AWEGPI_UIBARBG.alignHorizontal = -0.951f;
            AWEGPI_UIBARBG.alignVertical   = 0f;
            AWEGPI_UIBARBG.YPercentOffset  = 0.05f;
            swap                         = AWEGPI_UIBARBG.PercentWidth;
            AWEGPI_UIBARBG.PercentWidth  = AWEGPI_UIBARBG.PercentHeight;
            AWEGPI_UIBARBG.PercentHeight = swap;

            // Makes the second wardrobe active here; FixedUpdate later hides it together with
            // AMM.Garderobe.
            AWEW_garderob2.gameObject.SetActive(true);
            GArderobBG.texture = GarderobBGtexture;

            // Close button and its label are centred for local mode.
            AMM.Win_AbilList.GetComponent<AbilsWindow>().Close.alignHorizontal = 0f;
            AbilCloseText.alignHorizontal = 0f;

            AMM.LockedSlot.gameObject.SetActive(false);

            // Keeps the x and y of BGtextHint and pushes the hint panel to z = -100 so it draws
            // behind the other GUI layers.
            Vector3 hintPosition = BGtextHint.transform.position;
            BGtextHint.transform.position = new Vector3(hintPosition.x, hintPosition.y, -100f);

            // Activates and shows the second ability panel; its AbilBtn[0] receives the mirrored
            // presses sent from FixedUpdate.
            AP2.gameObject.SetActive(true);
            AP2.GetComponent<AWE_window>().SetVisible(true);
        }
        else
        {
            // Single player: legend labels change, and the money button's colour is multiplied by
            // 1.4 and the button disabled.
            LegendsReplace();
            AMM.MoneyAddButton.GetComponent<AWE_gui>().OriginalColor *= 1.4f;
            AMM.MoneyAddButton.Enabled = false;
        }

        // Mode selection is not offered in gamepad mode, so buttons and labels get zero width.
        AWEGPB_ModeSel1.PercentWidth = 0f;
        AWEGPB_ModeSel2.PercentWidth = 0f;
        AWEGPB_ModeSel3.PercentWidth = 0f;
        AWEGPB_ModeSel4.PercentWidth = 0f;

        AWEGPT_ModeText1.FontPercentWidth = 0f;
        AWEGPT_ModeText2.FontPercentWidth = 0f;
        AWEGPT_ModeText3.FontPercentWidth = 0f;
        AWEGPT_ModeText4.FontPercentWidth = 0f;

        AMM.SocialFB.gameObject.SetActive(false);

        // The three call buttons are hidden, put at z = 10 and laid out as a row at -0.35, 0 and
        // 0.35 with size 0.13; FixedUpdate shows them when the additional menu opens.
        AMM.callachive.GetComponent<AWE_gui>().Visible = false;
        AMM.callachive.transform.position = new Vector3(AMM.callachive.transform.position.x, AMM.callachive.transform.position.y, 10f);
        AMM.callachive.GetComponent<GUITexture>().texture = NewAchivButton;
        AMM.callachive.alignHorizontal = -0.35f;
        AMM.callachive.alignVertical   = 0f;
        AMM.callachive.PercentHeight   = 0.13f;
        AMM.callachive.PercentWidth    = 0.13f;
        AMM.callachive.YPercentOffset  = 0f;

        AMM.callgarder.GetComponent<AWE_gui>().Visible = false;
        // callgarder, callstore and MusicMute copy x and y from callachive, whose position was
        // just rewritten, so all four start from one position before their align values apply.
        AMM.callgarder.transform.position = new Vector3(AMM.callachive.transform.position.x, AMM.callachive.transform.position.y, 10f);
        AMM.callgarder.GetComponent<GUITexture>().texture = NewGarderobButton;
        AMM.callgarder.alignHorizontal = 0f;
        AMM.callgarder.alignVertical   = 0f;
        AMM.callgarder.PercentHeight   = 0.13f;
        AMM.callgarder.PercentWidth    = 0.13f;
        AMM.callgarder.YPercentOffset  = 0f;

        AMM.callstore.GetComponent<AWE_gui>().Visible = false;
        AMM.callstore.transform.position = new Vector3(AMM.callachive.transform.position.x, AMM.callachive.transform.position.y, 10f);
        AMM.callstore.GetComponent<GUITexture>().texture = NewStoreButton;
        AMM.callstore.alignHorizontal = 0.35f;
        AMM.callstore.alignVertical   = 0f;
        AMM.callstore.PercentHeight   = 0.13f;
        AMM.callstore.PercentWidth    = 0.13f;
        AMM.callstore.YPercentOffset  = 0f;

        // MusicMute is hidden and given the new check-state textures.
        AMM.MusicMute.GetComponent<AWE_gui>().Visible = false;
        AMM.MusicMute.transform.position = new Vector3(AMM.callachive.transform.position.x, AMM.callachive.transform.position.y, 10f);
        AMM.MusicMute.CheckStateOFF = NewMusicOffButton;
        AMM.MusicMute.CheckStateON  = NewMusicOnButton;

        // Play, exit and planet-switch buttons lose their width; FixedUpdate still presses the
        // play button remotely and the ready logic still toggles the exit button's Enabled flag.
        T.PlayButton.PercentWidth   = 0f;
        AMM.ExitButton.PercentWidth = 0f;
        PR.PlanetNext.PercentWidth  = 0f;
        PR.PlanetPrev.PercentWidth  = 0f;

        // Writes the first hint text for the chosen mode before the layout below is applied.
        if (AWE_trueGlobal.LocalMP)
        {
            LangChange6();
        }
        else
        {
            LangChange1();
        }

        // Anchors the tap text vertically with offset 0.23 and a line spacing of 1.8, which the
        // icon offsets in the LangChange methods are set against.
        T.TapAnywhere.alignVertical  = -1f;
        T.TapAnywhere.XPercentOffset = 0f;
        T.TapAnywhere.YPercentOffset = 0.23f;

        GUIText tapText = T.TapAnywhere.GetComponent<GUIText>();
        tapText.lineSpacing = 1.8f;

        // Local mode left-aligns the multi-line legend of LangChange6; single player centres the
        // tutorial prompts.
        if (AWE_trueGlobal.LocalMP)
        {
            T.TapAnywhere.alignHorizontal = -0.13f;
            tapText.anchor    = TextAnchor.MiddleLeft;
            tapText.alignment = TextAlignment.Left;
        }
        else
        {
            T.TapAnywhere.alignHorizontal = 0.23f;
            tapText.anchor    = TextAnchor.MiddleCenter;
            tapText.alignment = TextAlignment.Center;
        }

        // Refreshes again after the layout change so the new anchor, alignment and spacing apply
        // to the current text.
        T.TapAnywhere.Refreh_Text_Lang();

        // Swaps the trainer's speech for the pad version in every language.
        TrainerSpeechReplace();

        // Keeps the planet locker's x and y and pushes it to z = -10000.
        Vector3 lockerPosition = AMM.planet_Locker.transform.position;
        AMM.planet_Locker.transform.position = new Vector3(lockerPosition.x, lockerPosition.y, -10000f);

        // Hides the store's purchase button and texts, and centres its close button and label.
        Store_Window storeWindow = AMM.Store.GetComponent<Store_Window>();
        storeWindow.ButBtn.PercentWidth        = 0f;
        storeWindow.ButTxt.FontPercentWidth    = 0f;
        storeWindow.AskGrade.FontPercentWidth  = 0f;
        storeWindow.CloseBtn.alignHorizontal   = 0f;
        storeWindow.CloseTxt.alignHorizontal   = 0f;
    }
}
