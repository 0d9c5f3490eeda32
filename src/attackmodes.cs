/*
 * Runs an attack from targeting preview to turn hand-off. attackmode gets the active character's
 * template squares, then either highlights them and lists their occupants in the GUI (phase 1), or
 * commits the attack (phase 2). The attack applies primary, secondary, booster and zone effects
 * according to each power's target-syntax values. Effects are paced by coroutines that share the
 * attacker's timing through fattackertime. When the attack and hit coroutines report done,
 * FixedUpdate clears the flags and calls turnscript.moveturn(4).
 */
using UnityEngine;
using System.Collections;

public class attackmodes : MonoBehaviour 
{
	/// <summary>
	/// Template id copied from slot 0 of the current power's state on every attackmode call;
	/// static, so every instance shares it.
	/// </summary>
	public static int iattackmode;
	/// <summary>
	/// Current power and booster objects; attackmode and templatetargets read them directly, so
	/// they must be assigned before attackmode runs.
	/// </summary>
	public static GameObject oattackpower;
	public static GameObject oattackbooster;
	/// <summary>
	/// otemplate holds the squares from the latest template; ooldtemplate keeps the last non-null
	/// template so the next attackmode call can reset those squares to state 0.
	/// </summary>
	private GameObject[] otemplate = new GameObject[25];
	private GameObject[] ooldtemplate = new GameObject[25];
	/// <summary>
	/// Target square of the committed attack, set only in phase 2; the attacker faces it, and the
	/// projectile direction and blast position are taken from it.
	/// </summary>
	private GameObject oroutinesquare;
	
	private Squaremove pcscript;
	private charactersheet pcchar;
	private turncombat turnscript;
	private guimaster guiscript;
	private attacktemplate templatescript;
	private specialcombatactions specialactsscript;
	private Animator anim;

	private attackpower powerscript;
	/// <summary>
	/// After attackmode this refers to the array returned by the power's iattackstate, not a copy.
	/// </summary>
	private int[] iattackvalues = new int[6];

	/// <summary>
	/// Attacker cue length plus base sound length plus tweak 0, written by attackfluff before its
	/// first wait; hit, buff and zone coroutines delay by it.
	/// </summary>
	private float fattackertime;

	/// <summary>
	/// FixedUpdate ends the attack only when battackunderway, both fluff flags and bextramovesdone
	/// are all true.
	/// </summary>
	public bool battackunderway;
	public bool battackfluffdone;
	public bool bhitfluffdone;
	public bool bextramovesdone;

	//array of powers assigned
	public GameObject[] oattackpowers = new GameObject[50];
	public GameObject[] oattackboosters = new GameObject[50];
	public GameObject[] oattackbanes = new GameObject[50];
	/// <summary>
	/// Routine and zone prefabs are looked up by a power's routine id (stat slot 5) and zone id
	/// (stat slot 6), so those ids must be in the range 0 to 49.
	/// </summary>
	public GameObject[] oattackroutines = new GameObject[50];
	public GameObject[] oattackzones = new GameObject[50];
	
	/// <summary>
	/// bextramovesdone starts true, so FixedUpdate waits only on the two fluff flags unless
	/// something else clears it.
	/// </summary>
	void Start()
	{
		turnscript = gameObject.GetComponent<turncombat>();
		guiscript = gameObject.GetComponent<guimaster>();
		templatescript = gameObject.GetComponent<attacktemplate>();
		specialactsscript = gameObject.GetComponent<specialcombatactions>();
		battackunderway = false;
		battackfluffdone = false;
		bhitfluffdone = false;
		bextramovesdone = true;
		fattackertime = 0;
	}
	
	/// <summary>
	/// Plain index into the 50-slot arrays; ipowernum must be 0 to 49.
	/// </summary>
	public GameObject owhichpower(int ipowernum)
	{
		return oattackpowers[ipowernum];
	}

	public GameObject owhichbooster(int ipowernum)
	{
		return oattackboosters[ipowernum];
	}

