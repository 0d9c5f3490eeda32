/*
 * PlayMaker action that calls the master script's pcenterhub on each entry, with no preview check,
 * and finishes in the same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("This returns the pc to the hub, after they've been talkng to a particular NPC in an intrigue.")]
[ActionCategory("3Masters Dialogue")]

public class PCReturnToHub : FsmStateAction {


	statemachinedialogue diagscript;
	convodeets convoscript;
	
	public PCReturnToHub()
	{
		
	}
	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		diagscript.pcenterhub();
		Finish();
		
	}
	
}
