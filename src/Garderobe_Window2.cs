/*
 * Runs the team-2 wardrobe window, where a country flag, a hat and an eye decoration are picked
 * from button grids and locked items are bought. Awake binds the first 61 child objects to the
 * three static button arrays. While the window is shown, Update polls those buttons each frame;
 * while it is hidden, Update opens it through ShowGarderobe when either call button fires.
 * Clicking an owned item writes the choice to AWE_trueGlobal and saves it, while clicking a locked
 * one records it as the pending purchase in CntryOpen, HatsOpen or EyesOpen and shows the buy
 * prompt. The buy button charges through MapMenuLink and unlocks the pending item, and RefillStore
 * redraws the preview and lock icons after each change.
 */
using UnityEngine;
using HeroCraft.SDK.ForwardClasses;

public class Garderobe_Window2 : MonoBehaviour {

	//Update data
	static private int WasCntry, WasHats, WasEyes;

	//Unity-end links
	public Store_Window StoreLink;		//Connect
	public A_menu_map MapMenuLink;		//Money Counter
	public AWE_gui FormChanged;			//Open on change

    //own links
    static private int CntryOpen = -1, HatsOpen = -1, EyesOpen = -1;              //what was choosen now
    /// <summary>
    /// Its visibility decides whether Update handles the window's buttons or only waits for a call
    /// button.
    /// </summary>
    public AWE_window MySelf;
	public AWE_guiProc_button CallGarderobeMain, CallGarderobeFromStore, Close;
	public AWE_guiProcText CloseText;
    public AWE_guiProc_button BuyBtn;
    public AWE_guiProcText BuyTxt, BuyDescribe;
    public AWE_guiProc_image Selector;
    /// <summary>
    /// The button arrays are static, so all instances share them and the last Awake to run decides
    /// which buttons they hold; their sizes 40, 8 and 13 add up to the 61 children Awake reads.
    /// </summary>
    static private AWE_guiProc_button[] FlagsSelectBuy = new AWE_guiProc_button[40];
    static private AWE_guiProc_button[] HatsSelectBuy = new AWE_guiProc_button[8];
    static private AWE_guiProc_button[] EyesSelectBuy = new AWE_guiProc_button[13];

    //GarderobeTextures
    public Texture Garderob_MacDemo;
	/// <summary>
	/// Opened textures mark owned items and Closed ones mark locked items; flags use the Flag pair,
	/// while hats and eyes share the Decor pair.
	/// </summary>
	public Texture OpenedFlag, ClosedFlag, OpenedDecor, ClosedDecor;
	public GUITexture PlayerFlag, PlayerForm, PlayerHat, PlayerEye;
	public AWE_guiProcText PlayerCountry;
	
	//------------------------------------------FUNCTIONS----------------------------------------------------
	
	public void ShowGarderobe(){
		// Showing again while already visible does nothing, so the pending purchase and the buy
		// prompt survive repeated call-button presses.
		if(!MySelf.isVisible){
			//Make visible
			MySelf.SetVisible(true);
			
			//Update
			RefillStore();
			
			//default
			Selector.SetVisible(false);
            // Clearing all three pending indexes means a buy press right after opening charges
            // nothing until a locked item is clicked.
            CntryOpen = -1;
            EyesOpen = -1;
            HatsOpen = -1;
            BuyBtn.SetVisible(false);
			BuyTxt.SetVisible(false);
			BuyDescribe.SetVisible(false);
		}
	}

