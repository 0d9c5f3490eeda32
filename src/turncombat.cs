/*
 * Runs turn-based combat as a phase state machine held in static fields that any script can read.
 * Update starts phase 0 whenever combat is on and the phase is 0. moveturn then runs the phases in
 * order within one call. Phase 6 cleans up, picks the next living character and sets the phase
 * back to 0, so the next frame starts that character's turn. amiblocked checks for enemies
 * standing beside the active character.
 */
using UnityEngine;

public class turncombat : MonoBehaviour 
{

	/// <summary>
	/// Start replaces this array with pcstate's array; the rotation in phase 6 indexes six slots of
	/// it.
	/// </summary>
	public GameObject[] pclistarray = new GameObject[3];
	public GameObject[] foelistarray = new GameObject[3];

	/// <summary>
	/// While this is false, Update ignores the phases and only handles the Return key.
	/// </summary>
	public static bool bincombat = true;

	public static GameObject owhosturn;
	GameObject[] oblockerring;

	/// <summary>
	/// moveturn also uses phase 6, which resets the turn state, counts down banes and zones, and
	/// passes the turn on.
	/// </summary>
	public static int iturnphase;
	// 0 = start
	// 1 = move
	// 2 = mod-action turn
	// 3 = action-turn
	// 4 = post combat - end turn cleanups
	// 5 = special actions for places like actions when blocked.

	public static int iroundcount;

	/// <summary>
	/// Phase 4 copies this into ispecialactions; a nonzero value routes the turn through phase 5
	/// before cleanup, and phase 6 resets both to 0.
	/// </summary>
	public static int ispecialactionsprep;
	public static int ispecialactions;
	GameObject ohomesquare;
	/// <summary>
	/// The index of owhosturn within pclistarray; Start and phase 6 keep the two in step.
	/// </summary>
	int i;
	guimaster guiscript;
	pcstate pcscript;
	specialcombatactions actionscript;
	charactersheet pcsheet;
	attackmodes attackscript;

	void Start () 
	{
		iturnphase = 0;
		i = 0;
		iroundcount = 1;
		pcscript = gameObject.GetComponent<pcstate>();
		pclistarray = pcscript.pcarray;
		guiscript = gameObject.GetComponent<guimaster>();
		actionscript = gameObject.GetComponent<specialcombatactions>();
		attackscript = gameObject.GetComponent<attackmodes>();

		owhosturn = pclistarray[0];
	}

	void Update () 
	{
		if(bincombat)
		{
			// Phases 2 to 4 start only when moveturn is called with that number.
			if(iturnphase == 0) 
			{
				moveturn(0);
			}
		}
		else
		{
			// Outside combat, Return hands control to the current character with the same calls as
			// phase 1, but without the block check.
			if(Input.GetKeyDown(KeyCode.Return))
			{
				print("SETTING NONCOMBAT FREE RUN MODE");
				pcstate.vfocus = owhosturn.transform.position;
				guiscript.setpcgui(owhosturn);
				pcscript.pcstatechange(owhosturn, 1);
				pcstate.bdonothing = false;
			}
		}
	}

	public void entercombat()
	{
		print("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<ENTERING COMBAT");
		moveturn(0);
	}

