/*
 * When BuildMenu.GSBuild is set, GameKit is initialized with the persistent data folder and then
 * logged in.
 */
using System;
using UnityEngine;
using GSGroupSdk;

public class GSKitSDKScript : MonoBehaviour {
	private bool init = false;
	private static String AppID = "YOUR_APP_ID";
	private static String AppKey = "YOUR_APP_KEY";

	void Start () {
		if (BuildMenu.GSBuild)
		{	
			try {
				DontDestroyOnLoad (gameObject);
				String folder = Application.persistentDataPath;
				
				// If Init returns false, Login still runs, but OnApplicationQuit skips Shutdown.
				init = GameKit.Init (folder, AppID, AppKey);

				GameKit.Login();
			} catch (Exception e) {
				Debug.LogError("GS Start exception: " + e.Message);
			}
		
		} 
			else Destroy (this); 
	}
	
	void OnApplicationQuit () {
		if (init) {
			GameKit.Shutdown ();
		}
	}
}