	/// <summary>
	/// Phase 1 previews the template in colour 6 and fills the target GUI; phase 2 commits the
	/// attack and leaves colour 0, which clears the highlight. Any other phase only redraws the
	/// squares.
	/// </summary>
	public void attackmode(int iattackphase, GameObject otargetsquare)
	{
		GameObject pcobject = pcstate.owhoisactive;
		pcscript = pcobject.GetComponent<Squaremove>();
		pcchar = pcobject.GetComponent<charactersheet>();
		GameObject osquare = pcscript.startsquare;
		powerscript = oattackpower.GetComponent<attackpower>();
		iattackvalues = powerscript.iattackstate();
		iattackmode = iattackvalues[0];
		// The returned array replaces the field reference, so otemplate can be null or a different
		// length from the 25 it was created with.
		otemplate = templatescript.template(iattackmode, osquare, otargetsquare);
		int icolormode = 0;

		if (iattackphase == 1 && !battackunderway && otemplate != null)
		{
			templatetargets(otemplate, 1);
			icolormode = 6;
		}
		// oroutinesquare must be set before templatetargets, because attack starts the attacker
		// routine at once and that routine faces this square.
		if (iattackphase == 2 && !battackunderway && otemplate != null)
		{
			oroutinesquare = otargetsquare;
			templatetargets(otemplate, 2);
			pcstate.bdonothing = true;
		}

		// Clears the squares from the previous call first; squares in both templates are reset
		// here and then recoloured below.
		int i = 0;
		while (ooldtemplate != null && i < ooldtemplate.Length)
		{
			GameObject osingle = ooldtemplate[i];
			if (osingle)
			{
				ClickSquare clicksquarescript = osingle.GetComponent<ClickSquare>();
				if (osingle.tag == "Grid")
				{
					clicksquarescript.changestate(0);
				}
			}
			i++;
		}

		// Copies the first 25 entries. On a null template the old list is kept, and those squares
		// were just reset to state 0.
		if (otemplate != null)
		{
			System.Array.Copy(otemplate, ooldtemplate, 25);
		}
		i = 0;

		// Only squares tagged Grid are recoloured: 6 in phase 1, 0 otherwise.
		while (otemplate != null && i < otemplate.Length)
		{
			GameObject osingle = otemplate[i];
			if (osingle)
			{
				ClickSquare clicksquarescript = osingle.GetComponent<ClickSquare>();
				if (osingle.tag == "Grid")
				{
					clicksquarescript.changestate(icolormode);
				}
			}
			i++;
		}
	}

	/// <summary>
	/// Gathers the characters standing on the given squares in square order; empty squares and
	/// entries without a ClickSquare are skipped. Task 1 sends them to the GUI, and task 2 starts
	/// the attack.
	/// </summary>
	public void templatetargets(GameObject[] otargetedsquares, int itask)
	{
		// Room for six occupants; itargetcount is how many slots were filled.
		GameObject[] otargets = new GameObject[6];
		int i = 0; //loops through number of squares
		int iarraysetter = 0; //tracks where to set next value in target array
		if (otargetedsquares != null)
		{
			while (i < otargetedsquares.Length)
			{
				if (otargetedsquares[i])
				{
					ClickSquare clicksquarescript = otargetedsquares[i].GetComponent<ClickSquare>();
					if (clicksquarescript && clicksquarescript.owhosonthis)
					{
						otargets[iarraysetter] = clicksquarescript.owhosonthis;
						iarraysetter++;
					}
				}
				i++;
			}
		}
		int itargetcount = iarraysetter;
		if (itask == 1)
		{
			guiscript.settargetgui(otargets, itargetcount, pcstate.owhoisactive, oattackpower, oattackbooster);
		}
		if (itask == 2)
		{
			// Set before attack runs, because attackfluffdone and hitfluffdone ignore calls while
			// this is false.
			battackunderway = true;
			attack(otargets, itargetcount, pcstate.owhoisactive, oattackpower, oattackbooster, otargetedsquares);
		}
	}

