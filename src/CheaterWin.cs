/*
 * Each frame, while the game is unpaused and Cheats is on, player one's cheat buttons move Ball to
 * one of three fixed positions.
 */
using UnityEngine;
using Enums = TeamUtility.IO;

using TeamUtility.IO;

public class CheaterWin : MonoBehaviour
{
	public GameObject Ball;
	/// <summary>
	/// Static, so setting it affects every instance; while false, all three buttons do nothing.
	/// </summary>
	public static bool Cheats = false;


	void Update ()
	{

	    if (!AWE_trueGlobal.Pause)
		{
			if(Cheats){	
					if (InputManager.GetButtonDown ("CheatGoalTeam1", Enums.PlayerID.One)) {
							Ball.transform.position = new Vector3 (-1.689f, 0.063f, 0);
					}
					if (InputManager.GetButtonDown ("CheatGoalTeam2", Enums.PlayerID.One)) {
							Ball.transform.position = new Vector3 (1.66f, 0.063f, 0);
					}
					if (InputManager.GetButtonDown ("CheatZero", Enums.PlayerID.One)) {
							Ball.transform.position = new Vector3 (0, 1, 0);
					}
		
			}
		}
	}


}
