/*
 * Runs the map-menu tutorial. Each LateUpdate reads the selected map point from
 * A_MapPoints.PointSelected. If no monetization window is open, it first enables every menu window
 * and button, then lets the branch for that point switch most of them off again, pick a trainer
 * overlay index in A_menu_map.TrenerOverlay and place a pulsing arrow and shadow. Progress through
 * each point's steps is kept in the ClickAnywhere flags, which tap releases set, and in global
 * game state such as ability points and filled slots. The tap prompt, arrow and shadow are applied
 * only at the end of the pass, from the Reqire flags gathered during it.
 */
using UnityEngine;

public class Tutorz : MonoBehaviour
{
 
	/// <summary>
	/// Public static request for the arrow at the store position; it is read only when the selected
	/// point is not 0, 1, 29 or 6. Each pass that runs the tutorial clears it at the end, so a
	/// request lasts one frame and must be repeated every frame to keep the arrow up.
	/// </summary>
	public static bool ArrowOnStore=false;
	
	/// <summary>
	/// Overwritten from A_MapPoints.PointSelected at the start of every LateUpdate, so it always
	/// reflects the current frame's point.
	/// </summary>
	int pointmap=0; 
	/// <summary>
	/// Phase of the arrow's alpha pulse, advanced by 15 per second of frame time and wrapped back
	/// by AWE.PI2 whenever it passes it.
	/// </summary>
	float Mercannja;
 
public AWE_guiProc_button MusicMute;
	
public AWE_guiProc_image Trener;
public AWE_guiProcText Trener_text;

public AWE_guiProcText TapAnywhere;
public AWE_guiProc_image TapAnywhereBG;
/// <summary>
/// Fetched from TapAnywhereBG in Awake; its Visible flag is checked before the tap prompt is
/// switched on.
/// </summary>
AWE_gui TapAnywhereBGgui;
/// <summary>
/// IsVisibleTap caches what the tap prompt was last set to, while ReqireTap is what the current
/// pass wants; comparing them limits SetVisible calls to frames where the wanted state changes.
/// </summary>
bool IsVisibleTap;
bool ReqireTap;

/// <summary>
/// Set the first time the achievements window is seen open while point 6 is selected; after that
/// the point-6 hint stays off until Awake runs again.
/// </summary>
bool OnceOpenedAchives;

public AWE_guiProc_image Arrow;
public AWE_guiProc_image Shadow;
	
/// <summary>
/// Rebuilt every pass: cleared at its start, raised by whichever branch wants the arrow or shadow,
/// and applied with SetVisible at the end.
/// </summary>
bool ReqireArrow;
bool ReqireShadow;

public PlanetRotor PR;

public AWE_window Monetization;
public AWE_window MonetizationFreemium;

	public AWE_window Win_AbilList;
	public AWE_window Store;
	public AWE_window Garderobe;
	public AWE_window Achives;
	public AWE_window ConfirmPlanetBuy;
public AWE_window Win_AbilDownPanel;

public AWE_guiProc_button CallStore;
public AWE_guiProc_button CallGarde;
public AWE_guiProc_button CallAchives;
public AWE_guiProc_button PlayButton;
public AWE_guiProc_button CallMonetization;

public AWE_guiProc_button RandomBTN;

	public AbilsPanel LinkToPanel;

/// <summary>
/// Step flags of the point-0 sequence: the first tap sets ClickAnywhere1 and calls
/// LinkToPanel.CallRand, and the second tap sets ClickAnywhere2. Both are cleared whenever a point
/// above 0 is selected, so coming back to point 0 replays the sequence.
/// </summary>
public bool ClickAnywhere1;
		public bool ClickAnywhere2;





public AWE_guiProc_button ShieldAbilButton;
public AWE_guiProc_button MinesAbilButton;

public AWE_guiProc_button AbilsCloseButton;



/// <summary>
/// Set by a tap that is not on a GUI element during step 3 of the point-1 ability tutorial; nothing
/// in this class clears it.
/// </summary>
public bool ClickAnywhere5;

public AWE_guiProc_button DisableFirstMission;
	

