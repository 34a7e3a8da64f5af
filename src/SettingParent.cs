using UnityEngine;

public class SettingParent : MonoBehaviour {
	public Transform parent;
	public Transform child;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Assigning Transform.parent keeps the child's world position; a null parent moves it to the
	/// scene root.
	/// </summary>
	public void SetToParent(){
		child.parent = parent;
	}
}
