/*
 * Shows GO_text only in game pad mode. In each late update it hides the text while the pause
 * button's State is true and shows it otherwise.
 */
using UnityEngine;

public class NewTutPause : MonoBehaviour
{
	public AWE_guiProc_button AWEGPB_Pause;
	public GameObject GO_text;

	void Start ()
	{
		if (!AWE_trueGlobal.GamePadMode)
			GO_text.SetActive (false);
	}
	
	void LateUpdate ()
	{
		if (AWE_trueGlobal.GamePadMode) {
			if (AWEGPB_Pause.State)
				GO_text.SetActive (false);
			else
				GO_text.SetActive (true);
		}
	}
}
