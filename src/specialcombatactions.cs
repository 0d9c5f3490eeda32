using UnityEngine;

/// <summary>
/// Runs the special parts of attack powers, picked by action number, at each phase the attack
/// routine reports.
/// </summary>
public class specialcombatactions : MonoBehaviour 
{
	attackpower powerscript;
	guimaster guiscript;
	charactersheet statsscript;
	attackmodes routinescript;
	
	public static GameObject opendingpower;
	
	/// <summary>
	/// The timing flags let the push and teleport happen in FixedUpdate after the attack finishes,
	/// not in the middle of it.
	/// </summary>
	bool bspecialtiming;
	bool bpushtiming;
	bool bteletiming;
	int itelecooldowncount;
	
	GameObject opushtarget;
	
	// Use this for initialization
	void Start ()
	{
		guiscript = gameObject.GetComponent<guimaster>();
		routinescript = gameObject.GetComponent<attackmodes>();
		
		//sets up timing after attack finishes (need for pushes mostly: 
		bteletiming = false;
		bpushtiming = false;
		bspecialtiming = false;
		itelecooldowncount = 0;
	}
	
	
	/// <summary>
	/// Each action number maps to one handler; an unknown number does nothing, and actions 9 and 14
	/// call two handlers in a row.
	/// </summary>
	public void specialaction(int iaction, int iswitch, bool biscancelled, GameObject oobject, GameObject oobject2)
	{
		if (iaction == 1)
		{
			print ("calling move after attack function");
			moveafterattack(iswitch, biscancelled, oobject);
		}
		if (iaction == 2)
		{
			print ("calling shiftmove function");
			shiftmove(iswitch, biscancelled, oobject);
		}
		if (iaction == 3)
		{
			print ("calling afterstep function");
			afterstep();
		}
		if (iaction == 4)
		{
			print ("calling push a dude function");
			push1(iswitch, oobject);
		}
		if (iaction == 5)
		{
			print ("calling meleeranged function");
			meleeranged(iswitch, biscancelled, oobject);
		}
		if (iaction == 6)
		{
			print ("calling push and step function");
			push1andstep();
		}
		if (iaction == 7)
		{
			print ("calling holy light function");
			holylight(iswitch, biscancelled, oobject);
		}
		if (iaction == 8)
		{
			print ("calling until end of your next turn function");
			eoynt(iswitch, biscancelled, oobject, oobject2);
		}
		if (iaction == 9)
		{
			print ("calling immobilize function");
			// Immobilize first registers the bane as lasting until the end of the next turn, then
			// applies its effect.
			eoynt(iswitch, biscancelled, oobject, oobject2);
			immob(iswitch, biscancelled, oobject2);
		}
		if (iaction == 10)
		{
			print ("calling ancient charge faster move");
			ancientcharge(iswitch, biscancelled, oobject);
		}
		if (iaction == 11)
		{
			print ("calling undying legion function to erase all banes at EOT");
			undyinglegion(iswitch, oobject, oobject2);
		}
		if (iaction == 12)
		{
			print ("calling skeleport function!!!");
			skeleport(iswitch, oobject);
		}
		if (iaction == 13)
		{
			print ("calling servants of the lich king function!");
			lichservant(iswitch, biscancelled, oobject);
		}
		if (iaction == 14)
		{
			print ("calling energy drain function");
			energydrained(iswitch, biscancelled, oobject, oobject2);
		}
		if (iaction == 15)
		{
			print ("Caling ongoing damage function");
			ongoingdmg(iswitch, biscancelled, oobject, oobject2);
		}
		if (iaction == 16)
		{
			print ("Calling -1 accuracy on bane function");
			accminusone(iswitch, biscancelled, oobject2);
		}
		if (iaction == 17)
		{
			print ("Calling erase other challenges function");
			finalchallenge(iswitch, biscancelled, oobject, oobject2);
		}

	}
	
	public void template(int ivalue)
	{
	}

