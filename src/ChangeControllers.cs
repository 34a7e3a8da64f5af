/*
 * Joysticks are mapped to the player one and player two input configurations of the TeamUtility
 * InputManager, named "IM" plus a 1-based joystick slot. Start assigns the first two non-empty
 * slots. FixedUpdate recounts joysticks every physics step and reassigns on count changes outside
 * the game scene. In the game scene with gamepad local multiplayer, it collapses to one player
 * when a controller drops, counts down to quitting when none remain, and restores the saved slots
 * when two return. It also tracks the loaded scene index. ChangeControllerAfterChoose swaps the
 * two players' configurations.
 */
using UnityEngine;

using TeamUtility.IO;

public class ChangeControllers : MonoBehaviour {

	public InputManager IM;

	public static sbyte CountControllers = 0;
	/// <summary>
	/// Starts at 0, so the first FixedUpdate that sees a controller takes the "increase" branch.
	/// </summary>
	private sbyte tempCountControllers;

	private sbyte NumberControllerOFF1;
	private sbyte NumberControllerOFF2;

	public static int TimerText;
	/// <summary>
	/// Seconds left before quitting while no controller is connected; TimerText holds it rounded,
	/// e.g. 12.4 gives 12.
	/// </summary>
	private float TTime = 20f;

	public bool MainMenu;
	public bool SecondMenu;
	public bool inGame;

	public static bool NoTwoControllers;

	private bool BL_oneTime1 = true;
	private bool BL_oneTime2 = true;
	private bool BL_oneTime3 = true;
	private bool BL_oneTime4 = true;
	private bool BL_oneTime5 = true;

	void Start () {

		string[] joystickNames = Input.GetJoystickNames();
		CountControllers = 0; // count Controllers

		for(int i=0;i<joystickNames.Length;i++) // determine first name joystick
		{
			if(joystickNames[i] != string.Empty)
			{
				// Slots are 1-based in config names: names {"", "Pad"} give "IM2" for player one.
				InputManager.SetInputConfiguration("IM"+(i+1),PlayerID.One);
				GamePadMode.GamePadContrlNameP1 = "IM"+(i+1);

				for(int j=i+1;j<joystickNames.Length;j++) // determine second name joystick
				{

					if(joystickNames[j] != string.Empty)
					{

						InputManager.SetInputConfiguration("PLR2",PlayerID.Two);
						InputManager.SetInputConfiguration("IM"+(j+1),PlayerID.Two);
						GamePadMode.GamePadContrlNameP2 = "IM"+(j+1);
						break;

					}

				}

				break;

			}

		}

	}
	