	/// <summary>
	/// Applies one attack. It starts the attacker's routine and any zone, and applies
	/// self-targeting boons. The first target not on the attacker's side gets the primary effects.
	/// Every later target gets secondary and booster effects chosen by target syntax.
	/// </summary>
	public void attack(GameObject[] otargets, int itargetcount, GameObject oattacker, GameObject oattack, GameObject obooster, GameObject[] otargetedsquares) 
	{
		pcchar = oattacker.GetComponent<charactersheet>();
		
		int i = 0;
		bool bfirsthit = false;
		
		//grab attack stats
		attackpower powerscript = oattack.GetComponent<attackpower>();
		// Stat slots: 1 special action, 2 primary damage, 3 secondary damage, 4 primary bane, 5
		// routine, 6 zone, 10 secondary bane, 11 boon, 12 target syntax, 13 bane factor.
		int[] iattackstats = new int[13];
		iattackstats = powerscript.iattackstate();
		//grab booster stats
		attackpower boosterscript = obooster.GetComponent<attackpower>();
		int[] iboosterstats = new int[13];
		iboosterstats = boosterscript.iattackstate();
		
		//attack fluff
		attackroutine(iattackstats[5], 0, oattacker);
		//attack zone fluff
		if (iattackstats[6] != 0)
		{
			// The attacker routine was started just above, so fattackertime already holds this
			// attack's timing when the zone coroutines read it.
			attackzone(iattackstats[6], otargetedsquares, oattacker, iattackstats[5]);
		}
		//assess boosters or bane sufferings against attacker
		int ibanetype = iattackstats[12];
		// A booster syntax of 4 or more overrides the attack's own syntax when choosing secondary
		// effects. For example, attack syntax 0 with booster syntax 5 sets bhitnboost, so the
		// first branch fails and the enemies-only branch runs.
		int iboostertype = iboosterstats[12];
		bool bhitnboost = false;
		if (iboosterstats[12] >= 4)
		{
			bhitnboost = true;
		}
		// Syntax 3 makes the attacker suffer that power's boon, slot 11, once per attack.
		if (ibanetype == 3 || iboostertype == 3)
		{
			pcchar = oattacker.GetComponent<charactersheet>();
			if (ibanetype == 3)
			{
				pcchar.sufferbane(iattackstats[11]);
			}
			if (iboostertype == 3)
			{
				pcchar.sufferbane(iboosterstats[11]);
			}
		}
		
		//for every gameobject in target count
		while (i < itargetcount)
		{
			//get target animator data
			anim = otargets[i].GetComponent<Animator>();
			pcchar = otargets[i].GetComponent<charactersheet>();
			//check if default attack actually damages against self
			Squaremove attackerscript = oattacker.GetComponent<Squaremove>();
			Squaremove targetscript = otargets[i].GetComponent<Squaremove>();
			charactersheet attackerchar = oattacker.GetComponent<charactersheet>();
			bool bsamesquad = false;
			// Same side means equal bispcally flags on attacker and target.
			if (attackerscript.bispcally == targetscript.bispcally)
			{
				bsamesquad = true;
			}

			//only apply these once, on the first target successfully hit
			if (!bfirsthit && !bsamesquad)
			{
				// Targets are visited in square order, so allies met before the first enemy go to
				// the secondary branch. If no enemy is hit, hit1fluff never runs and attackfluff's
				// fallback reports the hit done.
				bfirsthit = true;
				//prime target affect
				pcchar.takedamage(true, iattackstats[2], iattackstats[13], attackerchar.iaccuracy, attackerchar.ifightingstyle);
				// Primary bane, slot 4, from the attack and then the booster; special actions use
				// mode 8 here and mode 9 for secondary targets.
				pcchar.sufferbane(iattackstats[4]);
				specialactsscript.specialaction(iattackstats[1], 8, false, otargets[i], null); 
				pcchar.sufferbane(iboosterstats[4]);
				specialactsscript.specialaction(iboosterstats[1], 8, false, otargets[i], null); 

				//run attack routine
				attackroutine(iattackstats[5], 1, otargets[i]);
			}
			else
			{
				//area-of-effect damage to self, can repeat the first target effect
				if ((ibanetype == 0 && !bhitnboost) || (bhitnboost && iboostertype == 4))
				{
					//prime target affect
					pcchar.takedamage(true, iattackstats[3], iattackstats[13], attackerchar.iaccuracy, attackerchar.ifightingstyle);
					// Secondary damage uses slot 3 and the secondary bane uses slot 10, and this
					// branch applies them to allies and enemies alike.
					pcchar.sufferbane(iattackstats[10]);
					specialactsscript.specialaction(iattackstats[1], 9, false, otargets[i], null); 
					//run attack routine
					attackroutine(iattackstats[5], 2, otargets[i]);
				}
				//area-of-effect damage to allies, can repeat the first target effect on those who are not self
				else if (((ibanetype == 1 && !bhitnboost) || (bhitnboost && iboostertype == 5)))
				{
					// Syntax 1 (or booster 5) leaves same-side targets untouched.
					if (!bsamesquad)
					{
						//prime target affect
						pcchar.takedamage(true, iattackstats[3], iattackstats[13], attackerchar.iaccuracy, attackerchar.ifightingstyle);
						pcchar.sufferbane(iattackstats[10]);
						specialactsscript.specialaction(iattackstats[1], 9, false, otargets[i], null); 
						//run attack routine
						attackroutine(iattackstats[5], 2, otargets[i]);
					}
				}
				else if ((ibanetype == 2 && !bhitnboost) || (bhitnboost && iboostertype == 6))
				{
					// Syntax 2 (or booster 6) gives same-side targets the boon and a buff routine,
					// and enemies the secondary effects.
					if (bsamesquad)
					{
						pcchar.sufferbane(iattackstats[11]);
						//run attack routine
						attackroutine(iattackstats[5], 3, otargets[i]);
					}
					else
					{
						//prime target affect
						pcchar.takedamage(true, iattackstats[3], iattackstats[13], attackerchar.iaccuracy, attackerchar.ifightingstyle);
						pcchar.sufferbane(iattackstats[10]);
						specialactsscript.specialaction(iattackstats[1], 9, false, otargets[i], null); 
						//run attack routine
						attackroutine(iattackstats[5], 2, otargets[i]);
					}
				}
				//now booster effects
				if (iboostertype == 0 || iboostertype == 4)
				{
					// Booster effects follow the same syntax split but without damage; booster
					// syntax 3, or any value above 6, adds nothing here.
					pcchar.sufferbane(iboosterstats[10]);
					specialactsscript.specialaction(iboosterstats[1], 9, false, otargets[i], null); 
				}
				else if (iboostertype == 1 || iboostertype == 5)
				{
					if (!bsamesquad)
					{
						pcchar.sufferbane(iboosterstats[10]);
						specialactsscript.specialaction(iboosterstats[1], 9, false, otargets[i], null); 
					}
				}
				else if (iboostertype == 2 || iboostertype == 6)
				{
					if (bsamesquad)
					{
						pcchar.sufferbane(iboosterstats[11]);
						//run attack routine
						attackroutine(iattackstats[5], 3, otargets[i]);
					}
					else
					{
						pcchar.sufferbane(iboosterstats[10]);
						specialactsscript.specialaction(iboosterstats[1], 9, false, otargets[i], null); 
					}
				}
			}
			i++;
		}
	}
	
