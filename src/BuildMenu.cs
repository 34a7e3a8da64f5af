/*
 * Awake copies the inspector build switches into static and global flags, so they are already set
 * when other scripts' Start methods run.
 */
using UnityEngine;

public class BuildMenu : MonoBehaviour {

	public static bool UnlockMPQM;
	public static bool GSBuild;

	public bool GSKit;
	public bool ChangeUI;
	public bool GamePadModeBuild;
	public bool Fremium;

	public bool UnlockMultiPlayerQuickMatch;

	void Awake () {

		UnlockMPQM = UnlockMultiPlayerQuickMatch;

		GSBuild = GSKit;
		AWE_trueGlobal.GamePadMode = GamePadModeBuild;
		GamePadMode.ChangeUI = ChangeUI;
		AWE_trueGlobal.FreemiumOptions = Fremium;

	}

}
