/*
 * Holds a character's dialogue state: portrait, creed and technique slots, intro objects, bane
 * scripts and flags.
 */
using UnityEngine;

public class dialoguevalues : MonoBehaviour {

	public GameObject ocontrol;
	public Texture txbase;
	public string sfullname;
	
	public intriguetechnique[] creedscripts=new intriguetechnique[6];
	public intriguetechnique[] techniquescripts=new intriguetechnique[10];
	public intriguetechnique currentcreed;
	
	public GameObject[] opcintros=new GameObject[5];
	public GameObject ocurrentintro;
	public int icurrentmasterpclistpos;
	public int iintriguearraypos;
	public int ibanecount;
	public bool busedcreed;
	public bool bisbanished;
	public Texture tblank;
	
	public AudioClip abasesound;
	
	public intriguebane[] banescripts=new intriguebane[5];
	
	void Start () {
		// Unity treats an unassigned or destroyed component as false, so currentcreed stays unset
		// when slot 0 is empty.
		if(creedscripts[0]){
			currentcreed=creedscripts[0];
		}
		// Set to true whether or not a creed was found.
		busedcreed=true;
	}
}
