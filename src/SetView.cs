/*
 * PlayMaker action that hands the transform of a chosen scene object to the master script's
 * setview, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("This sets the camera view, while it is locked during dialogue. You'll need a transform on the map to use this- an invisible empty gameobject will do, as will any character.")]
[ActionCategory("3Masters Dialogue")]

public class SetView : FsmStateAction {

	statemachinedialogue diagscript;
	convodeets convoscript;
	
	[Tooltip("The camer will drift onto and lock at this gameobject's location.")]
	public FsmGameObject olocation;
	
	public SetView()
	{
		
		}
	
	
	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;

			// olocation must be set: its Value is read for transform with no null check, so an
			// empty field throws before Finish.
			diagscript.setview(olocation.Value.transform);


		Finish();
		
		
		}
	
	
	}
