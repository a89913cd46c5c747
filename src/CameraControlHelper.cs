/*
 * Turns camera movement on while a control is pressed and off on release. The clicked flag makes
 * PositionHandler.OnClick fire once per press, until OnMouseUp resets it.
 */
using UnityEngine;

public class CameraControlHelper : MonoBehaviour {

	CameraControlNew cControl;
	PositionHandler handler;
	bool clicked;

	// Use this for initialization
	void Start () {
		handler = FindObjectOfType(typeof(PositionHandler)) as PositionHandler;
		cControl = FindObjectOfType(typeof(CameraControlNew)) as CameraControlNew;
	}
	
	public void OnMouseDown (dfControl control, dfTouchEventArgs args) {
				if(!clicked) {
					cControl.move = true;
					handler.OnClick();
				clicked = true;
				}
		}
	
	public void OnMouseUp(){
		cControl.move = false;
		clicked = false;
		}
}
