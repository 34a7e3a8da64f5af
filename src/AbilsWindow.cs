/*
 * Runs the ability-picking window. Each frame, Update reads the close and unlock buttons and finds
 * which ability button was clicked. A click on a locked ability only highlights it; a click on an
 * opened ability spends a point through menuMapLink.DecreaseAbil and adds charges to a slot in
 * AWE_trueGlobal.SelectedAbilsType7/SelectedAbilsCount7. RefreshAbilsTexturesAndLabels redraws
 * every button as picked, pickable or unlockable, and Update calls it after each change to slots
 * or unlocks. Each successful pick launches a spare Stack image from the clicked button toward the
 * slot's button on abilpanelLink, and the end of Update moves all visible stack images toward
 * their targets.
 */
using UnityEngine;

public class AbilsWindow : MonoBehaviour
{
	public AWE_window NoAbils;
	public AWE_window NoFreeSlots;
	public A_menu_map menuMapLink;
	public AbilsPanel abilpanelLink;
	public AWE_window AbilListWindow;
	public Texture AbilList_MacDemo;
	public Texture UnlockButton;
	public Texture PickButton;
	public Texture PickedButton;
	public AudioClip BuySound;

	/// <summary>
	/// Ability clicked this frame; Update resets it to -1 before every click scan, so it only holds
	/// a value within one frame.
	/// </summary>
	public static int ClickOnAbilIndex = -1;
	/// <summary>
	/// Index of the locked ability the player highlighted, or -1 when none.
	/// </summary>
	public static int LockedSelected = -1;
	/// <summary>
	/// Ability currently offered by the unlock button, or -1; while it is set, Update recomputes
	/// affordability every frame.
	/// </summary>
	public static int SelectToUnlock = -1;

	public AWE_guiProc_button[] AbilsListButtons;
	public AWE_guiProcText[] AbilsCostOrCount;
	public AWE_guiProc_image[] Stack;
	public AWE_gui[] StackGUI = new AWE_gui[12];
	public const int MaxStacks = 12;
	/// <summary>
	/// For each stack image, how many picks' worth of charges its slot held when the image was
	/// launched; this lifts the landing point by 0.003 per pick so that stacks pile up.
	/// </summary>
	public int[] StackPidjom = new int[12];
	public AWE_guiProc_button[] StackTarget;
	public AWE_guiProc_image SelectedAbil;
	/// <summary>
	/// Set elsewhere to close the window on the next Update as if Close had been pressed; Update
	/// clears it there.
	/// </summary>
	public static bool ReqwestClose = false;
	public AWE_guiProc_button Close;
	public AWE_guiProc_button CloseNoFrPlace;
	public AWE_guiProc_button _UNLOCK;
	public AWE_guiProcText _UnlockLabel;
	public AWE_guiProcText HintAbilName;
	public AWE_guiProcText HintAbilDesc;
	/// <summary>
	/// Lets ability-button clicks be read even when AWE.Input_OnGui[0] is false.
	/// </summary>
	public static bool submitButton;

