/*
 * Runs a wardrobe window where the player picks a country flag, a hat and eyes for team 1, and
 * buys the locked ones. Awake binds the 61 child buttons. Update polls them each frame while the
 * window is visible, and every click or purchase ends in RefillStore, which redraws the preview
 * and the opened or closed marks from AWE_trueGlobal. The static CntryOpen, HatsOpen and EyesOpen
 * hold the item awaiting purchase, and the Buy button acts on whichever of them is set. Free picks
 * are stored with AWE.SAVE_int; purchases go through MapMenuLink.DecreaseModeny and then
 * A_menu_map.SAVE.
 */
using UnityEngine;

public class Garderobe_Window : MonoBehaviour {

    /// <summary>
    /// Selections as recorded at the last change check, seeded in Awake; when the current globals
    /// differ from these, RefillStore resets FormChanged.
    /// </summary>
    private static int WasCntry;
    private static int WasHats;
    private static int WasEyes;


    /// <summary>
    /// Index of an item that was clicked but is not owned and waits for the Buy button, or -1 when
    /// none. A click in one category sets the other two to -1, so after any click at most one holds
    /// an index.
    /// </summary>
    static int CntryOpen = -1;
    static int HatsOpen = -1;
    static int EyesOpen = -1;

    /// <summary>
    /// Filled in Awake from the child transforms: 40 flag buttons, 8 hat buttons and 13 eye
    /// buttons.
    /// </summary>
    static AWE_guiProc_button[] FlagsSelectBuy = new AWE_guiProc_button[5 * 8];
    static AWE_guiProc_button[] HatsSelectBuy = new AWE_guiProc_button[8];
    static AWE_guiProc_button[] EyesSelectBuy = new AWE_guiProc_button[13];

    public Store_Window StoreLink;
    public A_menu_map MapMenuLink;

    public AWE_gui FormChanged;

    public AWE_window MySelf;

    public AWE_guiProc_button CallGarderobeMain;
    public AWE_guiProc_button CallGarderobeFromStore;
    public AWE_guiProc_button Close;
    public AWE_guiProcText CloseText;
    public AWE_guiProc_button BuyBtn;
    public AWE_guiProcText BuyTxt;
    public AWE_guiProcText BuyDescribe;

    public AWE_guiProc_image Selector;

    public Texture Garderob_MacDemo;
    public Texture OpenedFlag;
    public Texture ClosedFlag;
    public Texture OpenedDecor;
    public Texture ClosedDecor;

    public GUITexture PlayerFlag;
    public GUITexture PlayerForm;
    public GUITexture PlayerHat;
    public GUITexture PlayerEye;
    public AWE_guiProcText PlayerCountry;


    /// <summary>
    /// Opens the window only if it is hidden, so calls made while it is open keep the pending item.
    /// It redraws first, then clears every pending item and hides the selector and the buy
    /// controls.
    /// </summary>
    public void ShowGarderobe() {
        if(!MySelf.isVisible) {
            MySelf.SetVisible(true);
            RefillStore();

            Selector.SetVisible(false);
            CntryOpen = -1;
            EyesOpen = -1;
            HatsOpen = -1;
            BuyBtn.SetVisible(false);
            BuyTxt.SetVisible(false);
            BuyDescribe.SetVisible(false);
        }
    }

