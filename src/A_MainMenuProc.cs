/*
 * Runs the game's main menu: each frame, Update polls the Action flags of the menu buttons and
 * switches between the logo/play screen and the mode-selection screen. It also handles the options
 * panel, language buttons, the exit confirmation, and the start of tournament, quick match or
 * multiplayer through AWE.SetRenderMode(2). On the first frame the SDK reports itself initialized,
 * a one-time block reads configuration properties into AWE_trueGlobal, picks the language, starts
 * Google Play Games, Everyplay and banners, and registers this class's static callbacks. Those
 * callbacks then receive login, friend, per-friend data, score and product results from the SDK
 * and store them in AWE_trueGlobal, where SortFriends reorders the parallel friend arrays
 * together. PlayChosemode and the static counters here, plus AWE and AWE_trueGlobal, carry the
 * state shared between frames and callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using HeroCraft.SDK;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

public class A_MainMenuProc : MonoBehaviour
{
	/// <summary>
	/// Lower and upper bound, in the same units as AWE.wait_time_, for the random wait chosen in
	/// the Android font check near the end of Update.
	/// </summary>
	private const float min_time_ = 120f;
	private const float max_time_ = 240f;
	
	
    /// <summary>
    /// Banner source; when assigned, the one-time SDK setup in Update takes the regular and
    /// fullscreen banners from it into AWE_trueGlobal.
    /// </summary>
    public HeroCraft.SDK.Components.BanersCmp serverAd;
    
	/// <summary>
	/// True while the mode-selection screen is shown instead of the logo/play screen; Play sets it,
	/// Back clears it, and it gates the social buttons, the exit dialog and the camera target.
	/// </summary>
	static public bool PlayChosemode;
	
	private AndroidJavaClass pluginClass;
	/// <summary>
	/// Java object read from the HCFontManager class's static "font" field; it is static so the
	/// lookup survives scene reloads, and AWE_trueGlobal.HCFontInited keeps the lookup to once.
	/// </summary>
	static public AndroidJavaObject fontHC;
	
    public AWE_window LogoAndPlay;
    public AWE_window Options;
    public AWE_window OptionsPC;

    public AWE_window ExitWindow;
    public AWE_guiProc_button ExitYes;
    public AWE_guiProc_button ExitNo;

    public AudioClip ButtonSound;

    //Fullscreen
    bool WebFullScreen = false;

    public AWE_guiProc_button RestorPurchase;
    public AWE_guiProcText Restorelabel;

    public AWE_guiProc_button GameCenter;
    public AWE_guiProc_image GameCenterIcon;
    public AWE_guiProcText GameCenterLabel;
    
    public AWE_guiProc_button GPGSSign;
    public Texture GPGSSignIn;
    public Texture GPGSSignOut;

    public AWE_guiProc_button _Opt_Mute;
    public AWE_guiProc_button _Opt_Windowed;
    public AWE_guiProc_button Play;
    public AWE_guiProc_button OptionsButton;
    public AWE_guiProc_button Credits;

    public AWE_window ModeSelection;
    public AWE_guiProc_button ExitButton;
    public AWE_guiProc_button BackButton;


    public AWE_window NewsBtn;

    public AWE_window SocWin;
    public AWE_guiProc_button VKButton;
    public AWE_guiProc_button TwitterButton;
    public AWE_guiProc_button FacebookButton;
    public AWE_guiProc_button MoreGamesButton;
    public AWE_guiProc_button EveryPlayButton;
    public AWE_guiProc_button NewsActiveButton;
    public AWE_guiProc_button NewsInactiveButton;
    public AWE_guiProc_image NewsQuantity;
    public AWE_guiProcText NewsQuantityDigit;
    public AWE_guiProc_button PlayTournament;
    public AWE_guiProc_button PlayQuick;
    public AWE_guiProc_button PlayMulty;
    public AWE_guiProcText MultiplayerLabel;

    public AWE_guiProc_button Lang0;
    public AWE_guiProc_button Lang1;
    public AWE_guiProc_button Lang2;
    public AWE_guiProc_button Lang3;
    public AWE_guiProc_button Lang4;
    public AWE_guiProc_button Lang5;
    public AWE_guiProc_button Lang6;

    /// <summary>
    /// Volume step buttons; button i stands for volume 0.144 × i, so the fourth button (i = 3) sets
    /// 0.432.
    /// </summary>
    public AWE_guiProc_button[] Vol;

    /// <summary>
    /// Five resolution choices whose index matches AWE_trueGlobal.Reso_Width/Reso_Height and the
    /// saved "ResSel" value.
    /// </summary>
    public AWE_guiProc_button[] Reso = new AWE_guiProc_button[5];
    public AWE_guiProcText[] Reso_Label = new AWE_guiProcText[5];

    /// <summary>
    /// Countdown in seconds that hides the quick-match lock hint; static, so a running countdown
    /// carries over if the menu object is recreated.
    /// </summary>
    static private float HintHide1;
    /// <summary>
    /// Countdown in seconds that hides the multiplayer lock hint, handled the same way as
    /// HintHide1.
    /// </summary>
    static private float HintHide2;

    public AWE_gui LockHint_1;
    public AWE_gui LockHint_2;
	
    public AWE_gui LockHint_1_locker;
    public AWE_gui LockHint_2_locker;

    public GameObject LockHint_1_lockerLabel;
    public GameObject LockHint_2_lockerLabel;

    public AWE_guiProc_button FREEMUL_Unlock;
    public AWE_guiProc_image FREEMUL_CountBG;
    public AWE_guiProcText FREEMUL_count;
    public AWE_guiProcText FREEMUL_describePrice;
    public Texture ExitBG;
    public Texture Exit;
    public Texture noExitBG;
    public Texture ExitBG_It;
    public Texture Exit_It;


    public AWE_window BuyMoneyStars;

    /// <summary>
    /// Social-link flag string from the SDK properties; character 0 gates VK, character 1 Facebook
    /// and character 2 Twitter, with "0" hiding the button.
    /// </summary>
    public static string SSLST = string.Empty;
    /// <summary>
    /// SDK property value; "0" hides the VK, Twitter, Facebook and more-games buttons whatever
    /// SSLST says.
    /// </summary>
    public static string WAP_JAVA = string.Empty;
    public static string RATMEURL = string.Empty;

    public AWE_guiProcText[] ProductCost;
    bool changePrices = false;

    /*********************************************    
     * *******Facebook
     ********************************************/
    public static bool stoploading;
    /// <summary>
    /// Slot index zeroed when a null data reply arrives; it takes the current money counter, so it
    /// points at the next friend still waiting for a money reply.
    /// </summary>
    public static int NullUserIndex;
    /// <summary>
    /// Write index used for per-level results in ProfileGetData; unlike the per-key counters below,
    /// ProfileFriend does not reset it.
    /// </summary>
    public static int GetDataCount = 0;
    /// <summary>
    /// Count of "money" replies stored so far, which is also the slot for the next one;
    /// ProfileFriend resets it to 0 for each new friend list.
    /// </summary>
    public static int GetDataCountMoney = 0;
    public static int GetDataCountStars = 0;
    public static int GetDataCountLevels = 0;
    /*********************************************    ********************************************/

    void Awake()
    {
        #region Check Game Center authentication
        // When the platform user is already signed in on load, achievements are synced at once
        // rather than waiting for the sign-in callback in Update.
        if(Social.localUser.authenticated){
            Social.LoadAchievements (ProcessLoadedAchievements);
            Debug.Log("[GAMECENTER-----ProcessAuthentication true");
        }
        #endregion
        // Language index 5 uses its own textures for the exit panel and exit button; the language
        // buttons in Update switch these back and forth later.
        if (AWE.LANG == 5)
        {
            GameObject.Find("UI_BG_exitopt").GetComponent<GUITexture>().texture = ExitBG_It;
            ExitButton.GetComponent<GUITexture>().texture = Exit_It;
        }
        if (AWE_trueGlobal.IOSDEFINE)
        {
        }
        // Hides the fullscreen window on every menu load.
        GameObject.Find("FulScren_Wind").GetComponent<AWE_gui>().SetVisible(false);

        PlayChosemode = false;
        if (HeroCraft.SDK.Core.Initialized())
        {
           // Ads show only in freemium builds whose ads were not removed, and the fullscreen
           // banner only once RunCount is above 1; starting any game mode sets RunCount to 10, so
           // later returns to the menu show it.
           if (!AWE_trueGlobal.AdsRemoved && AWE_trueGlobal.FreemiumOptions)
            {
                if (AWE_trueGlobal.smallBanner != null)
                    AWE_trueGlobal.smallBanner.Show();
                if (AWE_trueGlobal.fullBanner != null && AWE_trueGlobal.RunCount > 1)
                {
                    AWE_trueGlobal.fullBanner.Show();
                }
            }
        }
    }

    /// <summary>
    /// Login callback registered in Update; result 0 means success, and any other result leaves the
    /// login state unchanged.
    /// </summary>
    public static void ProfileReg(int result, int network)
    {
        Debug.Log("ProfileReg !!!!!" + result + "!!!!!");

        //FB
        if (result == 0)
        {
            AWE_trueGlobal.FBLogin = true;

            // The saved "FBLogin" flag lets Play try a silent Facebook re-login on later runs.
            AWE.SAVE_int("FBLogin",1);

            if (!AWE_trueGlobal.FBFirstLogin)
            {
                AWE_trueGlobal.FBFirstLogin = true;

                AWE.SAVE_int("FirstLogin",1);
            }

            // Requests the active profile's info; the reply is expected through the friend-list
            // callback, which treats its first delivery as the player's own profile.
            HeroCraft.SDK.Natives.profileActiveProfileGetInfo(HeroCraft.SDK.ProfileManager.SocialNetworkProfiler.FB);
        }
    }
    /// <summary>
    /// Logout callback; on success it clears the in-memory and saved login flag and drops the
    /// profile and friend data, so the next delivery to ProfileFriend is again taken as the
    /// player's own info.
    /// </summary>
    public static void ProfileLogout(int result, int network)
    {
        Debug.Log("ProfileLogout !!!!!" + result + "!!!!!");

        //FB
        if (result == 0)
        {
            AWE_trueGlobal.FBLogin = false;
            AWE.SAVE_int("FBLogin", 0);

            AWE_trueGlobal.myinfo = null;
            AWE_trueGlobal.friends = null;
        }
    }

    /// <summary>
    /// The attribute lets the native side call this static method as a callback under ahead-of-time
    /// compilation; it only records whether publishing succeeded.
    /// </summary>
    [AOT.MonoPInvokeCallback(typeof(ProfileManager.NetworkResultCallback))]
    public static void ProfilePublish(int result, int network)
    {
        Debug.Log("ProfilePublish !!!!!" + result + "!!!!!");

        //FB
        if (result == 0)
        {
            AWE_trueGlobal.FBPublished = true;
        }
    }

    /// <summary>
    /// Handles two kinds of delivery. While myinfo is null, the array is stored as the player's own
    /// profile and a friend list (only friends who have the app) is requested. Later deliveries are
    /// friend lists that size the parallel per-friend arrays.
    /// </summary>
    public static void ProfileFriend(HeroCraft.SDK.SNUser[] SNfriends)
    {
        if (AWE_trueGlobal.myinfo == null)
        {
            AWE_trueGlobal.myinfo = SNfriends;
            // Reads element 0, so this branch expects a non-empty array.
            Debug.Log("[UNITY!!!-----]" + AWE_trueGlobal.myinfo[0].name);
            Debug.Log("[UNITY!!!-----]" + AWE_trueGlobal.myinfo[0].avatarUrl);
            Debug.Log("[UNITY!!!-----]" + AWE_trueGlobal.myinfo[0].id);
            HeroCraft.SDK.Natives.profileGetFriendList(HeroCraft.SDK.ProfileManager.SocialNetworkProfiler.FB, HeroCraft.SDK.ProfileManager.FriendListFilter.ONLY_WITH_APP, false, false, -1);


            // Render mode 2 is the one the game modes switch to; reloading the scene there
            // refreshes it with the new profile.
            if (AWE.RenderMode == 2)
                AWE.ReloadScene();

            return;
        }
        // An empty friend list leaves the earlier friend arrays as they were.
        if (SNfriends.Length > 0)
        {
            Debug.Log("[UNITY!!!-----FriendsLength]" + SNfriends.Length);

            // Every per-friend array gets the same length as SNfriends so that index i means the
            // same friend in each; SortFriends depends on this.
            AWE_trueGlobal.FBFriendsLevelResult = new int[SNfriends.Length][];
            AWE_trueGlobal.FBFriendsMoney = new int[SNfriends.Length];
            AWE_trueGlobal.FBFriendsStars = new int[SNfriends.Length];
            AWE_trueGlobal.FBFriendsLevels = new int[SNfriends.Length];

            // The per-key counters restart at 0 because ProfileGetData uses them as write indexes
            // into the new arrays.
            GetDataCountMoney = 0;
            GetDataCountStars = 0;
            GetDataCountLevels = 0;

            AWE_trueGlobal.friends = SNfriends;
            AWE_trueGlobal.friendsAvatar = new Texture2D[SNfriends.Length];
            for (int i = 0; i < AWE_trueGlobal.friends.Length; i++)
            {
                Debug.Log("[UNITY!!!-----]" + AWE_trueGlobal.friends[i].name);
                Debug.Log("[UNITY!!!-----]" + AWE_trueGlobal.friends[i].avatarUrl);
                Debug.Log("[UNITY!!!-----]" + AWE_trueGlobal.friends[i].id);

                // Three separate requests per friend, one key each; every reply arrives in
                // ProfileGetData and advances only its own key's counter.
                HeroCraft.SDK.ProfileManager.GetData(HeroCraft.SDK.ProfileManager.SocialNetworkProfiler.FB, AWE_trueGlobal.friends[i], new string[] { "money" });
                HeroCraft.SDK.ProfileManager.GetData(HeroCraft.SDK.ProfileManager.SocialNetworkProfiler.FB, AWE_trueGlobal.friends[i], new string[] { "levelsdone" });
                HeroCraft.SDK.ProfileManager.GetData(HeroCraft.SDK.ProfileManager.SocialNetworkProfiler.FB, AWE_trueGlobal.friends[i], new string[] { "stars" });

                // Room for 60 level results, matching the keys level_1 to level_60 read in
                // ProfileGetData.
                AWE_trueGlobal.FBFriendsLevelResult[i] = new int[60];
            }
        }
    }

    /// <summary>
    /// Bubble sort by stars, largest first: multiplying by reverse (-1) turns the "greater than"
    /// test into "smaller than", so stars 3, 7, 5 end as 7, 5, 3. Each swap moves the level
    /// results, money, stars, level count, user and avatar together so the parallel arrays stay
    /// aligned. It runs friends.Length full passes and needs every array at least that long.
    /// </summary>
    public static void SortFriends()
    {
        int reverse = -1;
        // сортировка по убыванию
        // количество звёзд
        for (int j = 0; j < AWE_trueGlobal.friends.Length; j++)
        {
            for (int i = 0; i < AWE_trueGlobal.friends.Length - 1; i++)
            {
                if (AWE_trueGlobal.FBFriendsStars[i] * reverse > AWE_trueGlobal.FBFriendsStars[i + 1] * reverse)
                {
                    int[] LRtmp = AWE_trueGlobal.FBFriendsLevelResult[i];
                    AWE_trueGlobal.FBFriendsLevelResult[i] = AWE_trueGlobal.FBFriendsLevelResult[i + 1];
                    AWE_trueGlobal.FBFriendsLevelResult[i + 1] = LRtmp;
                    int tmpm = AWE_trueGlobal.FBFriendsMoney[i];
                    AWE_trueGlobal.FBFriendsMoney[i] = AWE_trueGlobal.FBFriendsMoney[i + 1];
                    AWE_trueGlobal.FBFriendsMoney[i + 1] = tmpm;
                    int tmps = AWE_trueGlobal.FBFriendsStars[i];
                    AWE_trueGlobal.FBFriendsStars[i] = AWE_trueGlobal.FBFriendsStars[i + 1];
                    AWE_trueGlobal.FBFriendsStars[i + 1] = tmps;
                    int tmpl = AWE_trueGlobal.FBFriendsLevels[i];
                    AWE_trueGlobal.FBFriendsLevels[i] = AWE_trueGlobal.FBFriendsLevels[i + 1];
                    AWE_trueGlobal.FBFriendsLevels[i + 1] = tmpl;
                    HeroCraft.SDK.SNUser tmpu = AWE_trueGlobal.friends[i];
                    AWE_trueGlobal.friends[i] = AWE_trueGlobal.friends[i + 1];
                    AWE_trueGlobal.friends[i + 1] = tmpu;
                    Texture2D tmpa = AWE_trueGlobal.friendsAvatar[i];
                    AWE_trueGlobal.friendsAvatar[i] = AWE_trueGlobal.friendsAvatar[i + 1];
                    AWE_trueGlobal.friendsAvatar[i + 1] = tmpa;
                }
            }
        }

    }
    /// <summary>
    /// Data callback registered in Update. Each reply is stored at the next free slot of its own
    /// key's counter, so the n-th "money" reply goes into FBFriendsMoney[n-1] no matter which
    /// friend it belongs to.
    /// </summary>
    public static void ProfileGetData(Dictionary<string, byte[]> dataPare)
    {
        #region Friend data
        // A null reply zeroes every value for the slot at the money counter without advancing any
        // counter, so the next reply overwrites that same slot.
        if (dataPare == null)
        {
            NullUserIndex = GetDataCountMoney;
            AWE_trueGlobal.FBFriendsMoney[NullUserIndex] = 0;
            AWE_trueGlobal.FBFriendsLevels[NullUserIndex] = 0;
            AWE_trueGlobal.FBFriendsStars[NullUserIndex] = 0;
            for (int j = 0; j < 60; j++)
            { AWE_trueGlobal.FBFriendsLevelResult[NullUserIndex][j] = 0; }
            return;
        }

        if (dataPare.ContainsKey("money"))
        {
            byte[] val = dataPare["money"];
            // An empty byte array counts as 0; otherwise the first four bytes are read as an Int32
            // in the machine's byte order.
            AWE_trueGlobal.FBFriendsMoney[GetDataCountMoney] = (val.Length > 0) ? System.BitConverter.ToInt32(val, 0) : 0;
            GetDataCountMoney++;
        }
        if (dataPare.ContainsKey("levelsdone"))
        {
            byte[] val = dataPare["levelsdone"];
            AWE_trueGlobal.FBFriendsLevels[GetDataCountLevels] = (val.Length > 0) ? System.BitConverter.ToInt32(val, 0) : 0;
            GetDataCountLevels++;
        }
        if (dataPare.ContainsKey("stars"))
        {
            byte[] val = dataPare["stars"];
            AWE_trueGlobal.FBFriendsStars[GetDataCountStars] = (val.Length > 0) ? System.BitConverter.ToInt32(val, 0) : 0;
            GetDataCountStars++;
        }
        // Level keys run from "level_1" to "level_60" and go into indexes 0 to 59; a key whose
        // value is empty is skipped.
        for (int i = 1; i < 61; i++)
        {
            if (dataPare.ContainsKey("level_" + i))
            {
                byte[] val = dataPare["level_" + i];

                if (val.Length > 0)
                {
                    AWE_trueGlobal.FBFriendsLevelResult[GetDataCount][i - 1] = System.BitConverter.ToInt32(val, 0);
                    GetDataCount++;
                }
            }
        }
        // Loading is marked finished once as many star replies as there are friends have arrived.
        if(GetDataCountStars == AWE_trueGlobal.friends.Length)
            stoploading = true;
        #endregion
    }

    public static void SubmitScoresCB(int error, int week, int mounth, int total)
    {
        if (error == 0)
        {
            Debug.Log("!!!!!");
        }
    }

    /// <summary>
    /// Score callback; error 0 means success, and the scores are then handed to the map menu's
    /// singleton before being logged.
    /// </summary>
    public static void GetScoresCB(int error, HeroCraft.SDK.Scores[] scores)
    {
        Debug.Log("!!!----------!!!");
        if (error == 0)
        {
            A_menu_map.Singletone.RecordScoreData(scores);

            for (int i = 0; i < scores.Length; i++)
            {
                if (scores[i].User) Debug.Log("!!!---" + scores[i].Name + "---!!!");
                Debug.Log(scores[i].Position + ". " + scores[i].Name + "..." + scores[i].Score + "\n");
            }
        }
    }

    /// <summary>
    /// Product callback, registered only when real-money buying is on; a null dictionary turns
    /// real-money buying off.
    /// </summary>
    public static void ProductsInfo(Dictionary<string, string> products)
    {
        if (products == null)
        {
            AWE.CanBuyForReal = false;

            return;
        }

        int i = 0;

        // Both properties are set from one assignment expression, and the count is the number of
        // products in the reply.
        AWE_trueGlobal.product_ids = AWE_trueGlobal.product_prices = new string[products.Values.Count];

        AWE_trueGlobal.product_count = products.Values.Count;

        // Entries are copied in the dictionary's enumeration order.
        foreach (KeyValuePair<string, string> pair in products)
        {
            AWE_trueGlobal.product_ids[i] = pair.Key;
            AWE_trueGlobal.product_prices[i] = pair.Value;
            i++;
        }
    }

    public static void ServerArticlesInitCB(int channel, int newQty)
    {
        Debug.Log("ServerArticlesInitCB !!!!!" + channel + "!!!!!");
        Debug.Log("ServerArticlesInitCB !!!!!" + newQty + "!!!!!");
    }


    void ProcessAuthenticationTest(bool success)
    {
        if (success)
        {
            Debug.Log("[GAMECENTER-----ProcessAuthentication true");
        }
        else
        {
            Debug.Log("[GAMECENTER-----ProcessAuthentication false");
        }
    }
    
    /// <summary>
    /// Sign-in callback; on success it saves "GPGSLogged" = 1, which lets Update sign in again
    /// automatically on later runs, then syncs achievements.
    /// </summary>
    void ProcessAuthentication (bool success) {
		if (success) 
        {
            AWE.SAVE_int("GPGSLogged", 1);

            Social.LoadAchievements (ProcessLoadedAchievements);
            Debug.Log ("[GAMECENTER-----ProcessAuthentication true");
		} else {
			Debug.Log ("[GAMECENTER-----ProcessAuthentication false");
		}
	}
	
	/// <summary>
	/// Merges platform achievements with the local AWE.AchivesGained flags in both directions: an
	/// achievement unlocked remotely but not locally is marked gained and saved under "aG" + index
	/// and "aS" + index, and one gained locally but not unlocked remotely is reported to the
	/// platform at 100%.
	/// </summary>
	void ProcessLoadedAchievements (IAchievement[] achievements) 
	{
        // On Android the achievements argument is not used; each id in AchIdGC is looked up
        // directly through Google Play Games.
        if (Application.platform == RuntimePlatform.Android)
        {
            Achievement[] googleAchievements = new Achievement[AWE_trueGlobal.AchIdGC.Length];
            for (int i = 0; i < AWE_trueGlobal.AchIdGC.Length; i++)
            {
                googleAchievements[i] = GooglePlayGames.PlayGamesPlatform.Instance.GetAchievement(AWE_trueGlobal.AchIdGC[i]);
                
                if (googleAchievements[i].IsUnlocked && AWE.AchivesGained[i] == false)
                {
                    AWE.AchivesGained[i] = true;
                    AWE.AchivesShowed[i] = false;

                    AWE.SAVE_int("aG" + i.ToString(), 1);
                    AWE.SAVE_int("aS" + i.ToString(), 1);
                }
                else
                {
                    if (!googleAchievements[i].IsUnlocked && AWE.AchivesGained[i])
                        Social.ReportProgress(AWE_trueGlobal.AchIdGC[i], 100.0d, AWE.ReportProgressCB);
                }
            }

            return;
        }

        // An empty list from the platform makes every locally gained achievement be reported
        // again.
        if (achievements.Length == 0) 
		{
			Debug.Log ("Error: no achievements found");
            for (int i = 0; i < AWE.AchivesGained.Length; i++)
                if (AWE.AchivesGained[i])
                    Social.ReportProgress(AWE_trueGlobal.AchIdGC[i], 100.0d, AWE.ReportProgressCB);
        }
		else
		{
			// For each local index, the loaded list is scanned for a matching id. A match that is
			// not yet gained is stored and ends the scan. A locally gained index is reported when
			// the scan reaches the last loaded entry.
			for(int i = 0; i < AWE.AchivesGained.Length; i++)
				for(int j = 0; j < achievements.Length; j++)
				if(achievements[j].id.Equals(AWE_trueGlobal.AchIdGC[i]) && AWE.AchivesGained[i] == false)
				{
					AWE.AchivesGained[i] = true;
					AWE.AchivesShowed[i] = false;
					
                    AWE.SAVE_int("aG" + i.ToString(), 1);
                    AWE.SAVE_int("aS" + i.ToString(), 1);
					
					break;
				}
				else
				{
					if(AWE.AchivesGained[i] && j == achievements.Length - 1)
						Social.ReportProgress(AWE_trueGlobal.AchIdGC[i], 100.0d, AWE.ReportProgressCB);
				}
        }
	}

    /// <summary>
    /// Waits one frame before initializing Everyplay; Update starts it only when Everyplay is on
    /// and its settings are valid.
    /// </summary>
    IEnumerator InitEveryplay()
    {
        yield return 0;
        Everyplay.Initialize();
    }

    void Update()
    {
        // One-time setup: it runs on the first frame where the SDK is initialized, and setting
        // SDKinited at the end of the block keeps it from running again.
        if (!AWE_trueGlobal.SDKinited && HeroCraft.SDK.Core.Initialized())
        {
            // A LANG_ID of "mu" means the player picks the language; any other value fixes it.
            // Codes ru, en, de, fr, es and it map to indexes 0 to 5, and any other code keeps the
            // current AWE.LANG.
            AWE_trueGlobal.multiLang = HeroCraft.SDK.Tools.Strings.getProperty("LANG_ID").Equals("mu");

            if (!AWE_trueGlobal.multiLang)
            {
                if (HeroCraft.SDK.Tools.Strings.getProperty("LANG_ID").Equals("ru"))
                {
                    AWE.LANG = 0;
                    AWE.SAVE_int("language", AWE.LANG);
                    AWE.Refresh_Labels_UI();
                }
                if (HeroCraft.SDK.Tools.Strings.getProperty("LANG_ID").Equals("en"))
                {
                    AWE.LANG = 1;
                    AWE.SAVE_int("language", AWE.LANG);
                    AWE.Refresh_Labels_UI();
                }
                if (HeroCraft.SDK.Tools.Strings.getProperty("LANG_ID").Equals("de"))
                {
                    AWE.LANG = 2;
                    AWE.SAVE_int("language", AWE.LANG);
                    AWE.Refresh_Labels_UI();
                }
                if (HeroCraft.SDK.Tools.Strings.getProperty("LANG_ID").Equals("fr"))
                {
                    AWE.LANG = 3;
                    AWE.SAVE_int("language", AWE.LANG);
                    AWE.Refresh_Labels_UI();
                }
                if (HeroCraft.SDK.Tools.Strings.getProperty("LANG_ID").Equals("es"))
                {
                    AWE.LANG = 4;
                    AWE.SAVE_int("language", AWE.LANG);
                    AWE.Refresh_Labels_UI();
                }
                if (HeroCraft.SDK.Tools.Strings.getProperty("LANG_ID").Equals("it"))
                {
                    AWE.LANG = 5;
                    AWE.SAVE_int("language", AWE.LANG);
                    AWE.Refresh_Labels_UI();
                }
            }

            // Whatever index was chosen, the SDK's localization is switched to the matching short
            // code in langShort.
            HeroCraft.SDK.Tools.Strings.activateLocalization(AWE_trueGlobal.langShort[AWE.LANG]);

            #region Fremmium?
            // Configuration flags are read as SDK properties, and only the exact string "1" turns
            // a flag on.
            AWE_trueGlobal.FreemiumOptions = HeroCraft.SDK.Tools.Strings.getProperty("FreemiumOptions").Equals("1");
            AWE.LOAD_PROFILE();

            AWE.CanBuyForReal = HeroCraft.SDK.Tools.Strings.getProperty("MoneyStore").Equals("1");

            AWE_trueGlobal.EveryplayOn = HeroCraft.SDK.Tools.Strings.getProperty("EveryplayOn").Equals("1");
            AWE_trueGlobal.CheatOn = HeroCraft.SDK.Tools.Strings.getProperty("CHT").Equals("1");
            AWE_trueGlobal.FacebookOn = HeroCraft.SDK.Tools.Strings.getProperty("FBOOK").Equals("1");
            AWE_trueGlobal.GPGSkOn = HeroCraft.SDK.Tools.Strings.getProperty("GPGS").Equals("1");
            AWE_trueGlobal.MultiplayerOn = HeroCraft.SDK.Tools.Strings.getProperty("MPMODE").Equals("1");
            AWE.Multiplayer = AWE_trueGlobal.MultiplayerOn;
            AWE_trueGlobal.OguryOn = HeroCraft.SDK.Tools.Strings.getProperty("OGURY").Equals("1");

            RATMEURL = HeroCraft.SDK.Tools.Strings.getProperty("RATMEURL");
            // The "SSLSTRU" property wins, and "SSLST" is only used when it is empty.
            SSLST = HeroCraft.SDK.Tools.Strings.getProperty("SSLSTRU");
            if (SSLST.Equals(string.Empty))
                SSLST = HeroCraft.SDK.Tools.Strings.getProperty("SSLST");

            WAP_JAVA = HeroCraft.SDK.Tools.Strings.getProperty("Wap_Java");

            // Automatic sign-in happens only when the user signed in before (1) or has never
            // chosen (-1); signing out with the options button saves 0, which stops it.
            if (Application.platform == RuntimePlatform.Android && AWE_trueGlobal.GPGSkOn)
            {
                // Activate the Google Play Games platform
                GooglePlayGames.PlayGamesPlatform.Activate();

                int check = -1;
                check = PlayerPrefs.GetInt("GPGSLogged", -1);
                if (!Social.localUser.authenticated)
                {
                    if (check == 1 || check == -1)
                    {
                        Social.localUser.Authenticate(ProcessAuthentication);//Authenticate
                    }
                }
            }
            #endregion
            #region Start Everyplay
            AWE_trueGlobal.HCFontValue += "03";
            if (AWE_trueGlobal.EveryplayOn && Everyplay.SettingsIsValid)
            {
                StartCoroutine(InitEveryplay());
            }
            #endregion

            // Makes sure an SDK profile named "Player" exists before the callbacks below start
            // saving data to it.
            if (!ProfileManager.profileNameExists("Player"))
            {
                ProfileManager.createProfile("Player");
            }

            Debug.Log("*****=" + HeroCraft.SDK.Natives.profileGetSocialNetworkCount() + "=*****");

            AWE_trueGlobal.FBSocial = 0;

            // The static callbacks above are registered only here, so none of them fires before
            // this setup has run.
            ProfileManager.registerLoginCallback(ProfileReg);
            ProfileManager.registerLogoutCallback(ProfileLogout);

            Natives.profileRegisterNetworkPublishCallBack(ProfilePublish);

            ProfileManager.registerFriendListCallback(ProfileFriend);
            ProfileManager.registerGetDataCallback(ProfileGetData);

            if (AWE.CanBuyForReal)
                ProfileManager.registerProductInfoCallBack(ProductsInfo);

            ProfileManager.registerSubmitScoreCallBack(SubmitScoresCB);
            ProfileManager.registerGetScoresCallBack(GetScoresCB);
            if (serverAd != null)
            {
                Debug.Log("!!!!!serverAd!=null");
                AWE_trueGlobal.smallBanner = serverAd.GetBanner(HeroCraft.SDK.Components.BanersCmp.BanersType.REGULAR);
                AWE_trueGlobal.fullBanner = serverAd.GetBanner(HeroCraft.SDK.Components.BanersCmp.BanersType.FULLSCREEN);
            }
            if (HeroCraft.SDK.ServerArticles.isSupported())
            {
                Debug.Log("!!!!!serverArticlesInit");
                HeroCraft.SDK.ServerArticles.init(0, ServerArticlesInitCB);
            }

            // Purchase results are handled by Monetiz_Window_FREEMIUM.Purchase, not by this class.
            ProfileManager.registerPurchaseCallback(Monetiz_Window_FREEMIUM.Purchase);

            Debug.Log("!!!!!***!!!");

             // Same banner rule as in Awake, applied now that the banners exist.
             if (!AWE_trueGlobal.AdsRemoved && AWE_trueGlobal.FreemiumOptions)
            {
                if (AWE_trueGlobal.smallBanner != null)
                    AWE_trueGlobal.smallBanner.Show();
                if (AWE_trueGlobal.fullBanner != null)
                {
                    if (AWE_trueGlobal.RunCount > 1)
                    {
                        AWE_trueGlobal.fullBanner.Show();
                    }
                }
            }
            // Product information is requested for ids 1 to 12; the reply arrives in ProductsInfo.
            if (AWE.CanBuyForReal)
                HeroCraft.SDK.ProfileManager.requestProductsInfo(new int[]{1,2,3,4,5,6,7,8,9,10,11,12});
            
            AWE_trueGlobal.SDKinited = true;
            if (AWE_trueGlobal.OguryOn)
                WPresage.Initialize();
        }


        #region Round Buttons
        // The social and news buttons act only on the mode-selection screen, where Play makes them
        // visible.
        if (HeroCraft.SDK.Core.Initialized() && PlayChosemode == true)
        {
            if (VKButton.Action == true)
            {
                HeroCraft.SDK.ProfileManager.openExternalNetworkURL(HeroCraft.SDK.ProfileManager.SocialNetwork.VK);
            }
            if (TwitterButton.Action == true)
            {
                HeroCraft.SDK.ProfileManager.openExternalNetworkURL(HeroCraft.SDK.ProfileManager.SocialNetwork.TWITTER);
            }
            if (FacebookButton.Action == true)
            {
                HeroCraft.SDK.ProfileManager.openExternalNetworkURL(HeroCraft.SDK.ProfileManager.SocialNetwork.FB);
            }
            if (MoreGamesButton.Action == true)
            {
                HeroCraft.SDK.Natives.openMoreGamesURL();
            }
            if (NewsInactiveButton.Action == true || NewsActiveButton.Action == true)
            {
                HeroCraft.SDK.ServerArticles.Show();
                Debug.Log("!!!!! ShowSA");
            }
        }

        #endregion
        #region Hide Banners
        // Once ads are removed, both banners are hidden on the first frame the small banner is
        // still showing.
        if (AWE_trueGlobal.smallBanner != null && AWE_trueGlobal.fullBanner != null && HeroCraft.SDK.Core.Initialized() && AWE_trueGlobal.AdsRemoved && AWE_trueGlobal.smallBanner.IsShowen())
        {
            AWE_trueGlobal.smallBanner.Hide();
            AWE_trueGlobal.fullBanner.Hide();
        }
        #endregion
        #region Multiplayer
        //ДЕНЬГИ
        if (FREEMUL_Unlock.Action == true)
        {
            // A positive MultiplayerUnlockPrice is paid in money; zero or a negative price is paid
            // in stars, the amount being its negation. For example, a price of -50 needs at least
            // 50 stars and calls ChangeMoneyStars(-50).
            bool start = false;
            if (AWE_trueGlobal.MultiplayerUnlockPrice > 0)
            {
                if (AWE_trueGlobal.Money >= AWE_trueGlobal.MultiplayerUnlockPrice)
                {
                    start = true;
                    AWE_trueGlobal.ChangeMoney(-AWE_trueGlobal.MultiplayerUnlockPrice);
                }
                else
                {
                    AWE.log_out("No dollars!");
                }
            }
            else
            {
                if (AWE_trueGlobal.MoneyStars >= -AWE_trueGlobal.MultiplayerUnlockPrice)
                {
                    start = true;
                    AWE_trueGlobal.ChangeMoneyStars(AWE_trueGlobal.MultiplayerUnlockPrice);
                }
                else
                {
                    AWE.log_out("No Stars!");
                }
            }
            // A successful unlock hides the freemium counter UI and enables the multiplayer
            // button; a failed one opens the window for buying more money or stars.
            if (start == true)
            {
                AWE_trueGlobal.MultiplayerUnlocked = true;
                FREEMUL_Unlock.SetVisible(false);
                FREEMUL_CountBG.SetVisible(false);
                FREEMUL_count.SetVisible(false);
                FREEMUL_describePrice.SetVisible(false);
                PlayMulty.Enabled = true;


                // Persists the multiplayer unlock under this key, and the money paid for it.
                AWE.SAVE_int("Njj6JMU", 1);
                A_menu_map.SAVE();
            }
            else
            {
                BuyMoneyStars.SetVisible(true);
            }
        }
        #endregion

        #region EveryPlay/Options Buttons
        //КНОПКИ ОПТИОНС И ЭВЕРИПЛЕЙ
        if (OptionsButton.Action == true)
        {
            // Toggles the options panel; the Everyplay button below hides while the panel is open.
            Options.SetVisible(!Options.isVisible);
        }

        // The Everyplay button shows only when Everyplay is supported, can record and is enabled
        // in the configuration, and the options panel is closed.
        if (!Everyplay.IsSupported() || !Everyplay.IsRecordingSupported() || !AWE_trueGlobal.EveryplayOn)
        {
            EveryPlayButton.SetVisible(false);
        }
        else
            if (Everyplay.IsSupported() && Everyplay.IsRecordingSupported() && AWE_trueGlobal.EveryplayOn)
                EveryPlayButton.SetVisible(!Options.isVisible);

        if (EveryPlayButton.Action == true)
        {

            Everyplay.Show();
        }
        #endregion

        #region Exit Buttons
        // The Escape key works like the exit button except in builds where BuildMenu.GSBuild is
        // set.
        if (ExitButton.Action == true || (!BuildMenu.GSBuild && Input.GetKeyUp(KeyCode.Escape)))
        {

            #region Confirm Dialog
            // The exit dialog toggles only on the logo/play screen; on the mode-selection screen
            // the key and button do nothing, and opening the dialog closes the options panel.
            if (!PlayChosemode)
            {
                ExitWindow.SetVisible(!ExitWindow.isVisible);
                if (ExitWindow.isVisible && Options.isVisible)
                {
                    Options.SetVisible(false);
                }

                if (ButtonSound != null)
                    AudioSource.PlayClipAtPoint(ButtonSound, Camera.main.transform.position, 0.8f);
            }
            #endregion
        }

        if (ExitYes.Action == true)
        {
            Application.Quit();
        }

        if (ExitNo.Action == true)
        {
            ExitWindow.SetVisible(!ExitWindow.isVisible);
        }
        #endregion

        // Switches to the mode-selection screen. When the SDK is ready, it first sets up the
        // social buttons, the news badge and a silent Facebook re-login.
        if (Play.Action == true)
        {
            if (HeroCraft.SDK.Core.Initialized())
            {
                int savedFBLogin = 0;
                AWE.LOAD_int("FBLogin", ref savedFBLogin);
                // The re-login runs only when Facebook is enabled, not logged in this session, and
                // "FBLogin" was saved as 1 by an earlier successful login.
                if (AWE_trueGlobal.FBSocial >= 0 && !AWE_trueGlobal.FBLogin && savedFBLogin == 1 && AWE_trueGlobal.FacebookOn)
                {
                    HeroCraft.SDK.Natives.profileSocialNetworkLogin(HeroCraft.SDK.ProfileManager.SocialNetworkProfiler.FB, false, false);
                }
                SocWin.SetVisible(true);

                if (HeroCraft.SDK.ServerArticles.isSupported())
                    NewsBtn.SetVisible(true);
				
                // An empty SSLST hides all three social buttons; otherwise each button follows its
                // own character, which expects SSLST to have at least three characters.
                if (SSLST.Equals(string.Empty))
                {
                    VKButton.SetVisible(false);
                    TwitterButton.SetVisible(false);
                    FacebookButton.SetVisible(false);
                }
                else
                {
                    // VK is also hidden for every language index other than 0.
                    if (SSLST.Substring(0, 1).Equals("0") || WAP_JAVA.Equals("0") || AWE.LANG > 0)
                    {
                        VKButton.SetVisible(false);
                    }
                    else
                    {
                        VKButton.SetVisible(true);
                    }
                    if (SSLST.Substring(2, 1).Equals("0") || WAP_JAVA.Equals("0"))
                    {
                        TwitterButton.SetVisible(false);
                    }
                    if (SSLST.Substring(1, 1).Equals("0") || WAP_JAVA.Equals("0"))
                    {
                        FacebookButton.SetVisible(false);
                    }
                }
                // An empty "UMG" property hides the more-games button.
                if (HeroCraft.SDK.Tools.Strings.getProperty("UMG").Equals(string.Empty) || WAP_JAVA.Equals("0"))
                {
                    MoreGamesButton.SetVisible(false);
                }

                // The news button shows the inactive icon when no articles are counted, and
                // otherwise the active icon with the count as text.
                if (HeroCraft.SDK.ServerArticles.isSupported() && NewsBtn.isVisible)
                {
                    if (HeroCraft.SDK.ServerArticles.getQuantity(false) == 0)
                    {
                        NewsInactiveButton.SetVisible(true);
                        NewsActiveButton.SetVisible(false);
                        NewsQuantity.SetVisible(false);
                        NewsQuantityDigit.SetVisible(false);
                    }
                    else
                    {
                        NewsInactiveButton.SetVisible(false);
                        NewsActiveButton.SetVisible(true);
                        NewsQuantity.SetVisible(true);
                        NewsQuantityDigit.SetVisible(true);

                        NewsQuantityDigit.GetComponent<GUIText>().text = "" + HeroCraft.SDK.ServerArticles.getQuantity(false);
                        for (int l = 0; l < AWE.LANG; l++)
                            NewsQuantityDigit.TextLANG[l] = NewsQuantityDigit.GetComponent<GUIText>().text;
                    }
                }
            }
            PlayChosemode = true;
            Options.SetVisible(false);

            if (GamePadMode.ChangeUI)
                OptionsButton.SetVisible(true);

            LogoAndPlay.SetVisible(false);
            ModeSelection.SetVisible(true);
            BackButton.SetVisible(true);
            ExitButton.SetVisible(false);
            // Quick match shows a lock while LevelsGRID[4] is at most 1, and multiplayer while
            // LevelsGRID[9] is at most 6, only outside freemium builds and with multiplayer on.
            // BuildMenu.UnlockMPQM removes both locks.
            if (AWE_trueGlobal.LevelsGRID[4] <= 1 && !BuildMenu.UnlockMPQM)
                LockHint_1_locker.SetVisible(true);
            else
                LockHint_1_locker.SetVisible(false);

            if (AWE_trueGlobal.LevelsGRID[9] <= 6 && AWE.Multiplayer && AWE_trueGlobal.MultiplayerOn && !AWE_trueGlobal.FreemiumOptions && !BuildMenu.UnlockMPQM)
                LockHint_2_locker.SetVisible(true);
            else
                LockHint_2_locker.SetVisible(false);

            // Multiplayer is hidden unless it is on in both AWE and the configuration. In freemium
            // builds where it is not yet bought, the unlock button and the count of matches left
            // appear instead.
            if (AWE.Multiplayer == false || !AWE_trueGlobal.MultiplayerOn)
            {
                PlayMulty.SetVisible(false);
                MultiplayerLabel.SetVisible(false);
            }
            else
                if (AWE.Freemium && !LockHint_2.gameObject.activeSelf && AWE_trueGlobal.FreemiumOptions && !AWE_trueGlobal.MultiplayerUnlocked)
                {
                    FREEMUL_Unlock.SetVisible(true);
                    FREEMUL_CountBG.SetVisible(true);
                    FREEMUL_count.SetVisible(true);
                    FREEMUL_describePrice.gameObject.SetActive(true);


                    // When no free matches are left (limit minus played is 0), the counter
                    // background turns orange and the multiplayer button is disabled.
                    if ((AWE_trueGlobal.MultiplayerMatchLimit - AWE_trueGlobal.MultiplayerMatchPlayed) == 0)
                    {
                        FREEMUL_CountBG.GetComponent<AWE_gui>().OriginalColor = new Color(0.7f, 0.3f, 0.0f, 1f);
                        PlayMulty.Enabled = false;
                    }
                }

        }

        #region Hints
        // Refreshes the unlock price and matches-left text every frame while the freemium unlock
        // is on offer: a positive price shows as dollars, and -30 shows as "30" followed by the
        // star symbol.
        if (AWE.Freemium && !LockHint_2.gameObject.activeSelf && !AWE_trueGlobal.MultiplayerUnlocked && AWE_trueGlobal.FreemiumOptions)
        {
            if (AWE_trueGlobal.MultiplayerUnlockPrice > 0)
                FREEMUL_describePrice.GetComponent<GUIText>().text = FREEMUL_describePrice.TextLANG[AWE.LANG] + " " + AWE_trueGlobal.MultiplayerUnlockPrice.ToString() + "$";
            else
                FREEMUL_describePrice.GetComponent<GUIText>().text = FREEMUL_describePrice.TextLANG[AWE.LANG] + " " + (-AWE_trueGlobal.MultiplayerUnlockPrice).ToString() + AWE_trueGlobal.Star;

            FREEMUL_count.GetComponent<GUIText>().text = (AWE_trueGlobal.MultiplayerMatchLimit - AWE_trueGlobal.MultiplayerMatchPlayed).ToString();
        }

        #endregion

        #region Language update XD
        // When the language is fixed by configuration, all seven language buttons are hidden; the
        // check on Lang0's visibility keeps this to once.
        if (HeroCraft.SDK.Core.Initialized() && !AWE_trueGlobal.multiLang && Lang0.GetComponent<AWE_gui>().Visible)
        {
            Lang0.GetComponent<AWE_gui>().Visible = false;
            Lang1.GetComponent<AWE_gui>().Visible = false;
            Lang2.GetComponent<AWE_gui>().Visible = false;
            Lang3.GetComponent<AWE_gui>().Visible = false;
            Lang4.GetComponent<AWE_gui>().Visible = false;
            Lang5.GetComponent<AWE_gui>().Visible = false;
            Lang6.GetComponent<AWE_gui>().Visible = false;
        }

        // Each language button saves its index, refreshes the labels and, outside GSBuild builds,
        // switches the SDK localization to the matching code; index 6 uses "cn".
        if (Lang0.Action)
        {
            AWE.LANG = 0;
            AWE.SAVE_int("language", AWE.LANG);
            AWE.Refresh_Labels_UI();
            if (!BuildMenu.GSBuild)
                HeroCraft.SDK.Tools.Strings.activateLocalization("ru");
        }
        if (Lang1.Action)
        {
            AWE.LANG = 1;
            AWE.SAVE_int("language", AWE.LANG);
            AWE.Refresh_Labels_UI();
            if (!BuildMenu.GSBuild)
                HeroCraft.SDK.Tools.Strings.activateLocalization("en");
        }
        if (Lang2.Action)
        {
            AWE.LANG = 2;
            AWE.SAVE_int("language", AWE.LANG);
            AWE.Refresh_Labels_UI();
            if (!BuildMenu.GSBuild)
                HeroCraft.SDK.Tools.Strings.activateLocalization("de");
        }
        if (Lang3.Action)
        {
            AWE.LANG = 3;
            AWE.SAVE_int("language", AWE.LANG);
            AWE.Refresh_Labels_UI();
            Debug.Log("lang " + gameObject.name);
            if (!BuildMenu.GSBuild)
                HeroCraft.SDK.Tools.Strings.activateLocalization("fr");
        }
        if (Lang4.Action)
        {
            AWE.LANG = 4;
            AWE.SAVE_int("language", AWE.LANG);
            AWE.Refresh_Labels_UI();
            if (!BuildMenu.GSBuild)
                HeroCraft.SDK.Tools.Strings.activateLocalization("es");
        }
        if (Lang6.Action)
        {
            AWE.LANG = 6;
            AWE.SAVE_int("language", AWE.LANG);
            AWE.Refresh_Labels_UI();
            if (!BuildMenu.GSBuild)
                HeroCraft.SDK.Tools.Strings.activateLocalization("cn");
        }
        // Index 5 puts in its own exit textures; any other language button brings back the default
        // ones. The options background is left alone when GamePadMode.ChangeUI is set.
        if (Lang5.Action)
        {
            AWE.LANG = 5;
            AWE.SAVE_int("language", AWE.LANG);
            AWE.Refresh_Labels_UI();

            if (!GamePadMode.ChangeUI)
                GameObject.Find("UI_BG_exitopt").GetComponent<GUITexture>().texture = ExitBG_It;
            ExitButton.GetComponent<GUITexture>().texture = Exit_It;
            if (!BuildMenu.GSBuild)
                HeroCraft.SDK.Tools.Strings.activateLocalization("it");

        }
        else
            if (Lang0.Action || Lang1.Action || Lang2.Action || Lang3.Action || Lang4.Action || Lang6.Action)
            {
                if (!GamePadMode.ChangeUI)
                    GameObject.Find("UI_BG_exitopt").GetComponent<GUITexture>().texture = ExitBG;
                ExitButton.GetComponent<GUITexture>().texture = Exit;
            }
        // VK is shown again only when language 0 is picked on the mode-selection screen with both
        // VK flags set to "1". When SSLST is empty, the else branch hides VK every frame.
        if (!SSLST.Equals(string.Empty))
        {
            if (Lang0.Action && SSLST.Substring(0, 1).Equals("1") && WAP_JAVA.Equals("1") && PlayChosemode)
            {
                VKButton.SetVisible(true);
            }
        }
        else if (Lang1.Action || Lang2.Action || Lang3.Action || Lang4.Action ||
                    Lang5.Action || Lang6.Action || SSLST.Equals(string.Empty))
        {
            VKButton.SetVisible(false);
        }


        // A language change on the mode-selection screen redraws the news badge, the same way Play
        // does.
        if (Lang0.Action || Lang1.Action || Lang2.Action || Lang3.Action || Lang4.Action || Lang5.Action || Lang6.Action)
        {
            if (HeroCraft.SDK.Core.Initialized() && HeroCraft.SDK.ServerArticles.isSupported() && PlayChosemode)
            {
                if (HeroCraft.SDK.ServerArticles.getQuantity(false) == 0)
                {
                    NewsInactiveButton.SetVisible(true);
                    NewsActiveButton.SetVisible(false);
                    NewsQuantity.SetVisible(false);
                    NewsQuantityDigit.SetVisible(false);
                }
                else
                {
                    NewsInactiveButton.SetVisible(false);
                    NewsActiveButton.SetVisible(true);
                    NewsQuantity.SetVisible(true);
                    NewsQuantityDigit.SetVisible(true);

                    NewsQuantityDigit.GetComponent<GUIText>().text = "" + HeroCraft.SDK.ServerArticles.getQuantity(false);
                    for (int l = 0; l < AWE.LANG; l++)
                        NewsQuantityDigit.TextLANG[l] = NewsQuantityDigit.GetComponent<GUIText>().text;
                }
            }
        }
        // All language buttons are dimmed each frame, and then the one for the current AWE.LANG is
        // shown gray to mark it as selected.
        Lang0.GetComponent<AWE_gui>().OriginalColor = new Color(0.3f, 0.3f, 0.3f, 0.4f);
        Lang1.GetComponent<AWE_gui>().OriginalColor = new Color(0.3f, 0.3f, 0.3f, 0.4f);
        Lang2.GetComponent<AWE_gui>().OriginalColor = new Color(0.3f, 0.3f, 0.3f, 0.4f);
        Lang3.GetComponent<AWE_gui>().OriginalColor = new Color(0.3f, 0.3f, 0.3f, 0.4f);
        Lang4.GetComponent<AWE_gui>().OriginalColor = new Color(0.3f, 0.3f, 0.3f, 0.4f);
        Lang5.GetComponent<AWE_gui>().OriginalColor = new Color(0.3f, 0.3f, 0.3f, 0.4f);
        Lang6.GetComponent<AWE_gui>().OriginalColor = new Color(0.3f, 0.3f, 0.3f, 0.4f);
        if (AWE.LANG == 0)
            Lang0.GetComponent<AWE_gui>().OriginalColor = Color.gray;
        if (AWE.LANG == 1)
            Lang1.GetComponent<AWE_gui>().OriginalColor = Color.gray;
        if (AWE.LANG == 2)
            Lang2.GetComponent<AWE_gui>().OriginalColor = Color.gray;
        if (AWE.LANG == 3)
            Lang3.GetComponent<AWE_gui>().OriginalColor = Color.gray;
        if (AWE.LANG == 4)
            Lang4.GetComponent<AWE_gui>().OriginalColor = Color.gray;
        if (AWE.LANG == 5)
            Lang5.GetComponent<AWE_gui>().OriginalColor = Color.gray;
        if (AWE.LANG == 6)
            Lang6.GetComponent<AWE_gui>().OriginalColor = Color.gray;
        #endregion

        #region Back Buttons = Mute(Options), BackModeSelect
        // Back from mode selection returns to the logo/play screen, hides the social and news
        // windows, and shows the fullscreen banner again under the usual ad rules.
        if (BackButton.Action == true)
        {
            if (PlayChosemode)
            {
                PlayChosemode = false;
                ModeSelection.SetVisible(false);

                if (GamePadMode.ChangeUI)
                    OptionsButton.SetVisible(false);

                if (HeroCraft.SDK.Core.Initialized())
                {
                    SocWin.SetVisible(false);
                    NewsBtn.SetVisible(false);
                    if (!AWE_trueGlobal.AdsRemoved && AWE_trueGlobal.FreemiumOptions)
                    {
                        if (AWE_trueGlobal.fullBanner != null)
                        {
                            if (AWE_trueGlobal.RunCount > 1)
                            {
                                AWE_trueGlobal.fullBanner.Show();
                            }
                        }
                    }
                }
                BackButton.SetVisible(false);
                ExitButton.SetVisible(true);
                LogoAndPlay.SetVisible(true);
            }
        }
        #endregion

        // Credits switch to render mode 4 and hide both banners.
        if (Credits.Action == true)
        {
            AWE.SetRenderMode(4);
            HeroCraft.SDK.ForwardClasses.Analytics.Track("About");
            if (HeroCraft.SDK.Core.Initialized())
            {
                if (AWE_trueGlobal.smallBanner != null)
                    AWE_trueGlobal.smallBanner.Hide();
                if (AWE_trueGlobal.fullBanner != null)
                    AWE_trueGlobal.fullBanner.Hide();
            }
        }

        // The three play buttons are handled in priority order, so only one acts per frame. Each
        // one that starts a game sets RunCount to 10, stores the mode in MapMenuMode (0, 1 or 2)
        // and switches to render mode 2.
        if (PlayTournament.Action == true)
        {
            AWE_trueGlobal.RunCount = 10;
            ModeSelection.SetVisible(false);
            BackButton.SetVisible(false);
            ExitButton.SetVisible(false);

            AWE_trueGlobal.MapMenuMode = 0;//Tournament

            AWE.SetRenderMode(2);

            if (HeroCraft.SDK.Core.Initialized())
            {
                if (AWE_trueGlobal.smallBanner != null)
                    AWE_trueGlobal.smallBanner.Hide();
                if (AWE_trueGlobal.fullBanner != null)
                    AWE_trueGlobal.fullBanner.Hide();
            }
        }
        else
            if (PlayQuick.Action == true)
            {
                // While quick match is locked, the tap only shows the lock hint for 4 seconds.
                if (AWE_trueGlobal.LevelsGRID[4] <= 1 && !BuildMenu.UnlockMPQM)
                {
                    HintHide1 = 4f;

                    LockHint_1.SetVisible(true);
                    LockHint_1_lockerLabel.SetActive(true);
                }
                else
                {
                    AWE_trueGlobal.RunCount = 10;
                    HeroCraft.SDK.ForwardClasses.Analytics.Track("Quickmatch_tap");
                    ModeSelection.SetVisible(false);
                    BackButton.SetVisible(false);
                    ExitButton.SetVisible(false);

                    AWE_trueGlobal.MapMenuMode = 1;//QuickMatch

                    AWE.SetRenderMode(2);
                    if (AWE_trueGlobal.smallBanner != null)
                        AWE_trueGlobal.smallBanner.Hide();
                    if (AWE_trueGlobal.fullBanner != null)
                        AWE_trueGlobal.fullBanner.Hide();
                }
            }
            else
                if (PlayMulty.Action == true)
                {
                    // Multiplayer applies the same lock rule as the hint shown on the Play screen,
                    // without the multiplayer-enabled checks.
                    if (AWE_trueGlobal.LevelsGRID[9] <= 6 && !AWE_trueGlobal.FreemiumOptions && !BuildMenu.UnlockMPQM)
                    {
                        HintHide2 = 4f;

                        LockHint_2.SetVisible(true);
                        LockHint_2_lockerLabel.SetActive(true);
                    }
                    else
                    {
                        AWE_trueGlobal.RunCount = 10;
                        if (HeroCraft.SDK.Core.Initialized())
                            HeroCraft.SDK.ForwardClasses.Analytics.Track("Multiplayer_tap");
                        ModeSelection.SetVisible(false);
                        BackButton.SetVisible(false);
                        ExitButton.SetVisible(false);

                        AWE_trueGlobal.MapMenuMode = 2;//Multiplayer

                        AWE.SetRenderMode(2);
                        if (HeroCraft.SDK.Core.Initialized())
                        {
                            if (AWE_trueGlobal.smallBanner != null)
                                AWE_trueGlobal.smallBanner.Hide();
                            if (AWE_trueGlobal.fullBanner != null)
                                AWE_trueGlobal.fullBanner.Hide();
                        }
                    }
                }

        #region Hints
        // Each countdown drops by the frame time and hides its hint once it reaches zero or below;
        // a new tap sets it back to 4 seconds.
        if (HintHide1 > 0)
        {
            HintHide1 -= Time.deltaTime;
            if (HintHide1 <= 0f)
            {

                LockHint_1.SetVisible(false);
                LockHint_1_lockerLabel.SetActive(false);
            }
        }
        if (HintHide2 > 0)
        {
            HintHide2 -= Time.deltaTime;
            if (HintHide2 <= 0f)
            {
                LockHint_2.SetVisible(false);
                LockHint_2_lockerLabel.SetActive(false);
            }
        }
        #endregion

        // On Android, the font plugin is looked up once per run; HCFontInited stays set after
        // success.
        if (Application.platform == RuntimePlatform.Android && !AWE_trueGlobal.HCFontInited)
        {
            pluginClass = new AndroidJavaClass("HCFontManager");
            if (pluginClass != null)
            {
                AWE_trueGlobal.HCFontInited = true;
                AndroidJavaClass
                    jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

                AndroidJavaObject
                    currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

                fontHC = pluginClass.GetStatic<AndroidJavaObject>("font");
                if (fontHC != null)
                {
                    fontHC.Call("setDebug", new object[] { false });
                    fontHC.Call("setActivity", new object[] { currentActivity });
                    // When the value returned by the plugin differs from HCFontValue read as an
                    // integer, a wait time is chosen and saved.
                    if (fontHC.Call<int>("HCFontGet") != int.Parse(AWE_trueGlobal.HCFontValue))
                    {
                        // A negative wait time becomes a random value between min_time_ and
                        // max_time_, zero becomes 20, and a positive value is kept; in each case
                        // the result is saved as "HCwait_time".
                        if (AWE.wait_time_ < 0)
                        {
                            AWE.wait_time_ = Random.Range(min_time_, max_time_);
                        }
                        else
                            if (AWE.wait_time_ == 0)
                            {
                                AWE.wait_time_ = 20f;
                            }
                        AWE.SAVE_float("HCwait_time", AWE.wait_time_);
                    }
                }
            }
        }
        #region Social Networks
        // The Google Play Games button shows only on Android outside GSBuild builds, while the
        // options panel is open and the service is enabled.
        if (!BuildMenu.GSBuild && Application.platform == RuntimePlatform.Android)
        {
            GPGSSign.SetVisible(Options.isVisible && AWE_trueGlobal.GPGSkOn);
            if (GPGSSign.Action)
            {

                // The button signs in when signed out, and signs out otherwise. Signing out saves
                // "GPGSLogged" as 0, which stops automatic sign-in at the next startup.
                if (!Social.localUser.authenticated)
                {
                    Social.localUser.Authenticate(ProcessAuthentication);
                }
                else
                {
                    GPGSSign.GetComponent<GUITexture>().texture = GPGSSignIn;
                    GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
                    AWE.SAVE_int("GPGSLogged", 0);
                }
            }

            // The button image follows the current sign-in state while the options panel is open.
            if (Options.isVisible)
            {
                if (!Social.localUser.authenticated)
                {
                    GPGSSign.GetComponent<GUITexture>().texture = GPGSSignIn;
                }
                else
                {
                    GPGSSign.GetComponent<GUITexture>().texture = GPGSSignOut;
                }
            }
        }
        #endregion

        #region Options
        // The mute box is checked whenever the volume is not zero. Muting stores the current
        // volume in WasSound, and unmuting sets it back.
        _Opt_Mute.SetCheced(AWE.Volume != 0);
        if (_Opt_Mute.Action == true)
        {
            if (AWE.Volume == 0)
                AWE.SetGlobalVolume(AWE.WasSound);
            else
            {
                AWE.WasSound = AWE.Volume;
                AWE.SetGlobalVolume(0);
            }
        }
        // A pressed step sets the volume to its level and clears that button's pressed state; the
        // loop below then checks every step at or below the current volume, so volume 0.432 checks
        // steps 0 to 3.
        for (int i = 0; i < Vol.Length; i++)
            if (Vol[i].Downed == true)
            {
                AWE.SetGlobalVolume(0.144f * i);
                Vol[i].RemoteAction = false;
                Vol[i].SetCheced(false);
            }
        for (int i = 0; i < Vol.Length; i++)
            Vol[i].SetCheced(AWE.Volume >= (i * 0.144f));

        // Window mode and resolution are handled only while the PC options panel is visible.
        if (OptionsPC.isVisible || WebFullScreen == true)
        {
            _Opt_Windowed.SetCheced(!Screen.fullScreen);
            if (_Opt_Windowed.Action == true)
            {
                Screen.fullScreen = _Opt_Windowed.State;
            }
            for (int i = 0; i < 5; i++)
            {
                Reso[i].SetCheced(AWE_trueGlobal.ResolSelected == i);
                // Only resolutions whose label text is longer than two characters can be picked;
                // the pick is applied at once with the current fullscreen setting and saved as
                // "ResSel".
                if (Reso[i].Action == true && Reso_Label[i].GetComponent<GUIText>().text.Length > 2)
                {
                    Screen.SetResolution(AWE_trueGlobal.Reso_Width[i], AWE_trueGlobal.Reso_Height[i], Screen.fullScreen);
                    AWE_trueGlobal.ResolSelected = i;
                    AWE.SAVE_int("ResSel", AWE_trueGlobal.ResolSelected);
                }
            }
        }
        #endregion      

        #region CameraShifting
        // Each frame, the camera coordinates are passed to AWE.Flow with one set of targets for
        // mode selection and another for the main screen; only x and z differ, and y has the same
        // target in both.
        if (PlayChosemode == true)
        {
            AWE.Flow(ref CameraAlign.CamCoord.x, 0.01779f, 9f, 10f);
            AWE.Flow(ref CameraAlign.CamCoord.z, 0.6865f, 9f, 10f);
            AWE.Flow(ref CameraAlign.CamCoord.y, 0.3982f, 9f, 10f);
        }
        else
        {
            AWE.Flow(ref CameraAlign.CamCoord.x, 1.0452f, 9f, 10f);
            AWE.Flow(ref CameraAlign.CamCoord.z, 1.129f, 9f, 10f);
            AWE.Flow(ref CameraAlign.CamCoord.y, 0.3982f, 9f, 10f);
        }
        #endregion
    }

}
