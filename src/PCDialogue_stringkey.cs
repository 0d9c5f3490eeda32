/*
 * PlayMaker action that sets a reply's spoken line from a text key instead of a number, passing
 * the key and impact flag to pcdialogue, the same call PCDialogue makes with its converted int.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("3Masters Dialogue")]
[Tooltip("This variant of PCDialogue allows you to enter a string key isntead of an int key. This is NOT a place to enter actual dialogue! But it does allow you to organize your dialoge by keys more complex then a number.")]

public class PCDialogue_stringkey : FsmStateAction {
	
	statemachinedialogue diagscript;
	convodeets convoscript;
	
	[Tooltip("This index string refers to the line of dialogue spoken here, as found on the dialogue text file for this scene, in the current language.")]
	public FsmString sdialogueindex;
	
	[Tooltip("The impact value of the dialogue. This measures how well this npc reacts to this line of dialogue. It's a bool, false is 'weak/-', while true is 'strong/+'")]
	public FsmBool bdialogueimpact;
	
	public PCDialogue_stringkey()
	{
		
	}
	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		// The key is passed exactly as typed, so "intro_a" and "12" both reach pcdialogue
		// unchanged; nothing here trims or checks it.
		diagscript.pcdialogue(sdialogueindex.Value,bdialogueimpact.Value);
		Finish();
		
	}
	
}
