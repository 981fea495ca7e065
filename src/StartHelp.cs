using UnityEngine;

public class StartHelp : MonoBehaviour {
	static GameObject go;

	// Use this for initialization
	void Start () {
		go = this.gameObject;
		this.gameObject.transform.SetParent(Controller.getCameraTransform());
		this.gameObject.transform.localPosition = Vector3.up*.2f;
	}
	
	// Update is called once per frame
	void Update () {
		// Hides the start hint once the menu opens.
		if (WEMenuControl.isActive()) 
		{ 
			this.gameObject.SetActive(false);
		}
	}
	public static void enable()
	{
		// Requires Start to have run, since go is only set there.
		go.SetActive(true);	
	}
	public static void disable()
	{
		go.SetActive(false);
	}
}
