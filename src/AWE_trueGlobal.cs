/*
 * Holds the profile, wardrobe, currency, match and online state that every scene reads and writes,
 * as static fields, along with the level, ability and text tables. The static constructor fills
 * the tables once, before first use. It lays out the 60 levels from a digit string, puts each
 * ability on the level that opens it, works out the computer's abilities per level from that, and
 * copies one English text list into every language block. ChangeMoney and ChangeMoneyStars change
 * the two currencies and keep their float counterparts in step.
 */
using UnityEngine;

/// <summary>
/// Static profile and match state shared by every scene, with the game's data tables. Saving and
/// loading are done by the callers (A_menu_map.SAVE/LOAD and AWE).
/// </summary>
public static class AWE_trueGlobal {

	//-------- Abilities
	public static int SLOTS = 7;
	/// <summary>
	/// Static field initializers run in textual order, so SLOTS and AbilsCount must stay above the
	/// arrays they size; moved below them, they would still be 0 there and the arrays would be
	/// empty.
	/// </summary>
	public static int AbilsCount = 24;
	// Slot types above the ability ids: empty, closed by progress, closed by grade, paid slot.
	public static int emptySlotTexture = 24;
	public static int lockSlotTexture = 25;
	public static int lockSlotTexture2 = 26;
	public static int lockSlotTexture3 = 1000;

	/// <summary>
	/// Each of the seven slots starts as 24, the empty-slot id, and the second set and the restore
	/// copies follow the same layout.
	/// </summary>
	public static int[] SelectedAbilsType7 = {24,24,24,24,24,24,24};
	public static int[] SelectedAbilsCount7 = new int[SLOTS];
	public static int[] SelectedAbilsCountSaveOnStart7 = new int[SLOTS];
	public static int[] SelectedAbilsType27 = {24,24,24,24,24,24,24};
	public static int[] SelectedAbilsCount27 = new int[SLOTS];
	public static int[] SelectedAbilsCountSaveOnStart27 = new int[SLOTS];
	public static int[] RestoreAbils = {24,24,24,24,24,24,24};
	public static int[] RestoreAbilsCount = new int[SLOTS];
	public static int[] RestoreAbils2 = {24,24,24,24,24,24,24};

	public static int CurrentAbilPoints;
	public static int CurrentAbilPoints2;
	public static int OpenedAbilPoints = 3;
	public static int MaxAbilsSum = 12;
	// Only the mine is open on a new profile; the others open with the levels (TournamentAbils).
	public static bool[] ProfileOpenedAbilities = new bool[AbilsCount];
	public static int SlotsOpened = 1;
	// A new profile starts at points grade 1 (4 points), the figures Tutorz's stage-2 lesson takes.
	public static int[] GradesCur = {0, 0, 0, 1, 0, 0};
	/// <summary>
	/// The static constructor sets every entry to 10.
	/// </summary>
	public static int[] abilsCountPick = new int[AbilsCount];

	//-------- Match
	public static int MapMenuMode;
	public static int GameModeType;
	public static bool LocalMP;
	public static bool BeginMatch;
	public static bool Pause;
	public static bool AwakeGame;
	public static int WinLose;
	public static bool ChWin;
	public static int min;
	public static float sec;
	public static int team1_points, team2_points;
	public static int team1_TargPoints, team2_TargPoints;
	public static int team1_TargSmall1, team1_TargSmall2, team2_TargSmall1, team2_TargSmall2;
	public static int team1_MultyPoint, team2_MultyPoint;
	public static int lose_diff, fireball_need, speedPl_need, speedPl_count;
	public static bool Guard_team1, Guard_team2;
	public static float happyTeam1, happyTeam2;
	public static bool FixedCamera;

	//-------- Map
	public static int[] LevelsGRID = new int[60];
	public static int[] LevelsFirstLaunch = new int[60];
	public static bool[] PlanetsOpen = new bool[4];
	public static int PlanetSelectedInSpace;
	// Per level: game mode, difficulty, trainer line (-1 none), time code (7xx, 8xx for mode 8).
	public static int[][] TournamentTypeTime = new int[60][];
	/// <summary>
	/// Slot 0 holds the id of the ability that level opens, and the other four slots stay 24; the
	/// static constructor fills it from abilRow.
	/// </summary>
	public static int[][] TournamentAbils = new int[60][];
	/// <summary>
	/// Five ids per level, padded with -1 when fewer abilities are open, each raised by 100 per
	/// step after level 29.
	/// </summary>
	public static int[][] AITournamentAbils = new int[60][];