	/// <summary>
	/// Phase 1 stores the power, sets speed to 0 and locks it in; phase 5 grants the speed bonus
	/// once any step is taken.
	/// </summary>
	public void moveafterattack(int iactionphase, bool biscancelled, GameObject opower)
	{
		print ("coward's jab firing" + iactionphase + biscancelled + opower);
		
		GameObject opc = turncombat.owhosturn;
		statsscript = opc.GetComponent<charactersheet>();
		
		if (biscancelled)
		{
			turncombat.ispecialactionsprep = 0;
			// 99 is the value passed to speed on cancel, undoing the 0 set in phase 1.
			statsscript.speed(99, true);
			guiscript.olockedinpower = null;
		}

		
		if (iactionphase == 1)
		{
			opendingpower = opower;
			
			if (!biscancelled)
			{
				turncombat.ispecialactionsprep = 1;
				statsscript.speed(0, true);
				guiscript.olockedinpower = opower;
			}
		}
		
		// Phase 2 is skipped here because the comment says using it upsets the GUI.
		if (iactionphase == 3)//we don't use phase 2 (use attack results) for this, screw up the gui
		{
			opendingpower = opower;
			
			if (!biscancelled)
			{
				turncombat.ispecialactionsprep = 1;
			}
		}		
		
		if (iactionphase == 5)//This is the 5th phase of coward's jab ability - you may have taken a step
		{
			// Phase 5 reads the power saved in phase 1 or 3, so one of those phases must run first
			// or opendingpower is null.
			opower = opendingpower;//we're not receiving opower on phase 5, we'll get that from locked in bane
	
			powerscript = opower.GetComponent<attackpower>();
			// Slot 9 of iattackvalues is read as the speed bonus by every speed-changing power
			// here.
			int ispeedboost = powerscript.iattackvalues[9];
			
			if (!biscancelled)
			{
				statsscript.speed(ispeedboost, true);
				guiscript.olockedinpower = opower;
			}

		}
	}

	/// <summary>
	/// Phase 1 locks the power, adds the speed bonus and turns on shifting; a cancel turns all of
	/// it off.
	/// </summary>
	public void shiftmove(int iactionphase, bool biscancelled, GameObject opower)
	{
		GameObject opc = turncombat.owhosturn;
		statsscript = opc.GetComponent<charactersheet>();
		
		print (">>>>>>>>>>>>shiftmove function firing");
		
		if (biscancelled)
		{
			print (">>>>>>>>>>>>>>>>>>>>>>>>>cancelling shiftmove special values");
			statsscript.speed(99, true);
			Squaremove.bisshifting = false;
			guiscript.olockedinpower = null;
		}
		
		if (iactionphase == 1 && !biscancelled)//This is the 1st phase of shiftmove ability 
		{
			guiscript.olockedinpower = opower; //just a note, this doesn't have to be set in phase one, only needs to be set before setmovesquare in squaremove obj, shoudl work fine here. 
			
			powerscript = opower.GetComponent<attackpower>();
			
			int ispeedboost = powerscript.iattackvalues[9];

			statsscript.speed(ispeedboost, true);
			
			print (">>>>>>>>>>>>>>>>>>implmenting shiftmove special values " + ispeedboost);
			Squaremove.bisshifting = true;
				
		}
	}

	public void afterstep()
	{
		print ("take one step after attack!");
	}
	
	public void push1(int itargetype, GameObject otarget)
	{
		print ("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<push a foe one after attacking!>>>>>>>>>>>>>>>>>>>>>>>>>>");
		
		// Only target type 8 sets up a push; the push itself waits in FixedUpdate for the hit to
		// land.
		if (itargetype == 8)
		{
			// Cleared so the attack routine waits for the push to finish.
			routinescript.bextramovesdone = false;
			
			//sets up timing after attack finishes:
			opushtarget = otarget;
			bspecialtiming = true;
			bpushtiming = true;
			
		}

	}

	public void meleeranged(int iactionphase, bool biscancelled, GameObject opower)
	{
		GameObject opc = turncombat.owhosturn;
		
		if (biscancelled)
		{
			Squaremove.bisshifting = false;

			guiscript.tweakmenus(2);

		}
		
		// Phase 3 turns on shifting and switches the menus; a cancel switches them back with mode
		// 2.
		if (iactionphase == 3 && !biscancelled)
		{
			Squaremove.bisshifting = true;

			guiscript.tweakmenus(1);

		}
		
		print ("make a ranged attack in melee?");
	}
	
	public void push1andstep()
	{
		
	}
	
