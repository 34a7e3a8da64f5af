/*
 * In gamepad mode, holding player one's Submit or Start while the sibling AWE_guiProc_button
 * reports Action or RemoteAction sets the shared ActionOnGamePad flag.
 */
using UnityEngine;
using TeamUtility.IO;

public class ActionGPM : MonoBehaviour {

	private AWE_guiProc_button StartButton;

	// Use this for initialization
	void Start () {
	
		StartButton = GetComponent<AWE_guiProc_button>();

	}
	
	void FixedUpdate () {

		if(AWE_trueGlobal.GamePadMode){

			if(StartButton.Action || StartButton.RemoteAction){

				if((InputManager.GetButton("Submit",PlayerID.One)) || (InputManager.GetButton("Start",PlayerID.One))){
					GamePadModeInGame.ActionOnGamePad = true;
				}
			}
		}
	
	}
}
