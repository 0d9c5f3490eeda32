/*
 * Moves a grid-based combat unit square by square and keeps the grid squares' states in step with
 * it. In movement substate 1, the active unit's clicks build a waypoint list of up to ten squares,
 * limited by the character sheet's current speed. pcmovenow, or a push from pcforcedmove, starts
 * the walk. Update steers and animates toward the current waypoint, and OnTriggerEnter, fired as
 * the unit enters each square's trigger, advances the index. On the last square it re-registers
 * the unit and hands control back to the turn scripts. Start caches the scripts on omaster, so
 * omaster must be set before it runs.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
[RequireComponent (typeof(CapsuleCollider))]
[RequireComponent (typeof(Animator))]

public class Squaremove : MonoBehaviour {
	
	Animator anim;							//Important for character animation processing.
	/// <summary>
	/// Point Update steers toward: the current waypoint while walking, or a clicked point on the
	/// unit's plane in substate 0.
	/// </summary>
	Vector3 targetPosition;
	/// <summary>
	/// Final square's position; the stopping distance in Update is measured to this, flattened to
	/// XZ, not to the next waypoint.
	/// </summary>
	Vector3 vdestination;
	public GameObject owhosup;
	public GameObject owhosturn;
	/// <summary>
	/// Substate set by setpcstate or setpcthreat; Update reacts to 0 (free click), 1 (path picking)
	/// and 3 (Escape during turn phase 3).
	/// </summary>
	public int imovestate = 0;
	public float animSpeed=1.0f;
	public float destinationDistance = 0.0f;		
	private Vector3 dir=Vector3.zero;
	public GameObject omybox;
	public GameObject omaster;
	/// <summary>
	/// 1 while a walk is in progress; OnTriggerEnter ignores entries otherwise and clearpcnow
	/// refuses to clear.
	/// </summary>
	public int go = 0;
	/// <summary>
	/// 1 from pcmovenow until arrival; it makes Update retarget the current waypoint each frame and
	/// blocks Escape.
	/// </summary>
	private int squarego = 0;
	public int pathlength = 0;
	/// <summary>
	/// Waypoint index during a walk, but also the hit counter in Update's click loop; pcmovenow
	/// resets it to 0 before walking.
	/// </summary>
	private int i = 0;
	private int i2 = 0;
	private GameObject here = null;
	private GameObject oold = null;
	private GameObject odestination;
	private bool bautomove = false;
	public GameObject startsquare = null;
	/// <summary>
	/// The fixed capacity of ten squares caps any path, whatever the speed.
	/// </summary>
	private GameObject[] waypointarray = new GameObject[10];
	public int ithispcsmove = 5;
	private int iwaypoint=0;
	private bool bDone = false;
	
	private guimaster guiscript;
	private turncombat turnscript;
	private specialcombatactions actionscript;
	private attackmodes attackscript;
	private charactersheet sheetscript;
	/// <summary>
	/// Set when any picked square is in state 5; only then does pathline compute a geometry type.
	/// </summary>
	private bool bispathred = false;
	private bool bforcedmove = false;
	/// <summary>
	/// False during a push, so the unit faces away from its target and drives BackDist instead of
	/// Dist.
	/// </summary>
	private bool bforwardmove = true;
	public bool bisblocked = false;
	public bool bispcally = false;
	/// <summary>
	/// Static, so shared by every unit; each arrival clears it.
	/// </summary>
	public static bool bisshifting=false;
	public static int imovespeed=0;
	
	
	// Use this for initialization
	void Start () 
	{
		anim = GetComponent<Animator>();
		if(anim.layerCount==2)
		{
		    anim.SetLayerWeight(1, 1);
		}
		targetPosition = transform.position;
		vdestination = transform.position;
		bisblocked = false;
		bautomove = false;
		bispathred = false;
		bforwardmove = true;
		bforcedmove = false;
		guiscript = omaster.GetComponent<guimaster>();
		turnscript = omaster.GetComponent<turncombat>();
		actionscript = omaster.GetComponent<specialcombatactions>();
		attackscript = omaster.GetComponent<attackmodes>();
		sheetscript=gameObject.GetComponent<charactersheet>();
		
		// Casts straight down to find the square under the unit; only a collider tagged Grid
		// becomes startsquare, and the unit registers as its occupant. Many methods dereference
		// startsquare, so a unit not standing on a grid square leaves it null.
		RaycastHit hit = new RaycastHit();	
		if (Physics.Raycast(transform.position,-Vector3.up, out hit))
		{
			if(hit.collider.gameObject.tag == "Grid")
			{
				startsquare=hit.collider.gameObject;
				ClickSquare clsq = startsquare.GetComponent<ClickSquare>();
		    	clsq.whosonsquare(gameObject);
			}
		}
	}
	
	public void OnMouseEnter()
	{
		// In player state 3, hovering this unit passes its square to attackmode with mode 1, and
		// clicking it passes mode 2; clicks over the GUI are ignored.
		if (pcstate.icurrentstate==3&&pcstate.bdonothing==false)
		{
			attackscript.attackmode(1,startsquare);
		}
	}
	
	public void OnMouseDown()
	{
		if (pcstate.icurrentstate==3&&pcstate.bdonothing==false&&guimaster.bisovergui==false)
		{
			attackscript.attackmode(2,startsquare);
		}
	}
	
	public void plotforcedmove()
	{
		
	}
	
	public void pcforcedmove(int imovedist, int imovetype, GameObject ooriginsquare)
	{
		GameObject ogoto=null;
		bool bshouldbevalid=true;
		//source square and target unit still on their original positions
		if (ooriginsquare&&startsquare)
		{
			// Looks up the origin among the eight neighbours of this unit's square, treating the
			// slots as a ring.
			ClickSquare originclsq = startsquare.GetComponent<ClickSquare>();

			GameObject[] tempsquares = originclsq.adjacentsquares;
			int ioriginslot = 0;
			int ichosenone=0;
			
			for (ioriginslot=0;ioriginslot<8;ioriginslot++)
			{
				if (tempsquares[ioriginslot]==ooriginsquare)
				{
					// The chosen slot is four steps on from the origin's slot, (ioriginslot+4) mod 8,
					// so an origin in slot 1 sends the unit to slot 5.
					if (ioriginslot==0)
					{
						ichosenone=4;
					}
					if (ioriginslot==1)
					{
						ichosenone=5;
					}
					if (ioriginslot==2)
					{
						ichosenone=6;
					}
					if (ioriginslot==3)
					{
						ichosenone=7;
					}
					if (ioriginslot==4)
					{
						ichosenone=0;
					}
					if (ioriginslot==5)
					{
						ichosenone=1;
					}
					if (ioriginslot==6)
					{
						ichosenone=2;
					}
					if (ioriginslot==7)
					{
						ichosenone=3;
					}
					//select positions greater and less by 1
					int iless1=0;
					int imore1=0;
					// Ring neighbours of the chosen slot, wrapping at 0 and 7: for chosen slot 0,
					// iless1 is 7 and imore1 is 1.
					iless1=ichosenone-1;
					imore1=ichosenone+1;
					if(iless1<0)
					{
						iless1=7;
					}
					if(imore1>7)
					{
						imore1=0;
					}
					
					
					// Tries the chosen square, then the one before it, then the one after. A
					// square with no ClickSquare or in state 2 or 7 is skipped, and if all three
					// are skipped, the push is dropped.
					ogoto=tempsquares[ichosenone];
					ClickSquare clsq=ogoto.GetComponent<ClickSquare>();
					if (clsq==null||clsq.isquarestate==2||clsq.isquarestate==7)
					{
						ogoto=tempsquares[iless1];
						clsq=ogoto.GetComponent<ClickSquare>();
						if (clsq==null||clsq.isquarestate==2||clsq.isquarestate==7)
						{
							ogoto=tempsquares[imore1];
							clsq=ogoto.GetComponent<ClickSquare>();
							if (clsq==null||clsq.isquarestate==2||clsq.isquarestate==7)
							{
								bshouldbevalid=false;
							}
						}
					}
					break;
				}
				
				
			}
			
		}
		else
		{
			bshouldbevalid=false;
		}
		// An origin that is not a neighbour of this unit's square gives no slot, and nothing moves.
		if(bshouldbevalid&&ogoto)
		{
			// Builds a one-square path and walks it backward. Since pathlength is 1,
			// OnTriggerEnter ends the move on the first square entered, and there bforcedmove sets
			// bextramovesdone.
			odestination=ogoto;
			i = 1;
			waypointarray[0]=ogoto;
			targetPosition=waypointarray[0].transform.position;
			vdestination = odestination.transform.position;
			
			pathlength=1;			
			bforwardmove=false;
			bforcedmove=true;
			pcmovenow();
			go=1;
		}
		else
		{
			// Nothing moves, so the extra moves are done now, as an arrival marks them, and the
			// attack that waits for the push ends.
			omaster.GetComponent<attackmodes>().bextramovesdone=true;
		}
		
	}
	
	public void pcmovenow()
	{
		// With a path, this starts the walk; pathline is called here only for paths longer than
		// one square, to set the animation from the start square.
		if (pathlength!=0)
		{
			i=0;
			squarego = 1;
			bautomove = true;
			if (waypointarray[i]&&i+1<pathlength)
			{
				pathline(startsquare,waypointarray,true);
			}
		}
		else
		{
			// An empty path ends the movement step: the pending special attack and booster go back
			// to specialaction with true unless ispecialactionsprep is set, and the turn advances
			// with code 2, or 6 while special actions run.
			if (turncombat.ispecialactionsprep==0)
			{
				actionscript.specialaction(clickmovemodes.ilastspecialattack,0,true,null,null);
				actionscript.specialaction(clickmovemodes.ilastspecialbooster,0,true,null,null);
			}
			
			if (turncombat.ispecialactions==0)
			{
				turnscript.moveturn(2);
			}
			else
			{
				turnscript.moveturn(6);
			}
		}
	}
	
	public void setfacing(GameObject osquare)
	{
		// Snaps the unit onto its square's centre at its own height before facing, so the
		// direction is taken from the square; dropping y keeps the turn about the vertical axis
		// only.
		Vector3 saver=startsquare.transform.position;
		saver.y=gameObject.transform.position.y;
		gameObject.transform.position=saver;
		targetPosition = osquare.transform.position;
		dir = targetPosition - transform.position;  
		dir.y = 0; 
		transform.rotation=Quaternion.LookRotation(dir);
	}
	
	public void pcfacing()
	{
		Vector3 saver=startsquare.transform.position;
		saver.y=gameObject.transform.position.y;
		gameObject.transform.position=saver;
		ClickSquare clsq = startsquare.GetComponent<ClickSquare>();
		ClickSquare clsqtemp;
		GameObject[] tempsquares;
		GameObject ointrigueplacement = null;
		GameObject ogoingtotarget = null;
		
		//this routine either selects the first adjacent enemy unit
		//or the adjacent empty square where intrigue can be placed.
		tempsquares = clsq.adjacentsquares;
		// The loop has no break, so a later slot overwrites an earlier one: the highest-index
		// enemy and the highest-index state 5 or 6 square win.
		for (int count = 0; count < tempsquares.Length ; ++count)
		{
			//find enemy
			clsqtemp = tempsquares[count].GetComponent<ClickSquare>();
			
			//find enemy first
			if(clsqtemp!=null&&clsqtemp.owhosonthis!=null)
			{
				Squaremove sqmtemp = clsqtemp.owhosonthis.GetComponent<Squaremove>();
				// An occupant counts as an enemy when its bispcally flag differs from this unit's.
				if(sqmtemp.bispcally!=bispcally)
				{
					ogoingtotarget=tempsquares[count];
				}
			}
			
			if(clsqtemp!=null)
			{
				if(clsqtemp.isquarestate==5||clsqtemp.isquarestate==6)
				{
					ointrigueplacement=tempsquares[count];
				}
			}
				
		}
		
		GameObject owin=null;
		
		// An enemy outranks an intrigue square because it is assigned last; with neither, slot 2
		// is faced.
		if(ointrigueplacement!=null)
		{
			owin=ointrigueplacement;
		}
		if(ogoingtotarget!=null)
		{
			owin=ogoingtotarget;
		}
		if(ogoingtotarget==null&&ointrigueplacement==null)
		{
			owin=tempsquares[2];
		}

		
		setfacing(owin);
		
	}
	
	public bool clearpcnow(GameObject owhosgo)
	{
		owhosturn = owhosgo;
		// Refuses while walking, so a path in progress keeps its waypoints; otherwise every
		// waypoint square returns to state 0 and, for a living unit, its own square goes to state
		// 2.
		if(go==1)
		{
			return false;
		}
		cleararray(waypointarray);
		if(sheetscript.bisdead==false)
		{
			ClickSquare clsq = startsquare.GetComponent<ClickSquare>();
			clsq.changestate(2);
		}
		return true;
	}
	
	public void setpcthreat(int inewstate,GameObject owhosgo)
	{
		// inewstate 0 keeps the current imovestate.
		if (inewstate!=0)
		{
			imovestate=inewstate;
		}
		ClickSquare clsq = startsquare.GetComponent<ClickSquare>();
		Squaremove sqm=owhosgo.GetComponent<Squaremove>();
		// Only a unit on the other side from owhosgo, with a substate below 2, marks its square
		// state 7, which pcforcedmove treats as unusable.
		if (bispcally!=sqm.bispcally)
		{
			if (imovestate<2)
				clsq.changestate(7);
		}
	}
	
	public bool setpcstate(int inewstate, GameObject owhosgo)
	{
		if (inewstate!=0)
		{
			imovestate=inewstate;
		}
		owhosup = owhosgo;
		ClickSquare clsq = startsquare.GetComponent<ClickSquare>();
		
		// Both branches can run: with inewstate 0 and this unit up in a kept substate of 1 to 3,
		// the square is set to 2 and then to 3, ending at 3.
		if (inewstate==0)
		{
			clsq.changestate(2);
		}
		if (owhosup==gameObject)
		{
			if (imovestate==1)
			{clsq.changestate(3);}
			if (imovestate==2)
			{clsq.changestate(3);}
			if (imovestate==3)
			{clsq.changestate(3);}
		}
		
		return true;
	}
	
	public void cleararray(GameObject[] arraytoclear)
	{
		pathlength=0;
		bispathred = false;
		i2 = 0;
		here = null;
		oold = null;
		bforwardmove = true;
		// Each filled entry's square is reset to state 0 before the slot is nulled; the array is
		// then stored as waypointarray, so passing another array replaces the path buffer.
		while (i2 < arraytoclear.Length)
		{
			if (arraytoclear[i2])
			{
				ClickSquare clsq = arraytoclear[i2].GetComponent<ClickSquare>();
				clsq.changestate(0);
				arraytoclear[i2]=null;
			}
			i2++;
		}
		i2 = 0;
		waypointarray=arraytoclear;
	}

	public void pathline(GameObject othissquare, GameObject[] waypointarray, bool bisstart)
	{
		int igeometrytype=0;
		int count=0;
		if (bispathred)
		{
			GameObject oprevioussquare=null;
			GameObject oprev2ssquare=null;
			GameObject ocurrentsquare=null;
			// The window is the three squares after othissquare: from waypoint 0 when othissquare
			// is the start square, and from i+1 when it is waypoint i.
			if(bisstart)
			{
				iwaypoint=i;
			}
			else
			{
				iwaypoint=i+1;
			}
			if(iwaypoint<pathlength&&waypointarray!=null)
			{
				oprevioussquare=waypointarray[iwaypoint];
			}
			if(iwaypoint+1<pathlength&&waypointarray!=null)
			{
				oprev2ssquare=waypointarray[iwaypoint+1];
			}
			if(iwaypoint+2<pathlength&&waypointarray!=null)
			{
				ocurrentsquare=waypointarray[iwaypoint+2];
			}
			
			 
			if (othissquare)
			{
				ClickSquare clsq = othissquare.GetComponent<ClickSquare>();
				GameObject[]tempsquares = clsq.adjacentsquares;
				int thisfacing=9;
				int previousface=9;
				int previous2face=9;
				// Each search finds the adjacency slot leading from one square to the next; 9
				// means not found and skips the later searches.
				for (count=0;count<tempsquares.Length;count++)
				{
					if (tempsquares[count]==oprevioussquare)
					{
						thisfacing = count;
					}
				}
				count = 0;
				if (thisfacing < 9)
				{
					clsq = oprevioussquare.GetComponent<ClickSquare>();
					tempsquares = clsq.adjacentsquares;
					for (count=0;count<tempsquares.Length;count++)
					{
						if (tempsquares[count]==oprev2ssquare)
						{
							previousface=count;
						}
					}
				}
				count = 0;
				if (previousface < 9)
				{
					clsq = oprev2ssquare.GetComponent<ClickSquare>();
					tempsquares = clsq.adjacentsquares;
					for (count=0;count<tempsquares.Length;count++)
					{
						if (tempsquares[count]==ocurrentsquare)
						{
							previous2face=count;
						}
					}
				}
				
				

				if (bispathred)
				{
					// Example: three steps all through slot 1 give 1, 1, 1 and type 3; two equal
					// steps then a turn give 2; a turn on the first step gives 0.
					if (thisfacing==previousface)
					{
						igeometrytype=2;
						if (thisfacing==previous2face)
						{
							igeometrytype=3;
						}
					}
					else
					{
						igeometrytype=0;
					}
				}
			}
		}
		// A path with no state-5 square always sends 0 here.
		anim.SetInteger("special", igeometrytype);
		count = 0;
	}

	void OnTriggerEnter(Collider other)
	{
		if (go==1)
		{
			// The square is found via the trigger's parent, so each trigger collider sits under
			// its square.
			ClickSquare clsq=other.transform.parent.gameObject.GetComponent<ClickSquare>();
			int izone=clsq.isquarezone;
			// The zone indexed by this square's isquarezone, if any, applies its izonestats[2]
			// through sufferbane on every square entered.
			GameObject ozone=attackscript.oattackzones[izone];
			if(ozone)
			{
				zoneeffects zoneeff=ozone.GetComponent<zoneeffects>();
				charactersheet charsheet=gameObject.GetComponent<charactersheet>();
				charsheet.sufferbane(zoneeff.izonestats[2]);
			}
			// Each trigger entry counts one square: for a three-square path, i goes from 0 to 1 to
			// 2 to 3, and the third entry ends the walk.
			if(i<pathlength)
			{
				// The geometry is refreshed only while waypoints i+1 and i+2 exist.
				if (i+2<pathlength)
				{
					pathline(waypointarray[i],waypointarray,false);
				}
				targetPosition = waypointarray[i].transform.position;
				i++;
			}
			
			// Arrival moves the occupant record from the old square, reset to state 0, to the
			// square just entered, which becomes startsquare.
			if (i>=pathlength)
			{
				go = 0;
				squarego = 0;
				anim.SetInteger("special",0);
				ClickSquare clsq2 = startsquare.GetComponent<ClickSquare>();
			    clsq2.whosonsquare(null);
				clsq2.changestate(0);
				
				startsquare = other.transform.parent.gameObject;
				clsq2 = startsquare.GetComponent<ClickSquare>();
				clsq2.whosonsquare(gameObject);
				bisshifting=false;
				bautomove = false;
				pcstate pcmoveme = omaster.GetComponent<pcstate>();
				
				// A push returns control with state 1 and flags bextramovesdone; a normal walk
				// restores the current state, refocuses the GUI on this unit and advances the turn
				// with code 2 or 6.
				if (bforcedmove==false)
				{
					pcmoveme.pcstatechange(pcstate.owhoisactive,pcstate.icurrentstate);
				}
				else
				{
					pcmoveme.pcstatechange(pcstate.owhoisactive,1);
					attackmodes attackme=omaster.GetComponent<attackmodes>();
					attackme.bextramovesdone=true;
				}
				
				if (bforcedmove==false)
				{
					pcstate.vfocus = transform.position;	
					guiscript.setpcgui(gameObject);
					omybox.GetComponent<UIToggle>().value = true;
					if (turncombat.ispecialactions==0)
					{
						turnscript.moveturn(2);
					}
					else
					{
						turnscript.moveturn(6);
					}
				}
			}
		}
		
		// Cleared after every trigger entry, whether or not a walk is active.
		bforcedmove=false;
	}
	
	void Update()
	{
		anim.speed= animSpeed;

		if (owhosup == gameObject)
		{
			// Substate 0: a click picks a point on the horizontal plane through the unit, used
			// only as targetPosition.
			if (imovestate==0&&Input.GetKeyDown(KeyCode.Mouse0)&&pcstate.bdonothing == false&&guimaster.bisovergui==false)
			{
				
				Plane playerPlane = new Plane(Vector3.up, transform.position);
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				float fhitdistance = 0.0f;
				
				if (playerPlane.Raycast(ray, out fhitdistance))
				{
					targetPosition = ray.GetPoint(fhitdistance);
				}
			}
			if (imovestate==1)
			{
				if (Input.GetKeyDown(KeyCode.Mouse0)&&pcstate.bdonothing == false&&guimaster.bisovergui==false)
				{
		            RaycastHit[] hits;
		            // Every grid square under the cursor within 100 units is checked; squares in
		            // state 1 or 5 qualify while the path is shorter than the current speed, and
		            // the last qualifying hit becomes here.
		            hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition),100.0f);
		            i = 0;
		            here = null;
				    while(i < hits.Length) 
					{ 
						RaycastHit hit = hits[i];
						
					    if (hit.collider.gameObject.tag == "Grid")
					    {
							ClickSquare clsqua = hit.collider.gameObject.GetComponent<ClickSquare>();
							//if the square has no monster, its a path to be chosen
							if (clsqua.isquarestate==1 ||clsqua.isquarestate==5)
							{
								if(pathlength<sheetscript.icurrentspeed)
								{
									// A state-5 square calls speed(0,true) unless the unit is
									// shifting, and marks the path red so that pathline animates
									// it.
									if(clsqua.isquarestate==5&&!bisshifting)
									{
										sheetscript.speed(0,true);
									}
									if (clsqua.isquarestate==5)
									{
										bispathred = true;
									}
									if(pathlength==0)
									{
										ClickSquare clsq = startsquare.GetComponent<ClickSquare>();
							    		clsq.changestate(4);
									}

									//the previously selected square will have its state reset
									if(oold)
									{
										ClickSquare clsq = oold.GetComponent<ClickSquare>();
							    		clsq.changestate(4);
									}
									here = hit.collider.gameObject;
								}
					
							}
					    }
						i++;
					}
					if (here)
					{
						ClickSquare clsq = here.GetComponent<ClickSquare>();
						//unless the array of waypoints is maxed out, proceed with path selection
						if(waypointarray.Length>pathlength)
						{
							clsq.changestate(3);
							oold=here;
							// Example with speed 3: the third pick makes pathlength 3, meets the
							// speed, and its square goes straight to state 4, which earlier picks
							// reach on the next click through oold.
							waypointarray[pathlength]=here;
							odestination = here;
							pathlength++;
							//is the array full, or has the specified ending point been reached
							if(waypointarray.Length<=pathlength||pathlength>=sheetscript.icurrentspeed)
							{
								clsq.changestate(4);
							}
						}
					}
				}
			//if the movement done button is pressed, the character begins to
			//move to the posiition.
				if(Input.GetKeyDown(KeyCode.Space)&&pcstate.bdonothing == false)
				{
					pcmovenow();
				}
				
			//start the standard movement where the character moves to the selected square.
				if (squarego==1&&waypointarray[i])
				{
					// Retargets every frame while walking, so once OnTriggerEnter advances i, the
					// unit heads for the next waypoint.
					targetPosition=waypointarray[i].transform.position;
					vdestination = odestination.transform.position;
					go = 1;
				}
				
				//this is what happens if the state of movement
				//is activated but no monster is selected
				//escape button removes the focus
				if (Input.GetKeyDown(KeyCode.Escape)&&squarego!=1&&pcstate.bdonothing == false)
				{
					// Escape before walking hands back both pending specials, zeroes their ids and
					// returns the turn with code 1, or 5 with special actions.
					actionscript.specialaction(clickmovemodes.ilastspecialattack,0,true,null,null);
					actionscript.specialaction(clickmovemodes.ilastspecialbooster,0,true,null,null);
					clickmovemodes.ilastspecialattack=0;
					clickmovemodes.ilastspecialbooster=0;
					
					if (turncombat.ispecialactions==0)
					{
						turnscript.moveturn(1);
					}
					else
					{
						turnscript.moveturn(5);
					}
				}
				//end substate 1
			}
			// In substate 3 during turn phase 3, Escape does the same clean-up but always uses
			// code 2.
			if (imovestate==3&&turncombat.iturnphase==3)
			{
				//this is what happens if the state of movement
				//is activated but no monster is selected
				//escape button removes the focus
				if (Input.GetKeyDown(KeyCode.Escape)&&squarego!=1&&pcstate.bdonothing == false)
				{
					actionscript.specialaction(clickmovemodes.ilastspecialattack,0,true,null,null);  
					actionscript.specialaction(clickmovemodes.ilastspecialbooster,0,true,null,null);
					clickmovemodes.ilastspecialattack=0;
					clickmovemodes.ilastspecialbooster=0;
					turnscript.moveturn(2);
				}
			}
		}
		
		//Calculate distance between GameObject position and target position
		vdestination.y=0f;
		Vector3 vposition = transform.position;
		vposition.y=0f;
		destinationDistance = Vector3.Distance(vdestination, vposition);
		
		if (bautomove)
		{
			// Set on each frame of a walk, so the input branches above, which all test it, stay
			// idle.
			pcstate.bdonothing=true;
			//unless the square has been reached, keep at it
			if (destinationDistance > 0.1f)
			{
				dir = targetPosition - transform.position;  
				dir.y = 0; 
				if(bforwardmove)
				{
					transform.rotation=Quaternion.LookRotation(dir);
					//Assign relevant parameters to the animator.
					anim.SetFloat("Dist",destinationDistance);
				}
				if(!bforwardmove)
				{
					// A push faces away from the target, so the unit backs into the square.
					transform.rotation=Quaternion.LookRotation(-dir);
					//Assign relevant parameters to the animator.
					anim.SetFloat("BackDist",destinationDistance);
				}
				if(destinationDistance > 0.1f)
				{
					pcstate.vfocus = transform.position;
				}
			}
			//otherwise the square has been reached and the centre point is targeted
			else
			{
				// On arrival, focus moves to whoever's turn it is, and pcfacing snaps the unit
				// onto its square and turns it.
				pcstate.vfocus = turncombat.owhosturn.transform.position;
				bautomove = false;
				pcfacing();
				
			}
		}
		else
		{
			// Idle frames reset the direction to forward and zero both distance floats.
			bforwardmove=true;
			anim.SetFloat("Dist", 0);
			anim.SetFloat("BackDist", 0);
		}	
	}
}
