/*
 * Holds a public string constant that testconstants2 prints at start.
 */
using UnityEngine;

public class testconstants1 : MonoBehaviour 
{
	public const string booyah = "<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<booyah! constants work!!!";
}
