/*
 * PlayMaker action that passes the creed index set in the editor to the master dialogue script's
 * newcreed and finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("Changes the Creed the PC has active. Uses one integer, which indexes their array of creeds. Since this null checks the creed list on a pc, make sure it's above non-check events, with the other checks!")]
[ActionCategory("3Masters Dialogue")]

public class PCCreed : FsmStateAction {

	[Tooltip("This int refrences the pc's array of creeds: the main script also adds the creed's name to this reply's dialogue.")]	
	public FsmInt creedint;
	statemachinedialogue diagscript;
	convodeets convoscript;
	
	public PCCreed()
	{
		
	}
	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		// No range check is made here; the index reaches newcreed exactly as set in the editor.
		diagscript.newcreed(creedint.Value);
		Finish();
		
		
	}
	
}
