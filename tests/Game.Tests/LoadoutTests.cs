/*
 * Drives the ability loadout on the map screen: the slot row, the ability list it opens, and the
 * wardrobe where a country, hat and eyes are chosen or bought. Build sets the freemium flags,
 * opened slots and grade, loads the profile and opens the map. Country picks country item 9 and
 * closes the wardrobe, which is open while no country is chosen. The row is read back as
 * SelectedAbilsType7 joined by commas. Points, money, stars, prefs and analytics events are
 * checked after each click.
 */
using HeroCraft.SDK.ForwardClasses;
using UnityEngine;
using Xunit;

public class LoadoutTests : GameTest
{
	A_menu_map map;
	AbilsPanel panel;
	AbilsWindow list;
	Garderobe_Window wardrobe;

	/// <summary>
	/// The flags and progress are set before Stage.Core and LOAD_PROFILE. The method then takes the
	/// panel, list and wardrobe components off the map and runs 30 frames before the first click.
	/// </summary>
	void Build(bool freemium, int slots = 1, int grade = 0)
	{
		AWE.Freemium = AWE_trueGlobal.FreemiumOptions = freemium;
		AWE_trueGlobal.SlotsOpened = slots;
		AWE_trueGlobal.GradesCur[0] = grade;
		Stage.Core(); AWE.LOAD_PROFILE();
		map = Screens.Map();
		panel = map.Win_AbilDownPanel.GetComponent<AbilsPanel>();
		list = map.Win_AbilList.GetComponent<AbilsWindow>();
		wardrobe = map.Garderobe.GetComponent<Garderobe_Window>();
		EngineHost.Step(30);
	}

	void Country()
	{
		// J12 shows item 9 as Brazil (country 6). Choosing it makes the wardrobe's close button
		// appear.
		Click(Item(9));
		Click(wardrobe.Close);
	}

	static void Click(AWE_guiProc_button b)
	{
		Stage.Click(b);
		// Every click is followed by three frames, and the asserts right after a click depend on
		// them.
		EngineHost.Step(3);
	}

	AWE_guiProc_button Item(int i)
	{
		return map.Garderobe.transform.GetChild(i).GetComponent<AWE_guiProc_button>();
	}

	static string Text(Component c)
	{
		return c.GetComponent<GUIText>().text;
	}

	static string Slots()
	{
		return string.Join(",", AWE_trueGlobal.SelectedAbilsType7);
	}

