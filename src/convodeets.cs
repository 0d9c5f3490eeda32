/*
 * Holds per-NPC conversation data: name, descriptions, portrait texture, position, array index and
 * bane scripts; dialoguehud reads sdescript and txbase.
 */
using UnityEngine;

public class convodeets : MonoBehaviour {
	
	public statemachinedialogue masterscript;
	public string sfullname;
	public string sdescript;
	public string slongdescript;
	public Texture txbase;
	public Transform tpcpos;
	public int iintriguearraypos;
	public intriguebane banescript;
    public string srebuketrigger;
    public intriguebane rebukescript;
}
