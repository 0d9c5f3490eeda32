/*
 * PlayMaker action that hands an icon object to the master script's pcicon for the reply being
 * built, then finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("Add an icon to the reply. Make sure you place this AFTER the dialogue action. Icons represent things like factions, classes, and key points in intrigues like Secrets and Pressure Points.")]
[ActionCategory("3Masters Dialogue")]

public class PCIcon : FsmStateAction {

	[Tooltip("This is the Icon. It should be a prefab gameobject from the Icons Prefabs folder.")] 
	public FsmGameObject oicon;

	
	statemachinedialogue diagscript;
	convodeets convoscript;
	
	public PCIcon()
	{
		
	}
	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		// Called in every pass, preview or not; a null icon is passed on unchanged.
		diagscript.pcicon(oicon.Value);
		Finish();
		
	}
	
}
