/*
 * PlayMaker action that fetches the dialogue master script through the owner's convodeets
 * component, calls its newnode, and finishes in the same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("Prepares for the new set of pc reply options, and cleans up after the NPC checks.")]
[ActionCategory("3Masters Dialogue")]

public class NewNode : FsmStateAction {

	statemachinedialogue diagscript;
	convodeets convoscript;

	public NewNode()
	{

	}

	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		diagscript.newnode ();
		Finish();
		}

	
}
