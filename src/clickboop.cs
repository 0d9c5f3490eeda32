/*
 * On click, sends Clickdone with this object to target and logs target.
 */
using UnityEngine;

public class clickboop : MonoBehaviour {
public GameObject target;

void OnClick () 
	{
	target.SendMessage("Clickdone",gameObject);
	print(target);

	
	}
}
