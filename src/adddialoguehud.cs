using UnityEngine;

public class adddialoguehud : MonoBehaviour 
{
	public GameObject prefab;
	private GameObject child;
	
	/// <summary>
	/// This runs once on the first frame, then removes only this component.
	/// </summary>
	private void Update () 
	{
		print("firing hud construction on "+gameObject);
		if (prefab != null)
		{
			UICamera cam = UICamera.FindCameraForLayer(prefab.layer);

			if (cam != null)
			{
				GameObject camGo = cam.gameObject;

				UIAnchor anch = camGo.GetComponentInChildren<UIAnchor>();
				if (anch != null) camGo = anch.gameObject;
			
				// Instantiate the prefab
				child = Instantiate(prefab) as GameObject;
				// Make its parent the anchor
				Transform t = child.transform;
				// The HUD goes under the first UIAnchor below the UI camera, if there is one, else
				// under the camera.
				t.parent = camGo.transform;

				// Reset the transform to the prefab's local values
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;

				// Position the billboard to be right above the target
				UnitHUD hud = child.GetComponent<UnitHUD>();
				if (hud != null) hud.target = transform;
			}
			else 
			{
				Debug.LogWarning("No camera found for layer " + LayerMask.LayerToName(prefab.layer), gameObject);
			}
		}
		// child is still null here when there is no prefab or no camera.
		dialoguehud addstuff=gameObject.GetComponent<dialoguehud>();
		addstuff.chudata(child);
		
		Destroy(this, 0);
	}
}
