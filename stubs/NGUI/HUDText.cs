// Stand-ins for NGUI's HUD text package and its chat example: HUDText (the floating text a
// ChatParticipant speaks through), UIFollowTarget and UnitHUD (keep their object over a target),
// ChatManager (the scene's chat log that participants register with).
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour { }

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		if (target != null) transform.position = target.position;
	}
}

public class UnitHUD : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		if (target != null) transform.position = target.position;
	}
}

public class ChatManager : MonoBehaviour
{
	public static ChatManager instance;
	public List<MonoBehaviour> participants = new List<MonoBehaviour>();

	void Awake() { instance = this; }

	public void AddParticipant(MonoBehaviour participant)
	{
		if (!participants.Contains(participant)) participants.Add(participant);
	}
}