	/// <summary>
	/// Marks each template square with the zone when the zone's weight, izonestats[6], is at least
	/// the square's current weight. Lasting zones are registered on the attacker, and each marked
	/// square gets a delayed visual.
	/// </summary>
	public void attackzone(int izone, GameObject[] otargetedsquares, GameObject oattacker, int iroutine)
	{
		GameObject ozone = oattackzones[izone];
		zoneeffects zonescript = ozone.GetComponent<zoneeffects>();
		int j = 0;
		// Stops at the first null entry, so squares after a gap are not zoned.
		while (otargetedsquares[j] != null)
		{
			ClickSquare clicksquarescript = otargetedsquares[j].GetComponent<ClickSquare>();
			//only on a square, and only override previous effects if weight is same or more
			if (clicksquarescript && zonescript.izonestats[6] >= clicksquarescript.izoneweight)
			{
				clicksquarescript.izoneweight = zonescript.izonestats[6];
				clicksquarescript.isquarezone = izone;
				if (zonescript.izonestats[3] != 0)
				{
					charactersheet attackerchar = oattacker.GetComponent<charactersheet>();
					// The count is increased before storing, so a count starting at 0 puts the
					// first zone in row 1.
					attackerchar.izonescount++;
					attackerchar.ozones[attackerchar.izonescount, 0] = ozone;
					attackerchar.ozones[attackerchar.izonescount, 1] = otargetedsquares[j];
					attackerchar.izonescountdown[attackerchar.izonescount] = 1;
				}
				// The square's index is passed so that only index 0 gets the single particle and
				// the sound.
				StartCoroutine(zonefluff(otargetedsquares[j], izone, j, iroutine));
			}
			j++;
		}
	}

