/*
 * Each physics step, this object and the Bound transform are flipped between two rotation states
 * depending on whether this object's GUITexture texture is named "Empty". The change is applied
 * once per transition, and OnEnable and OnDisable force one state or the other. The quaternion's y
 * component is written directly, with the other components copied from Bound.
 */
using UnityEngine;

public class AbilPanelInstr : MonoBehaviour {

	public Transform Bound;
	private GUITexture GUIT;
	/// <summary>
	/// True while the non-"Empty" state is applied, so each branch of FixedUpdate runs only once
	/// per texture change.
	/// </summary>
	private bool bl_oneTime = true;

	// Use this for initialization
	void Start () {
	
		GUIT = gameObject.GetComponent<GUITexture>();

	}
	
	void FixedUpdate () {
		if(GUIT.texture.name == "Empty"){

			if(bl_oneTime){
				bl_oneTime = false;
				Bound.localRotation = new Quaternion(Bound.localRotation.x,0,Bound.localRotation.z,Bound.localRotation.w);
				// Reads Bound after the line above rewrote it, so this copies Bound's new x, z and w.
				gameObject.transform.localRotation = new Quaternion(Bound.localRotation.x,1,Bound.localRotation.z,Bound.localRotation.w);
			}

		}else{

			if(!bl_oneTime){
				bl_oneTime = true;
				Bound.localRotation = new Quaternion(Bound.localRotation.x,1,Bound.localRotation.z,Bound.localRotation.w);
				gameObject.transform.localRotation = new Quaternion(Bound.localRotation.x,0,Bound.localRotation.z,Bound.localRotation.w);
			}

		}
	
	}
	
		/// <summary>
		/// Forces the non-"Empty" state and sets the flag to match, so if the texture is "Empty"
		/// the next FixedUpdate flips it straight back.
		/// </summary>
		void OnEnable(){
			
			bl_oneTime = true;
			Bound.localRotation = new Quaternion(Bound.localRotation.x,1,Bound.localRotation.z,Bound.localRotation.w);
			gameObject.transform.localRotation = new Quaternion(Bound.localRotation.x,0,Bound.localRotation.z,Bound.localRotation.w);
			
		}
		
		/// <summary>
		/// Applies the "Empty" state but leaves bl_oneTime unchanged; OnEnable resets it.
		/// </summary>
		void OnDisable(){
			
			Bound.localRotation = new Quaternion(Bound.localRotation.x,0,Bound.localRotation.z,Bound.localRotation.w);
			gameObject.transform.localRotation = new Quaternion(Bound.localRotation.x,1,Bound.localRotation.z,Bound.localRotation.w);
			
		}
}
