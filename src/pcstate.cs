using UnityEngine;

/// <summary>
/// Sets every player character's board state and threat ranges for whoever is active, across the
/// fixed pcarray of three.
/// </summary>
public class pcstate : MonoBehaviour
{
	
	//this script sets each player character's state properly.  These can be modified by actions,
	//such as blocking some movement directions with your shield arm.
	
	int i;
	GameObject opctoclear;
	public GameObject[] pcarray = new GameObject[3];
	/// <summary>
	/// Shared by every script through statics, so only one pcstate should drive the board at a
	/// time.
	/// </summary>
	public static GameObject owhoisactive;
	public static int icurrentstate;
	public static Vector3 vfocus;
	public static bool bdonothing;
	
	guimaster guiscript;
	turncombat turnscript;
	
	
	// Use this for initialization
	void Start ()
	{
		turnscript = gameObject.GetComponent<turncombat>();
		guiscript = gameObject.GetComponent<guimaster>();
		// Starts true so anything checking bdonothing does nothing until told otherwise.
		bdonothing = true;
	}

	/// <summary>
	/// Out of combat the clicked character becomes active in state 1; in combat the turn holder
	/// stays active and keeps icurrentstate, so only the GUI and focus follow the click.
	/// </summary>
	public bool pcselected(GameObject oclickedpc)
	{
		if (!turncombat.bincombat)
		{
			vfocus = oclickedpc.transform.position;
			guiscript.setpcgui(oclickedpc);
			pcstatechange(oclickedpc, 1);
			return true;
		}
		
		vfocus = oclickedpc.transform.position;
		guiscript.setpcgui(oclickedpc);
		pcstatechange(turncombat.owhosturn, icurrentstate);
		return true;
	}
	
	
	/// <summary>
	/// Order matters: squares are cleared for every character first, then threat is set for all of
	/// them, then states, so no state reads threat left over from the last active character.
	/// </summary>
	public void pcstatechange(GameObject onewpc, int inewpcstate)
	{
		//step 0. clear any shifting info from squaremove script
		bool bpcisset = false;
		bool bsetsquarestates = true;
		
		owhoisactive = onewpc;

		// Every slot in pcarray must be filled, since a null entry throws here.
		for (i = 0; i < pcarray.Length; i++)
		{
			opctoclear = pcarray[i];
			
			Squaremove pcscript = opctoclear.GetComponent<Squaremove>();
			
			bpcisset = pcscript.clearpcnow(owhoisactive);
			
			if (!bpcisset)
			{
				bsetsquarestates = false;
			}
		}

		// If any character refused to clear, the square states are left untouched.
		if (!bsetsquarestates)
		{
			return;
		}
		
		//next we need player threat ranges and move values to set threat ranges in each square:
		bpcisset = false;
		bool bstop = true;
		

		// A state of 0 means keep the current one, so 0 can never be stored in icurrentstate.
		if (inewpcstate == 0)
		{
			inewpcstate = icurrentstate;
		}
		else
		{
			icurrentstate = inewpcstate;
		}
		
		for (i = 0; i < pcarray.Length; i++)
		{
			GameObject opc = pcarray[i];
			
			Squaremove pc = opc.GetComponent<Squaremove>();
			charactersheet pcstats = opc.GetComponent<charactersheet>();

			// Dead characters project no threat and keep their old state.
			if (!pcstats.bisdead)
			{
				pc.setpcthreat(inewpcstate, owhoisactive);
			}
		}
		
		for (i = 0; i < pcarray.Length; i++)
		{
			GameObject opc = pcarray[i];
			
			Squaremove pc = opc.GetComponent<Squaremove>();
			charactersheet pcstats = opc.GetComponent<charactersheet>();
			
			if (!pcstats.bisdead)
			{
				bpcisset = pc.setpcstate(inewpcstate, owhoisactive);
			}
			
			// When a dead character follows a failed one, bpcisset still holds that failure from
			// the earlier pass.
			if (!bpcisset)
			{
				bstop = false;
			}
		}
	}	
}
