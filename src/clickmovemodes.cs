using UnityEngine;

/// <summary>
/// A combat command button: picks the power and booster; in the move phase it runs their specials'
/// first phase and the move phase stays open, after the move it runs their third phase and opens
/// the action phase.
/// </summary>
public class clickmovemodes : MonoBehaviour 
{
	public static int ilastspecialattack;
	public static int ilastspecialbooster;
	
	public GameObject omaster;
	public int ipower;
	public int ibooster;
	
	// NGUI's hover on the button tells the board to ignore clicks under the GUI
	void OnHover (bool bisover)
	{
		guimaster.bisovergui = bisover;
	}
	
	void OnClick ()
	{
		if (pcstate.bdonothing || (turncombat.iturnphase != 1 && turncombat.iturnphase != 2))
		{
			return;
		}
		attackmodes attackscript = omaster.GetComponent<attackmodes>();
		guimaster guiscript = omaster.GetComponent<guimaster>();
		specialcombatactions actionscript = omaster.GetComponent<specialcombatactions>();
		
		// a power locked in by a special action wins over the button's own
		GameObject opower = attackscript.owhichpower(ipower);
		if (guiscript.olockedinpower)
		{
			opower = guiscript.olockedinpower;
		}
		GameObject obooster = attackscript.owhichbooster(ibooster);
		attackmodes.oattackpower = opower;
		attackmodes.oattackbooster = obooster;
		// iattackstate also fills the stats the specials read (slot 9, the move)
		ilastspecialattack = opower.GetComponent<attackpower>().iattackstate()[1];
		ilastspecialbooster = obooster.GetComponent<attackpower>().iattackstate()[1];
		print("command: " + opower.name + " + " + obooster.name);
		
		// in the move phase the specials shape the move (speed, shifting, a locked-in power)
		if (turncombat.iturnphase == 1)
		{
			actionscript.specialaction(ilastspecialattack, 1, false, opower, null);
			actionscript.specialaction(ilastspecialbooster, 1, false, obooster, null);
			return;
		}
		actionscript.specialaction(ilastspecialattack, 3, false, opower, null);
		actionscript.specialaction(ilastspecialbooster, 3, false, obooster, null);
		omaster.GetComponent<turncombat>().moveturn(3);
	}
}
