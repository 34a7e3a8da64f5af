/*
 * Lays out the pick-abilities slot buttons and keeps them in step with the shared per-slot state
 * in AWE_trueGlobal. SelectedAbilsType7 holds each slot's code: an ability id below
 * emptySlotTexture, emptySlotTexture itself, or one of the lock codes. SelectedAbilsCount7 holds
 * each slot's picked amount, paid for from CurrentAbilPoints. StartFillAbilsButton builds the
 * open/locked layout, CallClear refunds everything and rebuilds it, and CallRand and RestoreAbils
 * fill slots, while each spent point also shows one stack icon on the linked AbilsWindow through
 * AddStack. Update routes clicks: with the ability list open, a click on a filled slot gives back
 * its last point; otherwise it opens the list, the store or a closed-slot message.
 */
using HeroCraft.SDK.ForwardClasses;
using UnityEngine;

/// <summary>
/// This script creqte 7 buttons with abil into Pick Abils Menu and control this.
/// </summary>
public class AbilsPanel : MonoBehaviour {
    /// This lock abil icon (make invisible) when call list with abilities. (used in      Store_Window)
    public static bool   LockedAbilClick = false;
    /// <summary>
    /// Index of the last clicked closed slot; Update reads it to choose the number put into the
    /// closed-slot message, and -1 matches none of its cases.
    /// </summary>
    int       LockedSlotInfo   = -1;

    /// <summary>
    /// Shown by Update only while some points are spent, that is while CurrentAbilPoints differs
    /// from OpenedAbilPoints plus GradesCur[3], and only in AWE.NewRenderMode.
    /// </summary>
    public AWE_guiProc_button ClearAbils;


    /// <summary>
    /// A click clears all slots and then fills them at random through CallRand, and the fill is
    /// reported to Analytics with the game mode.
    /// </summary>
    public AWE_guiProc_button        RandomAbils;

    /// This message called when click to locked slot.
    public AWE_window         ClosedSlotMessage;
    public AWE_guiProcText    ClosedSlotlabel;
    public AWE_guiProc_button ClosedSlotClose;

    /// Ability list window where we pick abilities.
    public AWE_window        AbilsListlink;
     /// <summary>
     /// AbilsWindow component of AbilsListlink, cached in Awake; the stack arrays used by AddStack,
     /// CallClear and Update live on it, so it must be set before Start runs.
     /// </summary>
     AbilsWindow    AbilsListWinlink;

    /// Ability Buttons in Pick Ability Menu (Buttons).
    public AWE_guiProc_button[] AbilBtn;

    /// Ability Buttons in Pick Ability Menu (this deny pick up abil). 
    /// If this button visible thy Ability Inactive with this abil (it is position under top layer AbilBtn);
    public AWE_guiProc_button[] AbilBtnBack;

    /// AbilCount This text show how much abilitis are picked in slot.
    public AWE_guiProcText[]    AbilCount;


    /// This image you must assign to AWE_Ability root prefab.
    public Texture[]    ABIL;

    /// This Image assign into all back button picture.
    public Texture      BorderAbil;
    /// <summary>
    /// Back-button texture while the ability list is open, when clicking the back button returns a
    /// point; BorderAbil is used otherwise.
    /// </summary>
    public Texture      DecreaseAbil;

    /// This window called when you click on locked Ability slot.
    public AWE_window        Store;

    /// <summary>
    /// Set to the last instance that ran Awake, for static access from other scripts.
    /// </summary>
    public static AbilsPanel myself = null;

