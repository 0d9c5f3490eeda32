using UnityEngine;

public class sendinfobox : MonoBehaviour 
{
	public int buttonvalue;
	public string barry;

	public GameObject otarget;

	string moo;

	/// <summary>
	/// otarget must carry a getinfo component.
	/// </summary>
	void OnClick()
	{
		getinfo thisinfo = otarget.GetComponent<getinfo>();
		moo = thisinfo.MyFunc(buttonvalue, barry);
		print(moo);
	}	
}
