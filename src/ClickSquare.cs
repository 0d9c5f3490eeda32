/*
 * Makes one square of a board grid that finds its neighbours, registers itself in a shared
 * coordinate table, and shows a coloured highlight state. Awake casts rays in eight horizontal
 * directions and stores the first nearby tagged collider in each direction. The gridcolum and
 * gridrow methods walk those neighbours recursively to fill gridcontrol.osquares. Mouse events ask
 * the parent gridcontrol for a path or start an attack. changestate colours the square and pushes
 * follow-up states onto Grid-tagged neighbours, which can cascade recursively.
 */
using UnityEngine;

public class ClickSquare : MonoBehaviour {
	
	/// <summary>
	/// Slots run clockwise from +Z: 0 +Z, 1 +X+Z, 2 +X, 3 +X−Z, 4 −Z, 5 −X−Z, 6 −X, 7 −X+Z. A slot
	/// stays null when no qualifying collider is found that way.
	/// </summary>
	public GameObject[] adjacentsquares = new GameObject[8];
	/// <summary>
	/// Largest centre-to-centre distance a hit may have to count as a neighbour; with unit spacing
	/// a diagonal neighbour sits about 1.41 away and passes.
	/// </summary>
	public float fdistlimit = 3;
	
	public static Vector3 vtarget;
	private Renderer rsquarerend; 		// target gameobject renderer //
	private int iwhatstate;
	public int inewstate;
	public int isquarestate;
	public GameObject omaster; 		// acess game master script //
	public Transform tgridcontrol;
	public GameObject owhosonthis;  // who is on this square //
	public attackmodes script;
	
	// In Game Target Squares
	public int isquarezone = 0;
	public int izoneweight = 0;   // in case you need a pyramid type zone weight status
	public GameObject ozoneparticle;
	public GameObject ozonesound;
	
	// for location specific
	public int icolum;
	public int irow;
	
	
	
