/*
 * Shows in-match tutorial hints for the map point selected when the scene loaded. Each LateUpdate
 * while AWE_trueGlobal.WinLose is 0 clears the arrow, tap and overlay requests and lets that
 * point's branch set them again. A branch may also request slow motion through
 * A_AbilProc.turnSlowMo and fix the camera while the player is told what to press. The shared tail
 * then applies the tap prompt, the pulsing arrow and the trainer box, whose text comes from
 * AWE_trueGlobal.TranerSpeech. Step progress lives in Click1, Click2, ShldSelected, GuardTurned,
 * move and the static ClickAnywhere, and points without a branch destroy the object.
 */
using UnityEngine;
using TeamUtility.IO;
using UnityEngine.UI;

public class Tutorz_inGame : MonoBehaviour
{
	int pointmap=0; 
	float Mercannja;
	
	/// <summary>
	/// Reset to true in Awake and cleared by any key press once the match has begun. When
	/// GamePadModeInGame.ActionOnGamePad is set, points 4, 5, 12 and 15 use it instead of
	/// InstrumentType.
	/// </summary>
	public static bool ClickAnywhere=true;
	
	
	public AWE_gui Trener;
	public AWE_guiProcText Trener_text;
	public Text Trener_text_test;
	
	public AWE_guiProcText TapAnywhere;
	public AWE_guiProc_image TapAnywhereBG;
	AWE_gui TapAnywhereBGgui;
	bool IsVisibleTap;
	bool ReqireTap;
	
	public AWE_guiProc_image Arrow;
	bool ReqireArrow;
	
	
	/// <summary>
	/// Index into the trainer speech table for the current frame; -1 means no trainer box. It is
	/// reset at the start of every pass.
	/// </summary>
	int TrenerOverlay = -1;

public GameObject playerAttaching;
public GameObject playerAttachingGPM;

public bool Click1;
public bool Click2;

/// <summary>
/// Set once the shield step of point 1 is finished, which stops the point-1 hints for the rest of
/// the scene.
/// </summary>
public bool ShldSelected;
/// <summary>
/// Becomes true the first time AWE_trueGlobal.Guard_team1 is seen while point 10 is selected, which
/// ends that hint.
/// </summary>
bool GuardTurned;

public AWE_guiProc_button AbilBtn1;
public AWE_guiProc_button AbilBtn2;

/// <summary>
/// Used on the gamepad path of point 0: it stays true until a move axis passes ±0.5 and is never
/// set back in this class.
/// </summary>
bool move = true;

