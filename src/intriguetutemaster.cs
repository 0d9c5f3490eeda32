using UnityEngine;

public class intriguetutemaster : MonoBehaviour 
{
	// Set by StartIntrigueTutorial.
	public static bool bisintute;
}