	/// <summary>
	/// Redraws the preview and every lock icon from AWE_trueGlobal; it is called on open, after
	/// every grid click and after a successful buy, so the shared fields must be updated before the
	/// call.
	/// </summary>
	public void RefillStore(){
		// The Was fields hold the choice seen on the previous call (seeded in Awake), so
		// FormChanged is touched only when the selection differs from that snapshot.
		if(WasCntry!=AWE_trueGlobal.CountrySelectedTeam2 || WasHats!=AWE_trueGlobal.hatSelectedTeam2 || WasEyes!=AWE_trueGlobal.eyeSelectedTeam2){
			WasCntry = AWE_trueGlobal.CountrySelectedTeam2; WasHats = AWE_trueGlobal.hatSelectedTeam2; WasEyes = AWE_trueGlobal.eyeSelectedTeam2;
			FormChanged.SetVisible(true);
			// The color is reset to OriginalColor between the two SetVisible calls, leaving
			// FormChanged hidden with its original color.
			FormChanged.GetComponent<GUITexture>().color = FormChanged.OriginalColor;
			FormChanged.SetVisible(false);
        }
		
		//update myself
		if(AWE_trueGlobal.CountrySelectedTeam2 != -1){
			Close.SetVisible(true);
			CloseText.SetVisible(true);
			PlayerCountry.SetVisible(true);
			PlayerCountry.TextLANG[AWE.LANG] = AWE_trueGlobal.Countries[AWE_trueGlobal.CountrySelectedTeam2];
			PlayerCountry.Refreh_Text_Lang();
			PlayerFlag.texture = StoreLink.FLAGS[AWE_trueGlobal.CountrySelectedTeam2];
			PlayerForm.texture = StoreLink.FORMS[AWE_trueGlobal.CountrySelectedTeam2];
			// A hat value of -1 means none, so the hat image is hidden instead of being indexed.
			if(AWE_trueGlobal.hatSelectedTeam2 == -1){PlayerHat.GetComponent<AWE_gui>().SetVisible(false);}else{
				PlayerHat.GetComponent<AWE_gui>().SetVisible(true);
				PlayerHat.texture = StoreLink.HATS[AWE_trueGlobal.hatSelectedTeam2];
			}
			// Eye choices are stored one below the eye button index, so 1 is added back to pick
			// the texture; e.g. button 3 is stored as eyeSelectedTeam2 = 2 and shows EYES[3].
			PlayerEye.texture = StoreLink.EYES[AWE_trueGlobal.eyeSelectedTeam2+1];
		}
		else{
			Close.SetVisible(false);
			CloseText.SetVisible(false);
			PlayerCountry.SetVisible(false);
			PlayerFlag.texture = null;
			PlayerForm.texture = null;
			PlayerHat.texture = null;
			PlayerEye.texture = null;
		}
		// CountryFormView, set when a freemium flag is clicked, overrides only the flag, form and
		// name, so a locked country is previewed with the current hat and eye.
		if(AWE_trueGlobal.CountryFormView != -1){
			PlayerForm.texture = StoreLink.FORMS[AWE_trueGlobal.CountryFormView];
			PlayerFlag.texture = StoreLink.FLAGS[AWE_trueGlobal.CountryFormView];
			PlayerCountry.TextLANG[AWE.LANG] = AWE_trueGlobal.Countries[AWE_trueGlobal.CountryFormView];
			PlayerCountry.Refreh_Text_Lang();
		}


		//subMenu show
		if(AWE.Freemium){
			// Button i maps to country u = (i%8)*5 + i/8, which covers 0..39 once each; e.g. i=9
			// gives 1*5+1 = 6 and i=6 gives 30. Update uses the same mapping on a flag click.
			for(int i=0;i<40;i++){
				int u = (i%8)*5 + i/8;
                if(AWE_trueGlobal.FlagStoreFreemium[u]){FlagsSelectBuy[i].GetComponent<GUITexture>().texture = OpenedFlag;}else{FlagsSelectBuy[i].GetComponent<GUITexture>().texture = ClosedFlag;};	
            }
        }
        else{
            // paid
            if (AWE_trueGlobal.FlagStorePremium[0]) { FlagsSelectBuy[6].GetComponent<GUITexture>().texture = OpenedFlag; } else { FlagsSelectBuy[6].GetComponent<GUITexture>().texture = ClosedFlag; };
            // In the paid build only countries 30 to 39 can be locked; FlagStorePremium[k] belongs
            // to the button whose mapped country is 30+k, e.g. button 14 gives 6*5+1 = 31 for k =
            // 1, and the other 30 buttons keep the texture they already have.
            if (AWE_trueGlobal.FlagStorePremium[1]) { FlagsSelectBuy[14].GetComponent<GUITexture>().texture = OpenedFlag; } else { FlagsSelectBuy[14].GetComponent<GUITexture>().texture = ClosedFlag; };
            if (AWE_trueGlobal.FlagStorePremium[2]) { FlagsSelectBuy[22].GetComponent<GUITexture>().texture = OpenedFlag; } else { FlagsSelectBuy[22].GetComponent<GUITexture>().texture = ClosedFlag; };
            if (AWE_trueGlobal.FlagStorePremium[3]) { FlagsSelectBuy[30].GetComponent<GUITexture>().texture = OpenedFlag; } else { FlagsSelectBuy[30].GetComponent<GUITexture>().texture = ClosedFlag; };
            if (AWE_trueGlobal.FlagStorePremium[4]) { FlagsSelectBuy[38].GetComponent<GUITexture>().texture = OpenedFlag; } else { FlagsSelectBuy[38].GetComponent<GUITexture>().texture = ClosedFlag; };
            if (AWE_trueGlobal.FlagStorePremium[5]) { FlagsSelectBuy[7].GetComponent<GUITexture>().texture = OpenedFlag; } else { FlagsSelectBuy[7].GetComponent<GUITexture>().texture = ClosedFlag; };
            if (AWE_trueGlobal.FlagStorePremium[6]) { FlagsSelectBuy[15].GetComponent<GUITexture>().texture = OpenedFlag; } else { FlagsSelectBuy[15].GetComponent<GUITexture>().texture = ClosedFlag; };
            if (AWE_trueGlobal.FlagStorePremium[7]) { FlagsSelectBuy[23].GetComponent<GUITexture>().texture = OpenedFlag; } else { FlagsSelectBuy[23].GetComponent<GUITexture>().texture = ClosedFlag; };
            if (AWE_trueGlobal.FlagStorePremium[8]) { FlagsSelectBuy[31].GetComponent<GUITexture>().texture = OpenedFlag; } else { FlagsSelectBuy[31].GetComponent<GUITexture>().texture = ClosedFlag; };
            if (AWE_trueGlobal.FlagStorePremium[9]) { FlagsSelectBuy[39].GetComponent<GUITexture>().texture = OpenedFlag; } else { FlagsSelectBuy[39].GetComponent<GUITexture>().texture = ClosedFlag; };
        }
        // Hat and eye buttons map one to one onto HatStore and EyeStore entries, with no
        // reordering.
        for(int i=0;i<8;i++){
			if(AWE_trueGlobal.HatStore[i]){HatsSelectBuy[i].GetComponent<GUITexture>().texture= OpenedDecor;}else{HatsSelectBuy[i].GetComponent<GUITexture>().texture = ClosedDecor;}	
		}
		for(int i=0;i<13;i++){
			if(AWE_trueGlobal.EyeStore[i]){EyesSelectBuy[i].GetComponent<GUITexture>().texture= OpenedDecor;}else{EyesSelectBuy[i].GetComponent<GUITexture>().texture = ClosedDecor;}		
		}
	}

