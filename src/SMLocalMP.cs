/*
 * At start, enables the four second-player objects when AWE_trueGlobal.LocalMP is set and disables
 * them otherwise; later changes to the flag are not followed.
 */
using UnityEngine;

public class SMLocalMP : MonoBehaviour
{
	public GameObject GPMP2;
	public GameObject SelP2;
	public GameObject AbilPanelP2;
	public GameObject AbilWinP2;
	
	void Start ()
	{
		GPMP2.SetActive (AWE_trueGlobal.LocalMP);
		SelP2.SetActive (AWE_trueGlobal.LocalMP);
		AbilPanelP2.SetActive (AWE_trueGlobal.LocalMP);
		AbilWinP2.SetActive (AWE_trueGlobal.LocalMP);
	}
}
