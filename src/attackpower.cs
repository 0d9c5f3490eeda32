/*
 * Holds one power's or booster's settings as inspector fields and packs them in a fixed slot order
 * that attack code reads by index. iattackstate fills and returns the same array on each call, so
 * earlier results held by callers change too. sattackwords returns the object's name with its
 * short description and quote.
 */
using UnityEngine;

public class attackpower : MonoBehaviour 
{
	public int iattacktemplate;
	public int iattackturnspecial;
	public int iprimarydmg;
	public int isecondarydmg;
	public int ibane;
	public int iroutine;
	public int izone;
	public int iboosterNOTUSED;
	public int itype;
	public int imove;
	public int ibane2;
	public int iboon;
	public int itargetsyntax;
	public int ibanefactor;
	private string sname;
	public string sshortdesc;
	public string sflavquote;
	
	public int[] iattackvalues = new int[14];
	string[] sattackstrings = new string[3];
	
	/// <summary>
	/// Slot order must match the indices read in attackmodes; slot 12 is the target syntax that
	/// selects effect branches.
	/// </summary>
	public int[] iattackstate() 
	{
		iattackvalues[0] = iattacktemplate;
		iattackvalues[1] = iattackturnspecial;
		iattackvalues[2] = iprimarydmg;
		iattackvalues[3] = isecondarydmg;
		iattackvalues[4] = ibane;
		iattackvalues[5] = iroutine;
		iattackvalues[6] = izone;
		iattackvalues[7] = iboosterNOTUSED;
		iattackvalues[8] = itype;
		iattackvalues[9] = imove;
		//doctrine specific stats
		iattackvalues[10] = ibane2;
		iattackvalues[11] = iboon;
		iattackvalues[12] = itargetsyntax;
		iattackvalues[13] = ibanefactor;
		
		return iattackvalues;
	}

	public string[] sattackwords()
	{
		// The display name is the GameObject's name, read on every call.
		sname = gameObject.name;
		sattackstrings[0] = sname;
		sattackstrings[1] = sshortdesc;
		sattackstrings[2] = sflavquote;
		return sattackstrings;
	}
}
