/*
 * On click, asks the getinfo component on otarget for text built from buttonvalue and barry, then
 * prints it.
 */
using UnityEngine;

public class sendinfobox : MonoBehaviour 
{
	public int buttonvalue;
	public string barry;

	public GameObject otarget;

	string sinfo;

	void OnClick()
	{
		getinfo thisinfo = otarget.GetComponent<getinfo>();
		sinfo = thisinfo.MyFunc(buttonvalue, barry);
		print(sinfo);
	}	
}
