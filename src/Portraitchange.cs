/*
 * PlayMaker action that sets a PC or NPC portrait: a texture set in the editor goes to
 * setportrait, and an empty field calls setportraitdefault instead.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("Change the portrait of a PC or NPC, or return the portrait to the default by leaving the field blank.")]
[ActionCategory("3Masters Dialogue")]

public class Portraitchange : FsmStateAction {

	statemachinedialogue diagscript;
	convodeets convoscript;

	[Tooltip("Tick this if the portrait is for an npc- otherwise, leave it unticked.")]
	public FsmBool bisnpc;

	[Tooltip("This is the new texture for the portrait. Leave it blank to reset the portrait to the character default.")]
	public FsmTexture tnewpic;

	public Portraitchange()
	{
		
		}
	
	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;

		// Unity's overloaded null comparison also counts a destroyed texture as empty, so that
		// case resets to the default as well.
		if(tnewpic.Value != null){
			diagscript.setportrait(bisnpc.Value, tnewpic.Value);
		}
		else{
			diagscript.setportraitdefault(bisnpc.Value);
		}

		Finish();
	
		}


	}
