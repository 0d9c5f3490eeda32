/*
 * Hides this object's renderer at startup while leaving the object active.
 */
using UnityEngine;

public class gridnull : MonoBehaviour {

	void Start () {
		renderer.enabled=false;
	}
}