	void FixedUpdate () {

		string[] joystickNames = Input.GetJoystickNames();
		CountControllers = 0;
		for(int i=0;i<joystickNames.Length;i++) 
		{
			if(joystickNames[i] != string.Empty){
				
				CountControllers ++;
			}
		}


		// When nothing is connected, tempCountControllers keeps its old value, so the count on
		// reconnect is compared with the last nonzero count.
		if(CountControllers != 0)
{

		if(tempCountControllers > CountControllers)
		{
			tempCountControllers = CountControllers;

			for(int i=0;i<joystickNames.Length;i++) 
			{
				if(!inGame){ // when off of firstController change 2 controllers
					if(joystickNames[i] != string.Empty)
					{

						InputManager.SetInputConfiguration("PLR1",PlayerID.One);

						// Read before the next line replaces player two's config, so the same
						// configuration can be put back at the end.
						string tmpController2 = InputManager.GetInputConfiguration(PlayerID.Two).name;

						InputManager.SetInputConfiguration("PLR2",PlayerID.Two);

						InputManager.SetInputConfiguration("IM"+(i+1),PlayerID.One);
						InputManager.SetInputConfiguration(tmpController2,PlayerID.Two);
						break;
					}

				}
				
			}

		}else if(tempCountControllers < CountControllers){ 

			tempCountControllers = CountControllers;



			if(!inGame){ // when on On connected second controller
				for(int i=0;i<joystickNames.Length;i++) 
				{
					

					// Skips the slot player one already uses: names {"Pad","","Pad"} with player
					// one on IM1 gives IM3 to player two.
					if("IM"+(i+1) != InputManager.GetInputConfiguration(PlayerID.One).name){
						
						if(joystickNames[i] != string.Empty){

							InputManager.SetInputConfiguration("PLR2",PlayerID.Two);
							InputManager.SetInputConfiguration("IM"+(i+1),PlayerID.Two);
							Debug.Log(InputManager.GetInputConfiguration(PlayerID.Two).name);
							
							break;
							
						}
						
					}
					
				}
			}

		}

}


		if(inGame && AWE_trueGlobal.GamePadMode && AWE_trueGlobal.LocalMP){
				
			if(CountControllers == 1){

			
				// Runs the single-controller handover once; it is re-armed only when the count
				// returns to two or more.
				if(BL_oneTime5){
					NoTwoControllers = true;
					BL_oneTime5 = false;
					
					
					
					// Finds which slot indices the players used; if no config matches, the old
					// index stays, 0 at first.
					for(int i=0;i<joystickNames.Length;i++) 
					{
						
						if(InputManager.GetInputConfiguration("IM"+(i+1)) == InputManager.GetInputConfiguration(PlayerID.One)){
							NumberControllerOFF1 = (sbyte)i;
						}
						
						if(InputManager.GetInputConfiguration("IM"+(i+1)) == InputManager.GetInputConfiguration(PlayerID.Two)){
							NumberControllerOFF2 = (sbyte)i;
						}
						
					}
					
					for(int i=0;i<joystickNames.Length;i++) 
					{
						if(joystickNames[i] != string.Empty)
						{
							InputManager.SetInputConfiguration("PLR1",PlayerID.One);
							InputManager.SetInputConfiguration("PLR2",PlayerID.Two);
							InputManager.SetInputConfiguration("IM"+(i+1),PlayerID.One);
							break;
						}
					}
					Debug.Log("3First:"+ NumberControllerOFF1 +" Second:"+ NumberControllerOFF2);
				}
					
					
			}else if(CountControllers == 0){

				// After about 20 seconds with no controller connected, the application quits.
				TTime -= Time.deltaTime;
				if(TTime <= 0){
					Application.Quit();
				}else{
					TimerText = Mathf.RoundToInt(TTime);
				}
				
					
			}else{
					
				// Puts back the slots saved at the drop; e.g. OFF1 0 and OFF2 2 give IM1 to player
				// one and IM3 to player two.
				if(NoTwoControllers){
					
					InputManager.SetInputConfiguration("PLR1",PlayerID.One);
					InputManager.SetInputConfiguration("IM"+(NumberControllerOFF1+1),PlayerID.One);
					InputManager.SetInputConfiguration("PLR2",PlayerID.Two);
					InputManager.SetInputConfiguration("IM"+(NumberControllerOFF2+1),PlayerID.Two);

					Debug.Log("First:"+ NumberControllerOFF1 +" Second:"+ NumberControllerOFF2);
						
				}
					
				NoTwoControllers = false;
				// Reset on every step with two or more controllers, so each loss of all
				// controllers starts a full 20-second countdown.
				TTime = 20;
				BL_oneTime5 = true;
					
			}
				
				
		}

		
		if(Application.loadedLevel == 1){ // MainMenu

			if(BL_oneTime2){

				BL_oneTime2 = false;
				BL_oneTime3 = true;
				BL_oneTime4 = true;

				MainMenu = true;
				SecondMenu = false;
				inGame = false;

				// Skipped in the single-controller state, so the saved menu names do not override
				// that mapping.
				if(!NoTwoControllers){

					InputManager.SetInputConfiguration("PLR1",PlayerID.One);
					InputManager.SetInputConfiguration("PLR2",PlayerID.Two);
					
					InputManager.SetInputConfiguration(GamePadMode.GamePadContrlNameP1,PlayerID.One);
					InputManager.SetInputConfiguration(GamePadMode.GamePadContrlNameP2,PlayerID.Two);
				}

			}

		}else if(Application.loadedLevel == 2){ // SecondMenu

			if(BL_oneTime3){

				BL_oneTime2 = true;
				BL_oneTime3 = false;
				BL_oneTime4 = true;
				
				MainMenu = false;
				SecondMenu = true;
				inGame = false;



			}
			
		}else if(Application.loadedLevel == 3){ // InGame

			if(BL_oneTime4){

				BL_oneTime2 = true;
				BL_oneTime3 = true;
				BL_oneTime4 = false;
				
				MainMenu = false;
				SecondMenu = false;
				inGame = true;

			}

			
		}else if(Application.loadedLevel == 0 || Application.loadedLevel == 4){ // LoadLevel

			MainMenu = false;
			SecondMenu = false;
			inGame = false;
		}

	}



/// <summary>
/// For a positive value, saves the current players' config names into GamePadMode, then swaps them.
/// Player one on IM1 and player two on IM3 become IM3 and IM1. A value of zero or below does
/// nothing.
/// </summary>
public static void ChangeControllerAfterChoose(float value){

	if(value > 0){

		GamePadMode.GamePadContrlNameP1 = TeamUtility.IO.InputManager.GetInputConfiguration(TeamUtility.IO.PlayerID.One).name; // name current player one controller from MenuScene 
		GamePadMode.GamePadContrlNameP2 = TeamUtility.IO.InputManager.GetInputConfiguration(TeamUtility.IO.PlayerID.Two).name; // name current player two controller from MenuScene 

		TeamUtility.IO.InputManager.SetInputConfiguration("PLR1",TeamUtility.IO.PlayerID.One); // set GamePad for player one in MenuController
		TeamUtility.IO.InputManager.SetInputConfiguration("PLR2",TeamUtility.IO.PlayerID.Two); // vice versa

	
		// change controls

	
		TeamUtility.IO.InputManager.SetInputConfiguration(GamePadMode.GamePadContrlNameP1,TeamUtility.IO.PlayerID.Two); // player one from menuScene set GamePad for player two
		TeamUtility.IO.InputManager.SetInputConfiguration(GamePadMode.GamePadContrlNameP2,TeamUtility.IO.PlayerID.One); // vice versa
		
	}

}








}
