using UnityEngine;

public class attackroutine : MonoBehaviour 
{
	//audio
	public AudioClip aattackshout; //attack sound
	public AudioClip aattackbase; //attack sound
	public AudioClip ahitnoise; //hit noise
	public AudioClip ahitshout; //hit shout
	public AudioClip abuffsound; //buff sound
	//particles
	public GameObject oparticleweaponaura;
	public GameObject oparticleprojectile;
	public GameObject oparticleblast;
	public GameObject oparticleimpact;
	public GameObject oparticlebuff;

	/// <summary>
	/// Animator "special" values: 0 attack, 1 primary hit, 2 secondary hit, 3 buff.
	/// </summary>
	public int[] iattackanimations = new int[4];
	/// <summary>
	/// Indices 0 to 13 are delays, in seconds, added to each wait in attackmodes.
	/// </summary>
	public float[] ftimingtweaks = new float[14];
}
