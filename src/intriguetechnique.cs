using UnityEngine;

/// <summary>
/// A knack/technique or a creed on a pc (dialoguevalues.techniquescripts, creedscripts). Its name is
/// its object's name.
/// </summary>
public class intriguetechnique : MonoBehaviour 
{
	// Critical, Supportive or Unique, as PCknackcheck's knacktype names it.
	public string stype;
	public string[] stags = new string[5];
}