	/// <summary>
	/// Reads the selected point once, clears the ability instrument, arrow attachment and
	/// slow-motion request, and outside menu mode 0 destroys the trainer objects and itself.
	/// </summary>
	void Awake()
	{
		ClickAnywhere=true;
		
		
		TapAnywhereBGgui = TapAnywhereBG.GetComponent<AWE_gui>();
		pointmap=A_MapPoints.PointSelected;
		ShldSelected=false;

		
		GuardTurned=false;

		A_AbilProc.InstrumentType=(-1);

		Arrow.AttachedToObject = null;
		
		AWE.SetSlowMo(1.0f,1000.0f);
		A_AbilProc.turnSlowMo = 0.0f;
		
		
		if (AWE_trueGlobal.MapMenuMode != 0) 
		{
			DestroyObject (Trener.gameObject);
			DestroyObject (Trener_text.gameObject);
			DestroyObject (Trener_text_test.gameObject);
			Destroy (this.gameObject);
		}
	}




	
	void LateUpdate  () 
	{
		if(AWE_trueGlobal.WinLose == 0)
		{
			ReqireArrow = false;
			
			// The phase advances by 15 per second and is wrapped by AWE.PI2, exactly as in the map
			// tutorial.
			Mercannja += Time.deltaTime  * 15.0f;
			
			if (Mercannja > AWE.PI2) Mercannja -= AWE.PI2;




			ReqireTap = false;
			TrenerOverlay=-1;
			if(AWE_trueGlobal.BeginMatch && Input.anyKeyDown) ClickAnywhere = false;

			if (pointmap == 0) 
			{
				

		
				// While point 0's two taps are not done and the start timer is under 1.5, the
				// camera is fixed and BeginWaitTimer is held at 0.7. This keeps the timer inside
				// the 0.1 to 1.5 window that the first step checks.
				if (A_AbilProc.BeginWaitTimer < 1.5f && !Click2) 
				{
					AWE_trueGlobal.FixedCamera = true;
					if (Click2) 
					{
						if (A_AbilProc.BeginWaitTimer > 0.2f)A_AbilProc.BeginWaitTimer = 0.01f;
					} 
					else 
					{
						A_AbilProc.BeginWaitTimer = 0.7f;
					}
				}
		
		
				if (!Click1) {
		
					// The first step runs only before the match begins; a tap released off the GUI
					// sets Click1.
					if (!AWE_trueGlobal.BeginMatch && A_AbilProc.BeginWaitTimer > 0.1f && A_AbilProc.BeginWaitTimer < 1.5f) 
					{
						
						TrenerOverlay = 65;
				
						ReqireTap = true;
				
						{
				
							ReqireArrow = true;
							Arrow.alignHorizontal = 0.845f;
							Arrow.alignVertical = -1;
							Arrow.YPercentOffset = 0.09f;
							Arrow.PercentHeight = 0.07f;
						}
				
						if (AWE.Input_Up[0]  &&
						    !AWE.Input_OnGui[0]) 
						{
							Click1 = true;
						}
					} 
				} 
				else if (!Click2) 
				{
					// Second step: overlay 66 and the tap prompt stay up until another off-GUI tap
					// sets Click2.
					TrenerOverlay = 66;
			
					ReqireTap = true;
			
					if (AWE.Input_Up[0]  &&
						!AWE.Input_OnGui[0]) 
					{
						Click2 = true;
					}
				} 
				else 
				{
			
					if (!AWE_trueGlobal.GamePadMode )
					{
					
						// Touch path: with no instrument chosen, a slow-down is requested, and
						// overlay 1 with an arrow beside AbilBtn1 appears once AWE.SlowMo drops
						// below 0.375.
						if ( A_AbilProc.InstrumentType == (-1)) 
						{
							A_AbilProc.turnSlowMo = 5.0f; 
					
							if (AWE.SlowMo < 0.375f) 
							{
								TrenerOverlay = 1;
					
								{
						
									ReqireArrow = true;
									Arrow.alignHorizontal = AbilBtn1.alignHorizontal+0.012f;
									Arrow.alignVertical = -1;
									Arrow.YPercentOffset = 0.06f;
									Arrow.PercentHeight = 0.07f;
								}
							}
						} 
						else if(AWE_trueGlobal.SelectedAbilsCount7[0] == AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[0]) 
						{
							// An instrument is chosen, but the slot-0 count still equals its value
							// at match start. Slow motion and the fixed camera are kept, and the
							// arrow is attached to playerAttaching.
							TrenerOverlay = 2;
							A_AbilProc.turnSlowMo = 5.0f; 
					
							ReqireArrow = true;
							Arrow.AttachedToObject = playerAttaching;
							
							Arrow.alignHorizontal = -0.54f;
							
							Arrow.alignVertical = -1;
							Arrow.YPercentOffset = 0.06f;
							Arrow.PercentHeight = 0.07f;

							AWE_trueGlobal.FixedCamera = true;
						} 
						else 
						{
							// Once the slot-0 count changes, the camera is freed and turnSlowMo
							// drops to 0.001. That is below 0.1, so this block runs on a single
							// frame.
							if(A_AbilProc.turnSlowMo > 0.1f)
							{
								AWE_trueGlobal.FixedCamera = false;
								A_AbilProc.turnSlowMo = 0.001f;
							}
						}
					} 
					else 
					{
				
						// Any move axis beyond ±0.5 clears move for good, switching the gamepad
						// hint from movement to the ability step.
						if( TeamUtility.IO.InputManager.GetAxis("HorizontalMove", PlayerID.One)>0.5f ||
					    	TeamUtility.IO.InputManager.GetAxis("HorizontalMove", PlayerID.One)<(-0.5f) ||
					    	TeamUtility.IO.InputManager.GetAxis("VerticalMove", PlayerID.One)>0.5f ||
					    	TeamUtility.IO.InputManager.GetAxis("VerticalMove", PlayerID.One)<(-0.5f))
					    	move = false;
					
						if(move)
						{
							A_AbilProc.turnSlowMo = 5.0f; 
						
							if (AWE.SlowMo < 0.375f) 
							{
								TrenerOverlay = 1;

							{
								
								ReqireArrow = true;
									Arrow.AttachedToObject = playerAttachingGPM;
									Arrow.alignHorizontal = -0.6f;
									Arrow.alignVertical = -1;
									Arrow.YPercentOffset = 0.06f;
									Arrow.PercentHeight = 0.04f;
									Arrow.PercentWidth = -0.04f;
							}
							}
						} 
						else if(AWE_trueGlobal.SelectedAbilsCount7[0] == AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[0]) 
						{
							TrenerOverlay = 2;
							A_AbilProc.turnSlowMo = 5.0f; 
						
							ReqireArrow = true;
							Arrow.AttachedToObject = playerAttaching;
						
							
							Arrow.alignHorizontal = -0.54f;
							Arrow.alignVertical = -1;
							Arrow.YPercentOffset = 0.06f;
							Arrow.PercentHeight = 0.07f;
							Arrow.PercentWidth = 0.07f;
							AWE_trueGlobal.FixedCamera = true;
						} 
						else 
						{
							if(A_AbilProc.turnSlowMo > 0.1f)
							{
								AWE_trueGlobal.FixedCamera = false;
								A_AbilProc.turnSlowMo = 0.001f;
							}
						}
					}
				}
			} 
			
			
			else if (pointmap == 1) 
			{
				// Point 1: until ShldSelected is set, slow motion is requested while instrument
				// slot 2 is not chosen. Overlay 62 with an arrow by AbilBtn2 appears once
				// AWE.SlowMo is under 0.375, and overlay 64 follows until the slot-1 count differs
				// from its start value.
				if (AWE_trueGlobal.BeginMatch && !ShldSelected) 
				{
					if( A_AbilProc.InstrumentSlot != 2) 
					{
						A_AbilProc.turnSlowMo = 5.0f; 
				
						if (AWE.SlowMo < 0.375f) 
						{
							TrenerOverlay = 62;
					
							{
					
								ReqireArrow = true;
								Arrow.alignHorizontal = AbilBtn2.alignHorizontal+0.012f;
								Arrow.alignVertical = -1;
								Arrow.YPercentOffset = 0.06f;
								Arrow.PercentHeight = 0.07f;
							}
						}
					} 
					else if(AWE_trueGlobal.SelectedAbilsCount7[1] == AWE_trueGlobal.SelectedAbilsCountSaveOnStart7[1]) 
					{
						TrenerOverlay = 64;
						A_AbilProc.turnSlowMo = 5.0f; 
					} 
					else 
					{
						if(A_AbilProc.turnSlowMo > 0.1f)
						{
							ShldSelected=true;
							
							A_AbilProc.turnSlowMo = 0.001f;
						}
						
					}
				}
			} 
			else if (pointmap == 4) 
			{
				if(AWE_trueGlobal.BeginMatch ) 
				{
					// With ActionOnGamePad set, the hint lasts until the first key press;
					// otherwise it lasts while no instrument is chosen.
					if (( GamePadModeInGame.ActionOnGamePad ? ClickAnywhere :  A_AbilProc.InstrumentType == (-1)) 
					    && AWE_trueGlobal.WinLose == 0) 
					{
						TrenerOverlay = 8;
						{
					
							ReqireArrow = true;
							Arrow.alignHorizontal =  -0.81f;
							Arrow.alignVertical = 1;
							Arrow.YPercentOffset = -0.12f;
							Arrow.PercentHeight = -0.07f;
					
						}
					} 
				}
			} 
			else if (pointmap == 5) 
			{
				if(AWE_trueGlobal.BeginMatch ) 
				{
					if (( GamePadModeInGame.ActionOnGamePad ? ClickAnywhere :  A_AbilProc.InstrumentType == (-1)) 
					    && AWE_trueGlobal.WinLose == 0) 
					{
						TrenerOverlay = 9;
						{
					
							ReqireArrow = true;
							Arrow.alignHorizontal = -0.81f;
							Arrow.alignVertical = 1;
							Arrow.YPercentOffset = -0.155f;
							Arrow.PercentHeight = -0.07f;
					
						}
						
					} 
				}
			} 
			else if (pointmap == 12) 
			{ 
				if (( GamePadModeInGame.ActionOnGamePad ? ClickAnywhere :  A_AbilProc.InstrumentType == (-1)) 
				    && AWE_trueGlobal.WinLose == 0) 
				{
				
					ReqireArrow = true;
					Arrow.alignHorizontal =  -0.81f;
					Arrow.alignVertical = 1;
					Arrow.YPercentOffset = -0.155f;
					Arrow.PercentHeight = -0.07f;
				
				} 
			} 
			else if (pointmap == 10) 
			{
				// Before the match begins, overlay 14 is shown; during the match only the arrow
				// appears, until the team-1 guard turns on.
				if  (!GuardTurned) 
				{
					if (AWE_trueGlobal.BeginMatch ) 
					{
						ReqireArrow = true;
						Arrow.alignHorizontal = -0.99f;
						Arrow.alignVertical = -1;
						Arrow.YPercentOffset = 0.06f;
						Arrow.PercentHeight = 0.07f;
					} 
					else 
					{
						TrenerOverlay = 14;
					}
				
					if (AWE_trueGlobal.Guard_team1) GuardTurned=true;
				}
			} 
			else if (pointmap == 15) 
			{
				if (( GamePadModeInGame.ActionOnGamePad ? ClickAnywhere :  A_AbilProc.InstrumentType == (-1)) 
				    && AWE_trueGlobal.WinLose == 0) 
				{
					TrenerOverlay = 16;
				
					ReqireArrow = true;
					Arrow.alignHorizontal =  -0.81f;
					Arrow.alignVertical = 1;
					Arrow.YPercentOffset = -0.155f;
					Arrow.PercentHeight = -0.07f;
			
				} 
			} 
			else 
			{
				// Any other point has no in-game tutorial, so the object removes itself at once.
				DestroyImmediate(this.gameObject);
			}
		
		
		
		
			
			
			
			// Any tap release hides the prompt on that frame.
			if (AWE.Input_Up[0]) ReqireTap = false;
			
			
			// The prompt text and background are switched together, and only when the wanted state
			// differs from the cached IsVisibleTap.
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
			
			
			if(ReqireArrow) 
			{
				Color ArrowColor = Arrow.GetComponent<GUITexture>().color;
				// Alpha is 0.4 plus a quarter of AWE.RADcos of the phase; a result of 1 gives
				// 0.65, and -1 gives 0.15.
				ArrowColor.a = AWE.RADcos(Mercannja)  * 0.25f+0.4f;
				Arrow.GetComponent<GUITexture>().color = ArrowColor;
			}
			
			
			Arrow.SetVisible(ReqireArrow);
			
			Trener.SetVisible(TrenerOverlay!=(-1));
			Trener_text_test.gameObject.SetActive(false);
			Trener_text.SetVisible(false);
			// For AWE.LANG 6, the text goes to the UI Text component instead of Trener_text, and
			// the box also hides during pause.
			if (AWE.LANG != 6) 
			{ 
				Trener_text.SetVisible(TrenerOverlay!=(-1));
			} 
			else 
			{ 
				Trener.SetVisible(TrenerOverlay!=(-1) && AWE_trueGlobal.WinLose==0 && !AWE_trueGlobal.Pause);
				Trener_text_test.gameObject.SetActive(TrenerOverlay!=(-1) && AWE_trueGlobal.WinLose==0 && !AWE_trueGlobal.Pause );
			}

			if(TrenerOverlay != -1)
			{
				// The speech table holds 70 entries per language; for example, overlay 65 in
				// language 2 reads entry 205.
				Trener_text.TextLANG[AWE.LANG] = AWE_trueGlobal.TranerSpeech[TrenerOverlay+AWE.LANG*70];
				Trener_text.Refreh_Text_Lang();
				Trener_text_test.text = Trener_text.TextLANG[AWE.LANG];
			}
		}
		else 
		{
			// Once WinLose is not 0, every trainer element is hidden and no hint logic runs.
			if (Trener.gameObject != null)
			{
				Trener.SetVisible(false);
			}
			Trener_text.SetVisible(false);
			Trener_text_test.gameObject.SetActive(false);
		}
	}
	
}
