/*
 * When the Mouse4 button is pressed, every renderer hit along the mouse ray within 100 units is
 * tinted green and its object's tag is printed.
 */
using UnityEngine;

public class cameraclick : MonoBehaviour {

	public int[] testintarray = new int[5];

    void Update ()
	{

		if(Input.GetKeyDown(KeyCode.Mouse4))
		{
			RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition),100);

			for(int i = 0; i < hits.Length; i++)
			{
				RaycastHit hit = hits[i];
				Renderer rend = hit.collider.renderer;

				if(rend)
				{
					rend.material.color = Color.green;
         		
					print(rend.gameObject.tag);	
				}	
			}
		}
	}
}