	[Fact]
	public void J10_SlotRowOpensTheListGivesPointsBackAndShortcuts()
	{
		Build(false, 3);
		Country();
		// With three slots and no freemium, the row starts as three 24s followed by pairs of 25
		// and 26. Button 5 is hidden and button 3 shows ABIL[25].
		Assert.Equal("24,24,24,25,25,26,26", Slots());
		Assert.False(panel.AbilBtn[5].GetComponent<AWE_gui>().Visible);
		Assert.Same(panel.ABIL[25], panel.AbilBtn[3].GetComponent<GUITexture>().texture);
		// The frame flips on the "Empty" slot texture.
		Assert.NotEqual(panel.AbilBtn[0].transform.localRotation.y, panel.AbilBtn[3].transform.localRotation.y);
		// The row hides under the store and comes back: the empty slot flips back to its frame.
		Click(map.callstore);
		EngineHost.RunSeconds(1f);
		Click(map.Store.GetComponent<Store_Window>().CloseBtn);
		EngineHost.RunSeconds(1f);
		Assert.Equal(1f, panel.AbilBtn[0].transform.localRotation.y);

		Click(panel.AbilBtn[0]);
		Assert.True(map.Win_AbilList.isVisible);
		Click(list.AbilsListButtons[0]);
		// Picking item 0 into slot 0 spends one of 4 points, leaving 3. Clicking the filled slot
		// again puts 24 back, zeroes its charges and returns the point.
		Assert.Equal("0,24,24,25,25,26,26", Slots());
		Assert.Equal(3, AWE_trueGlobal.CurrentAbilPoints);
		Click(panel.AbilBtn[0]);
		Assert.Equal("24,24,24,25,25,26,26", Slots());
		Assert.Equal(0, AWE_trueGlobal.SelectedAbilsCount7[0]);
		Assert.Equal(4, AWE_trueGlobal.CurrentAbilPoints);
		Click(list.Close);

		// Slot 3 holds type 25, which opens the closed-slot message instead of the list.
		Click(panel.AbilBtn[3]);
		Assert.True(panel.ClosedSlotMessage.isVisible);
		Assert.Equal("Opens at level 15", Text(panel.ClosedSlotlabel));
		Click(panel.ClosedSlotClose);
		Assert.False(panel.ClosedSlotMessage.isVisible);

		AWE_trueGlobal.ProfileOpenedAbilities[1] = true;
		// Random fill spends every point. The first three slots may only receive 24 or an ability
		// the profile has opened, which here is ability 1.
		Click(panel.RandomAbils);
		Assert.Equal(0, AWE_trueGlobal.CurrentAbilPoints);
		for (int i = 0; i < 3; i++) Assert.True(AWE_trueGlobal.SelectedAbilsType7[i] == 24 || AWE_trueGlobal.ProfileOpenedAbilities[AWE_trueGlobal.SelectedAbilsType7[i]]);
		Assert.Contains("Auto_Abil From=campaing", Analytics.Events);
		Click(panel.ClearAbils);
		Assert.Equal("24,24,24,25,25,26,26", Slots());
		Assert.Equal(4, AWE_trueGlobal.CurrentAbilPoints);

		// Back from a lost match: the last match's loadout comes back.
		AWE_trueGlobal.RestoreAbils = new[] { 1, 0, 24, 25, 25, 26, 26 };
		AWE_trueGlobal.RestoreAbilsCount = new[] { 20, 10, 0, 0, 0, 0, 0 };
		AWE_trueGlobal.WinLose = -1;
		EngineHost.Step();
		Assert.Equal("1,0,24,25,25,26,26", Slots());
		// Two stacks and one give the counts back; the fourth point stays unspent.
		Assert.Equal(1, AWE_trueGlobal.CurrentAbilPoints);
		Assert.Equal(3, System.Array.FindAll(list.StackGUI, g => g.Visible).Length);
		NoErrors();
	}

	[Fact]
	public void J11_ListPicksIntoSlotsDescribesAndUnlocks()
	{
		AWE.LANG = 2;
		// While LANG is 2, entry 1 + 2*25 = 51 is the one the hint shows for ability 1.
		AWE_trueGlobal.abilsNames[1 + 2 * 25] = new[] { "Schild", "Schuetzt" };
		AWE_trueGlobal.ProfileOpenedAbilities[1] = true;
		Build(true, 2);
		Country();
		Click(panel.AbilBtn[1]);
		// The list was opened from slot button 1, yet the pick lands in slot 0, the first free
		// one.
		Click(list.AbilsListButtons[1]);
		Assert.Equal("1,24", Slots().Substring(0, 4));
		Assert.Equal("Schild", Text(list.HintAbilName));
		Assert.Equal("Schuetzt", Text(list.HintAbilDesc));
		Assert.Same(list.PickedButton, list.AbilsListButtons[1].GetComponent<GUITexture>().texture);
		Assert.Equal(Color.white, list.AbilsListButtons[1].GetComponent<AWE_gui>().OriginalColor);
		// The stack gauge that targets slot button 0 shows at once. After a second it reaches that
		// button's horizontal alignment.
		int stack = System.Array.IndexOf(list.StackTarget, panel.AbilBtn[0]);
		Assert.True(list.StackGUI[stack].Visible);
		EngineHost.RunSeconds(1f);
		Assert.Equal(panel.AbilBtn[0].alignHorizontal, list.Stack[stack].alignHorizontal, 3);

		Click(list.AbilsListButtons[1]);
		// A second pick of the same ability adds to the same slot, giving 20 charges for two
		// points and leaving 2 points.
		Assert.Equal(20, AWE_trueGlobal.SelectedAbilsCount7[0]);
		Assert.Equal(2, AWE_trueGlobal.CurrentAbilPoints);

		Click(list.AbilsListButtons[2]);
		Assert.Equal("Opens at level 3,\nor unlock it now: 600$", Text(list.HintAbilDesc));
		// Unlocking costs the 600$ named in the hint, taking money from 1000 to 400, and the
		// unlock is saved as Abil2.
		Click(list._UNLOCK);
		Assert.True(AWE_trueGlobal.ProfileOpenedAbilities[2]);
		Assert.Equal(400, AWE_trueGlobal.Money);
		Assert.Equal(1, PlayerPrefs.GetInt("Abil2"));
		Assert.Contains("Unlock_abil Type=2", Analytics.Events);
		Click(list.AbilsListButtons[2]);
		Assert.Equal("1,2,1000", Slots().Substring(0, 8));
		Assert.Equal(1, AWE_trueGlobal.CurrentAbilPoints);
		NoErrors();
	}

