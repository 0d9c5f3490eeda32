using UnityEngine;

/// <summary>
/// Parent of the board's squares. At Start the first child square, the board's -x -z corner, walks
/// the board so every square and wall is registered in osquares by column (+z) and row (+x).
/// </summary>
public class gridcontrol : MonoBehaviour 
{
	public static GameObject[,] osquares;
	public GameObject[] opath = new GameObject[0];	// the last path gridpath found
	
	void Start ()
	{
		// no row or column can hold more squares than the board has children
		int ichildren = 0;
		ClickSquare ofirstsquare = null;
		foreach (Transform tchild in transform)
		{
			ichildren++;
			if (ofirstsquare == null)
			{
				ofirstsquare = tchild.GetComponent<ClickSquare>();
			}
		}
		osquares = new GameObject[ichildren, ichildren];
		ofirstsquare.gridrow(0, 0);
		ofirstsquare.gridcolum(0, 0);
	}
	
	// the shortest eight-way step path from one square to another, the start left out
	public void gridpath(GameObject ostartsquare, GameObject osquare)
	{
		ClickSquare cfrom = ostartsquare.GetComponent<ClickSquare>();
		ClickSquare cto = osquare.GetComponent<ClickSquare>();
		int icol = cfrom.icolum;
		int irow = cfrom.irow;
		int isteps = System.Math.Max(System.Math.Abs(cto.icolum - icol), System.Math.Abs(cto.irow - irow));
		opath = new GameObject[isteps];
		string spath = "path from Colum: " + icol + " Row: " + irow + " :";
		for (int i = 0; i < isteps; i++)
		{
			icol += System.Math.Sign(cto.icolum - icol);
			irow += System.Math.Sign(cto.irow - irow);
			opath[i] = osquares[icol, irow];
			spath += " (" + icol + "," + irow + ")";
		}
		print(spath);
	}
}
