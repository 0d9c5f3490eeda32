/*
 * PlayMaker action that passes a reply's sequence id, stage and end flag to the master script's
 * sequence call on every entry, preview or not, and finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("A simple variable set that determines which of a sequence of replies should be visible, based on which ones have already been used. This allows a pc to progress through several statements about an issue without more complex string based variables being set up. " +
	"All replies in a sequence also reveal their Impact/Bias at the same time. ALWAYS TESTS AS NULL, so put it with other null tests. For use on PC replies")]
[ActionCategory("3Masters Dialogue")]

public class SequenceOfReplies : FsmStateAction {

	[Tooltip("Which sequence is used. Only one reply of a given sequence will be visible, and the sequence 'stage' will be ++ iterated when a sequence reply is clicked.")]
	public FsmInt isequence;

	[Tooltip("Which stage of the sequence. The original stage 0, or others beyond that.")]
	public FsmInt istage;

	[Tooltip("If this is the last reply in the sequence, then it isn't replaced since there's nothing to replace it, and it can be re-chosen by the player. Leave false at end of sequence for a one use convo sequence.")]
	public FsmBool bsequenceend;
	
	
	statemachinedialogue diagscript;
	convodeets convoscript;
	
	public SequenceOfReplies()
	{
		
		
	}
	
	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		
		// The three values go through unchanged: sequence 2 at stage 0 with bsequenceend left
		// false sends (2, 0, false). The stage is not compared with anything in this action.
		diagscript.sequence(isequence.Value, istage.Value,bsequenceend.Value);
		
		Finish();
		
	}
	
	
}
