/*
 * PlayMaker action that forwards a reply's eligibility test to the master script's dialoguecheck,
 * but only during the preview pass. The four editor values go through as they are: the test
 * strings, the wanted bool or comparison direction, the target int, and an optional target object.
 * Once WaitForReply has ended the preview pass, entering the state again skips the test, so a
 * chosen reply is not checked a second time.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("Checks to see if a pc dialogue should be greyed out, or not present at all. Put it after 'new pc reply' but before all other actions on a pc reply state!")]
[ActionCategory("3Masters Dialogue")]

public class PCDialogueChecks : FsmStateAction {
	
	[Tooltip("If all of these tests are not passed, the reply option will be either greyed out and unselectable, OR not appear at all (null). Add 'null_' to the check strings to check a null event. If you only want some tests to be null, use an extra pccheck action, and Put the null checks above the non-nul checks in the action list.")]
	public FsmString teststrings;
	
	[Tooltip("When doing a bool test, this is the value you want/the value that will allow the node to fire. If the variable has yet to be set up, it will count as false." +
		"When doing an int check, tick this to test is the int value is equal to or above the target beloe, or leave it unticked for the opposite.")]
	public FsmBool testbool;
	
	
	[Tooltip("This int checks a single int test. If you test an int, only use one string up above! You can use multiple pccheck actions if need be.")]
	public FsmInt testint;

	[Tooltip("The target for the test, if it's not the current npc or pc. If left blank, it will default to current targets, such as the active pc and the npc they're talking to.")]
	public FsmGameObject otesttarget;
	
	statemachinedialogue diagscript;
	convodeets convoscript;
	
	public PCDialogueChecks()
	{
		
	}
	
	public override void OnEnter()
	{
		// The owner must carry a convodeets component with masterscript set, or the lines after
		// this throw.
		convoscript = this.Owner.GetComponent ("convodeets") as convodeets;

		diagscript = convoscript.masterscript;

		if(diagscript.bispreview){
			diagscript.dialoguecheck(teststrings.Value,testbool.Value,testint.Value,otesttarget.Value);
		}

		Finish();
		
		
	}
	
}
