/*
 * PlayMaker action that registers replacement text for a reply, keyed by knack tags. It forwards
 * the tags, the replacement dialogue key, its impact flag and a sequence number to the master
 * script's pctagalttext. It makes no preview check and finishes in the same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("3Masters Dialogue")]
[Tooltip("This adds alternative text, based on the tags of the knack that can be chosen for this specific pcreply. Put it before pcdialogue, but after checks (including the tag actions themselves). Replaces the line entirely.")]

public class PCtagalttext : FsmStateAction {
	
	statemachinedialogue diagscript;
	convodeets convoscript;
	
	[Tooltip("A tag, or tags, on knacks associated with this pcreply, which will prompt the text to be altered.")]
	public FsmString stags;
	
	[Tooltip("This index string refers to the line of dialogue spoken here, as found on the dialogue text file for this scene, in the current language. Replaces the normal line.")]
	public FsmString sdialogueindex;
	
	[Tooltip("The impact value of the dialogue. This measures how well this npc reacts to this line of dialogue. It's a bool, false is 'weak/-', while true is 'strong/+'")]
	public FsmBool bdialogueimpact;

	[Tooltip("This sequences of alt text to have their bias/impact revealed. I.E. if you click on the first one, the impact on the next one in sequence is revealed when it pops up. ONLY FIRES if there is a sequence action on the pcreply, which then counts as the base pcreply sequence.")]
	public FsmInt isequence;
	
	public PCtagalttext()
	{
		
	}
	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		// All four values go through as set; isequence is forwarded even at its default, so the
		// call is made whatever other actions the state holds. sdialogueindex is a text key, as in
		// PCDialogue_stringkey.
		diagscript.pctagalttext(stags.Value, sdialogueindex.Value,bdialogueimpact.Value,isequence.Value);
		Finish();

	}
	
}
