/*
 * In game pad mode, shows the localized timer label followed by ChangeControllers.TimerText while
 * no controllers are counted, and hides it otherwise. Outside pad mode the object destroys itself
 * at start.
 */
using UnityEngine;

public class TimerControllers : MonoBehaviour
{
	public AWE_guiProcText TimerText;
	public GUIText TimerTextGui;

	void Start ()
	{
		if (!AWE_trueGlobal.GamePadMode)
			Destroy (this.gameObject);

		TimerTextGui = GetComponent <GUIText> ();
	}

	void Update ()
	{
		if (AWE_trueGlobal.GamePadMode) {
			if (ChangeControllers.CountControllers == 0) {
				TimerTextGui.enabled = true;
				TimerTextGui.text = TimerText.TextLANG [AWE.LANG] + " " + ChangeControllers.TimerText.ToString ();
			} else {
				TimerTextGui.enabled = false;
			}
		}
	}
}
