/*
 * Prints the constant from testconstants1 once, on Start.
 */
using UnityEngine;

public class testconstants2 : MonoBehaviour 
{

	void Start () 
	{
		print(testconstants1.booyah);
	}

	void Update () 
	{
	
	}
}
