using UnityEngine;

/// <summary>
/// Sits on the menu object; the menu is open while that object is active.
/// </summary>
public class WEMenuControl : MonoBehaviour {
	static GameObject go;

	void Awake () {
		go = this.gameObject;
	}

	public static bool isActive(){
		return go && go.activeSelf;
	}
}
