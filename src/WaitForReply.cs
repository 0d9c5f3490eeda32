/*
 * PlayMaker action that ends the preview pass by clearing bispreview, which makes PCReplyEnd fire
 * replychosen from then on, and clears bhasupdated on the dialogue parent's tablecheck.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("This waits for the reply, and ends the setup/preview state.")]
[ActionCategory("3Masters Dialogue")]

public class WaitForReply : FsmStateAction {

	statemachinedialogue diagscript;
	convodeets convoscript;
	
	public WaitForReply()
	{
		
	}
	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		diagscript.bispreview = false;
		
		// odialogueparent must carry a tablecheck component, or the next line throws.
		tablecheck convocheck = diagscript.odialogueparent.GetComponent("tablecheck") as tablecheck;
		
		convocheck.bhasupdated = false;
		
		Finish();
		
		
	}
	
}
