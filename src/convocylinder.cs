/*
 * Component whose Start and Update hooks are empty, so it adds no behavior.
 */
using UnityEngine;

public class convocylinder : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
