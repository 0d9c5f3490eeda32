using UnityEngine;

/// <summary>
/// A combat unit's sheet: hit points, speed, accuracy, the banes it suffers and the banes and zones
/// it has laid on others, with their countdowns (turncombat runs them down at the end of its turn).
/// </summary>
public class charactersheet : MonoBehaviour 
{
	public int ihitpoints = 10;
	public bool bisdead = false;
	public bool bisimmob = false;
	public int icurrentspeed = 5;	// the unit's own move until a turn start sets it
	public int iaccuracy;
	public int ifightingstyle;
	
	// banes suffered: each slot an index into attackmodes.oattackbanes, 0 = empty
	public int[] ibanes = new int[6];
	public int ibanecount = 0;	// last filled slot
	
	// banes this unit inflicted: row 0 the bane, row 1 the victim; countdown 0 = free slot
	public int[] iinflictedbanescountdown = new int[20];
	public GameObject[,] oinflictedbanes = new GameObject[2,20];
	
	// zones this unit laid: column 0 the zone, column 1 the square; slot 0 stays unused
	public int izonescount = 0;
	public int[] izonescountdown = new int[20];
	public GameObject[,] ozones = new GameObject[20,2];
	
	public AudioClip aattackcry;
	public AudioClip ahitimpact;
	public AudioClip ahitcry;
	public GameObject obasehitparticle;
	public GameObject oparticlefocus;
	public GameObject oparticletarget;
	
	public GameObject ohud;
	
	/// <summary>
	/// 999 (turn start) and 99 (a cancel) restore the unit's own move; any other value is the new
	/// current speed. Every caller passes true.
	/// </summary>
	public void speed(int inewspeed, bool bset)
	{
		if (inewspeed == 999 || inewspeed == 99)
		{
			icurrentspeed = gameObject.GetComponent<Squaremove>().ithispcsmove;
		}
		else
		{
			icurrentspeed = inewspeed;
		}
	}
	
	public void sufferbane(int ibane)
	{
		if (ibane == 0)
		{
			return;
		}
		for (int j = 0; j < 6; j++)
		{
			if (ibanes[j] == 0)
			{
				ibanes[j] = ibane;
				if (j > ibanecount)
				{
					ibanecount = j;
				}
				print(gameObject.name + " suffers bane " + ibane + " in slot " + j);
				return;
			}
		}
		print(gameObject.name + " has no free bane slot for bane " + ibane);
	}
	
	// empties one slot, the others stay where they are
	public void removebane(int islot)
	{
		print(gameObject.name + " loses bane " + ibanes[islot] + " from slot " + islot);
		ibanes[islot] = 0;
		ibanecount = 0;
		for (int j = 5; j > 0; j--)
		{
			if (ibanes[j] != 0)
			{
				ibanecount = j;
				break;
			}
		}
	}
	
	public void removeallbanesnboons()
	{
		print(gameObject.name + " loses all banes and boons");
		for (int j = 0; j < 6; j++)
		{
			ibanes[j] = 0;
		}
		ibanecount = 0;
	}
	
	// the countdown starts at 1; turncombat's turn end moves it to 2, then takes the bane off
	public void inflictbane(GameObject obane, GameObject ovictim)
	{
		for (int j = 0; j < 20; j++)
		{
			if (iinflictedbanescountdown[j] == 0)
			{
				oinflictedbanes[0, j] = obane;
				oinflictedbanes[1, j] = ovictim;
				iinflictedbanescountdown[j] = 1;
				return;
			}
		}
	}
	
	public void takedamage(bool bisattack, int idamage, int ibanefactor, int iattackeraccuracy, int iattackerstyle)
	{
		ihitpoints -= idamage;
		print(gameObject.name + " takes " + idamage + " damage, hit points left: " + ihitpoints);
		if (ihitpoints <= 0)
		{
			ihitpoints = 0;
			bisdead = true;
			print(gameObject.name + " is dead");
		}
		pchuddata(ohud);
	}
	
	public void accuracy(int idelta)
	{
		iaccuracy += idelta;
	}
	
	// keeps the unit HUD (may be null) and shows the name and hit points on its label
	public void pchuddata(GameObject onewhud)
	{
		ohud = onewhud;
		if (ohud)
		{
			UILabel hudlabel = ohud.GetComponentInChildren<UILabel>();
			hudlabel.text = gameObject.name + " " + ihitpoints;
		}
	}
}
