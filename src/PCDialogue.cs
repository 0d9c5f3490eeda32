/*
 * PlayMaker action that sets a reply's spoken line by numeric key: it turns the index into text
 * and passes it, with the impact flag, to the master script's pcdialogue.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("Set up the actual dialogue on the pc reply option, as an integer to select an option from the conversations array of dialogue lines.")]
[ActionCategory("3Masters Dialogue")]

public class PCDialogue : FsmStateAction {

	statemachinedialogue diagscript;
	convodeets convoscript;

	[Tooltip("This index number refers to the line of dialogue spoken here, as found on the dialogue text file for this scene, in the current language.")]
	public FsmInt idialogueindex;

	[Tooltip("The impact value of the dialogue. This measures how well this npc reacts to this line of dialogue. It's a bool, false is 'weak/-', while true is 'strong/+'")]
	public FsmBool bdialogueimpact;

	public PCDialogue()
	{
		
	}
	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		// ToString puts the int key on the string-keyed path, so index 12 reaches pcdialogue as
		// "12", just as PCDialogue_stringkey would with key "12".
		diagscript.pcdialogue(idialogueindex.Value.ToString(),bdialogueimpact.Value);
		Finish();
		
	}
	
}