    /// <summary>
    /// Rebuilds a saved pick: clears everything, then spends points on the RestoreAbils types slot
    /// by slot until each slot reaches its RestoreAbilsCount or the points run out.
    /// </summary>
    public void RestoreAbils()
    {
        CallClear();
        // Twenty round-robin passes, each giving at most one point to each eligible slot, so
        // points spread across slots and no slot can take more than twenty. The inner break only
        // ends the current pass; later passes do nothing because CurrentAbilPoints > 0 then fails.
        for (int j = 0; j < 20; j++)
            for (int i = 0; i < AWE_trueGlobal.SLOTS; i++)
                if (AWE_trueGlobal.RestoreAbils[i] < 24 && AWE_trueGlobal.CurrentAbilPoints > 0 && AWE_trueGlobal.SelectedAbilsCount7[i] < AWE_trueGlobal.RestoreAbilsCount[i])
                {
                    AWE_trueGlobal.CurrentAbilPoints--;

                    // RestoreAbilsCount is the slot's total: each pass adds one point's stack, as
                    // CallUseRestand does, until the slot holds that total.
                    AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.RestoreAbils[i];
                    // The amount per point is the base pick amount raised by ten percent per
                    // GradesCur[1] level, then rounded: base 3 at level 2 gives 3 + 3*0.1*2 = 3.6,
                    // rounded to 4. The same formula is repeated in AddStack, CallRand,
                    // CallUseRestand and Update and must stay identical there, or stack ordinals
                    // and refunds drift from the counts.
                    float abilCount = AWE_trueGlobal.abilsCountPick[AWE_trueGlobal.RestoreAbils[i]];
                    abilCount += abilCount * 0.1f * AWE_trueGlobal.GradesCur[1];
                    AWE_trueGlobal.SelectedAbilsCount7[i] += Mathf.RoundToInt(abilCount);
                    // AddStack runs after the count is raised so the new stack gets the new
                    // ordinal.
                    AddStack(i, AWE_trueGlobal.SelectedAbilsType7[i]);
                    if (AWE_trueGlobal.CurrentAbilPoints == 0) break;
                }

        UpdateAbilsTexturesAndCount();
    }

    /// <summary>
    /// Clear all picked abilities.
    /// </summary>
    public void CallClear()
    {
        // Every visible stack icon is hidden and re-pointed at AbilsListButtons[4] so it no longer
        // follows a slot button.
        for (int i = 0; i < AbilsWindow.MaxStacks; i++)
            if (AbilsListWinlink.StackGUI[i].Visible)
            {
                AbilsListWinlink.Stack[i].SetVisible(false);
                AbilsListWinlink.StackTarget[i] = AbilsListWinlink.AbilsListButtons[4];
            }

        // Refunds everything: the full point budget is OpenedAbilPoints plus GradesCur[3], the
        // same sum Update compares against to show ClearAbils.
        AWE_trueGlobal.CurrentAbilPoints = AWE_trueGlobal.OpenedAbilPoints + AWE_trueGlobal.GradesCur[3];
        // Resets every slot to empty or locked and every count to zero.
        StartFillAbilsButton();
        UpdateAbilsTexturesAndCount();

        // if Abil List opened.
        if (AbilsListlink.isVisible)
        {
            // When the list is open, its icons are refreshed and its selection statics reset so no
            // ability stays selected after the slots empty.
            AbilsListlink.GetComponent<AbilsWindow>().RefreshAbilsTexturesAndLabels();
            AbilsWindow.ClickOnAbilIndex = -1;
            AbilsWindow.LockedSelected = -1;
        }
    }

