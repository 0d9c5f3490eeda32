/*
 * Quits the application when clicked and passes its hover state to walkmaster.bisOver.
 */
using UnityEngine;

public class quitdemo : MonoBehaviour
{
	private void OnClick()
	{
		Application.Quit();
	}

	void OnHover (bool bisOver)
	{
		walkmaster.bisOver = bisOver;
	}
}
