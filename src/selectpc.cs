/*
 * On a left click away from the GUI, casts a ray from the mouse and, for each hit tagged PC,
 * selects it through walkmaster and turns on its select toggle.
 */
using UnityEngine;

public class selectpc : MonoBehaviour
{
	public GameObject ocontrol;
	walkmaster walkscript;

	// Use this for initialization
	void Start ()
	{
		// ocontrol must carry a walkmaster, or every PC click in Update fails.
		walkscript = ocontrol.GetComponent<walkmaster>();

	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Mouse0) && !guimaster.bisovergui)
		{
			RaycastHit[] hits;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// RaycastAll keeps every collider within 100 units, so stacked PCs along the ray are
			// all handled.
			hits = Physics.RaycastAll (ray, 100.0f);
			
			foreach(RaycastHit hit in hits)
			{
				print("raycast this object: " + hit.collider.gameObject + " with this tag: " + hit.collider.gameObject.tag);
				
                if(hit.collider.gameObject.tag == "PC")
				{
					walkscript.selectpc(hit.transform.gameObject);
					
					walkingpc walkingscript = hit.transform.gameObject.GetComponent<walkingpc>();
					
					// The clicked PC needs a walkingpc whose select button holds a UIToggle.
					GameObject oselectsquare = walkingscript.opcselectbutton;
					UIToggle opressed = oselectsquare.GetComponent<UIToggle>();
					
					opressed.value = true;
					
				}
			}
		}
	}
}