    /// <summary>
    /// Shows one stack icon for a point just spent on a slot. It takes the first hidden stack,
    /// records its ordinal, places it at the slot button's horizontal alignment with a fixed
    /// vertical offset, and targets it at that button. If every stack is already visible, nothing
    /// is shown, though the caller has still spent the point.
    /// </summary>
    public void AddStack(int slot, int type)
    {
        float abilCount = AWE_trueGlobal.abilsCountPick[type];
        abilCount += abilCount * 0.1f * AWE_trueGlobal.GradesCur[1];

        for (int i = 0; i < AbilsWindow.MaxStacks; i++)
        {
            if (!AbilsListWinlink.StackGUI[i].Visible)
            {
                // Ordinal of this stack within the slot: the slot's count, already raised by the
                // caller, divided by the per-point amount. With 4 per point and a count of 8, this
                // is stack 2; Update removes the stack with the highest ordinal first.
                AbilsListWinlink.StackPidjom[i] = AWE_trueGlobal.SelectedAbilsCount7[slot] / Mathf.RoundToInt(abilCount);

                AbilsListWinlink.Stack[i].alignHorizontal    = AbilBtn[slot].alignHorizontal;
                AbilsListWinlink.Stack[i].YPercentOffset = 0.03f;
                AbilsListWinlink.Stack[i].alignVertical      = -1;
                AbilsListWinlink.Stack[i].GetComponent<GUITexture>().texture = ABIL[type];

                AbilsListWinlink.Stack[i].SetVisible(true);
                AbilsListWinlink.StackTarget[i] = AbilBtn[slot];
                AbilsListWinlink.Stack[i].GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0);
                break;
            }
        }
    }

    /// <summary>
    /// Pick random abilities.
    /// </summary>
    public void CallRand()
    {
        // Clearing first leaves every open slot at emptySlotTexture and restores the full budget.
        CallClear();
        // Each loop iteration uses one of these, so the number of abilities chosen never exceeds
        // the points: with 2 points, at most 2 slots get an ability.
        int restPoints = AWE_trueGlobal.CurrentAbilPoints;

        bool emodzi = false;
        int currSlot = 0;
        // At most SLOTS iterations. currSlot advances on a locked or filled slot or a successful
        // pick, but stays put when the drawn ability already sits in another slot, so that slot is
        // retried next iteration at the cost of one iteration and one restPoint. Slots still empty
        // when the loop ends stay empty and get no points below.
        for (int i = 0 ; i < AWE_trueGlobal.SLOTS; i++)
            if (restPoints > 0)
            {
                restPoints--;
                // Only slots holding emptySlotTexture get a random ability; lock codes are stepped
                // over by the else branch.
                if (AWE_trueGlobal.SelectedAbilsType7[currSlot] == AWE_trueGlobal.emptySlotTexture)
                {
                    int putedAbilsID = -1;
                    // Up to thirty draws looking for an ability opened in the profile;
                    // Random.Range with int bounds excludes its upper bound, so ids run from 0 to
                    // emptySlotTexture - 1. If all thirty fail, putedAbilsID stays -1 and the slot
                    // is left for the next iteration.
                    for (int j = 0; j < 30; j++)
                    {
                        int abilID = UnityEngine.Random.Range(0, AWE_trueGlobal.emptySlotTexture);
                        // When A_MapPoints.PointSelected is 0, every draw becomes ability 0, so at
                        // most one slot can be filled, since a second 0 is rejected as a
                        // duplicate.
                        if (A_MapPoints.PointSelected == 0) abilID = 0;
                        if (abilID == AWE_trueGlobal.emptySlotTexture) abilID = 0;
                        // pick random only open abils
                        if (AWE_trueGlobal.ProfileOpenedAbilities[abilID] || (emodzi && abilID < 8))
                        {
                            putedAbilsID = abilID;
                            break;
                        }
                    }

                    if (putedAbilsID != -1)
                    {
                        bool actve = false;

                        // Rejects an ability already placed in any slot, so each ability appears
                        // at most once.
                        for (int k = 0; k < AWE_trueGlobal.SLOTS; k++)
                            if (AWE_trueGlobal.SelectedAbilsType7[k] == putedAbilsID)
                            {
                                actve = true;
                                break;
                            }

                        if (!actve)
                        {
                            AWE_trueGlobal.SelectedAbilsType7[currSlot] = putedAbilsID;
                            currSlot++;
                        }
                    }
                }
                else currSlot++;


                if (currSlot >= AWE_trueGlobal.SLOTS) break;
            }

        // Spends all remaining points round-robin over the filled slots, the same way
        // CallUseRestand does.
        for (int j = 0; j < 20; j++)
            for (int i = 0; i < AWE_trueGlobal.SLOTS; i++)
                if (AWE_trueGlobal.SelectedAbilsType7[i] < AWE_trueGlobal.emptySlotTexture && AWE_trueGlobal.CurrentAbilPoints > 0)
                {
                    AWE_trueGlobal.CurrentAbilPoints--;

                    float abilCount = AWE_trueGlobal.abilsCountPick[AWE_trueGlobal.SelectedAbilsType7[i]];
                    abilCount += abilCount * 0.1f * AWE_trueGlobal.GradesCur[1];
                    AWE_trueGlobal.SelectedAbilsCount7[i] += Mathf.RoundToInt(abilCount);
                    AddStack(i, AWE_trueGlobal.SelectedAbilsType7[i]);
                    if (AWE_trueGlobal.CurrentAbilPoints == 0) break;
                }

        UpdateAbilsTexturesAndCount();
    }

    /// <summary>
    /// Spends the remaining points on slots that already hold an ability, one per slot per pass
    /// over up to twenty passes, without clearing first. Empty and locked slots get nothing, and
    /// with no filled slot the points stay unspent.
    /// </summary>
    public void CallUseRestand()
    {

        for (int j = 0; j < 20; j++)
            for (int i = 0; i < AWE_trueGlobal.SLOTS; i++)
                if (AWE_trueGlobal.SelectedAbilsType7[i] < AWE_trueGlobal.emptySlotTexture && AWE_trueGlobal.CurrentAbilPoints > 0)
                {
                    AWE_trueGlobal.CurrentAbilPoints--;

                    float abilCount = AWE_trueGlobal.abilsCountPick[AWE_trueGlobal.SelectedAbilsType7[i]];
                    abilCount += abilCount * 0.1f * AWE_trueGlobal.GradesCur[1];
                    AWE_trueGlobal.SelectedAbilsCount7[i] += Mathf.RoundToInt(abilCount);
                    AddStack(i, AWE_trueGlobal.SelectedAbilsType7[i]);
                    if (AWE_trueGlobal.CurrentAbilPoints == 0) break;
                }

        UpdateAbilsTexturesAndCount();
    }

    /// <summary>
    /// Rebuilds the slot layout from the unlock state and zeroes every count; it does not touch
    /// CurrentAbilPoints, so callers that refund points must do that themselves, as CallClear does.
    /// </summary>
    public void StartFillAbilsButton()
    {
        for (int i = 0; i < AbilsWindow.MaxStacks; i++)
            if (AbilsListWinlink.StackGUI[i].Visible)
            {
                AbilsListWinlink.Stack[i].SetVisible(false);
                AbilsListWinlink.StackTarget[i] = AbilsListWinlink.AbilsListButtons[4];
            }

        bool HaveOpenedAbilSlots = false;

        int MinOpenedSlots = 1;


        for (int i = 0; i < AWE_trueGlobal.SLOTS; i++)
        {
            // Slots below SlotsOpened start empty and the rest start locked, before the grade
            // rules below adjust them.
            if (i < AWE_trueGlobal.SlotsOpened || (HaveOpenedAbilSlots && i < MinOpenedSlots))
                AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.emptySlotTexture;
            else
                AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.lockSlotTexture;

            // In Freemium, grade GradesCur[0] decides slots 2 to 6, overriding SlotsOpened: level
            // n opens slots 2 up to n+1, and slot 6 opens only at exactly 5. A grade-closed slot
            // gets lockSlotTexture2. The lockSlotTexture3 step reads slot i - 1 as already set
            // earlier in this loop, so slots must be filled in ascending order.
            if (AWE.Freemium)
            {

                if (i == 2)
                {
                    if (AWE_trueGlobal.GradesCur[0] >= 1)
                        AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.emptySlotTexture;
                    else AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.lockSlotTexture2;
                }
                if (i == 3)
                {
                    if (AWE_trueGlobal.GradesCur[0] >= 2)
                        AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.emptySlotTexture;
                    else AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.lockSlotTexture2;
                }
                if (i == 4)
                {
                    if (AWE_trueGlobal.GradesCur[0] >= 3)
                        AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.emptySlotTexture;
                    else AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.lockSlotTexture2;
                }
                if (i == 5)
                {
                    if (AWE_trueGlobal.GradesCur[0] >= 4)
                        AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.emptySlotTexture;
                    else AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.lockSlotTexture2;
                }
                if (i == 6)
                {
                    if (AWE_trueGlobal.GradesCur[0] == 5)
                        AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.emptySlotTexture;
                    else AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.lockSlotTexture2;
                }

                // A slot still closed by grade right after an open or empty slot becomes
                // lockSlotTexture3, the paid slot that opens the store when clicked.
                if (AWE_trueGlobal.SelectedAbilsType7[i] == AWE_trueGlobal.lockSlotTexture2 && AWE_trueGlobal.SelectedAbilsType7[i - 1] <= AWE_trueGlobal.emptySlotTexture)
                    AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.lockSlotTexture3;
            }


            else
            {
                // Outside Freemium, only slots 5 and 6 depend on the grade: slot 5 opens at level
                // 1 or more and slot 6 only at exactly 2, and no lockSlotTexture3 step runs.
                if (i == 5)
                {
                    if (AWE_trueGlobal.GradesCur[0] >= 1)
                        AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.emptySlotTexture;
                    else AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.lockSlotTexture2;
                }
                if (i == 6)
                {
                    if (AWE_trueGlobal.GradesCur[0] == 2)
                        AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.emptySlotTexture;
                    else AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.lockSlotTexture2;
                }

            }

            // Every count restarts at zero whatever the slot's new state.
            AWE_trueGlobal.SelectedAbilsCount7[i] = 0;
        }
        UpdateAbilsTexturesAndCount();
    }


    /// <summary>
    /// Update Abilities buttons textures, turn off\on visibility and text to picked abilities state.
    /// </summary>
    public void UpdateAbilsTexturesAndCount()
    {
        for (int i = 0; i < AWE_trueGlobal.SLOTS; i++)
        {
            if (AWE.Freemium && i >= 2 && i <= 4)
                AbilBtn[i].GetComponent<AWE_gui>().OriginalColor = AbilBtn[5].GetComponent<AWE_gui>().OriginalColor;

            // The button shows for codes up to lockSlotTexture. Filled and empty slots both get
            // the same ABIL[24] texture, since the chosen ability is drawn by the stack icons that
            // AddStack gives ABIL[type]. lockSlotTexture3 is shown again below with the lock
            // picture, whatever this first test gave.
            AbilBtn[i].SetVisible(AWE_trueGlobal.SelectedAbilsType7[i] <= AWE_trueGlobal.lockSlotTexture);
            if (AWE_trueGlobal.SelectedAbilsType7[i] <= AWE_trueGlobal.emptySlotTexture)
                AbilBtn[i].GetComponent<GUITexture>().texture = ABIL[24];
            else if (AWE_trueGlobal.SelectedAbilsType7[i] == AWE_trueGlobal.lockSlotTexture)
                AbilBtn[i].GetComponent<GUITexture>().texture = ABIL[25];
            else if (AWE_trueGlobal.SelectedAbilsType7[i] == AWE_trueGlobal.lockSlotTexture3)
            {
                AbilBtn[i].SetVisible(true);
                AbilBtn[i].GetComponent<GUITexture>().texture = ABIL[25];
            }


            // The back button and count label show only for a slot holding an ability.
            AbilBtnBack[i].SetVisible(AWE_trueGlobal.SelectedAbilsType7[i] < AWE_trueGlobal.emptySlotTexture);
            AbilCount[i].SetVisible(AWE_trueGlobal.SelectedAbilsType7[i] < AWE_trueGlobal.emptySlotTexture);

            // With the list open, the back button shows DecreaseAbil and hides when disabled;
            // Update passes its clicks on to the slot button beneath.
            if (AbilsListlink.isVisible)
            {
                AbilBtnBack[i].GetComponent<GUITexture>().texture = DecreaseAbil;
                if (!AbilBtnBack[i].Enabled) AbilBtnBack[i].SetVisible(false);
            }
            else
            {
                AbilBtnBack[i].GetComponent<GUITexture>().texture = BorderAbil;
            }
        }

        FREEMIUM_QUICKMATCH_LOCKER.TexReset = true;
    }


    /// <summary>
    /// Runs before Start, so myself and AbilsListWinlink are set before StartFillAbilsButton first
    /// uses the stacks.
    /// </summary>
    void Awake()
    {
        myself = this;


        AbilsListWinlink = AbilsListlink.GetComponent<AbilsWindow>();
    }

    /// <summary>
    /// Builds the initial layout once; it resets counts but not CurrentAbilPoints.
    /// </summary>
    void Start() {
        StartFillAbilsButton();
    }

    void Update()
    {
        // A click on the back button is passed on to the slot button beneath through RemoteAction,
        // and the back button's own Action is cleared.
        for (int i = 0; i < AWE_trueGlobal.SLOTS; i++)
            if (AbilBtnBack[i].Action)
            {
                AbilBtn[i].RemoteAction = true;
                AbilBtnBack[i].Action = false;
            }



        // While the ability list is open, a slot click takes points back or handles a locked slot;
        // the break means only the first clicked slot is handled each frame.
        if (AbilsListlink.isVisible)
        {

            for (int i = 0; i < AWE_trueGlobal.SLOTS; i++)
                if (AbilBtn[i].Action)
                {
                    int abilID = AWE_trueGlobal.SelectedAbilsType7[i];
                    Debug.Log(abilID);
                    if (abilID < AWE_trueGlobal.emptySlotTexture)
                    {

                        // Takes back one point's worth, computed as when it was added: with 4 per
                        // point, a count of 8 drops to 4 and CurrentAbilPoints rises by one.
                        float abilsCount = AWE_trueGlobal.abilsCountPick[abilID];
                        abilsCount += abilsCount * 0.1f * AWE_trueGlobal.GradesCur[1];
                        if (AWE_trueGlobal.SelectedAbilsCount7[i] > 0)
                        {
                            AWE_trueGlobal.SelectedAbilsCount7[i] -= Mathf.RoundToInt(abilsCount);
                            AWE_trueGlobal.CurrentAbilPoints++;

                            // The slot's last stack is the visible one targeted at this button
                            // with the highest ordinal; it is hidden and sent back to the list
                            // button of the same ability, undoing the latest AddStack.
                            float LastItem = -1;
                            // Finding last stack
                            for (int j = 0; j < AbilsWindow.MaxStacks; j++)
                                if (AbilsListWinlink.StackGUI[j].Visible && AbilsListWinlink.StackTarget[j] == AbilBtn[i])
                                    if (LastItem < AbilsListWinlink.StackPidjom[j]) LastItem = AbilsListWinlink.StackPidjom[j];

                            for (int j = 0; j < AbilsWindow.MaxStacks; j++)
                                if (AbilsListWinlink.StackGUI[j].Visible && AbilsListWinlink.StackTarget[j] == AbilBtn[i] && LastItem == AbilsListWinlink.StackPidjom[j])
                                {
                                    AbilsListWinlink.Stack[j].SetVisible(false);
                                    AbilsListWinlink.StackTarget[j] = AbilsListWinlink.AbilsListButtons[abilID];
                                    break;
                                }

                            // When the count reaches zero the slot empties, which also hides its
                            // back button and count label on the refresh below.
                            if (AWE_trueGlobal.SelectedAbilsCount7[i] == 0)
                                AWE_trueGlobal.SelectedAbilsType7[i] = AWE_trueGlobal.emptySlotTexture;

                            AbilsListlink.GetComponent<AbilsWindow>().RefreshAbilsTexturesAndLabels();
                            UpdateAbilsTexturesAndCount();
                        }
                    }
                    else if (abilID == AWE_trueGlobal.lockSlotTexture3)
                    {
                        // The lockSlotTexture3 slot closes the list and opens the store only if it
                        // isn't already showing, setting LockedAbilClick for Store_Window.
                        AbilsListlink.SetVisible(false);
                        if(!Store.isVisible)
                        {
                            LockedAbilClick = true;
                            Store.GetComponent<Store_Window>().CallStore();
                        }
                    }
                    else if (abilID != AWE_trueGlobal.emptySlotTexture && abilID != AWE_trueGlobal.lockSlotTexture3)
                    {
                        // Reached only for lock codes other than lockSlotTexture3; it shows the
                        // closed-slot message and records the slot for its text. Clicks on an
                        // empty slot do nothing while the list is open.
                        AbilsListWinlink.NoAbils.SetVisible(false);
                        ClosedSlotMessage.SetVisible(true);
                        LockedSlotInfo = i;
                    }
                    break;
                }
        }
        else
        {
            // With the list closed, an empty or filled slot opens the list, a lockSlotTexture3
            // slot opens the store, and any other locked slot shows the closed-slot message.
            for (int i = 0; i < AWE_trueGlobal.SLOTS; i++)
                if (AbilBtn[i].Action)
                {
                    if (AWE_trueGlobal.SelectedAbilsType7[i] <= AWE_trueGlobal.emptySlotTexture)
                    {

                        A_menu_map.HideAllWhenCall_AbilList = true;
                        AbilsListlink.SetVisible(true);
                        AbilsListlink.GetComponent<AbilsWindow>().RefreshAbilsTexturesAndLabels();
                        AbilsWindow.ClickOnAbilIndex = -1;
                        AbilsWindow.LockedSelected = -1;
                        UpdateAbilsTexturesAndCount();
                        break;
                    }
                    // This branch has no break, so later slots clicked in the same frame are still
                    // checked.
                    if (AWE_trueGlobal.SelectedAbilsType7[i] == AWE_trueGlobal.lockSlotTexture3)
                    {
                        AbilsListlink.SetVisible(false);
                        if (!Store.isVisible)
                        {
                            LockedAbilClick = true;
                            Store.GetComponent<Store_Window>().CallStore();
                        }
                    }
                    else
                    {
                        // The closed-slot message is skipped in AWE_trueGlobal.LocalMP, but the
                        // slot is still recorded.
                        if(!AWE_trueGlobal.LocalMP)
                            ClosedSlotMessage.SetVisible(true);
                        LockedSlotInfo = i;
                        break;
                    }
                }
        }


        // The message text is rebuilt each frame from the current language's template by replacing
        // its "99" with a fixed number for slots 1 to 4; other slots leave the text as it was.
        if (ClosedSlotMessage.isVisible)
        {
            if (LockedSlotInfo == 1)
                ClosedSlotlabel.GetComponent<GUIText>().text = ClosedSlotlabel.TextLANG[AWE.LANG].Replace("99", "2" );
            if (LockedSlotInfo == 2)
                ClosedSlotlabel.GetComponent<GUIText>().text = ClosedSlotlabel.TextLANG[AWE.LANG].Replace("99", "10");
            if (LockedSlotInfo == 3)
                ClosedSlotlabel.GetComponent<GUIText>().text = ClosedSlotlabel.TextLANG[AWE.LANG].Replace("99", "15");
            if (LockedSlotInfo == 4)
                ClosedSlotlabel.GetComponent<GUIText>().text = ClosedSlotlabel.TextLANG[AWE.LANG].Replace("99", "35");
            if (ClosedSlotClose.Action)
            {
                ClosedSlotMessage.SetVisible(false);
            }
        }




        ClearAbils.SetVisible((AWE_trueGlobal.CurrentAbilPoints != (AWE_trueGlobal.OpenedAbilPoints + AWE_trueGlobal.GradesCur[3])) && AWE.RenderMode == AWE.NewRenderMode);
        // Both buttons clear first; Random then calls CallRand, which clears once more before
        // picking.
        if (ClearAbils.Action || RandomAbils.Action)
            CallClear();

        if(RandomAbils.Action)
        {
            CallRand();

            // Each random fill is reported under the game mode; other GameModeType values send
            // nothing.
            if (AWE_trueGlobal.GameModeType == 0)
                Analytics.Track("Auto_Abil", "From=campaing");
            else if (AWE_trueGlobal.GameModeType == 1)
                Analytics.Track("Auto_Abil", "From=quickmatch");
            else if (AWE_trueGlobal.GameModeType == 2)
                Analytics.Track("Auto_Abil", "From=multiplayer");
        }


        // Counts are copied into the labels every frame, so changes made anywhere to
        // SelectedAbilsCount7 show up without an explicit refresh.
        for (int i = 0; i < AWE_trueGlobal.SLOTS; i++)
        {
            AbilCount[i].TextLANG[AWE.LANG] = AWE_trueGlobal.SelectedAbilsCount7[i].ToString();
            AbilCount[i].Refreh_Text_Lang();
        }
    }




}
