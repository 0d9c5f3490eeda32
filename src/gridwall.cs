using UnityEngine;

/// <summary>
/// An obstacle square (tag GridWall). It takes its place in gridcontrol.osquares and carries the
/// row and column walks on to its +z and +x neighbours, as ClickSquare does.
/// </summary>
public class gridwall : MonoBehaviour 
{
	public float fdistlimit = 3;
	
	public void gridrow(int icolumcount, int irowcount)
	{
		gridcontrol.osquares[icolumcount, irowcount] = gameObject;
		icolumcount++;
		
		GameObject onext = neighbour(Vector3.forward);
		ClickSquare clickcomp = onext.GetComponent<ClickSquare>();
		if (clickcomp == null)
		{
			gridwall wallcomp = onext.GetComponent<gridwall>();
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
	
	public void gridcolum(int icolumcount, int irowcount)
	{
		gridcontrol.osquares[icolumcount, irowcount] = gameObject;
		irowcount++;
		
		GameObject onext = neighbour(Vector3.right);
		ClickSquare clickcomp = onext.GetComponent<ClickSquare>();
		if (clickcomp == null)
		{
			gridwall wallcomp = onext.GetComponent<gridwall>();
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
	
	// the Grid, GridNull or GridWall object next to this one in a direction, as ClickSquare.Awake finds it
	GameObject neighbour(Vector3 vdirection)
	{
		RaycastHit[] hits = Physics.RaycastAll(transform.position, vdirection, 100);
		for (int i = 0; i < hits.Length; i++)
		{
			GameObject ohit = hits[i].collider.gameObject;
			if (Vector3.Distance(hits[i].transform.position, transform.position) < fdistlimit
				&& (ohit.tag == "Grid" || ohit.tag == "GridNull" || ohit.tag == "GridWall"))
			{
				return ohit;
			}
		}
		return null;
	}
}
