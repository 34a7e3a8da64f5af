/*
 * Each fixed step sets the AWE_gui's OriginalColor to ColorSelected while this object's GUITexture
 * shows the Selected texture, and to ColorNotSelected otherwise. Both components are fetched once
 * at start.
 */
using UnityEngine;

public class SelectedAbil : MonoBehaviour {
	public Texture Selected;
	GUITexture myselfGuiTexture;
	AWE_gui myselfAWEG;
	public Color ColorSelected;
	public Color ColorNotSelected;

	void Start () {
		myselfGuiTexture = this.gameObject.GetComponent<GUITexture> ();
		myselfAWEG = this.gameObject.GetComponent<AWE_gui> ();
	}
	
	void FixedUpdate () {
		if (myselfGuiTexture.texture == Selected)
			myselfAWEG.OriginalColor = ColorSelected;
		else
			myselfAWEG.OriginalColor = ColorNotSelected;
	}
}
