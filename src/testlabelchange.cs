/*
 * Each frame, pressing Escape sets the text of olabel's UILabel to a fixed word.
 */
using UnityEngine;

public class testlabelchange : MonoBehaviour
{
	public GameObject olabel;

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape) == true)
		{
			UILabel thislabel = olabel.GetComponent<UILabel>();
			thislabel.text = "BOOYAH";

		}
	}
}
