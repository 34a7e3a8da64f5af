using UnityEngine;

/// <summary>
/// Lock overlay of the freemium quick-match block (A_menu_map.FreemiumQuickBlock). Its first seven
/// children show the slot icons of the ability panel; they are copied again once whenever
/// TexReset is raised (AbilsPanel.UpdateAbilsTexturesAndCount raises it).
/// </summary>
public class FREEMIUM_QUICKMATCH_LOCKER : MonoBehaviour {

	public static bool TexReset = false;

	void Update () {
		if (TexReset && AbilsPanel.myself != null)
		{
			for (int i = 0; i < AWE_trueGlobal.SLOTS && i < transform.childCount; i++)
			{
				GUITexture t = transform.GetChild(i).GetComponent<GUITexture>();
				if (t != null) t.texture = AbilsPanel.myself.AbilBtn[i].GetComponent<GUITexture>().texture;
			}
			TexReset = false;
		}
	}
}
