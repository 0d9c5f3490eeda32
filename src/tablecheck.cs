/*
 * Repositions the UITable two LateUpdates after bhasupdated is set false, then marks it updated
 * again.
 */
using UnityEngine;

public class tablecheck : MonoBehaviour
{
	public bool bhasupdated;
	private bool bmidupdate;
	private UITable thistable;
	// Use this for initialization
	void Start () 
	{
		bhasupdated = true;
		bmidupdate = false;
		thistable = GetComponent<UITable>();
	}
	
	void LateUpdate () 
	{
		// The first pass only sets bmidupdate, which delays the Reposition by one frame.
		if(bhasupdated == false)
		{
			if(bmidupdate == true)
			{
				thistable.Reposition();
				bhasupdated = true;
				bmidupdate = false;
			}
			else
			{
				bmidupdate = true;
			}

		}
	}
}
