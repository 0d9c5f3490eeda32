using UnityEngine;

/// <summary>
/// Attache this script to any game object that has a collider in order to add a Unit HUD on top of it.
/// </summary>
[AddComponentMenu("NGUI/Examples/Add Unit HUD")]
public class AddUnitHUD : MonoBehaviour
{
	public GameObject prefab;

	private GameObject child;

	/// <summary>
	/// Runs once: Destroy(this) removes the component after the first frame.
	/// </summary>
	void Update()
	{
		print("firing hud construction on " + gameObject);

		if (prefab != null)
		{
			UICamera cam = UICamera.FindCameraForLayer(prefab.layer);

			if (cam != null)
			{
				GameObject cam_obj = cam.gameObject;

				UIAnchor an = cam_obj.GetComponentInChildren<UIAnchor>();
				// The HUD goes under the camera's UIAnchor when one exists.
				if (an != null) cam_obj = an.gameObject;

				child =Instantiate(prefab) as GameObject;
				Transform t = child.transform;
				t.parent = cam_obj.transform;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;

				UnitHUD hud = child.GetComponent<UnitHUD>();
				if (hud != null)
				{
					hud.target = transform;
				}           
			}
			else Debug.LogWarning("No camera found for layer " + LayerMask.LayerToName(prefab.layer), gameObject);
		}
        charactersheet script = gameObject.GetComponent<charactersheet>();
        // Requires charactersheet on this object; child stays null when no HUD was built.
        script.pchuddata(child);
        Destroy(this);
	}

}
