/*
 * When something enters the trigger, this asks the parent's barkmaster to play ibarks toward it.
 * With bbarkonceperentry set, further entries are ignored until barkwait reopens it thirty seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class barkscript : MonoBehaviour 
{
	public bool bbarkonceperentry;
	bool bdidntbarkyet = true;
	public int[] ibarks = new int[5];
	
	void OnTriggerEnter (Collider other) 
	{
	if (!bbarkonceperentry||bdidntbarkyet)
		{	
		barkmaster obarkmaster = transform.parent.GetComponent<barkmaster>();
		bdidntbarkyet=false;
		StartCoroutine(barkwait());
		print("BARKING NOW TRIGGERED BY: "+other.name);
		obarkmaster.bark(ibarks,other.transform);
	}

	}
	IEnumerator barkwait()
	{yield return new WaitForSeconds(30);
	bdidntbarkyet = true;
	}
}
