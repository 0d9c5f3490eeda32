/*
 * Stores the name button that walkmaster links to this character.
 */
using UnityEngine;

public class walkingpc : MonoBehaviour 
{
	public GameObject opcselectbutton;

	void Start () 
	{
		
	}

	void Update () 
	{
		
	}
}
