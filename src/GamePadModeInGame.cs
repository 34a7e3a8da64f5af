/*
 * Handles player one's gamepad actions during a match. Awake switches on both players and team
 * two's ability and UI objects and turns off the quick-match AI in local multiplayer. Update
 * forwards GuardChange, Camera and Pause presses to on-screen buttons through their remote flags,
 * and keeps the GamePadMode navigator running only while one of five windows is visible.
 */
using UnityEngine;
using TeamUtility.IO;


public class GamePadModeInGame : MonoBehaviour {

	/// <summary>
	/// Static, so it keeps its value across scene loads; in single play, Awake activates Player1
	/// only when this is already true.
	/// </summary>
	public static bool ActionOnGamePad = false;

	public GameObject Player1;
	public GameObject Player2;
	
	public AWE_window awew;

	public GameObject UI_multiwin;

	public GamePadMode GPM;

	public AWE_gui Pause_Restart; 

	public AWE_guiProc_button Pause;
	public AWE_guiProc_button cam;
	public AWE_guiProc_button Guard;
	public A_QuickMatchAI AQMAI;
	public GameObject AbilProcTeam2;
	public GameObject UI_ForTeam2;
	public Tutorz_inGame TIG;
	private bool BL_TutorialInGame = true;

	private bool BL_guardChange = true;

	private void Awake(){
		if (AWE_trueGlobal.GamePadMode) {
			if(AWE_trueGlobal.LocalMP){
				ActionOnGamePad = true;
				Player1.SetActive (true);
				Player2.SetActive (true);
				AQMAI.enabled = false;
				AbilProcTeam2.SetActive (true);
				UI_ForTeam2.SetActive (true);
			}else{
				if (ActionOnGamePad)
					Player1.SetActive (true);
				Player2.SetActive (false);
			}
		}
	}

	private void Update(){
		// The first key press sets TIG.Click1 and the next sets Click2 and ends tracking; a press
		// while a map point other than 0 is selected ends tracking at once.
		if (Input.anyKeyDown && BL_TutorialInGame) {
				if (A_MapPoints.PointSelected == 0) {
						if (!TIG.Click1) {
								TIG.Click1 = true;
						} else if (!TIG.Click2) {
								TIG.Click2=true;
								BL_TutorialInGame = false;
						}
				} else
						BL_TutorialInGame = false;
		}
		if (!AWE_trueGlobal.LocalMP && InputManager.GetButtonDown("GuardChange", PlayerID.One)) {
			BL_guardChange = false;
			Guard.RemoteDowned = true;
			Guard.RemoteAction = true;
		}
			if(InputManager.GetButtonDown("Camera", PlayerID.One)){
			cam.RemoteDowned = true;
			cam.RemoteAction = true;
			}
		if (InputManager.GetButtonDown ("Pause", PlayerID.One)) {
						Pause.RemoteDowned = true;
						Pause.RemoteAction = true;
				}
	
		// This test and the next are complements, so each frame the navigator ends up enabled
		// exactly when some window shows; hiding it also sets its highlight height to 0.
		if (!awew.isVisible && !UI_multiwin.activeSelf && !Pause_Restart.Visible && !GPM.AAP.WinLoseWin.isVisible && !GPM.AAP.WinLoseExtra.isVisible) {
			GPM.enabled = false;
			GPM.tempRect.PercentHeight = 0.0f;
		}
		if (awew.isVisible || UI_multiwin.activeSelf || Pause_Restart.Visible || GPM.AAP.WinLoseWin.isVisible || GPM.AAP.WinLoseExtra.isVisible) {
			GPM.enabled = true;
		}
	}
}
