/*
 * Sets AWE_trueGlobal.LocalMP when the QuickMatch button acts; nothing here ever clears it.
 */
using UnityEngine;

public class TestForMP : MonoBehaviour
{
	public AWE_guiProc_button QuickMatch;

	void Start ()
	{
	
	}

	void LateUpdate ()
	{
		if (QuickMatch.Action)
			AWE_trueGlobal.LocalMP = true;
	}
}
