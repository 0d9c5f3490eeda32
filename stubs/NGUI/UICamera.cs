// Stand-in for NGUI's UICamera: the event sender on a camera's object. Each Update it casts a ray
// from its camera through the mouse and sends NGUI's events to the object under the pointer:
// OnHover(bool) when that object changes, OnClick() on a left press, OnTooltip(true) once the
// pointer has rested on it for tooltipDelay seconds and OnTooltip(false) when it leaves.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public float tooltipDelay = 0.5f;

	static List<UICamera> list = new List<UICamera>();
	GameObject hovered;
	float hoverSince;
	bool tooltipShown;

	void Awake() { list.Add(this); }

	// The UICamera on an object of the given layer, or null.
	public static UICamera FindCameraForLayer(int layer)
	{
		list.RemoveAll(c => c == null);
		foreach (UICamera c in list)
			if (c.gameObject.layer == layer) return c;
		return null;
	}

	void Update()
	{
		Camera cam = GetComponent<Camera>();
		GameObject over = null;
		RaycastHit hit;
		if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, cam.farClipPlane))
			over = hit.collider.gameObject;

		if (over != hovered)
		{
			if (hovered != null)
			{
				if (tooltipShown) hovered.SendMessage("OnTooltip", false);
				hovered.SendMessage("OnHover", false);
			}
			hovered = over;
			hoverSince = Time.time;
			tooltipShown = false;
			if (over != null) over.SendMessage("OnHover", true);
		}
		if (over == null) return;

		if (Input.GetMouseButtonDown(0)) over.SendMessage("OnClick");
		if (!tooltipShown && Time.time - hoverSince >= tooltipDelay)
		{
			tooltipShown = true;
			over.SendMessage("OnTooltip", true);
		}
	}
}
