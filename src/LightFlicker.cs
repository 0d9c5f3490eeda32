/*
 * Flickers the light each frame: two position-offset sine waves sum to [−2,2], map to [0,1],
 * giving intensity 1.5–1.85.
 */
using UnityEngine;

public class LightFlicker : MonoBehaviour {
	// Update is called once per frame
	void Update ()
	{
		float random = Mathf.Sin(transform.position.x + (15.58213f * Time.time)) + Mathf.Sin(transform.position.y + (6.4624f * Time.time));
		random *= .25f;
		random += .5f;
		light.intensity = 1.5f + (.35f * random);
	}
}