    public void RefillStore() {

        // Runs only when some selection changed since the last check, then records the new values,
        // so the block fires once per change.
        if(WasCntry != AWE_trueGlobal.CountrySelectedTeam1 || WasHats != AWE_trueGlobal.hatSelectedTeam1 || WasEyes != AWE_trueGlobal.eyeSelectedTeam1) {

            WasCntry = AWE_trueGlobal.CountrySelectedTeam1;
            WasHats = AWE_trueGlobal.hatSelectedTeam1;
            WasEyes = AWE_trueGlobal.eyeSelectedTeam1;

            // FormChanged is shown, its texture colour is restored to OriginalColor, and it is
            // hidden again within the same call.
            FormChanged.SetVisible(true);

            FormChanged.gameObject.GetComponent<GUITexture>().color = FormChanged.OriginalColor;
            FormChanged.SetVisible(false);

        }

        // With no country chosen (-1), Close and its label stay hidden and all four preview
        // textures are cleared. Otherwise the preview shows the chosen country's flag, form and
        // name.
        if (AWE_trueGlobal.CountrySelectedTeam1 != -1) {
            Close.SetVisible(true);
            CloseText.SetVisible(true);
            PlayerCountry.SetVisible(true);

            PlayerCountry.TextLANG[AWE.LANG] = AWE_trueGlobal.Countries[AWE_trueGlobal.CountrySelectedTeam1];
            PlayerCountry.Refreh_Text_Lang();

            PlayerFlag.texture = StoreLink.FLAGS[AWE_trueGlobal.CountrySelectedTeam1];
            PlayerForm.texture = StoreLink.FORMS[AWE_trueGlobal.CountrySelectedTeam1];
            // A hat value of -1 means no hat, so the hat image is hidden rather than given a
            // texture.
            if (AWE_trueGlobal.hatSelectedTeam1 == -1) {
                PlayerHat.gameObject.GetComponent<AWE_gui>().SetVisible(false);
            }
            else {
                PlayerHat.gameObject.GetComponent<AWE_gui>().SetVisible(true);
                PlayerHat.texture = StoreLink.HATS[AWE_trueGlobal.hatSelectedTeam1];
            }
            // EYES is indexed one above eyeSelectedTeam1, which matches the eye button index:
            // button 0 stores -1 and shows EYES[0].
            PlayerEye.texture = StoreLink.EYES[AWE_trueGlobal.eyeSelectedTeam1 + 1];
        }
        else {
            Close.SetVisible(false);
            CloseText.SetVisible(false);
            PlayerCountry.SetVisible(false);

            PlayerFlag.texture = null;
            PlayerForm.texture = null;
            PlayerHat.texture = null;
            PlayerEye.texture = null;
        }

        // When CountryFormView is set, it overrides the flag, form and name just drawn, so a
        // clicked but unbought freemium country can be previewed. Update sets it on freemium flag
        // clicks, clears it on other flag clicks, and clears it whenever the window is hidden.
        if (AWE_trueGlobal.CountryFormView != -1) {
            PlayerForm.texture = StoreLink.FORMS[AWE_trueGlobal.CountryFormView];
            PlayerFlag.texture = StoreLink.FLAGS[AWE_trueGlobal.CountryFormView];
            PlayerCountry.TextLANG[AWE.LANG] = AWE_trueGlobal.Countries[AWE_trueGlobal.CountryFormView];
            PlayerCountry.Refreh_Text_Lang();
        }




//Flags *************************************************************

        if (AWE.Freemium) {
            for (int i = 0; i < 40; i++) {
                // Button order and country order are transposed: button i sits at row i / 8,
                // column i % 8, and maps to country column * 5 + row. For example, button 9 gives
                // 1 * 5 + 1 = 6, and button 1 gives 5.
                int TrueId = (i % 8) * 5 + (i / 8);
                if(AWE_trueGlobal.FlagStoreFreemium[TrueId]) {
                    FlagsSelectBuy[i].gameObject.GetComponent<GUITexture>().texture = OpenedFlag;
                }
                else {
                    FlagsSelectBuy[i].gameObject.GetComponent<GUITexture>().texture = ClosedFlag;
                }
            }
        }
        else {
            // In premium mode only countries 30 to 39 can be locked, so only their ten buttons are
            // redrawn here; the other 30 keep whatever texture they already had.
            for (int i = 0; i < 10; i++) {
                if(AWE_trueGlobal.FlagStorePremium[i]) {
                    // This is the inverse of the button-to-country mapping for premium slot i,
                    // which is country 30 + i. Slot 0 gives button 6, slot 5 gives button 7, and
                    // slot 1 gives button 14, which maps back to country 31.
                    FlagsSelectBuy[(i % 5) * 8 + 6 + i / 5].gameObject.GetComponent<GUITexture>().texture = OpenedFlag;
                }
                else {
                    FlagsSelectBuy[(i % 5) * 8 + 6 + i / 5].gameObject.GetComponent<GUITexture>().texture = ClosedFlag;
                }
            }
        }

//Hats *************************************************************

        for (int i = 0; i < 8; i++) {
            // HatStore and EyeStore are indexed by button index and mark owned items; owned items
            // get the opened texture.
            if(AWE_trueGlobal.HatStore[i]) {
                HatsSelectBuy[i].gameObject.GetComponent<GUITexture>().texture = OpenedDecor;
            }
            else {
                HatsSelectBuy[i].gameObject.GetComponent<GUITexture>().texture = ClosedDecor;
            }
        }

//Eyes *************************************************************

        for (int i = 0; i < 13; i++) {
            if(AWE_trueGlobal.EyeStore[i]) {
                EyesSelectBuy[i].gameObject.GetComponent<GUITexture>().texture = OpenedDecor;
            }
            else {
                EyesSelectBuy[i].gameObject.GetComponent<GUITexture>().texture = ClosedDecor;
            }
        }
    }