	// Use this for initialization
	void Awake () 
	{
		// omaster must already be assigned when Awake runs; the attackmodes found here is what
		// OnMouseDown calls.
		script = omaster.GetComponent<attackmodes>(); 	// script manager //
		rsquarerend = gameObject.renderer;
		rsquarerend.enabled = false; // hide square at start
		
		
		RaycastHit[] hits;
		// Each of the eight scans keeps the first hit, in the order RaycastAll returns them, that
		// is close enough and tagged Grid, GridNull or GridWall; break stops at that match.
		hits = Physics.RaycastAll(transform.position, Vector3.forward, 100);
		int i = 0;
		while (i < hits.Length) {
			
			RaycastHit hit;
        	hit = hits[i];
			
			// Measured between transform positions, not from the ray's hit point.
			float dist = Vector3.Distance(hit.transform.position, transform.position);		
			if (dist < fdistlimit) {
				if (hit.collider.gameObject.tag == "Grid" 
					|| hit.collider.gameObject.tag == "GridNull" 
					|| hit.collider.gameObject.tag == "GridWall") {
					 
						adjacentsquares[0] = hit.collider.gameObject;
						break;
				}
			}
			i++;
		}
		
		
		hits = Physics.RaycastAll(transform.position, new Vector3(1f, 0f, 1f), 100);
		i = 0;
		while (i < hits.Length) {
			
			RaycastHit hit;
        	hit = hits[i];
			
			float dist = Vector3.Distance(hit.transform.position, transform.position);		
			if (dist < fdistlimit) {
				if (hit.collider.gameObject.tag == "Grid" 
					|| hit.collider.gameObject.tag == "GridNull" 
					|| hit.collider.gameObject.tag == "GridWall") {
					 
						adjacentsquares[1] = hit.collider.gameObject;
						break;
				}
			}
			i++;
		}
		
		
		
		hits = Physics.RaycastAll(transform.position, Vector3.right, 100);
		i = 0;
		while (i < hits.Length) {
			
			RaycastHit hit;
        	hit = hits[i];
			
			float dist = Vector3.Distance(hit.transform.position, transform.position);		
			if (dist < fdistlimit) {
				if (hit.collider.gameObject.tag == "Grid"
					|| hit.collider.gameObject.tag == "GridNull" 
					|| hit.collider.gameObject.tag == "GridWall") {
					 
						adjacentsquares[2] = hit.collider.gameObject;
						break;
				}
			}
			i++;
		}
		
		
		hits = Physics.RaycastAll(transform.position, new Vector3(1f, 0f, -1f), 100);
		i = 0;
		while (i < hits.Length) {
			
			RaycastHit hit;
        	hit = hits[i];
			
			float dist = Vector3.Distance(hit.transform.position, transform.position);		
			if (dist < fdistlimit) {
				if (hit.collider.gameObject.tag == "Grid" 
					|| hit.collider.gameObject.tag == "GridNull" 
					|| hit.collider.gameObject.tag == "GridWall") {
						adjacentsquares[3] = hit.collider.gameObject;
						break;
				}
			}
			i++;
		}
		
		
		hits = Physics.RaycastAll(transform.position, -Vector3.forward, 100);
		i = 0;
		while (i < hits.Length) {
			
			RaycastHit hit;
        	hit = hits[i];
			
			float dist = Vector3.Distance(hit.transform.position, transform.position);		
			if (dist < fdistlimit) {
				if (hit.collider.gameObject.tag == "Grid" 
					|| hit.collider.gameObject.tag == "GridNull" 
					|| hit.collider.gameObject.tag == "GridWall") {
					 
						adjacentsquares[4] = hit.collider.gameObject;
						break;
				}
			}
			i++;
		}
		
		
		hits = Physics.RaycastAll(transform.position, new Vector3(-1f, 0f, -1f), 100);
		i = 0;
		while (i < hits.Length) {
			
			RaycastHit hit;
        	hit = hits[i];
			
			float dist = Vector3.Distance(hit.transform.position, transform.position);		
			if (dist < fdistlimit) {
				if (hit.collider.gameObject.tag == "Grid" 
					|| hit.collider.gameObject.tag == "GridNull" 
					|| hit.collider.gameObject.tag == "GridWall") {
					 
						adjacentsquares[5] = hit.collider.gameObject;
						break;
				}
			}
			i++;
		}
		
		
		hits = Physics.RaycastAll(transform.position, -Vector3.right, 100);
		i = 0;
		while (i < hits.Length) {
			
			RaycastHit hit;
        	hit = hits[i];
			
			float dist = Vector3.Distance(hit.transform.position, transform.position);		
			if (dist < fdistlimit) {
				if (hit.collider.gameObject.tag == "Grid" 
					|| hit.collider.gameObject.tag == "GridNull" 
					|| hit.collider.gameObject.tag == "GridWall") {
					 
						adjacentsquares[6] = hit.collider.gameObject;
						break;
				}
			}
			i++;
		}
		
		
		hits = Physics.RaycastAll(transform.position, new Vector3(-1f, 0f, 1f), 100);
		i = 0;
		while (i < hits.Length) {
			
			RaycastHit hit;
        	hit = hits[i];
			
			float dist = Vector3.Distance(hit.transform.position, transform.position);		
			if (dist < fdistlimit) {
				if (hit.collider.gameObject.tag == "Grid" 
					|| hit.collider.gameObject.tag == "GridNull" 
					|| hit.collider.gameObject.tag == "GridWall") {
					 
						adjacentsquares[7] = hit.collider.gameObject;
						break;
				}
			}
			i++;
		}
		
		
	}
	
	
	// recursive function to register the squares along a grid row
	public void gridrow(int icolumcount, int irowcount)
	{ 
		
		// Stores this square at [column, row] in the static table and records its indices, then
		// hands column+1 to the +Z neighbour, whether square or gridwall. For example gridrow(0,2)
		// fills [0,2], then [1,2], [2,2] and so on, stopping at a neighbour with neither
		// component.
		gridcontrol.osquares[icolumcount, irowcount] = gameObject;
		icolum = icolumcount;
		irow = irowcount;
		
		icolumcount++;
		
		
		ClickSquare clickcomp = adjacentsquares[0].GetComponent<ClickSquare>();
		
		if (clickcomp == null) 
		{
			gridwall wallcomp = adjacentsquares[0].GetComponent<gridwall>();
			if (wallcomp != null)
			{
				wallcomp.gridrow(icolumcount, irowcount);
			}
			
		}
		else
		{
			clickcomp.gridrow(icolumcount, irowcount);
		}
		
	}
	
