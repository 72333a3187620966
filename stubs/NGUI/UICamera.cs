// Stand-in for NGUI: the camera component that turns a press and release over one collider into
// an OnClick message to that collider's object.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	Collider mPressed;

	void Update ()
	{
		bool touched = Input.touchCount > 0;
		Vector3 pos = touched ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;

		if (Input.GetMouseButtonDown(0) || (touched && Input.GetTouch(0).phase == TouchPhase.Began))
		{
			mPressed = Raycast(pos);
		}
		else if (Input.GetMouseButtonUp(0) || (touched && Input.GetTouch(0).phase == TouchPhase.Ended))
		{
			Collider released = Raycast(pos);
			if (released != null && released == mPressed) released.gameObject.SendMessage("OnClick");
			mPressed = null;
		}
	}

	Collider Raycast (Vector3 pos)
	{
		RaycastHit hit;
		return Physics.Raycast(camera.ScreenPointToRay(pos), out hit) ? hit.collider : null;
	}
}
