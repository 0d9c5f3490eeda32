using UnityEngine;

/// <summary>
/// On each party name button; walkmaster.Awake sets opc. The PC's dialoguevalues.ocontrol is the
/// controller whose walkmaster does the selecting.
/// </summary>
public class clickpcbutton : MonoBehaviour
{
	public GameObject opc;

	void OnClick()
	{
		dialoguevalues opcvalues = opc.GetComponent<dialoguevalues>();
		walkmaster walkscript = opcvalues.ocontrol.GetComponent<walkmaster>();
		walkscript.selectpc(opc);
	}
}
