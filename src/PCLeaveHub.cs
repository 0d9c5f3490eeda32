/*
 * PlayMaker action that passes a slot number to the master script's pcleavehub and finishes; it
 * makes no preview check of its own.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("3Masters Dialogue")]
[Tooltip("The PC Laaves the intrigue hub, and 'partners up' with one of the npcs active in the intrigue. This action doubles as a null check: A reply with this on it won't even spawn unless the hub it's pointing to is unoccupied. Make sure you put this high in the action list, right after any other checks.")]

public class PCLeaveHub : FsmStateAction {

	[Tooltip("The npc/slot the pc will 'pair up' with.")] 
	public FsmInt npcint;


	statemachinedialogue diagscript;
	convodeets convoscript;
	
	public PCLeaveHub()
	{
		
	}
	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		// The slot int is used as set in the editor, with no range check here.
		diagscript.pcleavehub(npcint.Value);
		Finish();
		
	}
	
}