	public void RefreshAbilsTexturesAndLabels()
	{
		for (int i = 0; i < AWE_trueGlobal.AbilsCount; i++)
		{
			if (i < AWE_trueGlobal.AbilsCount)
			{
				// Ability occupies one of the seven slots: show its per-pick charge count and the
				// picked texture. Example: abilsCountPick 10 with GradesCur[1] 3 gives 10 + 1 * 3
				// = 13.
				if (AWE_trueGlobal.SelectedAbilsType7[0] == i ||
				  AWE_trueGlobal.SelectedAbilsType7[1] == i ||
				  AWE_trueGlobal.SelectedAbilsType7[2] == i ||
				  AWE_trueGlobal.SelectedAbilsType7[3] == i ||
				  AWE_trueGlobal.SelectedAbilsType7[4] == i ||
				  AWE_trueGlobal.SelectedAbilsType7[5] == i ||
				  AWE_trueGlobal.SelectedAbilsType7[6] == i)
				{
					float defCount1 = AWE_trueGlobal.abilsCountPick[i];
					defCount1 += (defCount1 * 0.1f) * AWE_trueGlobal.GradesCur[1];
					AbilsCostOrCount[i].TextLANG[AWE.LANG] = Mathf.RoundToInt(defCount1).ToString();
					(AbilsCostOrCount[i]).Refreh_Text_Lang();
					AbilsListButtons[i].GetComponent<GUITexture>().texture = PickedButton;
					AbilsListButtons[i].ClickSound = null;
				}
				else
				{
					// Opened but not slotted: same rounded count, pick texture and no click sound.
					if (AWE_trueGlobal.ProfileOpenedAbilities[i])
					{
						float defCount1 = AWE_trueGlobal.abilsCountPick[i];
						defCount1 += (defCount1 * 0.1f) * AWE_trueGlobal.GradesCur[1];
						AbilsCostOrCount[i].TextLANG[AWE.LANG] = Mathf.RoundToInt(defCount1).ToString();
						(AbilsCostOrCount[i]).Refreh_Text_Lang();
						AbilsListButtons[i].GetComponent<GUITexture>().texture = PickButton;
						AbilsListButtons[i].ClickSound = null;
					}
					else
					{
						// Locked: blank label, unlock texture and the purchase sound on click.
						AbilsCostOrCount[i].TextLANG[AWE.LANG] = " ";
						(AbilsCostOrCount[i]).Refreh_Text_Lang();
						AbilsListButtons[i].GetComponent<GUITexture>().texture = UnlockButton;
						AbilsListButtons[i].ClickSound = BuySound;
					}
				}
			}
			else
			{
				if (AWE_trueGlobal.ProfileOpenedAbilities[i])
				{
					float defCount1 = AWE_trueGlobal.abilsCountPick[i];
					defCount1 += (defCount1 * 0.1f) * AWE_trueGlobal.GradesCur[1];
					AbilsCostOrCount[i].TextLANG[AWE.LANG] = Mathf.RoundToInt(defCount1).ToString();
					(AbilsCostOrCount[i]).Refreh_Text_Lang();
					AbilsListButtons[i].GetComponent<GUITexture>().texture = PickButton;
					AbilsListButtons[i].ClickSound = null;
				}
				else
				{
					AbilsCostOrCount[i].TextLANG[AWE.LANG] = " ";
					(AbilsCostOrCount[i]).Refreh_Text_Lang();
					AbilsListButtons[i].GetComponent<GUITexture>().texture = UnlockButton;
					AbilsListButtons[i].ClickSound = BuySound;
				}
			}


		}
	}

	void Awake()
	{
		// Caches the AWE_gui of each stack image, which the visibility checks in Update read;
		// Stack needs at least 12 entries.
		for (int g = 0; g < StackGUI.Length; g++) StackGUI[g] = Stack[g].GetComponent<AWE_gui>();
	}


