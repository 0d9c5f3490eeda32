using UnityEngine;

/// <summary>
/// Sample script showing how easy it is to implement a chat log system.
/// </summary>

[AddComponentMenu("NGUI/Examples/Chat Participant")]
public class ChatParticipant : MonoBehaviour
{
	public GameObject prefab;
	public Transform lookAt;

	HUDText mText;

	/// <summary>
	/// Helpful accessor -- returns the HUD text associated with this participant.
	/// </summary>

	public HUDText hudText { get { return mText; } }

	void Start()
	{
		// Without a HUDRoot there is nothing to parent the label to, so the component removes
		// itself.
		if (HUDRoot.go == null)
		{
			Destroy(this);
			return;
		}
		GameObject go = NGUITools.AddChild(HUDRoot.go, prefab);
		mText = go.GetComponentInChildren<HUDText>();

		// The label tracks this transform. Registration is skipped when no ChatManager exists.
		go.AddComponent<UIFollowTarget>().target = transform;

		if (ChatManager.instance != null) ChatManager.instance.AddParticipant(this);
	}
}
