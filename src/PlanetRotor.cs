using UnityEngine;

/// <summary>
/// Planet switcher of the map. The arrows step AWE_trueGlobal.PlanetSelectedInSpace round 0..3,
/// closed planets included: A_menu_map then shows planet_Locker and Play does nothing there. The
/// rotor turns so the chosen planet faces the camera.
/// </summary>
public class PlanetRotor : MonoBehaviour {

	public AWE_guiProc_button PlanetNext;
	public AWE_guiProc_button PlanetPrev;

	float RotRAD;

	void Update () {
		if (PlanetNext.Action || PlanetPrev.Action)
		{
			int p = (AWE_trueGlobal.PlanetSelectedInSpace + (PlanetNext.Action ? 1 : 3)) % 4;
			AWE_trueGlobal.PlanetSelectedInSpace = p;

			// In the campaign the selection moves to the furthest open stage of that planet
			// (stages 0-29, 30-39, 40-49, 50-59), as A_MapPoints.Awake picks it.
			if (AWE_trueGlobal.MapMenuMode == 0)
			{
				A_MapPoints.PointSelected = p == 0 ? 0 : 20 + p * 10;
				for (int i = A_MapPoints.PointSelected; i < 30 + p * 10; i++)
					if (AWE_trueGlobal.LevelsGRID[i] != 0 && AWE_trueGlobal.LevelsGRID[i] != 5)
						A_MapPoints.PointSelected = i;
				A_MapPoints.targObj = GameObject.Find("A_Levelpoint" + A_MapPoints.PointSelected);
			}
		}

		AWE.AngularFlow_RAD(ref RotRAD, AWE_trueGlobal.PlanetSelectedInSpace * AWE.PI / 2, 9, 10);
		transform.rotation = Quaternion.Euler(0, 0, RotRAD / AWE.PI * 180);
	}
}