	[Fact]
	public void J12_WardrobeChoosesOwnedBuysAndStaysOpenForACountry()
	{
		Build(false);
		Assert.True(map.Garderobe.isVisible);
		Assert.False(wardrobe.Close.GetComponent<AWE_gui>().Visible);
		Click(Item(9));
		Assert.Equal(6, AWE_trueGlobal.CountrySelectedTeam1);
		Assert.Equal(6, PlayerPrefs.GetInt("Flag"));
		Assert.Equal("Brazil", Text(wardrobe.PlayerCountry));
		Assert.Same(wardrobe.StoreLink.FORMS[6], wardrobe.PlayerForm.texture);
		Assert.True(wardrobe.Close.GetComponent<AWE_gui>().Visible);

		// Hat item 41 is owned and is chosen without a purchase. Eyes item 53 are not owned, so
		// eyeSelectedTeam1 stays -1 until BuyBtn is clicked.
		Click(Item(41));
		Assert.Equal(1, AWE_trueGlobal.hatSelectedTeam1);
		Assert.Equal(1, PlayerPrefs.GetInt("Hat"));
		Assert.Same(wardrobe.StoreLink.HATS[1], wardrobe.PlayerHat.texture);

		Click(Item(53));
		Assert.Equal(-1, AWE_trueGlobal.eyeSelectedTeam1);
		Assert.Contains("-200$", Text(wardrobe.BuyDescribe));
		Click(wardrobe.BuyBtn);
		Assert.Equal(800, AWE_trueGlobal.Money);
		// The bought eyes are selected as 4, while the pref key and the texture both use 5.
		Assert.Equal(4, AWE_trueGlobal.eyeSelectedTeam1);
		Assert.Equal(1, PlayerPrefs.GetInt("Eyee5"));
		Assert.Same(wardrobe.StoreLink.EYES[5], wardrobe.PlayerEye.texture);
		Assert.Contains("Eyes Eyes=5", Analytics.Events);

		Click(wardrobe.Close);
		Assert.False(map.Garderobe.isVisible);
		Click(map.callgarder);
		Assert.True(map.Garderobe.isVisible);
		NoErrors();
	}

	[Theory]
	[InlineData(false, 3, 0, "24,24,24,25,25,26,26")]
	[InlineData(false, 5, 2, "24,24,24,24,24,24,24")]
	[InlineData(true, 2, 0, "24,24,1000,26,26,26,26")]
	[InlineData(true, 1, 2, "24,25,24,24,1000,26,26")]
	[InlineData(true, 2, 5, "24,24,24,24,24,24,24")]
	public void SlotsOpenByProgressAndGrade(bool freemium, int slots, int grade, string row)
	{
		// Each row comes straight from the flags Build sets, before any click or country choice.
		Build(freemium, slots, grade);
		Assert.Equal(row, Slots());
		NoErrors();
	}

	[Fact]
	public void PaidSlotOpensTheStoreThatSellsTheNextGrade()
	{
		Build(true, 2);
		Country();
		// Slot 2 of the two-slot freemium row is 1000 and opens the store on the next grade.
		// Buying it for all 1000 money raises grade 0 to 1, which turns slot 2 into 24 and moves
		// the 1000 to slot 3.
		Click(panel.AbilBtn[2]);
		Assert.True(map.Store.isVisible);
		Store_Window store = map.Store.GetComponent<Store_Window>();
		Assert.Equal("Buy a level: -1000$", Text(store.AskGrade));
		Click(store.ButBtn);
		Assert.Equal(1, AWE_trueGlobal.GradesCur[0]);
		Assert.Equal(0, AWE_trueGlobal.Money);
		Assert.Equal("24,24,24,1000,26,26,26", Slots());
		NoErrors();
	}

