// Stand-in for Daikon Forge GUI: dfFollowObject, keeps the control on its GameObject over a world object (attach + offset) through Camera.main.
using UnityEngine;

public class dfFollowObject : MonoBehaviour
{
	public GameObject attach;
	public Vector3 offset;     // world units added to attach's position (the game writes offset.y)

	void LateUpdate()
	{
		if (attach == null) return;
		dfControl control = GetComponent<dfControl>();
		Camera cam = Camera.main;
		if (control == null || cam == null) return;
		Vector3 p = attach.transform.position;
		Vector3 screen = cam.WorldToScreenPoint(new Vector3(p.x + offset.x, p.y + offset.y, p.z + offset.z));
		// Centre the control on that screen point; control pixels run from the top-left, y negative downward.
		control.AbsolutePosition = new Vector3(screen.x - control.Width / 2f, -(Screen.height - screen.y) + control.Height / 2f, 0f);
	}
}