	/// <summary>
	/// Actor type 0 is the attacker, 1 the primary hit, 2 a secondary hit and 3 a buff; other
	/// values start nothing.
	/// </summary>
	public void attackroutine(int iroutine, int iactortype, GameObject ocharacter)
	{
		print ("attackroutine!!!!!!!!!!! " + iroutine + iactortype + ocharacter);
		charactersheet ocharsheet = ocharacter.GetComponent<charactersheet>();
		Squaremove ocharcoord = ocharacter.GetComponent<Squaremove>();
		if (iactortype == 0)
		{
			ocharcoord.setfacing(oroutinesquare);
			StartCoroutine(attackfluff(ocharacter, iroutine, 	ocharsheet.ifightingstyle));
		}
		if (iactortype == 1)
		{
			StartCoroutine(hit1fluff(ocharacter, iroutine));
		}
		if (iactortype == 2)
		{
			StartCoroutine(hit2fluff(ocharacter, iroutine));
		}
		if (iactortype == 3)
		{
			StartCoroutine(bufffluff(ocharacter, iroutine));
		}
	}

	/// <summary>
	/// Worked timing: with a 1.0 s shout, 2.0 s base and zero tweaks, fattackertime is 3.0. The
	/// base plays at 1.0 s, the projectile spawns at 2.5 s, and the blast lands at 3.0 s, when
	/// hit1fluff plays the hit.
	/// </summary>
	IEnumerator attackfluff(GameObject ocharacter, int iroutine, int ifightingstyle)
	{
		AudioSource routinesounds = ocharacter.GetComponent<AudioSource>();
		Animator anim = ocharacter.GetComponent<Animator>();
		GameObject oroutine = oattackroutines[iroutine];
		attackroutine routinescript = oroutine.GetComponent<attackroutine>();
		charactersheet actorscript = ocharacter.GetComponent<charactersheet>();

		GameObject oprojectile = null;

		if (routinescript.aattackshout != null)
		{
			// Uses the routine's shout if there is one, otherwise the character's own attack cry.
			fattackertime = routinescript.aattackshout.length + routinescript.aattackbase.length + routinescript.ftimingtweaks[0];
			routinesounds.PlayOneShot(routinescript.aattackshout, 0.9f);
			yield return new WaitForSeconds(routinescript.aattackshout.length + routinescript.ftimingtweaks[0]);
		}
		else
		{
			fattackertime = actorscript.aattackcry.length + routinescript.aattackbase.length + routinescript.ftimingtweaks[0];
			routinesounds.PlayOneShot(actorscript.aattackcry, 0.9f);
			yield return new WaitForSeconds(actorscript.aattackcry.length + routinescript.ftimingtweaks[0]);
		}

		routinesounds.PlayOneShot(routinescript.aattackbase, 0.9f);
		anim.SetInteger("special", routinescript.iattackanimations[0]);
		//turn weapon on fire!

		if (routinescript.oparticleweaponaura != null)
		{
			// The aura is parented to the focus point, so it follows the character.
			GameObject oaura = Instantiate(routinescript.oparticleweaponaura, actorscript.oparticlefocus.transform.position, Quaternion.identity) as GameObject;
			oaura.transform.parent = actorscript.oparticlefocus.transform;
		}

		yield return new WaitForSeconds(routinescript.aattackbase.length - 0.5f + routinescript.ftimingtweaks[1]);
		//projectile particle instantiates after half a second
		if (routinescript.oparticleprojectile != null)
		{
			// Zeroing y keeps the projectile's rotation to turning around the vertical axis.
			Vector3 relativePos = oroutinesquare.transform.position - ocharacter.transform.position;
			relativePos.y = 0;
			Quaternion qrotation = Quaternion.LookRotation(relativePos);
			oprojectile = Instantiate(routinescript.oparticleprojectile, actorscript.oparticletarget.transform.position, qrotation) as GameObject;
		}

		yield return new WaitForSeconds(0.5f + routinescript.ftimingtweaks[2]);
		//burst effect on impact unless none
		if (routinescript.oparticleblast != null)
		{
			// The blast spawns one unit above the target square.
			Vector3 vburst = oroutinesquare.transform.position;
			vburst.y = vburst.y + 1;
			Instantiate(routinescript.oparticleblast, vburst, Quaternion.identity);
		}

		anim.SetInteger("special", 0);

		yield return new WaitForSeconds(0.5f + routinescript.ftimingtweaks[3]);
		Destroy(oprojectile);

		attackfluffdone();
		//extra time
		yield return new WaitForSeconds(fattackertime + routinescript.ftimingtweaks[4]);
		// If no primary hit reported in time, for example when every target was an ally, this
		// reports it so FixedUpdate can end the attack.
		if (!bhitfluffdone)
		{
			yield return new WaitForSeconds(1 + routinescript.ftimingtweaks[5]);
			hitfluffdone();
		}

	}