	/// <summary>
	/// Requires at least 61 children in a fixed order: flags at 0 to 39, hats at 40 to 47 and eyes
	/// at 48 to 60. Seeding the recorded selections here keeps the first RefillStore from treating
	/// the startup selection as a change.
	/// </summary>
	void Awake () {
        Transform MySelfChild = this.transform;

        WasCntry = AWE_trueGlobal.CountrySelectedTeam1;
        WasHats = AWE_trueGlobal.hatSelectedTeam1;
        WasEyes = AWE_trueGlobal.eyeSelectedTeam1;

        for (int i = 0; i < 8 + 40 + 13; i++) {
            if(i < 40) {
                FlagsSelectBuy[i] = MySelfChild.GetChild(i).GetComponent<AWE_guiProc_button>();
            }
            else if(i < 48) {
                HatsSelectBuy[i - 40] = MySelfChild.GetChild(i).GetComponent<AWE_guiProc_button>();
            }
            else {
                EyesSelectBuy[i - 48] = MySelfChild.GetChild(i).GetComponent<AWE_guiProc_button>();
            }
        }
	}
	

	/// <summary>
	/// Close, flags, hats, eyes and Buy are checked in that order within one frame, so pressing
	/// Close does not stop other clicks from the same frame being handled.
	/// </summary>
	void Update () {
        if(MySelf.isVisible) {
            if(Close.Action) {
                MySelf.SetVisible(false);
            }

//FLAGS Process ******************************************************

            for (int i = 0; i < 40; i++) {
                // Only the first flag button with Action set is handled; the break skips the rest
                // for this frame.
                if(FlagsSelectBuy[i].Action) {
                    HatsOpen = -1;
                    EyesOpen = -1;
                    // Cleared before the mode branch; only the freemium branch sets it again.
                    AWE_trueGlobal.CountryFormView = -1;
                    Selector.alignHorizontal = FlagsSelectBuy[i].alignHorizontal;
                    Selector.YPercentOffset = FlagsSelectBuy[i].YPercentOffset;
                    Selector.PercentWidth = FlagsSelectBuy[i].PercentWidth;
                    Selector.PercentHeight = FlagsSelectBuy[i].PercentHeight;
                    Selector.SetVisible(true);

                    if (AWE.Freemium) {
                        CntryOpen = (i % 8) * 5 + (i / 8);
                        AWE_trueGlobal.CountryFormView = CntryOpen;
                        // An owned freemium flag is selected and saved at once, leaving nothing
                        // pending. An unowned one stays in CntryOpen, and the buy controls show
                        // its price.
                        if (AWE_trueGlobal.FlagStoreFreemium[CntryOpen]) {
                            AWE_trueGlobal.CountrySelectedTeam1 = CntryOpen;
                            CntryOpen = -1;
                            BuyBtn.SetVisible(false);
                            BuyTxt.SetVisible(false);
                            BuyDescribe.SetVisible(false);
                            AWE.SAVE_int("Flag", AWE_trueGlobal.CountrySelectedTeam1);
                        }
                        else {
                            BuyBtn.SetVisible(true);
                            BuyTxt.SetVisible(true);
                            if(AWE_trueGlobal.FlagsCostFreemium[CntryOpen] > 0){
                                // The label text of button 0 is reused as the heading for every
                                // flag price. A positive cost shows as "-N$"; a cost of zero or
                                // less shows the number followed by AWE_trueGlobal.Star.
                                BuyDescribe.TextLANG[AWE.LANG] = FlagsSelectBuy[0].TextLANG[AWE.LANG] + "\n\n-" + AWE_trueGlobal.FlagsCostFreemium[CntryOpen].ToString() + "$";
                            }
                            else {
                                BuyDescribe.TextLANG[AWE.LANG] = FlagsSelectBuy[0].TextLANG[AWE.LANG] + "\n\n" + AWE_trueGlobal.FlagsCostFreemium[CntryOpen].ToString() + AWE_trueGlobal.Star;
                            }
                            
                            BuyDescribe.Refreh_Text_Lang();
                            BuyDescribe.SetVisible(true);

                        }
                    }
                    else {
                        CntryOpen = (i % 8) * 5 + (i / 8);
                        // In premium mode, countries below 30 are always selectable. From 30 up,
                        // ownership is FlagStorePremium[country - 30], and prices use the same
                        // offset.
                        if(CntryOpen < 30 || (CntryOpen >= 30 && AWE_trueGlobal.FlagStorePremium[CntryOpen - 30])) {
                            AWE_trueGlobal.CountrySelectedTeam1 = CntryOpen;
                            CntryOpen = -1;
                            BuyBtn.SetVisible(false);
                            BuyTxt.SetVisible(false);
                            BuyDescribe.SetVisible(false);
                            AWE.SAVE_int("Flag", AWE_trueGlobal.CountrySelectedTeam1);
                        }
                        else {
                            BuyBtn.SetVisible(true);
                            BuyTxt.SetVisible(true);

                            if(AWE_trueGlobal.FlagsCostPremium[CntryOpen - 30] > 0){
                                BuyDescribe.TextLANG[AWE.LANG] = FlagsSelectBuy[0].TextLANG[AWE.LANG] + "\n\n-" + AWE_trueGlobal.FlagsCostPremium[CntryOpen - 30].ToString() + "$";
                            }
                            else {
                                BuyDescribe.TextLANG[AWE.LANG] = FlagsSelectBuy[0].TextLANG[AWE.LANG] + "\n\n" + AWE_trueGlobal.FlagsCostPremium[CntryOpen - 30].ToString() + AWE_trueGlobal.Star;
                            }
                            
                            BuyDescribe.Refreh_Text_Lang();
                            BuyDescribe.SetVisible(true);
                        }
                    }

                    // Redraws after the click so the preview and the marks match the updated
                    // globals.
                    RefillStore();
                    break;
                }
            }



//HATS Process ******************************************************
            for (int i = 0; i < 8; i++) {
                if(HatsSelectBuy[i].Action) {
                    CntryOpen = -1;
                    EyesOpen = -1;
                    HatsOpen = i;
                    Selector.alignHorizontal = HatsSelectBuy[i].alignHorizontal;
                    Selector.YPercentOffset = HatsSelectBuy[i].YPercentOffset;
                    Selector.PercentWidth = HatsSelectBuy[i].PercentWidth;
                    Selector.PercentHeight = HatsSelectBuy[i].PercentHeight;
                    Selector.SetVisible(true);


                    // Unowned hats stay pending in HatsOpen and show their price instead of being
                    // selected.
                    if(AWE_trueGlobal.HatStore[HatsOpen]) {
                        // Clicking the hat already worn removes it (-1); clicking any other owned
                        // hat puts it on.
                        if(AWE_trueGlobal.hatSelectedTeam1 == HatsOpen) {
                            AWE_trueGlobal.hatSelectedTeam1 = -1;
                        }
                        else {
                            AWE_trueGlobal.hatSelectedTeam1 = HatsOpen;
                        }
                        HatsOpen = -1;

                        AWE.SAVE_int("Hat", AWE_trueGlobal.hatSelectedTeam1);

                        BuyBtn.SetVisible(false);
                        BuyTxt.SetVisible(false);
                        BuyDescribe.SetVisible(false);
                    }
                    else {
                        BuyBtn.SetVisible(true);
                        BuyTxt.SetVisible(true);

                        // Same price text rule as for flags, but with one line break instead of
                        // two.
                        if(AWE_trueGlobal.HatsCost[HatsOpen] > 0){
                            BuyDescribe.TextLANG[AWE.LANG] = HatsSelectBuy[0].TextLANG[AWE.LANG] + "\n-" + AWE_trueGlobal.HatsCost[HatsOpen].ToString() + "$";
                        }
                        else {
                            BuyDescribe.TextLANG[AWE.LANG] = HatsSelectBuy[0].TextLANG[AWE.LANG] + "\n" + AWE_trueGlobal.HatsCost[HatsOpen].ToString() + AWE_trueGlobal.Star; 
                        }
                       
                        BuyDescribe.Refreh_Text_Lang();
                        BuyDescribe.SetVisible(true);
                    }

                    RefillStore();
                    break;
                }
            }

//EYES Process ******************************************************

            for (int i = 0; i < 13; i++) {
                if(EyesSelectBuy[i].Action) {
                    CntryOpen = -1;
                    EyesOpen = i;
                    HatsOpen = -1;
                    Selector.alignHorizontal = EyesSelectBuy[i].alignHorizontal;
                    Selector.YPercentOffset = EyesSelectBuy[i].YPercentOffset;
                    Selector.PercentWidth = EyesSelectBuy[i].PercentWidth;
                    Selector.PercentHeight = EyesSelectBuy[i].PercentHeight;
                    Selector.SetVisible(true);


                    if(AWE_trueGlobal.EyeStore[EyesOpen]) {
                        // Eye selections are stored one below the button index, so button 0 stores
                        // -1. EyesCost uses the same offset, so eye button 1 reads EyesCost[0].
                        AWE_trueGlobal.eyeSelectedTeam1 = EyesOpen - 1;
                        EyesOpen = -1;

                        BuyBtn.SetVisible(false);
                        BuyTxt.SetVisible(false);
                        BuyDescribe.SetVisible(false);

                        AWE.SAVE_int("Eye", AWE_trueGlobal.eyeSelectedTeam1);
                    }
                    else {
                        BuyBtn.SetVisible(true);
                        BuyTxt.SetVisible(true);

                        if(AWE_trueGlobal.EyesCost[EyesOpen - 1] > 0){
                            BuyDescribe.TextLANG[AWE.LANG] = EyesSelectBuy[0].TextLANG[AWE.LANG] + "\n\n-" + AWE_trueGlobal.EyesCost[EyesOpen - 1].ToString() + "$";
                        }
                        else {
                            BuyDescribe.TextLANG[AWE.LANG] = EyesSelectBuy[0].TextLANG[AWE.LANG] + "\n\n" + AWE_trueGlobal.EyesCost[EyesOpen - 1].ToString() + AWE_trueGlobal.Star;
                        }


                        BuyDescribe.Refreh_Text_Lang();
                        BuyDescribe.SetVisible(true);
                    }

                    RefillStore();
                    break;
                }
            }

            // Buy charges for whichever item is pending. Each check tests the pending index before
            // calling DecreaseModeny, so no charge is attempted for a category with nothing
            // pending. The item is unlocked and selected only if that call returns true.
            if(BuyBtn.Action) {

                bool BuyItem = false;

                if (AWE.Freemium) {
                    if (CntryOpen != -1 && MapMenuLink.DecreaseModeny(AWE_trueGlobal.FlagsCostFreemium[CntryOpen])) {
                        AWE_trueGlobal.FlagStoreFreemium[CntryOpen] = true;
                        AWE_trueGlobal.CountrySelectedTeam1 = CntryOpen;
                        CntryOpen = -1;
                        BuyItem = true;
                        // Freemium flag, hat and eye purchases are reported to analytics, but
                        // premium flag purchases are not. The eye event reports the button index,
                        // one above the stored value.
                        HeroCraft.SDK.ForwardClasses.Analytics.Track("Flag", ("Country=" + AWE_trueGlobal.CountrySelectedTeam1));
                    }
                }
                else {
                    // In premium mode CntryOpen can only be pending here at 30 or more, because
                    // lower countries are selected on click. That keeps the offset index within 0
                    // to 9.
                    if (CntryOpen != -1 && MapMenuLink.DecreaseModeny(AWE_trueGlobal.FlagsCostPremium[CntryOpen - 30])) {
                        AWE_trueGlobal.FlagStorePremium[CntryOpen - 30] = true;
                        AWE_trueGlobal.CountrySelectedTeam1 = CntryOpen;
                        CntryOpen = -1;
                        BuyItem = true;
                    }
                }
                
                if(HatsOpen != -1 && MapMenuLink.DecreaseModeny(AWE_trueGlobal.HatsCost[HatsOpen])) {
                    AWE_trueGlobal.HatStore[HatsOpen] = true;
                    AWE_trueGlobal.hatSelectedTeam1 = HatsOpen;
                    HatsOpen = -1;
                    BuyItem = true;
                    HeroCraft.SDK.ForwardClasses.Analytics.Track("Head", ("Head=" + AWE_trueGlobal.hatSelectedTeam1));
                }
                if(EyesOpen != -1 && MapMenuLink.DecreaseModeny(AWE_trueGlobal.EyesCost[EyesOpen - 1])) {
                    AWE_trueGlobal.EyeStore[EyesOpen] = true;
                    AWE_trueGlobal.eyeSelectedTeam1 = EyesOpen - 1;
                    EyesOpen = -1;
                    BuyItem = true;
                    HeroCraft.SDK.ForwardClasses.Analytics.Track("Eyes", ("Eyes=" + (AWE_trueGlobal.eyeSelectedTeam1 + 1)));
                }
                // After any successful purchase the view is redrawn, the buy controls are hidden,
                // and progress is saved through A_menu_map.SAVE rather than SAVE_int.
                if(BuyItem) {
                    RefillStore();
                    BuyBtn.SetVisible(false);
                    BuyTxt.SetVisible(false);
                    BuyDescribe.SetVisible(false);

                    A_menu_map.SAVE();
                }
            }
        }
        else {
            // While the window is hidden, any previewed country is dropped every frame, so
            // reopening shows the actual selection.
            AWE_trueGlobal.CountryFormView = -1;

            // Either open button shows the window; ShowGarderobe does nothing if the window is
            // already visible.
            if(CallGarderobeMain.Action || CallGarderobeFromStore.Action) {
                ShowGarderobe();
            }
        }
	}


}