	/// <summary>
	/// Walks along +X: registers itself, then on the +X neighbour starts a row walk and continues
	/// the column walk with row+1. Called on a corner at (0,0), it covers every square reachable
	/// this way. It does not set icolum or irow; the gridrow call on the same square does.
	/// </summary>
	public void gridcolum(int icolumcount, int irowcount)
	{
		gridcontrol.osquares[icolumcount, irowcount] = gameObject;
		
		ClickSquare clickcomp = adjacentsquares[2].GetComponent<ClickSquare>();
		
		
		
		irowcount++;
		
		if (clickcomp == null) 
		{
			gridwall wallcomp = adjacentsquares[2].GetComponent<gridwall>();
			if (wallcomp != null)
			{
				wallcomp.gridrow(icolumcount, irowcount);
				wallcomp.gridcolum(icolumcount, irowcount);
			}
			
		}
		else
		{
			clickcomp.gridrow(icolumcount, irowcount);
			clickcomp.gridcolum(icolumcount, irowcount);
		}
		
	}
	
	
	// who is on square 
	public void whosonsquare(GameObject owho)
	{
		// Unity's object-to-bool test is also false for a destroyed object, so that case stores
		// null too.
		if (owho) owhosonthis = owho;
		else owhosonthis = null;
	}
	
	
	public void OnMouseEnter () 
	{
		
		print(" selecting square of Colum: " + icolum + " Row: " + irow);
		
		
		// Needs an active character carrying Squaremove; its startsquare is the path's origin.
		GameObject actguy = pcstate.owhoisactive;
	
		Squaremove actcomp = actguy.GetComponent<Squaremove>();
		
		// This square must be a child of the object holding gridcontrol.
		tgridcontrol = gameObject.transform.parent;
		
		gridcontrol scriptcomp = tgridcontrol.GetComponent<gridcontrol>();
		
		scriptcomp.gridpath(actcomp.startsquare, gameObject);
		
		
	}
	
	
	public void OnMouseDown() {
		
		// An attack only fires in player state 3, when the doNothing flag is clear and the pointer
		// is not over the GUI.
		if(pcstate.icurrentstate == 3 && !pcstate.bdonothing &&
              !guimaster.bisovergui) {
			script.attackmode(2, gameObject);
		}
				
	}
	
	public void OnMouseExit () 
	{
	}
	
	
	