	//-------- Wardrobe
	public static int CountrySelectedTeam1 = -1, CountrySelectedTeam2 = -1;
	public static int hatSelectedTeam1 = -1, hatSelectedTeam2 = -1;
	public static int eyeSelectedTeam1 = -1, eyeSelectedTeam2 = -1;
	public static int CountryFormView = -1;
	public static bool[] FlagStorePremium = new bool[10];
	public static bool[] FlagStoreFreemium = new bool[40];
	public static bool[] HatStore = new bool[8];
	public static bool[] EyeStore = new bool[13];

	//-------- Prices and currency (price > 0 coins, < 0 stars)
	public static int Money, MoneyStars;
	public static float MoneyCrypt, MoneyCryptStars;
	public static int Start_Money = 1000;
	public static int Start_MoneyStars = 100;
	public static string Star = "*";
	/// <summary>
	/// One price per ability id 0-23; for example, index 12 is -150, which means 150 stars under
	/// the sign rule above.
	/// </summary>
	public static int[] ProfileAbilsPrices = {500,500,600,800,900,1000,700,1200,1400,1600,1900,2000,-150,2200,2400,2600,-100,2800,-100,-100,-120,3000,3200,3400};
	public static int[] GradesCost = {1000,1500,2000,1500,1000,1000};
	public static int[] FlagsCostPremium = {1000,1000,1000,1000,1000,1500,1500,1500,1500,1500};
	// A_menu_map.Start divides these three by 10 (or by 4 with FreemiumOptions).
	public static int[] FlagsCostFreemium = new int[40];
	public static int[] HatsCost = {2000,2000,2000,4000,4000,-800,-800,-1200};
	public static int[] EyesCost = {1000,1000,1000,1000,2000,2000,2000,3000,3000,-600,-600,-1000};
	/// <summary>
	/// Negative, so it is paid in stars: 200.
	/// </summary>
	public static int MultiplayerUnlockPrice = -200;
	public static string[] product_ids, product_prices;
	public static int product_count;

	//-------- Texts and data tables
	public static string[][] abilsNames = new string[175][];
	public static string[] TranerSpeech = new string[490];
	public static string[] Ranks = new string[63];
	public static string[,] PublishText_star = new string[3,7];
	public static string[,] ModeLang = new string[3,2];
	/// <summary>
	/// The split gives 40 names, the same count as FlagStoreFreemium and FlagsCostFreemium, so a
	/// flag index is a country index.
	/// </summary>
	public static string[] Countries = ("Russia,England,Germany,France,Spain,Italy,Brazil,Argentina,Portugal,Netherlands," +
		"Belgium,Croatia,Uruguay,Mexico,USA,Japan,Korea,Australia,Sweden,Denmark," +
		"Poland,Ukraine,Switzerland,Turkey,Greece,Serbia,Czechia,Colombia,Chile,Nigeria," +
		"Cameroon,Ghana,Egypt,Morocco,Senegal,Ireland,Scotland,Wales,Norway,Canada").Split(',');
	/// <summary>
	/// Seven codes, matching the seven copies the static constructor makes of each text table.
	/// </summary>
	public static string[] langShort = {"ru","en","de","fr","es","it","zh"};
	public static string[] AchIdGC = new string[15];
	public static int[] AchiveBringStars = {50,50,50,50,50,100,100,100,100,200};
	/// <summary>
	/// Paired with Reso_Height by index; the default ResolSelected 1 gives 1280x720.
	/// </summary>
	public static int[] Reso_Width = {1024,1280,1366,1600,1920};
	public static int[] Reso_Height = {576,720,768,900,1080};

	//-------- Online and social
	public static string Name = "";
	public static string RecentName1 = "", RecentName2 = "", RecentName3 = "";
	public static bool SteamLobbyCreated, SteamLobbyJoinServer, BeginSteamRandom;
	public static bool PhotonMaster;
	public static int MultiplayerMatchPlayed;
	public static int MultiplayerMatchLimit = 3;
	public static bool MultiplayerUnlocked;
	public static int FBSocial = -1;
	public static bool FBLogin, FBFirstLogin, FBPublished;
	public static HeroCraft.SDK.SNUser[] myinfo;
	public static HeroCraft.SDK.SNUser[] friends;
	public static Texture2D[] friendsAvatar;
	public static Texture2D userAvatar;
	public static int[] FBFriendsMoney, FBFriendsStars, FBFriendsLevels;
	public static int[][] FBFriendsLevelResult;

	//-------- Achievements
	public static int Ach_BombsHit, Ach_MeteorHit, Ach_CowsInUfoCnt, Ach_CowsGoals, Ach_PortalBallOnly, Ach_Resheto;
	public static int Ach_Victories, Ach_WebWins;
	public static int WinsCounter;
	public static int RecordStars;

