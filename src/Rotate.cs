using UnityEngine;

public class Rotate : MonoBehaviour {
	public Vector3 axis;
	public float rate;
	
	// Update is called once per frame
	void Update () {
		// Rate is in degrees per second about axis, independent of frame rate.
		transform.Rotate(axis * Time.deltaTime * rate);
	}
}
