/*
 * Holds a zone's sound, particle objects and seven stats; its Start and Update are empty.
 */
using UnityEngine;

public class zoneeffects : MonoBehaviour 
{
	public GameObject ozonesound;
	public GameObject ozoneparticle;
	public GameObject ozonesingleparticle;
	public int[] izonestats = new int[7];

	void Start () 
	{
		
	}

	void Update () 
	{
		
	}
}