	public void holylight(int iswitch, bool biscancelled, GameObject obane)
	{
		GameObject opc = turncombat.owhosturn;
		statsscript = opc.GetComponent<charactersheet>();

		// A cancel with switch 10 takes back the +1 accuracy that switch 11 adds.
		if(iswitch == 10 && biscancelled) //dust del, avoid the free action slot of holy light
		{
			statsscript.accuracy(-1);
		}

		if(iswitch == 11) //dust del, avoid the free action slot of holy light
		{
			statsscript.accuracy(1);
		}
		
		// Switch 12 finds this bane among the six slots of ibanes and removes the first match
		// only.
		if (iswitch == 12) //bane removal function of holy light
		{
			attackmodes attackscript = gameObject.GetComponent<attackmodes>();

			
			
			int[] ibanes = statsscript.ibanes;
			
			for (int c = 0; c < 6; c++)
			{
				// Each ibanes entry is an index into oattackbanes, so every slot must hold a valid
				// index, empty slots included.
				GameObject oattackbane = attackscript.oattackbanes[ibanes[c]];
				
				if (obane == oattackbane)
				{
					statsscript.removebane(c);
					break;
				}
			}
		}
	}

	public void briefbane(int iswitch, GameObject obane)
	{
		if (iswitch == 12) //bane removal function
		{
			GameObject opc = turncombat.owhosturn;
			statsscript = opc.GetComponent<charactersheet>();
			
			attackmodes attackscript = gameObject.GetComponent<attackmodes>();
			
			int[] ibanes = statsscript.ibanes;
			
			for (int c = 0; c < 6; c++)
			{
				GameObject oattackbane = attackscript.oattackbanes[ibanes[c]];
				
				if (obane == oattackbane)
				{
					statsscript.removebane(c);
					break;
				}
			}
		}
	}
	
	public void bleeding(int iswitch, GameObject obane)
	{
	}
	
	/// <summary>
	/// Not cancelled: the turn holder inflicts the bane on the victim. A cancel with switch 10
	/// removes that bane from the 20 countdown slots.
	/// </summary>
	public void eoynt(int iswitch, bool biscancelled, GameObject obane, GameObject ovictim)
	{
		if (!biscancelled)
		{
			print (">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>EONT BEING SET UP");
			GameObject opc = turncombat.owhosturn;
			statsscript = opc.GetComponent<charactersheet>();
			statsscript.inflictbane(obane, ovictim);
			
		}
		
		if (biscancelled && iswitch == 10) //FLICK OFF FAIL SKELETAL METEOR, MISSED SHOT OFF FATE POINT
		{
			print (">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>EONT BEING ERASED OUT OF TURN!!");
			
			GameObject opc = turncombat.owhosturn;
			statsscript = opc.GetComponent<charactersheet>();
			
			int[] inflictedbanegrid = statsscript.iinflictedbanescountdown;
			
			for (int c = 0; c <= 19; c++)
			{
				// A countdown of 0 marks a free slot, so those slots are skipped.
				if (inflictedbanegrid[c] != 0) 
				{
					GameObject oinflictedbanegrid = statsscript.oinflictedbanes[0,c];
					
					if (oinflictedbanegrid == obane)
					{
						// Clears both rows of the slot together with its countdown so the slot
						// reads as free again.
						statsscript.iinflictedbanescountdown[c] = 0;
						statsscript.oinflictedbanes[0, c] = null;
						statsscript.oinflictedbanes[1, c] = null;
						break;
					}
				}
			}
		}
	}
	
	public void immob(int iswitch, bool biscancelled, GameObject oobject2)
	{
		// Any switch but 10 immobilizes at once; a cancel on switch 10 passes 999 to speed while
		// bisimmob stays true.
		if (iswitch != 10)
		{
		
			statsscript = oobject2.GetComponent<charactersheet>();
					
			statsscript.bisimmob = true; //banecommands need a true bool switch as they're executed after attack routine happends
			statsscript.speed(0, true);
		}
		if (iswitch == 10 && biscancelled)
		{
			statsscript = oobject2.GetComponent<charactersheet>();
					
			statsscript.bisimmob = true; //banecommands need a true bool switch as they're executed after attack routine happends
			statsscript.speed(999, true);
		}
	}
	
