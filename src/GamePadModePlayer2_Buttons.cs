using UnityEngine;

public partial class GamePadModePlayer2 {

	/// <summary>
	/// Releases the ability buttons the pad still holds down, as GamePadMode.WaitonStart does.
	/// </summary>
	void WaitonStart()
	{
		if(GamePadModeInGame.ActionOnGamePad){
		for (int i = 0; AP != null && i < AP.AbilBtn.Length; i++)
		{
			if (AP.AbilBtn[i] != null)
				AP.AbilBtn[i].RemoteDowned = false;
		}
		}
	}

	/// <summary>
	/// Writes the AWE.UI_btn_list indexes of the buttons the pad may select (shown, enabled, not
	/// collapsed to width 0) to the front of Indexes and 999 to the rest, and returns their count.
	/// At most 99 are taken; slot 99, read after a failed search before any pick, gets 999, which Submit skips.
	/// Player two's pad passes over player one's slot row, ability list and wardrobe (the two
	/// wardrobes, 61 items each, are open together).
	/// </summary>
	public static int FillIndexes(ushort[] Indexes, bool Player2 = false)
	{
		int n = 0;
		for (int i = 0; i < AWE.UI_btn_list.Count; i++)
		{
			AWE_guiProc_button b = AWE.UI_btn_list[i];
			if (n < 99 && b != null && b.gameObject.activeInHierarchy && b.Enabled && b.PercentWidth > 0 && b.GetComponent<AWE_gui>().Visible && !(Player2 && PlayerOnes(b.transform.parent)))
				Indexes[n++] = (ushort)i;
		}
		for (int i = n; i < Indexes.Length; i++)
			Indexes[i] = 999;
		return n;
	}

	static bool PlayerOnes(Transform Window)
	{
		return Window != null && (Window.GetComponent<AbilsPanel>() != null || Window.GetComponent<AbilsWindow>() != null || Window.GetComponent<Garderobe_Window>() != null);
	}
}