	/// <summary>
	/// The phase blocks are separate ifs checked in order, so a block that changes iturnphase lets
	/// the next matching block run in the same call: 0 runs on into 1, and 4 runs on into 5 or 6.
	/// </summary>
	public void moveturn(int iturnmove)
	{

		iturnphase = iturnmove;

		pcsheet = owhosturn.GetComponent<charactersheet>();
		if(iturnphase == 0)
		{

			print("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<NEW TURN PHASE: " + iturnphase + " FOR: " + owhosturn);
			// Passes 999 at the start of every turn; in phase 1, amiblocked may lower this to 1.
			pcsheet.speed(999, true);

			int[] ibanearray = pcsheet.ibanes;
			// Walks from ibanecount down to 0 inclusive, so ibanes needs ibanecount + 1 readable
			// entries. Each entry indexes attackscript.oattackbanes; empty slots and banes whose
			// first stat is 0 are skipped, and the rest fire with 11 here and with 12 in phase 6.
			for(int j = pcsheet.ibanecount; j >= 0; j--) 
			{
				int ibanepos = ibanearray[j];
				GameObject oactivebane = attackscript.oattackbanes[ibanepos];
				if(oactivebane)
				{
					banedata targetbanedata = oactivebane.GetComponent<banedata>();
					if(targetbanedata.ibanestats[0] != 0)
					{
						actionscript.specialaction(targetbanedata.ibanestats[0] , 11, false, oactivebane, owhosturn);


					}
				}

			}
			// Falls into the phase 1 block below within this same call.
			iturnphase = 1;
		}

		if(iturnphase == 1)
		{

			print("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<NEW TURN PHASE: " + iturnphase + " FOR: " + owhosturn);
			// Runs before pcstatechange, so the blocked flag and any speed cut are in place when
			// the character gets control.
			amiblocked(owhosturn);
			pcstate.vfocus = owhosturn.transform.position;
			guiscript.setpcgui(owhosturn);
			pcscript.pcstatechange(owhosturn, 1);
			pcstate.bdonothing = false;
		}

		if(iturnphase == 2)
		{

			print("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<NEW TURN PHASE: " + iturnphase + " FOR: " + owhosturn);
			amiblocked(owhosturn);
			pcstate.vfocus = owhosturn.transform.position;
			guiscript.setpcgui(owhosturn);
			pcscript.pcstatechange(owhosturn, 2);
			pcstate.bdonothing = false;
		}

		if(iturnphase == 3)
		{
			print("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<NEW TURN PHASE: " + iturnphase + " FOR: " + owhosturn);
			pcstate.vfocus = owhosturn.transform.position;
			guiscript.setpcgui(owhosturn);
			pcscript.pcstatechange(owhosturn, 3);
			pcstate.bdonothing = false;
		}

		if(iturnphase == 4)
		{
			print("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<NEW TURN PHASE: " + iturnphase + " FOR: " + owhosturn);

			pcstate.vfocus = owhosturn.transform.position;
			guiscript.setpcgui(owhosturn);
			// Reuses state 3 and leaves bdonothing unchanged.
			pcscript.pcstatechange(owhosturn, 3);

			ispecialactions = ispecialactionsprep;
			// A prep value of 0 goes straight to cleanup in this call; any other value runs phase
			// 5 first and stops there until moveturn is called again.
			if(ispecialactions == 0)
			{
				iturnphase = 6;
			}
			else
			{
				iturnphase = 5;
			}

		}

		if(iturnphase == 5)
		{
			print("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<NEW SPECIAL TURN PHASE: " + iturnphase + " FOR: " + owhosturn);

			actionscript.specialaction(ispecialactions, 5, false, null, null);
			amiblocked(owhosturn);
			pcstate.vfocus = owhosturn.transform.position;
			guiscript.setpcgui(owhosturn);
			pcscript.pcstatechange(owhosturn, 1);
			pcstate.bdonothing = false;

		}

		if(iturnphase == 6)
		{
			print("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<NEW TURN PHASE: " + iturnphase + " FOR: " + owhosturn);

			// End-of-turn cleanup resets movement speed to 5, turns shifting off and frees a locked-in power.
			ispecialactionsprep = 0;
			ispecialactions = 0;
			Squaremove.imovespeed = 5;
			Squaremove.bisshifting = false;
			guiscript.olockedinpower = null;

			pcsheet = owhosturn.GetComponent<charactersheet>();


			//INFLICT BANES
			int[] ibanearray = pcsheet.ibanes;
			for(int j = pcsheet.ibanecount; j >= 0; j --)
			{
				GameObject oactivebane = attackscript.oattackbanes[ibanearray[j]];
				if(oactivebane)
				{
					banedata targetbanedata = oactivebane.GetComponent<banedata>();
					if(targetbanedata.ibanestats[0] != 0)
					{
						actionscript.specialaction(targetbanedata.ibanestats[0] , 12, false, oactivebane, owhosturn);
						print(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>SPECIAL ACTION FIRING? " + oactivebane);
					}
				}
				
			}

			//TIMEOUT ITEMS
			
			int[] ibanecountdownarray = pcsheet.iinflictedbanescountdown; //this represents the timer of each inflicted bane
			// Countdown rule: a slot at 1 moves to 2, and a slot at 2 removes its bane from the
			// target it was inflicted on and is freed. An effect therefore lasts through one more
			// end of turn after it is marked.
			for(int j = 0; j <= 19; j ++)
			{
				if(ibanecountdownarray[j] == 2)
				{
					// Row 0 holds the bane object and row 1 the character it was inflicted on, for
					// each of the 20 timer slots.
					GameObject oinflictedbane = pcsheet.oinflictedbanes[0, j];
					GameObject oremovetarget = pcsheet.oinflictedbanes[1, j];
					charactersheet ctarget = oremovetarget.GetComponent<charactersheet>();

					int[] iremovearray = ctarget.ibanes;
					// Only the target's first six bane slots are searched, and only the first
					// match is removed; the timer slot is cleared even when nothing matches.
					for(int k = 0; k < 6; k++)
					{
						GameObject obanetemp = attackscript.oattackbanes[iremovearray[k]];
						if(oinflictedbane == obanetemp)
						{
							ctarget.removebane(k);
							break;
						}
					}

					pcsheet.iinflictedbanescountdown[j] = 0;
					pcsheet.oinflictedbanes[0, j] = null;
					pcsheet.oinflictedbanes[1, j] = null;

				}
				// This check comes after the == 2 case, so a slot that was just cleared to 0 is
				// not matched here and each slot moves only one step per cleanup.
				if(ibanecountdownarray[j] == 1)
				{
					pcsheet.iinflictedbanescountdown[j] = 2;
				}
			}

			//ZONE EFFECTS
			int[] izonetimerarray = pcsheet.izonescountdown;
			int izonescounts = pcsheet.izonescount;
			bool bstilldoingzones = false;
			// Counts from izonescount down to 1, so index 0 is never visited. Column 1 of ozones
			// holds the square whose effects are torn down.
			for(;izonescounts > 0; izonescounts--)
			{
				if(izonetimerarray[izonescounts] == 2)
				{

					ClickSquare csquare = pcsheet.ozones[izonescounts,1].GetComponent<ClickSquare>();

					Destroy(csquare.ozonesound);
					Destroy(csquare.ozoneparticle);
					csquare.izoneweight = 0;
					csquare.isquarezone = 0;
					pcsheet.izonescountdown[izonescounts] = 0;
					pcsheet.ozones[izonescounts,0] = null;
					pcsheet.ozones[izonescounts,1] = null;
				}
				if(izonetimerarray[izonescounts] == 1)
				{
					pcsheet.izonescountdown[izonescounts] = 2;
					bstilldoingzones = true;
				}


			}

			// bstilldoingzones is true only if some slot went from 1 to 2. For example, timers
			// [_,1,2] with a count of 2 clear slot 2, advance slot 1, and keep the count at 2.
			if(bstilldoingzones == false)
			{
				pcsheet.izonescount = 0;
			}

			


			//RE-SET THE TURN LOOP
			iturnphase = 0;
			// Moves to the next of 6 slots in pclistarray, wrapping to 0, and skips characters
			// marked dead. When all 6 are dead the search stops after one round, and the turn
			// stays where it was.
			i++;
			if(i >= 6)
			{
				i = 0;
			}

			bool bdonotchecknull = false;
			int ichecked = 0;

			// At most six slots are tested. For example, if the turn was at slot 4 and slot 5 is
			// dead, i moves to 5 and then wraps to 0, and slot 0 takes the turn if it is alive.
			while(bdonotchecknull == false && ichecked++ < 6)
			{
				charactersheet nextpcsheet = pclistarray[i].GetComponent<charactersheet>();
				if(nextpcsheet.bisdead == true)
				{
					i++;
					if(i >= 6)
					{
						i = 0;
					}
				}
				else
				{
					owhosturn = pclistarray[i];
					bdonotchecknull = true;
				}
			}




			// The new character's pcstate change waits for the next frame, when phases 0 and 1
			// run.
			pcstate.vfocus = owhosturn.transform.position;
			guiscript.setpcgui(owhosturn);
		}
	}

	/// <summary>
	/// Blocked means some square next to the start square is tagged Grid and holds a character
	/// whose bispcally differs from the active one. Shifting skips the check. This method
	/// overwrites the pcsheet field.
	/// </summary>
	public void amiblocked(GameObject oactivepc)
	{
		bool bdoiblock = false;

		Squaremove activesquaremove = oactivepc.GetComponent<Squaremove>();
		ohomesquare = activesquaremove.startsquare;
		ClickSquare truehomesquare = ohomesquare.GetComponent<ClickSquare>();

		pcsheet = oactivepc.GetComponent<charactersheet>();
		oblockerring = truehomesquare.adjacentsquares;
		if(Squaremove.bisshifting == true)
		{
			bdoiblock = false;
		}
		else
		{
			for(int j = 0; j < oblockerring.Length; j++)
			{
				if(oblockerring[j].tag == "Grid")
				{
					ClickSquare csquare = oblockerring[j].GetComponent<ClickSquare>();
					GameObject ohasguyonit = csquare.owhosonthis;
					if(ohasguyonit)
					{
						Squaremove mysquaremove = ohasguyonit.GetComponent<Squaremove>();
						if(mysquaremove.bispcally != activesquaremove.bispcally)
						{
							bdoiblock = true;
						}
					}
				}
			}
		}



		activesquaremove.bisblocked = bdoiblock;

		if(bdoiblock == true)
		{
			// Only phases 1 and 5 cut speed to 1; phase 2 only refreshes bisblocked.
			if(iturnphase == 1 || iturnphase == 5)
			{
				pcsheet.speed(1, true);
			}
		}
	}

}