	[Fact]
	public void PickWithoutFreeSlotOrPointShowsItsHint()
	{
		Build(false);
		Country();
		AWE_trueGlobal.ProfileOpenedAbilities[1] = true;
		// Only one slot is open. Once ability 0 fills it, picking ability 1 shows the no-free-slot
		// hint and spends nothing.
		Click(panel.AbilBtn[0]);
		Click(list.AbilsListButtons[0]);
		Click(list.AbilsListButtons[1]);
		Assert.True(list.NoFreeSlots.isVisible);
		Assert.Equal(3, AWE_trueGlobal.CurrentAbilPoints);
		Click(list.CloseNoFrPlace);
		// Each pick adds 10 charges. The first pick and three of these spend all 4 points for 40
		// charges. The fourth click finds no point left, so it shows NotEnoughtAbils and closes
		// the list.
		for (int i = 0; i < 4; i++) Click(list.AbilsListButtons[0]);
		Assert.Equal(40, AWE_trueGlobal.SelectedAbilsCount7[0]);
		Assert.True(map.NotEnoughtAbils.isVisible);
		Assert.False(map.Win_AbilList.isVisible);
		NoErrors();
	}

	[Fact]
	public void PricesAboveZeroTakeCoinsTheOthersStars()
	{
		Build(true);
		Country();
		AWE_trueGlobal.Money = 5000;
		AWE_trueGlobal.MoneyStars = 500;
		Click(panel.AbilBtn[0]);
		Click(list.AbilsListButtons[12]);
		// Item 12 is priced in stars. Unlocking it for 150 stars and ability 2 for 600 coins
		// leaves 4400 coins and 350 stars.
		Assert.EndsWith("150" + AWE_trueGlobal.Star, Text(list.HintAbilDesc));
		Click(list._UNLOCK);
		Click(list.AbilsListButtons[2]);
		Click(list._UNLOCK);
		Assert.Equal(4400, AWE_trueGlobal.Money);
		Assert.Equal(350, AWE_trueGlobal.MoneyStars);
		Click(list.Close);

		// Start scales the wardrobe prices by 1/4 in this build: hat 3 4000 coins, flag 35 -1000 stars.
		Click(map.callgarder);
		Click(Item(43));
		Click(wardrobe.BuyBtn);
		Click(Item(7));
		Click(wardrobe.BuyBtn);
		// At 1/4, hat 3 costs 1000 coins (4400 to 3400) and flag 35 costs 250 stars (350 to 100).
		// The bought flag is also selected and saved as Flg35.
		Assert.Equal(3400, AWE_trueGlobal.Money);
		Assert.Equal(100, AWE_trueGlobal.MoneyStars);
		Assert.True(AWE_trueGlobal.HatStore[3] && AWE_trueGlobal.FlagStoreFreemium[35]);
		Assert.Equal(35, AWE_trueGlobal.CountrySelectedTeam1);
		Assert.Equal(1, PlayerPrefs.GetInt("Flg35"));
		NoErrors();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BuyingWithTooLittleMoneyChangesNothing(bool real)
	{
		AWE.CanBuyForReal = real;
		Build(true);
		Country();
		Click(panel.AbilBtn[0]);
		Click(list.AbilsListButtons[7]);
		// The unlock button is enabled only when real purchases are allowed. Either way the click
		// leaves ability 7 locked and money at 1000. With real purchases the monetization window
		// opens; otherwise the slot panel stays enabled.
		Assert.Equal(real, list._UNLOCK.Enabled);
		Click(list._UNLOCK);
		Assert.False(AWE_trueGlobal.ProfileOpenedAbilities[7]);
		Assert.Equal(1000, AWE_trueGlobal.Money);
		Assert.Equal(real, map.MonetizationFREEMIUM.isVisible);
		Assert.Equal(!real, map.Win_AbilDownPanel.isEnable);
		NoErrors();
	}
}
