using UnityEngine;

/// <summary>
/// Scene parts the screens leave as blank placeholders: the GS build's SDK object, the map's
/// Facebook panel (SocialFB: login, profile, friend list, invite, records button) with the records
/// form, put together on free cells of the map's grid (columns 0-1), and the match's friend results.
/// </summary>
public static partial class Screens
{
	/// <summary>
	/// Adds the GS build's SDK object to the built screen; it keeps itself only in a GS build.
	/// </summary>
	public static GSKitSDKScript GSKit()
	{
		return Stage.Add<GSKitSDKScript>("GSKitSDK");
	}

	/// <summary>
	/// Makes the built map's Facebook placeholders children of SocialFB (login, logout, invite,
	/// records, paging, friend rows 0-3) and RecordForm (tabs, close, 5 score lines), as the scene
	/// holds them; what the map shows later starts hidden. Call before the map's first frame.
	/// </summary>
	public static A_menu_map MapSocial()
	{
		A_menu_map m = Object.FindObjectOfType<A_menu_map>();
		Transform p = m.SocialFB.transform, r = m.RecordForm.transform;
		SocialCell(m.LoginFB, p, 0, 2, true);
		SocialCell(m.LogoutFB, p, 1, 2, false);
		SocialCell(m.InviteFB, p, 0, 3, false);
		SocialCell(m.RecordsFB, p, 1, 3, false);
		SocialCell(m.PrevFriends, p, 0, 5, false);
		SocialCell(m.NextFriends, p, 1, 5, false);
		SocialCell(m.FriendFormFB_bottom, p, 0, 6, false);
		SocialCell(m.RecordMoneyBT, r, 1, 6, true);
		SocialCell(m.RecordStarBT, r, 0, 7, true);
		SocialCell(m.RecordFormClose, r, 1, 7, true);
		foreach (AWE_guiProc_image i in new[] { m.LoginFBicon, m.AvatarMainFB, m.ExtraFB, m.FriendFormFB_middle, m.FriendFormFB_top })
		{
			SocialIn(i, p, i == m.LoginFBicon);
		}
		SocialIn(m.LoginFB_txt, p, true);
		SocialIn(m.InviteFriend_txt, p, false);
		SocialIn(m.ScoresIcon, r, true);
		for (int i = 0; i < 5; i++)
		{
			SocialIn(m.RecordNames[i], r, true);
			SocialIn(m.RecordMoney[i], r, true);
		}
		// A friend row's labels: money, stars, level, each after its one-character mark.
		string[] marks = { "$", "*", "#" };
		for (int i = 0; i < 4; i++)
		{
			SocialIn(m.FriendsFB[i], p, false);
			SocialIn(m.AvatarsFB[i], p, false);
			AWE_guiProcText[] t = { m.FriendsFB_money[i], m.FriendsFB_stars[i], m.FriendsFB_level[i] };
			for (int k = 0; k < 3; k++)
			{
				for (int l = 0; l < 7; l++) t[k].TextLANG[l] = marks[k];
				t[k].GetComponent<GUIText>().text = marks[k];
				SocialIn(t[k], p, false);
			}
		}
		return m;
	}

	/// <summary>
	/// Adds to the built match the level results of friends (FBLevelResultWindow: 7 name rows with
	/// their stars, 6 separators, the "no results" line), shown after a win while signed in.
	/// </summary>
	public static A_AbilProc MatchSocial()
	{
		A_AbilProc a = Object.FindObjectOfType<A_AbilProc>();
		Transform w = a.FBLevelResultWindow.transform;
		a.FBFriendNullResults.transform.parent = w;
		a.FBFriendNames = new AWE_guiProcText[7];
		a.FBFriendStars = new AWE_guiProc_image[7];
		a.FBResulSeparator = new AWE_guiProc_image[6];
		for (int i = 0; i < 7; i++)
		{
			a.FBFriendNames[i] = Stage.Label("FBFriendName" + i, w);
			a.FBFriendStars[i] = Stage.Image("FBFriendStars" + i, w);
			if (i < 6) a.FBResulSeparator[i] = Stage.Image("FBResulSeparator" + i, w);
		}
		return a;
	}

	static void SocialCell(AWE_guiProc_button b, Transform parent, int col, int row, bool shown)
	{
		b.PercentWidth = b.PercentHeight = 0.04f;
		b.alignHorizontal = -0.9f + col * 0.12f;
		b.alignVertical = 0.9f - row * 0.2f;
		SocialIn(b, parent, shown);
	}

	static void SocialIn(Component c, Transform parent, bool shown)
	{
		c.transform.parent = parent;
		AWE_gui g = c.GetComponent<AWE_gui>();
		if (g != null) g.Visible = g.RestoreVisiblity = shown;
		else c.gameObject.SetActive(shown);
	}
}
