using UnityEngine;

/// <summary>
/// Keep track of the parent HUD.
/// </summary>

[AddComponentMenu("NGUI/Examples/HUD Root")]
public class HUDRoot : MonoBehaviour
{
	static public GameObject go;

	/// <summary>
	/// The last HUDRoot to wake wins. ChatParticipant reads it later, in Start.
	/// </summary>
	void Awake () { go = gameObject; }
}
