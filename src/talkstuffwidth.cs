/*
 * Sets the widget width once to Screen.width / 1.65 times the pixel adjustment; for example, 1650
 * with an adjustment of 1 gives 1000.
 */
using UnityEngine;

public class talkstuffwidth : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		UIWidget thiswidget = GetComponent<UIWidget>();
		double dwidth = Screen.width / 1.65;
		dwidth = dwidth * UIRoot.GetPixelSizeAdjustment(gameObject);


		thiswidget.width = System.Convert.ToInt32(dwidth);
	}
	
}
