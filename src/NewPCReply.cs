/*
 * PlayMaker action that starts a new reply option on the master dialogue script, but only while it
 * is in its preview pass; otherwise it finishes without doing anything.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("Sets up a new PC Reply option, but unlike the npc start, does NOT handle checks. Always put this at the start of the state, before anything else, including checks!")]
[ActionCategory("3Masters Dialogue")]

public class NewPCReply : FsmStateAction {

	statemachinedialogue diagscript;
	convodeets convoscript;
	
	public NewPCReply()
	{
		
	}
	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		if(diagscript.bispreview){
		diagscript.newreply ();
		}
		Finish();
		
		
		}
	
}