	/// <summary>
	/// The parameter hides the field of the same name, so only isquarestate is written. States: 0
	/// hidden, 1 green, 2 and 7 and 8 black, 3 and 4 blue, 5 magenta, 6 red.
	/// </summary>
	public void changestate (int inewstate) 
	{
		isquarestate = inewstate;
		
		// clear selection
		if (inewstate == 0) 
		{
			
			isquarestate = inewstate;
			
			rsquarerend.material.color = Color.clear;
			rsquarerend.enabled = false;	// hide square
			
			
			int i = 0;	
			// Neighbours in state 1 are cleared through this same method, so clearing spreads
			// through connected green squares. It ends because each cleared square is no longer in
			// state 1.
			while (i < adjacentsquares.Length) {
	
				GameObject scan = adjacentsquares[i];
				
				// The component is fetched before the tag test, but it is only used for
				// Grid-tagged neighbours; GridNull and GridWall are skipped.
				ClickSquare atscanadj = scan.GetComponent<ClickSquare>();
				
				// set grid state
				if (scan.tag == "Grid") {
					if (atscanadj.isquarestate == 1) {
						atscanadj.changestate(0);
					}
				}
							
				i++;	
			}
			
		} // end state 0
		
		// adjacent squares - possible squares move/attack/target
		if (inewstate == 1) {
			// Marks this square only; neighbours are untouched.
			isquarestate = inewstate;
			rsquarerend.enabled = true;		// synatx to exit the opacity
			rsquarerend.material.color = Color.green; // adjacent squares state
			
		} // end state 1
		
		
		if (inewstate == 2) {
			isquarestate = inewstate;
			

			rsquarerend.enabled = true;		// synatx to exit the opacity
			rsquarerend.material.color = Color.black; // path square state
			
			// Neighbours below state 2 are cleared, and so are those in state 6. The state-5 check
			// below leaves those neighbours as they are.
			int i = 0;	
			while (i < adjacentsquares.Length) 
			{
	
				GameObject scan = adjacentsquares[i];
				
				ClickSquare atscanadj = scan.GetComponent<ClickSquare>();
				
				// set grid state
				if (scan.tag == "Grid") 
				{
					if (atscanadj.isquarestate < 2) 
					{atscanadj.changestate(0);}
				}
				
				
				// in case the path overlay overwrites an adjacent square refresh it
				if (scan.tag == "Grid") 
				{
					if (atscanadj.isquarestate == 6) 
					{atscanadj.changestate(0);}
				}
				
				if (scan.tag == "Grid") 
				{
					if (atscanadj.isquarestate == 5) 
					{
					}
					
				}
							
				i++;	
			}
			
			
		} // end state 2
		
		
		
		if (inewstate == 3) {
			isquarestate = inewstate;
			

			rsquarerend.enabled = true;		// synatx to exit the opacity
			rsquarerend.material.color = Color.blue; // selected square state
			
			// Neighbours below 2 turn green (state 1), and neighbours in state 6 become state 5.
			// Setting state 1 does not recurse further.
			int i = 0;	
			while (i < adjacentsquares.Length) {
	
				GameObject scan = adjacentsquares[i];
				
				ClickSquare atscanadj = scan.GetComponent<ClickSquare>();
				
				// set grid state
				if (scan.tag == "Grid") {
					if (atscanadj.isquarestate < 2) {
						atscanadj.changestate(1);
					}
				}
				
				// in case the path gets generated over the listed adjacent square set it to path square
				if (scan.tag == "Grid") {
					if (atscanadj.isquarestate == 6) {
						atscanadj.changestate(5);
					}
				}
							
				i++;	
			}
			
			
			
		} // end state 3
		
		
		if (inewstate == 4) {
			isquarestate = inewstate;
			rsquarerend.enabled = true;		// synatx to exit the opacity
			rsquarerend.material.color = Color.blue; // selected square state
			
			
			// The state is re-read after the first test, so a neighbour cleared to 0 by the first
			// test is not caught by the second. Neighbours in state 5 move to state 6.
			int i = 0;	
			while (i < adjacentsquares.Length) {
	
				GameObject scan = adjacentsquares[i];
				
				ClickSquare atscanadj = scan.GetComponent<ClickSquare>();
				
				// set grid state
				if (scan.tag == "Grid") {
					if (atscanadj.isquarestate < 3) {
						atscanadj.changestate(0);
					}
				}
				
				
				// in case the last square of the path gets cleared
				if (scan.tag == "Grid") {
					if (atscanadj.isquarestate == 5) {
						atscanadj.changestate(6);
					}
				}
				
							
				i++;	
			}
			
			
		} // end state 4
		
		
		// for path target square full adjacency / fly code
		if (inewstate == 5) {
			isquarestate = inewstate;
			rsquarerend.enabled = true;		// synatx to exit the opacity // path square state
			rsquarerend.material.color = Color.magenta; //
		}
		
		
		// set target state
		if (inewstate == 6) {
			isquarestate = inewstate;
			rsquarerend.enabled = true;		// synatx to exit the opacity
			rsquarerend.material.color = Color.red; // target square state
		}
		
		// for ranged target square attack code
		if (inewstate == 7) {
			isquarestate = inewstate;
			

			rsquarerend.enabled = true;		// synatx to exit the opacity
			rsquarerend.material.color = Color.black; // path square state
			
			// Neighbours below 2 and neighbours in 5 all become target squares (state 6).
			int i = 0;	
			while (i < adjacentsquares.Length) 
			{
	
				GameObject scan = adjacentsquares[i];
				
				ClickSquare atscanadj = scan.GetComponent<ClickSquare>();
				
				// set grid state
				if (scan.tag == "Grid") 
				{
					if (atscanadj.isquarestate < 2) 
					{atscanadj.changestate(6);}
				}
				
				
				if (scan.tag == "Grid") 
				{
					if (atscanadj.isquarestate == 5) 
					{
						atscanadj.changestate(6);
					}
					
				}
							
				i++;	
			}
			
			
		} // end state 7
		
		
		// Colours this square only, like state 1 but black.
		if (inewstate == 8) {
			isquarestate = inewstate;
			rsquarerend.enabled = true;		// synatx to exit the opacity
			rsquarerend.material.color = Color.black; // path square state
		}
		
		
	} // end change state
	
	
} // end class
