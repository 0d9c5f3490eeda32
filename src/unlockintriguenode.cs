/*
 * PlayMaker action that passes an intrigue node number and a lock flag to the master script's
 * unlockintriguenode and finishes, making no preview check.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("Unlocks a node of the intrigue, so that it can be viewed and manipulated with techniques, ect. It's best not to use this on the same action as the techniques/knacks, but if you msut, put it BEFORE the knack action.")]
[ActionCategory("3Masters Dialogue")]
public class unlockintriguenode : FsmStateAction {
	
	
	statemachinedialogue diagscript;
	convodeets convoscript;
	
	[Tooltip("This is the node of the intrigue that you are unlocking, ie, which number on that web of numbers between the npcs.")]
	public FsmInt iintriguenode;
	
	[Tooltip("Wether you're unlocking, or locking the node.")]
	public FsmBool
		bunlock = true;
	
	public unlockintriguenode()
	{
		
		
	}
	
	public override void OnEnter()
	{
		
		
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		diagscript.unlockintriguenode (iintriguenode.Value,bunlock.Value);
		Finish();
		
	}
	
	
}
