/*
 * PlayMaker action that calls the master script's intriguevictory on each entry to its state, in
 * the preview pass or not, then finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("Place this on a PCReply when clicking it will declare victory, normally after clicking a 'pressure break' PCReply just previously. ")]
[ActionCategory("3Masters Dialogue")]

public class PCVictory : FsmStateAction {

	statemachinedialogue diagscript;
	convodeets convoscript;
	
	public PCVictory()
	{
		
	}
	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		diagscript.intriguevictory ();
		Finish();
		
	}
	
}
