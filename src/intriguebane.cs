using UnityEngine;

/// <summary>
/// A bane of an intrigue (convodeets.banescript, rebukescript; dialoguevalues.banescripts).
/// </summary>
public class intriguebane : MonoBehaviour 
{
}