	/// <summary>
	/// Among the hit routines, only this one calls hitfluffdone; hit2fluff and bufffluff never do.
	/// </summary>
	IEnumerator hit1fluff(GameObject ocharacter, int iroutine)
	{
		AudioSource routinesounds = ocharacter.GetComponent<AudioSource>();
		Animator anim = ocharacter.GetComponent<Animator>();
		GameObject oroutine = oattackroutines[iroutine];
		attackroutine routinescript = oroutine.GetComponent<attackroutine>();
		charactersheet actorscript = ocharacter.GetComponent<charactersheet>();
		//delayed by amount of attack, plus approximate flight time of projectile unless none
		yield return new WaitForSeconds(fattackertime+routinescript.ftimingtweaks[6]);
		//hit noise if there is one
		if (routinescript.ahitnoise)
		{
			routinesounds.PlayOneShot(routinescript.ahitnoise, 0.9f);
		}
		else
		{
			routinesounds.PlayOneShot(actorscript.ahitimpact, 0.9f);
		}
		anim.SetInteger("special", routinescript.iattackanimations[1]);
		//produce particle effect that is weapon-impact instead of options
		if (routinescript.oparticleimpact != null)
		{
			Instantiate(routinescript.oparticleimpact, actorscript.oparticletarget.transform.position, Quaternion.identity);
		}
		else if (actorscript.obasehitparticle != null)
		{
			Instantiate(actorscript.obasehitparticle, actorscript.oparticletarget.transform.position, Quaternion.identity);
		}
		//hit routine
		if (routinescript.ahitnoise)
		{
			yield return new WaitForSeconds(routinescript.ahitnoise.length + routinescript.ftimingtweaks[7]);
		}
		else
		{
			yield return new WaitForSeconds(actorscript.ahitimpact.length + routinescript.ftimingtweaks[7]);
		}


		if (routinescript.ahitshout != null)
		{
			routinesounds.PlayOneShot(routinescript.ahitshout, 0.9f);
			yield return new WaitForSeconds(routinescript.ahitshout.length + routinescript.ftimingtweaks[8]);
		}
		else
		{
			routinesounds.PlayOneShot(actorscript.ahitcry, 0.9f);
			yield return new WaitForSeconds(actorscript.ahitcry.length + routinescript.ftimingtweaks[8]);
		}

		anim.SetInteger("special", 0);


		hitfluffdone();
	}

	/// <summary>
	/// Same sequence as hit1fluff, but 0.25 s later, with animation slot 2 and tweaks 9 to 11, and
	/// it does not report completion.
	/// </summary>
	IEnumerator hit2fluff(GameObject ocharacter, int iroutine)
	{
		AudioSource routinesounds = ocharacter.GetComponent<AudioSource>();
		Animator anim = ocharacter.GetComponent<Animator>();
		GameObject oroutine = oattackroutines[iroutine];
		attackroutine routinescript = oroutine.GetComponent<attackroutine>();
		charactersheet actorscript = ocharacter.GetComponent<charactersheet>();

		//fluff for cleave attacks, offset by quarter second because variable
		yield return new WaitForSeconds(fattackertime + 0.25f + routinescript.ftimingtweaks[9]);
		//hit noise if there is one
		if (routinescript.ahitnoise)
		{
			routinesounds.PlayOneShot(routinescript.ahitnoise, 0.9f);
		}
		else
		{
			routinesounds.PlayOneShot(actorscript.ahitimpact, 0.9f);
		}
		anim.SetInteger("special", routinescript.iattackanimations[2]);
		//produce particle effect that is weapon-impact instead of options
		if (routinescript.oparticleimpact != null)
		{
			Instantiate(routinescript.oparticleimpact, actorscript.oparticletarget.transform.position, Quaternion.identity);
		}
		else if (actorscript.obasehitparticle != null)
		{
			Instantiate(actorscript.obasehitparticle, actorscript.oparticletarget.transform.position, Quaternion.identity);
		}
		//hit routine
		if (routinescript.ahitnoise)
		{
			yield return new WaitForSeconds(routinescript.ahitnoise.length + routinescript.ftimingtweaks[10]);
		}
		else
		{
			yield return new WaitForSeconds(actorscript.ahitimpact.length + routinescript.ftimingtweaks[10]);
		}


		if (routinescript.ahitshout != null)
		{
			routinesounds.PlayOneShot(routinescript.ahitshout, 0.9f);
			yield return new WaitForSeconds(routinescript.ahitshout.length + routinescript.ftimingtweaks[11]);
		}
		else
		{
			routinesounds.PlayOneShot(actorscript.ahitcry, 0.9f);
			yield return new WaitForSeconds(actorscript.ahitcry.length + routinescript.ftimingtweaks[11]);
		}

		anim.SetInteger("special", 0);
	}

