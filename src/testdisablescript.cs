/*
 * Turns off this object's own collider when it is clicked.
 */
using UnityEngine;

public class testdisablescript : MonoBehaviour
{

	void OnClick()
	{
		Collider mycol = gameObject.collider;
		mycol.enabled = false;
	}
}