	//-------- Flags, services, settings
	public static bool GamePadMode;
	public static bool FreemiumOptions;
	public static bool AdsRemoved;
	public static int BannerType;
	public static bool OguryOn;
	public static HeroCraft.SDK.Components.Banner smallBanner, fullBanner;
	public static bool SDKinited;
	public static bool multiLang = true;
	public static bool EveryplayOn;
	public static bool CheatOn;
	public static bool FacebookOn;
	public static bool GPGSkOn;
	public static bool MultiplayerOn = true;
	public static bool IOSDEFINE;
	public static string HCFontValue = "";
	public static bool HCFontInited;
	public static int ResolSelected = 1;
	public static int RunCount;
	public static bool FirstRunTeamSelected;

	/// <summary>
	/// Delta may be negative. For example, Money 1000 and delta -500 give Money 500 and MoneyCrypt
	/// (500 - 246) x 0.12452 = 31.62808.
	/// </summary>
	public static void ChangeMoney(int delta){
		Money += delta;
		MoneyCrypt = (Money - 246f) * 0.12452f;
	}

	/// <summary>
	/// Same derivation as ChangeMoney, applied to the star balance.
	/// </summary>
	public static void ChangeMoneyStars(int delta){
		MoneyStars += delta;
		MoneyCryptStars = (MoneyStars - 246f) * 0.12452f;
	}

