/*
 * Logs this object's layer on Awake, and Update does nothing.
 */
using UnityEngine;

public class checklayer : MonoBehaviour 
{
	void Awake()
	{
		
	print("gui Camera layer initialized on layer: "+gameObject.layer);
	}

	void Update()
	{}
}
