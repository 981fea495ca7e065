using UnityEngine;
using UnityEngine.EventSystems;

public class UIControls : MonoBehaviour {
	private GameObject overlay;
	private bool visible = true;
	
	// Use this for initialization
	private void Awake () {
		overlay = transform.FindChild("Overlay").gameObject;
		//Don't rotate here, this is UI, rotates only when updates are recieved
		transform.position = Vector3.zero;
	}
	
	// Update is called once per frame
	private void Update () {
		// The overlay is shown only outside VR mode; SetActive runs only when the mode changes.
		bool newvis = !APIGateway.isCardboardVREnabled();
		if(newvis != visible){
			visible = newvis;
			overlay.SetActive(visible);
		}
	}

	public void L () {
		Controller.btnL();
	}

	public void R () {
		Controller.btnR();
	}

	public void OnDrag (BaseEventData e) {
		Vector2 dRot = (e as PointerEventData).delta;
		// A 10-pixel drag passes 2. Vertical drag is sign-flipped into the first argument.
		Controller.RotateView(-dRot.y * 0.2f,dRot.x * 0.2f);
	}

}