	/// <summary>
	/// Runs once, before any member of the class is first used and after all the field initializers
	/// above.
	/// </summary>
	static AWE_trueGlobal(){
		ProfileOpenedAbilities[0] = true;
		EyeStore[0] = true;
		for(int i=0;i<AbilsCount;i++) abilsCountPick[i] = 10;
		for(int i=0;i<40;i++){
			// Flags 0-29 start owned. Flags 0-34 cost 5000 coins and flags 35-39 cost 1000 stars,
			// since those prices are negative.
			FlagStoreFreemium[i] = i < 30;
			FlagsCostFreemium[i] = i < 35 ? 5000 : -1000;
		}
		for(int i=0;i<15;i++) AchIdGC[i] = "ach_" + i;
		product_ids = product_prices = new string[12];
		for(int i=0;i<12;i++) product_prices[i] = "";

		// Levels: every tenth stage (9, 19, ... 59) is a cup (mode 3). The first level of each
		// mode, and the cups 29 and 59 (where the map tells of the next planet and the title),
		// show trainer line 20 + mode. Difficulty 0 gives 1:00, 1 gives 1:30, 2 and 3 give
		// that many minutes (modes 0 and 3); time code 701/802 is 2:00, 703/804 is 3:00.
		string modes = "0000102003" + "0401502063" + "7080142563" + "0718240563" + "1728405613" + "2718450643";
		// Marks the modes already met, so that only the first level of each mode gets a trainer
		// line.
		bool[] seen = new bool[9];
		for(int p=0;p<60;p++){
			int m = modes[p] - '0';
			// Each entry is mode, difficulty, trainer line and time code. For p = 0 the digit is
			// 0, which gives {0, 0, 20, 701}. For p = 1 mode 0 is already seen, so the line is -1.
			// For p = 29 the digit is 3 and p % 30 is 29, which gives {3, 3, 23, 701}. For p = 59
			// it is {3, 3, 23, 703}.
			TournamentTypeTime[p] = new int[]{m, p < 2 ? 0 : p < 6 ? 1 : p < 20 ? 2 : 3, seen[m] && p % 30 != 29 ? -1 : 20 + m, (m == 8 ? 802 : 701) + (p < 30 ? 0 : 2)};
			seen[m] = true;
			TournamentAbils[p] = new int[]{24,24,24,24,24};
		}
		// The level at which each ability 0-23 opens.
		int[] abilRow = {0,1,2,5,4,6,3,8,10,12,15,16,51,18,20,22,31,24,36,41,46,26,28,33};
		// The abilRow values are all distinct, so each level opens at most one ability.
		for(int a=0;a<AbilsCount;a++) TournamentAbils[abilRow[a]][0] = a;
		// The computer uses the last five abilities opened so far, one level stronger per planet
		// after the Earth.
		for(int p=0;p<60;p++){
			AITournamentAbils[p] = new int[]{-1,-1,-1,-1,-1};
			int n = 0;
			// Scans from level p back toward 0 and stops after five opened abilities. For p = 3 it
			// finds levels 3, 2, 1 and 0, giving {6, 2, 1, 0, -1}.
			for(int r=p;r>=0 && n<5;r--){
				// For p = 30 the bonus is (30 - 20) / 10 = 1, so the five abilities found are
				// stored as {122, 121, 117, 115, 114}; for p = 59 the bonus is 3.
				if(TournamentAbils[r][0] < 24) AITournamentAbils[p][n++] = TournamentAbils[r][0] + (p < 30 ? 0 : (p - 20) / 10) * 100;
			}
		}

		// Texts: one English list, copied into each language slot.
		string[] names = {"Mine","Shield","Speed","Slime","Clone","Block","Slow motion","Meteorite","Fireball","Teleport","Firewall","Rain",
			"Red card","Fans","Sparta","Cage","Cannon","Shift","Cow","UFO","Airstrike","Rocket","Tornado","Turret","Locked"};
		string[] desc = {"Blows up a rival who steps on it.","Guards a player from blasts.","Makes a player run faster.","A sticky pool that slows players.",
			"Drops one more ball.","Puts a wall on the field.","Slows down time.","A meteorite falls and blasts players away.","Sets the nearest ball on fire.",
			"A portal that moves balls and players.","A wall of fire.","Makes it rain on the field.","Sends a player off for a while.",
			"Fans run in and kick the balls.","Makes a player a Spartan.","Locks the players nearby in a cage.","Puts a cannon on the field.",
			"Drag to move a goal.","Drops a cow on the field.","A UFO flies in and takes cows.","A plane drops bombs.","Fires a rocket.",
			"A tornado sweeps the field.","Puts a turret on the field.","Opens at level 99,~or unlock it now: "};
		// 175 is 7 x 25, so index i % 25 gives the same 25 pairs to each of the seven language
		// blocks. Entry 24 is the text for the id above the 24 abilities.
		for(int i=0;i<175;i++) abilsNames[i] = new string[]{names[i % 25], desc[i % 25]};

		string[] rank = {"Rookie","Amateur","Player","Regular","Pro","Star","Captain","Master","Legend"};
		// 63 is 7 x 9, so each language block repeats the nine ranks.
		for(int i=0;i<63;i++) Ranks[i] = rank[i % 9];

		string[] mode = {"Campaign","Quick match","Online"};
		for(int l=0;l<7;l++){
			// Column l is a language and row s a star count of 1-3; the %levelnum% placeholder is
			// kept in the text as it is.
			for(int s=0;s<3;s++) PublishText_star[s,l] = "I won level %levelnum% with " + (s + 1) + (s == 0 ? " star!" : " stars!");
		}
		for(int m=0;m<3;m++){
			ModeLang[m,0] = mode[m];
			ModeLang[m,1] = mode[m];
		}

		// Only the indices set below have text; all the others stay null until the copy loop.
		string[] t = new string[70];
		t[0] = "Welcome, coach!\nTap anywhere to go on.";
		t[1] = "Tap the ability to pick it.";
		t[2] = "Tap under your goalkeeper\nto set a mine.";
		t[8] = "A new ability!\nPick it and try it.";
		t[9] = "Pick an ability and\nuse it on the field.";
		t[10] = "Your achievements are here.";
		t[14] = "In defense, players run\nfaster on their side\nof the field.\nChange tactics:        ";
		t[16] = "Pick an ability and try it.";
		t[20] = "Be ahead when\nthe time runs out.";
		t[21] = "End the match with\nthe exact score shown.";
		t[22] = "Lead by 5 goals to win.";
		t[23] = "Cup match! Be ahead\nwhen the time runs out.";
		t[24] = "Win without\nconceding a goal.";
		t[25] = "End the match in a draw.";
		t[26] = "Lose by at least the\nnumber of goals shown.";
		t[27] = "Score the goals shown\nbefore the time runs out.";
		t[28] = "Reach the speed count\nbefore the time runs out.";
		t[52] = "You have money now.\nVisit the store!";
		t[53] = "Choose your team's country.";
		t[54] = "These are your abilities.\nTap to go on.";
		t[55] = "Press Play to begin\nthe match.";
		t[56] = "Well done! A new planet\nis waiting for you.";
		t[57] = "You won the last cup.\nYou are the champion!";
		t[58] = "Tap the mine to put it\nin a slot.";
		t[59] = "Mines blow up rivals who\nstep on them. Tap to go on.";
		t[60] = "Tap the mine again\nfor more charges.";
		t[61] = "Now pick the shield.";
		t[62] = "Tap the shield ability.";
		t[64] = "Tap one of your players\nto shield him.";
		t[65] = "Score more goals than\nyour rival. Tap to go on.";
		t[66] = "Tap anywhere to start.";
		// 490 is 7 x 70, so each language block gets the 70 lines, and unset lines become empty
		// strings rather than null.
		for(int i=0;i<490;i++) TranerSpeech[i] = t[i % 70] ?? "";
	}
}
