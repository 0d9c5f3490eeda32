/*
 * Builds a word for button values 1 to 3 and appends a suffix.
 */
using UnityEngine;

public class getinfo : MonoBehaviour 
{
	int buttonvalue;
	string sstring;

	void Start () 
	{
		
	}

	/// <summary>
	/// Any other value returns the last stored result, or null before any match.
	/// </summary>
	public string MyFunc(int buttonvalue, string ssuffix)
	{
		if(buttonvalue == 1)
		{
			sstring = "one" + ssuffix;
		}
		if(buttonvalue == 2)
		{
			sstring = "two" + ssuffix;
		}
		if(buttonvalue == 3)
		{
			sstring = "three" + ssuffix;
		}
		return(sstring);
	}

	void Update () 
	{
		
	}
}