	/// <summary>
	/// Seeds the change snapshot with the current choice so the first RefillStore does not treat it
	/// as a change, then binds the buttons.
	/// </summary>
	void Awake () {
		Transform MyT = this.transform;
		//Update links
		WasCntry = AWE_trueGlobal.CountrySelectedTeam2; WasHats = AWE_trueGlobal.hatSelectedTeam2; WasEyes = AWE_trueGlobal.eyeSelectedTeam2;

		//Update store children
		for(int i=0;i<61;i++){
			// Children must be ordered flags 0-39, hats 40-47, eyes 48-60, and there must be at
			// least 61 of them, each carrying an AWE_guiProc_button.
			if(i<40){FlagsSelectBuy[i] = MyT.GetChild(i).GetComponent<AWE_guiProc_button>();}
			else if(i<48){HatsSelectBuy[i-40] = MyT.GetChild(i).GetComponent<AWE_guiProc_button>();}
			else {EyesSelectBuy[i-48] = MyT.GetChild(i).GetComponent<AWE_guiProc_button>();}
		}
	}

	void Update () {
		if(MySelf.isVisible){
			//Close garderobe
			if(Close.Action){
				MySelf.SetVisible(false);
			}

			//flag choose operations	
			for (int i = 0; i < 40; i++){
				// The break means only the first pressed flag is handled per frame; the hat and
				// eye loops below still run in the same frame.
				if (FlagsSelectBuy[i].Action){
	                    // Clearing the other pending indexes means a later buy press charges only
	                    // for this flag.
	                    HatsOpen = -1;
	                    EyesOpen = -1;
	                    AWE_trueGlobal.CountryFormView = -1;

	                // The selector highlight copies the clicked button's layout so it sits over
	                // that button.
	                Selector.alignHorizontal = FlagsSelectBuy[i].alignHorizontal;
					Selector.YPercentOffset = FlagsSelectBuy[i].YPercentOffset;
					Selector.PercentWidth = FlagsSelectBuy[i].PercentWidth; 
					Selector.PercentHeight = FlagsSelectBuy[i].PercentHeight;
					Selector.SetVisible(true);

					if(AWE.Freemium){
						// Same mapping as RefillStore; e.g. button 15 gives 7*5+1 = 36.
						CntryOpen = i%8*5 + i/8;
						// Set before the ownership check so RefillStore previews the country even
						// when it is locked.
						AWE_trueGlobal.CountryFormView = CntryOpen;
						if(AWE_trueGlobal.FlagStoreFreemium[CntryOpen]){
							AWE_trueGlobal.CountrySelectedTeam2 = CntryOpen;
							CntryOpen = -1;
							BuyBtn.SetVisible(false);
							BuyTxt.SetVisible(false);
							BuyDescribe.SetVisible(false);
							// An owned flag is selected at once and saved under "Flag"; CntryOpen
							// goes back to -1 so the buy button has nothing to charge.
							AWE.SAVE_int("Flag",AWE_trueGlobal.CountrySelectedTeam2);
                        } else {
                            BuyBtn.SetVisible(true);
                            BuyTxt.SetVisible(true);
                            // The description is FlagsSelectBuy[0]'s text in the current language
                            // plus the price; e.g. a cost of 50 appends "\n\n-50$".
                            BuyDescribe.TextLANG[AWE.LANG] = FlagsSelectBuy[0].TextLANG[AWE.LANG] + "\n\n-" + AWE_trueGlobal.FlagsCostFreemium[CntryOpen].ToString() + "$";
                            BuyDescribe.Refreh_Text_Lang();
                            BuyDescribe.SetVisible(true);
                        }
                    }
                    else{
                        CntryOpen = i%8*5 + i/8;
                        // In the paid build countries below 30 are always available, and 30 to 39
                        // check FlagStorePremium[CntryOpen-30]; e.g. 36 checks entry 6.
                        // CountryFormView is not set on this path, so a locked paid country is not
                        // previewed.
                        if(CntryOpen < 30 || (CntryOpen >= 30 && AWE_trueGlobal.FlagStorePremium[CntryOpen-30])){
							AWE_trueGlobal.CountrySelectedTeam2 = CntryOpen;
							CntryOpen = -1;
							BuyBtn.SetVisible(false);
							BuyTxt.SetVisible(false);
							BuyDescribe.SetVisible(false);
							AWE.SAVE_int("Flag",AWE_trueGlobal.CountrySelectedTeam2);
                        }
                        else{
                            BuyBtn.SetVisible(true);
                            BuyTxt.SetVisible(true);
                            // A positive price is shown as "-N$"; zero or a negative value is
                            // shown as the number followed by AWE_trueGlobal.Star.
                            if(AWE_trueGlobal.FlagsCostPremium[CntryOpen-30]>0){
                                BuyDescribe.TextLANG[AWE.LANG] = FlagsSelectBuy[0].TextLANG[AWE.LANG] + "\n\n-" + AWE_trueGlobal.FlagsCostPremium[CntryOpen-30].ToString() + "$";
                            } else{
                                BuyDescribe.TextLANG[AWE.LANG] = FlagsSelectBuy[0].TextLANG[AWE.LANG] + "\n\n" + AWE_trueGlobal.FlagsCostPremium[CntryOpen-30].ToString() + AWE_trueGlobal.Star;
                            }
							BuyDescribe.Refreh_Text_Lang();
                            BuyDescribe.SetVisible(true);
                        }
					}
                    // RefillStore runs after the globals change so the preview and icons match the
                    // new choice.
                    RefillStore();
					break;
				}
			}
			for (int i = 0; i < 8; i++){
				if (HatsSelectBuy[i].Action){
					CntryOpen = -1;
					EyesOpen = -1;
					HatsOpen = i;
					Selector.alignHorizontal = HatsSelectBuy[i].alignHorizontal;
					Selector.YPercentOffset = HatsSelectBuy[i].YPercentOffset;
					Selector.PercentWidth = HatsSelectBuy[i].PercentWidth; 
					Selector.PercentHeight = HatsSelectBuy[i].PercentHeight;
					Selector.SetVisible(true);
					// Clicking an owned hat toggles it: the hat already worn is removed (-1), any
					// other is put on, and the result is saved under "Hat".
					if(AWE_trueGlobal.HatStore[HatsOpen]){
						if(AWE_trueGlobal.hatSelectedTeam2 == HatsOpen){
							AWE_trueGlobal.hatSelectedTeam2 = -1;
						}
						else{
							AWE_trueGlobal.hatSelectedTeam2 = HatsOpen;
						}
						HatsOpen = -1;
						AWE.SAVE_int("Hat",AWE_trueGlobal.hatSelectedTeam2);
						BuyBtn.SetVisible(false);
						BuyTxt.SetVisible(false);
						BuyDescribe.SetVisible(false);
					}
					else{
						BuyBtn.SetVisible(true);
						BuyTxt.SetVisible(true);
						if(AWE_trueGlobal.HatsCost[HatsOpen]>0){
							// Hat descriptions put one line break before the price, where flags
							// and eyes use two.
							BuyDescribe.TextLANG[AWE.LANG] = HatsSelectBuy[0].TextLANG[AWE.LANG] + "\n-" + AWE_trueGlobal.HatsCost[HatsOpen].ToString() + "$";
						}
						else{
							BuyDescribe.TextLANG[AWE.LANG] = HatsSelectBuy[0].TextLANG[AWE.LANG] + "\n" + AWE_trueGlobal.HatsCost[HatsOpen].ToString() + AWE_trueGlobal.Star;
						}
						BuyDescribe.Refreh_Text_Lang();
						BuyDescribe.SetVisible(true);
					}
					RefillStore();
					break;
				}
			}
			for (int i = 0; i < 13; i++){
				if (EyesSelectBuy[i].Action){
					CntryOpen = -1;
					EyesOpen = i;
					HatsOpen = -1;
					Selector.alignHorizontal = EyesSelectBuy[i].alignHorizontal;
					Selector.YPercentOffset = EyesSelectBuy[i].YPercentOffset;
					Selector.PercentWidth = EyesSelectBuy[i].PercentWidth; 
					Selector.PercentHeight = EyesSelectBuy[i].PercentHeight;
					Selector.SetVisible(true);
					// Owned eye button i is stored as i-1, the offset RefillStore adds back.
					if(AWE_trueGlobal.EyeStore[EyesOpen]){
						AWE_trueGlobal.eyeSelectedTeam2 = EyesOpen-1;
						EyesOpen = -1;
						BuyBtn.SetVisible(false);
						BuyTxt.SetVisible(false);
						BuyDescribe.SetVisible(false);
						AWE.SAVE_int("Eye",AWE_trueGlobal.eyeSelectedTeam2);
					}
					else{
						BuyBtn.SetVisible(true);
						BuyTxt.SetVisible(true);
						// Eye prices are indexed one below the button, like eyeSelectedTeam2; e.g.
						// button 4 reads EyesCost[3].
						if(AWE_trueGlobal.EyesCost[EyesOpen-1]>0){
							BuyDescribe.TextLANG[AWE.LANG] = EyesSelectBuy[0].TextLANG[AWE.LANG] + "\n\n-" + AWE_trueGlobal.EyesCost[EyesOpen-1].ToString() + "$";
						}
						else{
							BuyDescribe.TextLANG[AWE.LANG] = EyesSelectBuy[0].TextLANG[AWE.LANG] + "\n\n" + AWE_trueGlobal.EyesCost[EyesOpen-1].ToString() + AWE_trueGlobal.Star;
						}
						BuyDescribe.Refreh_Text_Lang();
						BuyDescribe.SetVisible(true);
					}
					RefillStore();
					break;
				}
			}

			// Each branch charges only when its pending index is set and DecreaseModeny returns
			// true; a false return leaves the item locked and the prompt shown.
			if (BuyBtn.Action){
				bool WasBuy = false;
				if(!AWE.Freemium){
                    // Paid-build flag prices are indexed by country minus 30, matching
                    // FlagStorePremium.
                    if(CntryOpen != -1 && MapMenuLink.DecreaseModeny(AWE_trueGlobal.FlagsCostPremium[CntryOpen-30])){
						AWE_trueGlobal.FlagStorePremium[CntryOpen-30] = true;
						AWE_trueGlobal.CountrySelectedTeam2 = CntryOpen;
						CntryOpen = -1;
						WasBuy = true;
					}
				} else if(CntryOpen != -1 && MapMenuLink.DecreaseModeny(AWE_trueGlobal.FlagsCostFreemium[CntryOpen])){
					AWE_trueGlobal.FlagStoreFreemium[CntryOpen] = true;
					AWE_trueGlobal.CountrySelectedTeam2 = CntryOpen;
					// Analytics events are sent for freemium flag buys and for hat and eye buys,
					// but not for paid-build flags.
					Analytics.Track("Flag", "Country=" + CntryOpen);
					CntryOpen = -1;
					WasBuy = true;
				}
				if(HatsOpen != -1 && MapMenuLink.DecreaseModeny(AWE_trueGlobal.HatsCost[HatsOpen])){
					AWE_trueGlobal.HatStore[HatsOpen] = true;
					AWE_trueGlobal.hatSelectedTeam2 = HatsOpen;
					Analytics.Track("Head", "Head=" + HatsOpen);
					HatsOpen = -1;
					WasBuy = true;
				}
				if(EyesOpen != -1 && MapMenuLink.DecreaseModeny(AWE_trueGlobal.EyesCost[EyesOpen-1])){
					AWE_trueGlobal.EyeStore[EyesOpen] = true;
					AWE_trueGlobal.eyeSelectedTeam2 = EyesOpen-1;
					Analytics.Track("Eyes", "Eyes=" + EyesOpen);
					EyesOpen = -1;
					WasBuy = true;
				}

				// After a successful buy the item is already selected, so the store is redrawn,
				// the prompt hidden and the whole state saved with A_menu_map.SAVE.
				if(WasBuy){
					RefillStore();
					BuyBtn.SetVisible(false);
					BuyTxt.SetVisible(false);
					BuyDescribe.SetVisible(false);
					A_menu_map.SAVE();
				}                
			}

		}
		else{
			//not visible
                AWE_trueGlobal.CountryFormView = -1;
			// While hidden, CountryFormView is cleared every frame, so the next open starts
			// without a stale preview.
			if(CallGarderobeMain.Action || CallGarderobeFromStore.Action){
				ShowGarderobe();
			}
		}
	}
}