	/// <summary>
	/// Waits half a second past the attacker's timing, then plays the buff sound (or the
	/// character's attack cry), animation slot 3 and the buff particle.
	/// </summary>
	IEnumerator bufffluff(GameObject ocharacter, int iroutine)
	{
		GameObject oroutine = oattackroutines[iroutine];
		attackroutine routinescript = oroutine.GetComponent<attackroutine>();

		yield return new WaitForSeconds(fattackertime + 0.5f + routinescript.ftimingtweaks[12]);

		Animator anim = ocharacter.GetComponent<Animator>();
		AudioSource routinesounds = ocharacter.GetComponent<AudioSource>();
		charactersheet actorscript = ocharacter.GetComponent<charactersheet>();

		if (routinescript.abuffsound)
		{
			routinesounds.PlayOneShot(routinescript.abuffsound, 0.9f);
		}
		else
		{
			routinesounds.PlayOneShot(actorscript.aattackcry, 0.9f);
		}

		anim.SetInteger("special", routinescript.iattackanimations[3]);
		
		if (routinescript.oparticlebuff != null)
		{
			Instantiate(routinescript.oparticlebuff, actorscript.oparticletarget.transform.position, Quaternion.identity);
		}


	}

	IEnumerator zonefluff(GameObject osquare, int izone, int isquareindex, int iroutine)
	{
		GameObject ozone = oattackzones[izone];
		zoneeffects zonescript = ozone.GetComponent<zoneeffects>();
		ClickSquare squarescript = osquare.GetComponent<ClickSquare>();

		GameObject oroutine = oattackroutines[iroutine];
		attackroutine routinescript = oroutine.GetComponent<attackroutine>();
		yield return new WaitForSeconds(fattackertime + routinescript.ftimingtweaks[13]);
		// Any earlier zone sound and particle on this square are destroyed before the new ones are
		// made.
		Destroy(squarescript.ozonesound);
		Destroy(squarescript.ozoneparticle);
		if (zonescript.ozoneparticle != null)
		{
			squarescript.ozoneparticle = Instantiate(zonescript.ozoneparticle, osquare.transform.position, Quaternion.identity) as GameObject;
		}
		// Only the first square gets the single particle and the sound. It replaces the per-square
		// particle made just above, which is destroyed first.
		if (zonescript.ozonesingleparticle != null && isquareindex == 0)
		{
			Destroy(squarescript.ozoneparticle);
			squarescript.ozoneparticle = Instantiate(zonescript.ozonesingleparticle, osquare.transform.position, Quaternion.identity) as GameObject;
			squarescript.ozonesound = Instantiate(zonescript.ozonesound, osquare.transform.position, Quaternion.identity) as GameObject;
		}
	}

	/// <summary>
	/// Both done-callbacks act only while an attack is underway, so a late call after FixedUpdate
	/// has ended the attack does not pre-set the next one.
	/// </summary>
	public void attackfluffdone()
	{
		if (battackunderway)
		{
			battackfluffdone = true;
		}
	}

	public void hitfluffdone()
	{
		if (battackunderway)
		{
			bhitfluffdone = true;
		}
	}

	void FixedUpdate()
	{
		//try to know when the attack and all effects are done
		if (battackunderway && battackfluffdone && bhitfluffdone && bextramovesdone)
		{
			// The flags are cleared before moveturn, so the hand-off happens once per attack.
			battackfluffdone = false;
			bhitfluffdone = false;
			battackunderway = false;
			//go to the postattack turn method
			turnscript.moveturn(4);
		}
	}
}