	/// <summary>
	/// Same as shiftmove but without shifting: phase 1 adds the slot 9 speed bonus, a cancel resets
	/// speed with 99.
	/// </summary>
	public void ancientcharge(int iactionphase, bool biscancelled, GameObject opower)
	{
		//this is the ancient charge ability	
		GameObject opc = turncombat.owhosturn;
		statsscript = opc.GetComponent<charactersheet>();
		
		print (">>>>>>>>>>>>ancient charge function firing");
		
		if (biscancelled)
		{
			print (">>>>>>>>>>>>>>>>>>>>>>>>>cancelling ancient charge special values");
			statsscript.speed(99, true);
			guiscript.olockedinpower = null;
		}
		
		if (iactionphase == 1 && !biscancelled)//This is the 1st phase of ancient charge ability 
		{
			guiscript.olockedinpower = opower; //just a note, this doesn't have to be set in phase one, only needs to be set before setmovesquare in squaremove obj, functions well here. 
			
			powerscript = opower.GetComponent<attackpower>();
			
			int ispeedboost = powerscript.iattackvalues[9];
			statsscript.speed(ispeedboost, true);
			
			print (">>>>>>>>>>>>>>>>>>implmenting ancient charge special values " + ispeedboost);
			
				
		}
		

	}
	
	public void undyinglegion(int iswitch, GameObject obane, GameObject opc)
	{
		print ("CCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCC undying legion firig, switch: " + iswitch + " " + obane + " " + opc);
		
		// Only switch 12 clears every bane and boon on the given character.
		if (iswitch == 12)
		{
			charactersheet pcstats = opc.GetComponent<charactersheet>();
			pcstats.removeallbanesnboons();
		}
	}
	
	/// <summary>
	/// Moves the turn holder to the first free square next to the target that has square zone 0.
	/// </summary>
	public void skeleport(int iswitch, GameObject otarget)
	{ //you end up in a free square adjacent to your target

		print ("skeleport function firing");
		
		GameObject opc = turncombat.owhosturn;
		statsscript = opc.GetComponent<charactersheet>();
			
			
		GameObject oclickedsquare = null;
		
		if (iswitch == 8 || iswitch == 9)	//get the target square
		{
			Squaremove teletargetstats = otarget.GetComponent<Squaremove>();
			
			ClickSquare teletargetsquare = teletargetstats.startsquare.GetComponent<ClickSquare>();
			
			GameObject[] oadjacentsquares = teletargetsquare.adjacentsquares;
			
			for (int i = 0; i < 8; i++)
			{
				ClickSquare adjacentsquarestats = oadjacentsquares[i].GetComponent<ClickSquare>();
				
				if (adjacentsquarestats && adjacentsquarestats.owhosonthis == null && adjacentsquarestats.isquarezone == 0) //a square, and not banned
				{
					oclickedsquare = oadjacentsquares[i];
					break;
				}
			}
		}
		
		//here if you have an empty adjacent square to your target
		if (oclickedsquare != null && !bteletiming)
		{//bteletiming is only needed to fire once.
			bteletiming = true;
			teleport(oclickedsquare, opc);	
		}
		

		

	}
	
	/// <summary>
	/// Frees the old square before taking the new one so the character never sits on two squares at
	/// once.
	/// </summary>
	public void teleport(GameObject otargetsquare, GameObject oteleportingpc)
	{
		print("teleport function firing");
		
		Squaremove oteleportingpcscript = oteleportingpc.GetComponent<Squaremove>();
		
		//set the square the creature shifts from to open.
		ClickSquare ostartingsquarescript = oteleportingpcscript.startsquare.GetComponent<ClickSquare>();
		ostartingsquarescript.whosonsquare(null);
		ostartingsquarescript.changestate(0);
		
		//set the square the creature is jumping to
		oteleportingpcscript.startsquare = otargetsquare;

		ClickSquare oclickedsquarescript = otargetsquare.GetComponent<ClickSquare>();
		oclickedsquarescript.whosonsquare(oteleportingpc);
		
		//move the pc and place them at the proper height
		
		Vector3 npos = otargetsquare.transform.position;
		// Uses this object's height, not the square's, because the target square sits slightly
		// above the ground.
		npos.y = this.gameObject.transform.position.y; //THIS KEEPS THE MONSTER ON THE GROUND BECAUSE I USE THE BIG SHIFTSQUARE, WHICH IS UP A LITTLE BIT
		oteleportingpc.transform.position = npos;
		
		// Moves the camera focus to the teleported character.
		pcstate.vfocus = npos;
	}

