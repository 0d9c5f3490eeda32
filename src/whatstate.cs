/*
 * Clickdone stores a state number in a shared static field and prints it.
 */
using UnityEngine;

public class whatstate : MonoBehaviour {

	public static int iwhatstate;

	public void Clickdone(int state)
	{

		iwhatstate = state;
		print(iwhatstate);

	}
}