	/// <summary>
	/// Caches the tap background's AWE_gui and resets the per-scene flags, then destroys the whole
	/// object when AWE_trueGlobal.MapMenuMode is not 0, so this tutorial runs only in menu mode 0.
	/// </summary>
	void Awake()
	{
		
		
		TapAnywhereBGgui = TapAnywhereBG.GetComponent<AWE_gui>();

		OnceOpenedAchives=false;
		
		ArrowOnStore=false;

		if (AWE_trueGlobal.MapMenuMode != 0) 
		{
			Destroy (this.gameObject);
		}
	}

	
	void LateUpdate  () 
	{
		
		// A tap counts only while the music mute button is neither held down nor firing its
		// action, so pressing mute does not advance any step.
		bool musicUp = !MusicMute.Downed && !MusicMute.Action;
		

			
			pointmap = A_MapPoints.PointSelected;
			
			ReqireArrow = false;
			ReqireShadow = false;
			
			// At 60 fps deltaTime is about 0.0167, so the phase grows by about 0.25 per frame.
			Mercannja += Time.deltaTime  * 15.0f;

			
			if (Mercannja > AWE.PI2) Mercannja -= AWE.PI2;
			
			
			if (pointmap != A_MapPoints.PointSelected) 
			{
				pointmap = A_MapPoints.PointSelected;
			}
			
			
			// Everything below runs only while both monetization windows are hidden. Otherwise the
			// else at the bottom only hides the arrow, and windows, buttons, shadow and tap prompt
			// keep the state the last pass gave them.
			if (!Monetization.isVisible && !MonetizationFreemium.isVisible)
			{
				
				// Default state: every window and button enabled and no tap prompt. The point
				// branches below then turn off whatever the current step must block.
				Win_AbilList.SetEnable(true);
				Store.SetEnable(true);
				Garderobe.SetEnable(true);
				Achives.SetEnable(true);
				ConfirmPlanetBuy.SetEnable(true);
				Win_AbilDownPanel.SetEnable(true);
				
				RandomBTN.Enabled = true;
				
				CallStore.Enabled = true;
				CallGarde.Enabled = true;
				CallAchives.Enabled = true;
				PlayButton.Enabled = true;
				
				ReqireTap = false;
				


			
				if (pointmap > 0) 
				{
					ClickAnywhere1 = false;
					ClickAnywhere2 = false;
				}
				
				
				// Point 0 gate: while no team-1 country is chosen (-1) or the wardrobe window is
				// open, only the wardrobe stays usable. Overlay 53 is set only while the country
				// is still unset.
				if (pointmap == 0)
				{
					if (AWE_trueGlobal.CountrySelectedTeam1 == (-1) || Garderobe.isVisible) 
					{
			
						if (AWE_trueGlobal.CountrySelectedTeam1 == (-1)) 
						{
							A_menu_map.TrenerOverlay = 53;
						} 
				
						Win_AbilList.SetEnable(false);
						Store.SetEnable(false);
						Garderobe.SetEnable(true);
						Achives.SetEnable(false);
						Win_AbilDownPanel.SetEnable(false);
				
						CallStore.Enabled = false;
						CallGarde.Enabled = false;
						CallAchives.Enabled = false;
						PlayButton.Enabled = false;
				
					} 
					else if (!Garderobe.isVisible && !Garderobe.transform.GetChild(0).gameObject.activeSelf) 
					{
						// Reached only when the wardrobe window is hidden and its first child is
						// inactive. This step shows overlay 0 and the tap prompt with every button
						// blocked; a released tap marks it done and calls LinkToPanel.CallRand.
						if (!ClickAnywhere1) 
						{
							A_menu_map.TrenerOverlay = 0;
					
							Win_AbilList.SetEnable(false);
							Store.SetEnable(false);
							Garderobe.SetEnable(false);
							Achives.SetEnable(false);
							Win_AbilDownPanel.SetEnable(false);
					
							CallStore.Enabled = false;
							CallGarde.Enabled = false;
							CallAchives.Enabled = false;
							PlayButton.Enabled = false;
					
							ReqireTap = true;
					
							if (musicUp ) 
							{
								if (AWE.Input_Up[0]  ) 
								{
									ClickAnywhere1 = true;
							
									LinkToPanel.CallRand();
							
								}
							}
						} 
				
						else if (!ClickAnywhere2) 
						{
							// Second step: overlay 54 with everything still blocked and the arrow
							// shown; the next counted tap sets ClickAnywhere2 and ends it.
							A_menu_map.TrenerOverlay = 54;
					
							Win_AbilList.SetEnable(false);
							Store.SetEnable(false);
							Garderobe.SetEnable(false);
							Achives.SetEnable(false);
							Win_AbilDownPanel.SetEnable(false);
					
							CallStore.Enabled = false;
							CallGarde.Enabled = false;
							CallAchives.Enabled = false;
							PlayButton.Enabled = false;
					
							ReqireTap = true;
					
							if (musicUp)
							{
								
								if (AWE.Input_Up[0]  ) 
								{
									ClickAnywhere2 = true;
								}
						
							}
					
							ReqireArrow = true;
							Arrow.alignHorizontal = -0.41f;
							Arrow.alignVertical = -1;
							Arrow.YPercentOffset = 0.055f;
							Arrow.PercentHeight = 0.07f;
						} 
						else 
						{
							// Final point-0 step: only the play button stays enabled, and overlay
							// 55 is shown.
							Win_AbilList.SetEnable(false);
							Store.SetEnable(false);
							Garderobe.SetEnable(false);
							Achives.SetEnable(false);
							Win_AbilDownPanel.SetEnable(false);
					
							CallStore.Enabled = false;
							CallGarde.Enabled = false;
							CallAchives.Enabled = false;
							PlayButton.Enabled = true;
					
							A_menu_map.TrenerOverlay = 55;
					
							// The arrow and shadow for this step are skipped in gamepad UI mode
							// and while AWE.NewRenderMode differs from AWE.RenderMode.
							if (!GamePadMode.ChangeUI && AWE.NewRenderMode == AWE.RenderMode) 
							{
								ReqireArrow = true;
								Arrow.alignHorizontal = 0.86f;
								Arrow.alignVertical = -1;
								Arrow.YPercentOffset = 0.11f;
								Arrow.PercentHeight = -0.07f;
						
								ReqireShadow = true;
								Shadow.alignHorizontal = 8.45f;
								Shadow.alignVertical = -1;
								Shadow.YPercentOffset = -0.32f;
							}
						}
					}
				}
				
				else if (pointmap == 1) 
				{
					
					//=====================TRAIN MINES
					if (AWE_trueGlobal.LevelsGRID[1] == 1) 
					{
						// Once LevelsGRID[1] equals 1, the DisableFirstMission button is disabled;
						// this check runs on every point-1 pass, before the ability steps.
						DisableFirstMission.Enabled = false;
					}
					
					
					
					
					// Ability tutorial for point 1, run while CurrentAbilPoints is not 0. The step
					// is derived from state each frame rather than stored, except for step 3,
					// which relies on ClickAnywhere5.
					if (AWE_trueGlobal.CurrentAbilPoints != 0)
					{
						//1-ый шаг - Отображаем указатель на доступность способностей
						if (!Win_AbilList.isVisible)
						{
							
							// Only the ability down panel stays enabled, and the random button is
							// switched off as well.
							Win_AbilList.SetEnable(false);
							Store.SetEnable(false);
							Garderobe.SetEnable(false);
							Achives.SetEnable(false);
							Win_AbilDownPanel.SetEnable(true);
					
							RandomBTN.Enabled = false;
							
							CallStore.Enabled = false;
							CallGarde.Enabled = false;
							CallAchives.Enabled = false;
							PlayButton.Enabled = false;
							
							ReqireArrow = true;
							Arrow.alignHorizontal = -0.41f;
							Arrow.alignVertical = -1;
							Arrow.YPercentOffset = 0.07f;
							Arrow.PercentHeight = 0.07f;
					
							ReqireShadow = true;
							Shadow.alignHorizontal = -3.94f;
							Shadow.alignVertical = -1;
							Shadow.YPercentOffset = -0.44f;
						} 
						
						//2-ой шаг - Задаём выбор способности Миной
						else if (AWE_trueGlobal.SelectedAbilsType7[0] == AWE_trueGlobal.emptySlotTexture)
						{
							// Chosen while the first slot of SelectedAbilsType7 still holds
							// emptySlotTexture: only the mines button is enabled, and the shield
							// button is drawn at half alpha.
							A_menu_map.TrenerOverlay = 58;
							
							Win_AbilList.SetEnable(false);
							Store.SetEnable(false);
							Garderobe.SetEnable(false);
							Achives.SetEnable(false);
							Win_AbilDownPanel.SetEnable(false);
					
							CallStore.Enabled = false;
							CallGarde.Enabled = false;
							CallAchives.Enabled = false;
							PlayButton.Enabled = false;
							
							MinesAbilButton.Enabled = true;
							
							Color tmpColor = ShieldAbilButton.GetComponent<GUITexture>().color;
							tmpColor.a = 0.5f;
							ShieldAbilButton.GetComponent<GUITexture>().color = tmpColor;
							
							ReqireArrow = true;
							
							// Screens wider than 2:1 get a different arrow x position. For
							// example, 2340x1080 gives 2.17 and uses -0.66, while 1920x1080 gives
							// 1.78 and uses -0.76.
							bool wideSCR = ((float)Screen.width/Screen.height) > 2.0f;
							
							Arrow.alignHorizontal = wideSCR?-0.66f:-0.76f;
							Arrow.alignVertical = 0;
							Arrow.YPercentOffset = 0.14f;
							Arrow.PercentHeight = -0.07f;
						}
				
				
				
				
				
				
						//3-ий шаг - Показываем гифку про то,где Труба
						else if (!ClickAnywhere5)
						{
							
							A_menu_map.TrenerOverlay = 59;
							
							Win_AbilList.SetEnable(false);
							Store.SetEnable(false);
							Garderobe.SetEnable(false);
							Achives.SetEnable(false);
							Win_AbilDownPanel.SetEnable(false);
					
							CallStore.Enabled = false;
							CallGarde.Enabled = false;
							CallAchives.Enabled = false;
							PlayButton.Enabled = false;
					
					
					
					
					
					
							ReqireTap = true;
					
							if (musicUp)
							{
								// Unlike the point-0 taps, this one is ignored when it lands on a
								// GUI element (AWE.Input_OnGui).
								if (AWE.Input_Up[0]  && !AWE.Input_OnGui[0]) 
								{
									ClickAnywhere5 = true;
								}
						
							}
							
							
							
							
							
							
							ReqireArrow = true;
							Arrow.alignHorizontal = -0.21f;
							Arrow.alignVertical = -1;
							Arrow.YPercentOffset = 0.115f;
							Arrow.PercentHeight = 0.07f;
							
						}                    
				
						//4-ый шаг - Задаём выбор способности Щитом
						else 
						{
							// Threshold for step 4. For example, OpenedAbilPoints 3 and
							// GradesCur[3] 1 give 2, or 3 when AWE.Freemium is set. At or above
							// the threshold the mines setup repeats with overlay 60; below it,
							// overlay 61 moves the player to the shield button.
							int opensum = AWE_trueGlobal.OpenedAbilPoints + AWE_trueGlobal.GradesCur[3] - 2;
							if (AWE.Freemium) opensum += 1;
							
							if (AWE_trueGlobal.CurrentAbilPoints >= opensum)
							{
								A_menu_map.TrenerOverlay = 60;
							
								Win_AbilList.SetEnable(false);
								Store.SetEnable(false);
								Garderobe.SetEnable(false);
								Achives.SetEnable(false);
								Win_AbilDownPanel.SetEnable(false);
					
								CallStore.Enabled = false;
								CallGarde.Enabled = false;
								CallAchives.Enabled = false;
								PlayButton.Enabled = false;
							
								MinesAbilButton.Enabled = true;
							
								Color tmpColor = ShieldAbilButton.GetComponent<GUITexture>().color;
								tmpColor.a = 0.5f;
								ShieldAbilButton.GetComponent<GUITexture>().color = tmpColor;
							
								ReqireArrow = true;
							
								bool wideSCR = ((float)Screen.width/Screen.height) > 2.0f;
							
								Arrow.alignHorizontal = wideSCR?-0.66f:-0.76f;
								Arrow.alignVertical = 0;
								Arrow.YPercentOffset = 0.14f;
								Arrow.PercentHeight = -0.07f;
							}
							else 
							{
								A_menu_map.TrenerOverlay = 61;
								
								Win_AbilList.SetEnable(false);
								Store.SetEnable(false);
								Garderobe.SetEnable(false);
								Achives.SetEnable(false);
								Win_AbilDownPanel.SetEnable(false);
					
								CallStore.Enabled = false;
								CallGarde.Enabled = false;
								CallAchives.Enabled = false;
								PlayButton.Enabled = false;
						
						
						
						
								// The roles swap from the mines step: mines is disabled and faded
								// to half alpha, while shield is enabled.
								MinesAbilButton.Enabled = false;
								ShieldAbilButton.Enabled = true;
								Color tmpColor = MinesAbilButton.GetComponent<GUITexture>().color;
								tmpColor.a = 0.5f;
								MinesAbilButton.GetComponent<GUITexture>().color = tmpColor;
							
						
								ReqireArrow = true;
								
								// Same aspect rule as the mines step: -0.47 above 2:1 and -0.57
								// otherwise.
								bool wideSCR = ((float)Screen.width/Screen.height) > 2.0f;
							
								Arrow.alignHorizontal = wideSCR?-0.47f:-0.57f;
								Arrow.alignVertical = 0;
								Arrow.YPercentOffset = 0.14f;
								Arrow.PercentHeight = -0.07f;
							}
						}
					} 
					
					
					//=====================TRAIN MINES END
					
					else 
					{
						// With no ability points left, an open ability list is asked to close
						// through AbilsWindow.ReqwestClose. The screen then falls back to the same
						// play-only state and overlay 55 as the last point-0 step.
						if (Win_AbilList.isVisible) 
						{
							AbilsWindow.ReqwestClose = true;
						}
						
						Win_AbilList.SetEnable(false);
						Store.SetEnable(false);
						Garderobe.SetEnable(false);
						Achives.SetEnable(false);
						Win_AbilDownPanel.SetEnable(false);
					
						CallStore.Enabled = false;
						CallGarde.Enabled = false;
						CallAchives.Enabled = false;
						PlayButton.Enabled = true;
					
						A_menu_map.TrenerOverlay = 55;
					
						if (!GamePadMode.ChangeUI && AWE.NewRenderMode == AWE.RenderMode) 
						{
							ReqireArrow = true;
							Arrow.alignHorizontal = 0.86f;
							Arrow.alignVertical = -1;
							Arrow.YPercentOffset = 0.11f;
							Arrow.PercentHeight = -0.07f;
						
							ReqireShadow = true;
							Shadow.alignHorizontal = 8.45f;
							Shadow.alignVertical = -1;
							Shadow.YPercentOffset = -0.32f;
						}
					}
				} 
				else if (pointmap == 29) 
				{
					// The point-29 arrow needs all of these: no gamepad UI, planets 1 to 3 all
					// unopened, LevelsGRID[29] above 6 and planet 0 selected in space. Even then,
					// the arrow shows only while PR.PlanetNext's AWE_gui is visible.
					if (!GamePadMode.ChangeUI && !AWE_trueGlobal.PlanetsOpen[1] && !AWE_trueGlobal.PlanetsOpen[2] && !AWE_trueGlobal.PlanetsOpen[3]  && AWE_trueGlobal.LevelsGRID[29] > 6 && AWE_trueGlobal.PlanetSelectedInSpace == 0) 
					{
						ReqireArrow = PR.PlanetNext.GetComponent<AWE_gui>().Visible;
						Arrow.alignHorizontal = 0.45f;
						Arrow.alignVertical = -1;
						Arrow.YPercentOffset = 0.12f;
						Arrow.PercentHeight = -0.07f;
					}
				} 
				
				else if (pointmap == 6) 
				{
					// Shows overlay 10 and the arrow until the achievements window has been seen
					// open once.
					if (!GamePadMode.ChangeUI && !OnceOpenedAchives) 
					{
						A_menu_map.TrenerOverlay = 10;
				
						ReqireArrow = true;
						Arrow.alignHorizontal = 0.94f;
						Arrow.alignVertical = 1;
						Arrow.YPercentOffset = -0.23f;
						Arrow.PercentHeight = -0.07f;
						
						if (Achives.isVisible) OnceOpenedAchives = true;
					}
				}
				else if (!GamePadMode.ChangeUI && ArrowOnStore) 
				{
					// Any other point shows the store arrow only on frames where ArrowOnStore was
					// set.
					ReqireArrow = true;
					Arrow.alignHorizontal = 0.94f;
					Arrow.alignVertical = 1;
					Arrow.YPercentOffset = -0.4f;
					Arrow.PercentHeight = -0.07f;
					
				}
			
				// Runs after the point branches, so an open store window overrides whatever arrow
				// position a branch chose.
				if (!GamePadMode.ChangeUI && Store.isVisible) 
				{
					ReqireArrow = true;
					Arrow.alignHorizontal = 0.86f;
					Arrow.alignVertical = -1;
					Arrow.YPercentOffset = 0.11f;
					Arrow.PercentHeight = -0.07f;
					
					Shadow.alignHorizontal = 8.45f;
					Shadow.alignVertical = -1;
					Shadow.YPercentOffset = -0.32f;
				}
			
				// Alpha is 0.4 plus a quarter of AWE.RADcos of the phase; a result of 1 gives
				// 0.65, and -1 gives 0.15.
				if(ReqireArrow) 
				{
					Color ArrowGUI = Arrow.GetComponent<GUITexture>().color;
					ArrowGUI.a = AWE.RADcos(Mercannja)  * 0.25f+0.4f;
					Arrow.GetComponent<GUITexture>().color = ArrowGUI;
				}
			
			
				
				// A counted tap release hides the tap prompt on that frame, even when a step asked
				// for it.
				if (musicUp && AWE.Input_Up[0]) ReqireTap = false;
				
				
				// The prompt text and its background are always switched together, and only when
				// the wanted state differs from the cached one.
				if (IsVisibleTap != ReqireTap) 
				{
					
					if (ReqireTap && !TapAnywhereBGgui.Visible) 
					{
						
						if (TapAnywhereBGgui.GetComponent<GUITexture>().color.a == 0)
						{
							IsVisibleTap = ReqireTap;
							TapAnywhere.SetVisible(ReqireTap);
							TapAnywhereBG.SetVisible(ReqireTap);
						} 
						else 
						{
							IsVisibleTap = ReqireTap;
							TapAnywhere.SetVisible(ReqireTap);
							TapAnywhereBG.SetVisible(ReqireTap);
						}
					} 
					else 
					{
						IsVisibleTap = ReqireTap;
						TapAnywhere.SetVisible(ReqireTap);
						TapAnywhereBG.SetVisible(ReqireTap);
					}
				}
				
				
				Arrow.SetVisible(ReqireArrow);
				Shadow.SetVisible(ReqireShadow);
				
				
				
				
				// Clearing here is what makes ArrowOnStore a one-frame request.
				ArrowOnStore = false;
			} 
			else 
			{
				// While a monetization window is open, the arrow is the only element hidden.
				Arrow.SetVisible(false);
			}
			
	}
	
	
}