	public void lichservant(int iswitch, bool biscancelled, GameObject obane)
	{
		//called from eoynt round during skeletal meteor which inflicts a bane, this refuels the skeletal meteor with a couple oof abilities
		
		if (iswitch == 10 && !biscancelled) //10 = entring phase 8 during skeletal meteor, to execute at eoynt
		{
			GameObject opc = turncombat.owhosturn;
			charactersheet pcstats = opc.GetComponent<charactersheet>();
			
			banedata banestats = obane.GetComponent<banedata>();
			int ibanetoupgrade = banestats.iupgradedbanes[0]; //gets bane you are splitting from the bane whose op calling us
			
			pcstats.sufferbane(ibanetoupgrade);
			
		}
	}

	
	public void energydrained(int iswitch, bool biscancelled, GameObject obane, GameObject ovictim)
	{
		// Order matters: the upgraded bane is applied before this bane is set up or cleared by
		// eoynt.
		lichservant(iswitch, biscancelled, obane);
		eoynt(iswitch, biscancelled, obane, ovictim);
	}
	
	public void ongoingdmg(int iswitch, bool biscancelled, GameObject obane, GameObject ovictim)
	{
		if (iswitch ==12)
		{
			charactersheet victimstats = ovictim.GetComponent<charactersheet>();
			
			// Switch 12 deals 1 damage to the victim each time it fires.
			victimstats.takedamage(false, 1, 0, 0, 0);
		}
	}
	
	public void accminusone(int iswitch, bool biscancelled, GameObject ovictim)
	{
		// Switch 10 takes 1 accuracy from the victim; the cancelled case gives it back, so the two
		// must stay paired.
		if (iswitch == 10) //entering phase 8 of execution of skeletal meteor
		{
			charactersheet victimstats = ovictim.GetComponent<charactersheet>();
			
			if (biscancelled) //restores acc to bane if eoynt is killed by dust del is cast out of turn
			{
				victimstats.accuracy(1);
			}
			else
			{
				victimstats.accuracy(-1);
			}

		}
	}
	
	/// <summary>
	/// Switch 10 removes the two child banes listed in iupgradedbanes[0] and [1] from every
	/// character in pcarray.
	/// </summary>
	public void finalchallenge(int iswitch, bool biscancelled, GameObject obane, GameObject oobject2)
	{
	  //removes the child banes of this bane from all PCs
		if (iswitch == 10)
		{
			//step one - get the numbers of the the banes used by this bane to alienate them from their parent
			banedata banestats = obane.GetComponent<banedata>();
			
			GameObject obane0 = routinescript.oattackbanes[banestats.iupgradedbanes[0]];
			GameObject obane1 = routinescript.oattackbanes[banestats.iupgradedbanes[1]];
			
			//step 2, look through the pcs and remove the child banes
			pcstate pcscript = gameObject.GetComponent<pcstate>();
			
			for (int i = 0; i < pcscript.pcarray.Length; i++)
			{

				GameObject opc = pcscript.pcarray[i];
				charactersheet pcstats = opc.GetComponent<charactersheet>();
				
				
				for (int j = 0; j < pcstats.ibanes.Length; j++)
				{

					int ibanenum = pcstats.ibanes[j];
					GameObject oattackbane = routinescript.oattackbanes[ibanenum];
					
					if (oattackbane == obane0 || oattackbane == obane1)
					{
						
						// The loop goes on from j+1 after a removal, so this relies on removebane
						// keeping the other slots in place.
						pcstats.removebane(j);
					}
				}
			}
		}
	}
	
	
    void FixedUpdate()
    {
		if (bspecialtiming)
		{			
			if (bpushtiming)
			{
				// The push waits until the hit effects are done while the attack is still
				// underway, so the target moves after the hit shows.
				if (routinescript.bhitfluffdone && routinescript.battackunderway)
				{
					GameObject opusher = turncombat.owhosturn;
					
					Squaremove opusherstats = opusher.GetComponent<Squaremove>();
				
					GameObject opusherstartsquare = opusherstats.startsquare;
					
					//get the stats of what we hit, not nec a pc, I think it can be anything: 
						
					Squaremove opushedstats = opushtarget.GetComponent<Squaremove>();
		
					// Pushes the target one square, measured from the pusher's square.
					opushedstats.pcforcedmove(1, 1, opusherstartsquare);
					
					bspecialtiming = false;
					bpushtiming = false;
				}
			}
		}
		
		//sets up a cooldown to stop braindead PC from rapid firing teleport function over and over on them same square until code runs:
		if (bteletiming)
		{
			itelecooldowncount++;
			
			// After more than 10 fixed steps teleport is allowed again, about 0.2 seconds at
			// Unity's default 0.02 second step.
			if (itelecooldowncount > 10)
			{
				bteletiming = false;
				itelecooldowncount = 0;
			}
		}
    }
}