	void Update()
	{
		// Closing clears the selection and both hints, hides every window of this screen and makes
		// the ability panel redraw its slots.
		if (Close.Action || ReqwestClose) { ReqwestClose = false; SelectedAbil.SetVisible(false); LockedSelected = -1; if (AWE.Freemium) { _UNLOCK.SetVisible(false); _UnlockLabel.SetVisible(false); SelectToUnlock = -1; } HintAbilDesc.TextLANG[AWE.LANG] = " "; HintAbilDesc.Refreh_Text_Lang(); HintAbilName.TextLANG[AWE.LANG] = " "; HintAbilName.Refreh_Text_Lang(); AbilListWindow.SetVisible(false); abilpanelLink.UpdateAbilsTexturesAndCount(); NoAbils.SetVisible(false); NoFreeSlots.SetVisible(false); }
		if (CloseNoFrPlace.Action) { NoFreeSlots.SetVisible(false); }

		//ready to buy or not
		if (SelectToUnlock != -1)
		{
			int price = AWE_trueGlobal.ProfileAbilsPrices[SelectToUnlock];
			// Affordability is only recomputed when real-money purchase is off. Positive prices
			// are paid from Money and negative ones from MoneyStars by absolute value; a price of
			// 0 matches neither, so the button stays disabled and grey.
			if (!AWE.CanBuyForReal)
			{
				bool _able = false;
				if (price > 0 && AWE_trueGlobal.Money >= price) _able = true;
				if (price < 0 && AWE_trueGlobal.MoneyStars >= Mathf.Abs(price)) _able = true;
				_UNLOCK.Enabled = _able;

				if (!_able) _UNLOCK.GetComponent<AWE_gui>().OriginalColor = Color.grey; else _UNLOCK.GetComponent<AWE_gui>().OriginalColor = new Color32(254, 111, 0, 128);
			}

			//button click
			if (_UNLOCK.Action && A_menu_map.Singletone.DecreaseModeny(price))
			{
				AWE_trueGlobal.ProfileOpenedAbilities[SelectToUnlock] = true;
				HeroCraft.SDK.ForwardClasses.Analytics.Track("Unlock_abil", "Type=" + SelectToUnlock);

				_UNLOCK.SetVisible(false); _UnlockLabel.SetVisible(false);
				// Saves the opened flag of every ability, not just the new one, under "Abil" plus
				// its index as 1 or 0.
				for (int i = 0; i < AWE_trueGlobal.AbilsCount; i++)
					if (AWE_trueGlobal.ProfileOpenedAbilities[i]) AWE.SAVE_int("Abil" + i.ToString(), 1); else AWE.SAVE_int("Abil" + i.ToString(), 0);

				// Now that the ability is opened, the hint shows its own description instead of
				// the locked text.
				HintAbilDesc.TextLANG[AWE.LANG] = AWE_trueGlobal.abilsNames[SelectToUnlock + (AWE.LANG * (AWE_trueGlobal.AbilsCount + 1))][1];
				HintAbilDesc.Refreh_Text_Lang(); SelectToUnlock = -1;
				RefreshAbilsTexturesAndLabels();
			}
		}

		ClickOnAbilIndex = -1;
		// If several buttons report Action, the last one in index order wins.
		if (AWE.Input_OnGui[0] || submitButton)
		{
			for (int i = 0; i < AWE_trueGlobal.AbilsCount; i++)
				if (AbilsListButtons[i].Action) ClickOnAbilIndex = i;
		}



		if (ClickOnAbilIndex != -1)
		{
			bool drop = false;
			// An ability that is neither in a slot nor opened is only highlighted as a locked
			// choice; this test checks all seven slots even in LocalMP.
			if (AWE_trueGlobal.SelectedAbilsType7[0] != ClickOnAbilIndex &&
			  AWE_trueGlobal.SelectedAbilsType7[1] != ClickOnAbilIndex &&
			  AWE_trueGlobal.SelectedAbilsType7[2] != ClickOnAbilIndex &&
			  AWE_trueGlobal.SelectedAbilsType7[3] != ClickOnAbilIndex &&
			  AWE_trueGlobal.SelectedAbilsType7[4] != ClickOnAbilIndex &&
			  AWE_trueGlobal.SelectedAbilsType7[5] != ClickOnAbilIndex &&
			  AWE_trueGlobal.SelectedAbilsType7[6] != ClickOnAbilIndex && !AWE_trueGlobal.ProfileOpenedAbilities[ClickOnAbilIndex] && !drop)
			{
				LockedSelected = ClickOnAbilIndex;
				SelectedAbil.alignHorizontal = AbilsListButtons[LockedSelected].alignHorizontal;
				SelectedAbil.YPercentOffset = AbilsListButtons[LockedSelected].YPercentOffset;
				SelectedAbil.SetVisible(true);
			}
			else
			{
				SelectedAbil.alignHorizontal = AbilsListButtons[ClickOnAbilIndex].alignHorizontal;
				SelectedAbil.YPercentOffset = AbilsListButtons[ClickOnAbilIndex].YPercentOffset;
				SelectedAbil.SetVisible(true);
				LockedSelected = -1;
				bool droped = false;
				int slot = -1;
				// LocalMP uses five slots, otherwise seven. If the ability sits in several slots,
				// the last one found receives the charges.
				for (int i = 0; i < (AWE_trueGlobal.LocalMP ? 5 : 7); i++)
				{
					if (AWE_trueGlobal.SelectedAbilsType7[i] == ClickOnAbilIndex)
					{
						slot = i;
					}
				}
				if (slot != -1)
				{
					// A charge is added only when DecreaseAbil returns true.
					if (menuMapLink.DecreaseAbil())
					{
						droped = true;

						float defCount1 = AWE_trueGlobal.abilsCountPick[ClickOnAbilIndex];
						defCount1 += (defCount1 * 0.1f) * AWE_trueGlobal.GradesCur[1];
						// Adds one pick's worth of charges, rounded, to the count already in that
						// slot.
						AWE_trueGlobal.SelectedAbilsCount7[slot] += Mathf.RoundToInt(defCount1);
						abilpanelLink.UpdateAbilsTexturesAndCount();

						//Stack
						for (int i = 0; i < StackGUI.Length; i++)
						{
							if (!StackGUI[i].Visible)
							{
								// Gives the number of picks now in the slot; for example, 26
								// charges at 13 per pick gives 2, which raises the stack's landing
								// point. The first hidden image is reused, and if all 12 are
								// visible no image is launched.
								StackPidjom[i] = AWE_trueGlobal.SelectedAbilsCount7[slot] / Mathf.RoundToInt(defCount1);
								Stack[i].alignHorizontal = AbilsListButtons[ClickOnAbilIndex].alignHorizontal * 1.025f;
								Stack[i].YPercentOffset = AbilsListButtons[ClickOnAbilIndex].YPercentOffset - 0.005f;
								Stack[i].alignVertical = AbilsListButtons[ClickOnAbilIndex].alignVertical;
								Stack[i].GetComponent<GUITexture>().texture = abilpanelLink.ABIL[ClickOnAbilIndex];
								Stack[i].SetVisible(true);
								StackTarget[i] = abilpanelLink.AbilBtn[slot];
								break;
							}
						}
					}
				}
				else
				{
					// For an ability not yet slotted, takes the first slot holding
					// emptySlotTexture and stops after that one placement.
					for (int i = 0; i < (AWE_trueGlobal.LocalMP ? 5 : 7); i++)
					{
						if (AWE_trueGlobal.SelectedAbilsType7[i] == AWE_trueGlobal.emptySlotTexture)
						{
							if (menuMapLink.DecreaseAbil())
							{
								droped = true;

								AWE_trueGlobal.SelectedAbilsType7[i] = ClickOnAbilIndex;
								float defCount1 = AWE_trueGlobal.abilsCountPick[ClickOnAbilIndex];
								defCount1 += (defCount1 * 0.1f) * AWE_trueGlobal.GradesCur[1];
								AWE_trueGlobal.SelectedAbilsCount7[i] = Mathf.RoundToInt(defCount1);
								abilpanelLink.UpdateAbilsTexturesAndCount();
								for (int g = 0; g < StackGUI.Length; g++)
								{
									if (!StackGUI[g].Visible)
									{
										StackPidjom[g] = AWE_trueGlobal.SelectedAbilsCount7[i] / Mathf.RoundToInt(defCount1);
										Stack[g].alignHorizontal = AbilsListButtons[ClickOnAbilIndex].alignHorizontal * 1.025f;
										Stack[g].YPercentOffset = AbilsListButtons[ClickOnAbilIndex].YPercentOffset - 0.005f;
										Stack[g].alignVertical = AbilsListButtons[ClickOnAbilIndex].alignVertical;
										Stack[g].GetComponent<GUITexture>().texture = abilpanelLink.ABIL[ClickOnAbilIndex];
										Stack[g].SetVisible(true);
										StackTarget[g] = abilpanelLink.AbilBtn[i];
										break;
									}
								}
								break;
							}
						}
					}
				}

				// If neither path placed charges while ability points remain, no slot was free;
				// LocalMP signals this through ChangeSecondUI instead of opening the window.
				if (!droped && AWE_trueGlobal.CurrentAbilPoints != 0)
				{
					if (!AWE_trueGlobal.LocalMP)
						NoFreeSlots.SetVisible(true);
					else
						ChangeSecondUI.HintPlayer11 = true;
				}

				RefreshAbilsTexturesAndLabels();
			}

			// abilsNames holds AbilsCount+1 rows per language, with row = index +
			// LANG*(AbilsCount+1); column 0 is the name and column 1 the description. Example:
			// AbilsCount 20, LANG 1 and ability 3 give row 24.
			HintAbilName.TextLANG[AWE.LANG] = AWE_trueGlobal.abilsNames[ClickOnAbilIndex + (AWE.LANG * (AWE_trueGlobal.AbilsCount + 1))][0];
			HintAbilName.Refreh_Text_Lang();
			if (AWE_trueGlobal.ProfileOpenedAbilities[ClickOnAbilIndex] || drop)
			{
				HintAbilDesc.TextLANG[AWE.LANG] = AWE_trueGlobal.abilsNames[ClickOnAbilIndex + (AWE.LANG * (AWE_trueGlobal.AbilsCount + 1))][1];
				HintAbilDesc.Refreh_Text_Lang();
				if (AWE.Freemium) { _UNLOCK.SetVisible(false); _UnlockLabel.SetVisible(false); SelectToUnlock = -1; }
			}
			else
			{
				// Locked abilities use the extra last row of their language block as a template
				// description.
				HintAbilDesc.TextLANG[AWE.LANG] = AWE_trueGlobal.abilsNames[AWE_trueGlobal.AbilsCount + (AWE.LANG * (AWE_trueGlobal.AbilsCount + 1))][1];
				int unlockLevel = -1;
				// The unlock level is the 1-based number of the first of 60 TournamentAbils rows
				// that lists this ability among its five entries.
				for (int t = 0; t < 60; t++)
				{
					if (ClickOnAbilIndex == AWE_trueGlobal.TournamentAbils[t][0]) { unlockLevel = t + 1; break; }
					if (ClickOnAbilIndex == AWE_trueGlobal.TournamentAbils[t][1]) { unlockLevel = t + 1; break; }
					if (ClickOnAbilIndex == AWE_trueGlobal.TournamentAbils[t][2]) { unlockLevel = t + 1; break; }
					if (ClickOnAbilIndex == AWE_trueGlobal.TournamentAbils[t][3]) { unlockLevel = t + 1; break; }
					if (ClickOnAbilIndex == AWE_trueGlobal.TournamentAbils[t][4]) { unlockLevel = t + 1; break; }
				}

				// These four indices show level 7 whenever FreemiumOptions is off, overriding the
				// lookup.
				if (ClickOnAbilIndex == 16 || ClickOnAbilIndex == 18 || ClickOnAbilIndex == 19 || ClickOnAbilIndex == 20)
				{ if (!AWE_trueGlobal.FreemiumOptions) unlockLevel = 7; }
				if (unlockLevel != -1)
				{
					// The template's "99" becomes the level. Without FreemiumOptions everything
					// from "~" on is cut; otherwise "~" becomes a line break. The text is
					// refreshed only when a level was found.
					HintAbilDesc.TextLANG[AWE.LANG] = HintAbilDesc.TextLANG[AWE.LANG].Replace("99", unlockLevel.ToString());
					if (!AWE_trueGlobal.FreemiumOptions)
						HintAbilDesc.TextLANG[AWE.LANG] = HintAbilDesc.TextLANG[AWE.LANG].Substring(0, HintAbilDesc.TextLANG[AWE.LANG].IndexOf("~"));
					HintAbilDesc.TextLANG[AWE.LANG] = HintAbilDesc.TextLANG[AWE.LANG].Replace("~", "\n");

					HintAbilDesc.Refreh_Text_Lang();
				}

				// Arms the unlock button for this ability and appends its absolute price directly
				// to the GUIText: "$" for positive prices, the star for zero or negative ones.
				if (AWE.Freemium && AWE_trueGlobal.FreemiumOptions)
				{
					_UNLOCK.SetVisible(true); _UnlockLabel.SetVisible(true);
					SelectToUnlock = ClickOnAbilIndex;
					int price = AWE_trueGlobal.ProfileAbilsPrices[SelectToUnlock];
					if (price > 0)
						HintAbilDesc.GetComponent<GUIText>().text =
						  HintAbilDesc.GetComponent<GUIText>().text + Mathf.Abs(price).ToString() + "$";
					else
						HintAbilDesc.GetComponent<GUIText>().text =
						  HintAbilDesc.GetComponent<GUIText>().text + Mathf.Abs(price).ToString() + AWE_trueGlobal.Star;
				}

			}
		}


		//always

		for (int i = 0; i < StackGUI.Length; i++)
		{
			// Each frame, every stack image with nonzero alpha is moved by AWE.Flow and then
			// AWE.Fade toward its target slot button. It lands 0.003 higher per stored pick, minus
			// 0.005.
			if (StackGUI[i].GetComponent<GUITexture>().color.a != 0)
			{
				AWE.Flow(ref Stack[i].alignHorizontal, StackTarget[i].alignHorizontal, 1, 2);
				AWE.Fade(ref Stack[i].alignHorizontal, StackTarget[i].alignHorizontal, 0.07f);
				AWE.Flow(ref Stack[i].YPercentOffset, StackTarget[i].YPercentOffset + (StackPidjom[i] * 0.003f) - 0.005f, 2, 3);
				AWE.Fade(ref Stack[i].YPercentOffset, StackTarget[i].YPercentOffset + (StackPidjom[i] * 0.003f) - 0.005f, 0.07f);
				AWE.Flow(ref Stack[i].alignVertical, StackTarget[i].alignVertical, 2, 3);
				AWE.Fade(ref Stack[i].alignVertical, StackTarget[i].alignVertical, 0.07f);
			}
		}

	}
}
