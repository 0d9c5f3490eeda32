/*
 * PlayMaker action that tells the master dialogue script to run intriguedefeat, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("Place this on a PCReply when clicking it will admit defeat and take the game to the loading screeen. Normally, thsi is placed on a preset PCReply, after a _defeated check has been made to determine wether any pcs replain unbanished.")]
[ActionCategory("3Masters Dialogue")]

public class PCDefeat : FsmStateAction {

	statemachinedialogue diagscript;
	convodeets convoscript;

	public PCDefeat()
	{

	}

	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		// Runs on every entry to the state, whether or not the script is in its preview pass.
		diagscript.intriguedefeat ();
		Finish();
		
		
	}
	
}
