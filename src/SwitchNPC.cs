/*
 * PlayMaker action that passes a new conversation partner object to the master script's switchnpc
 * and finishes in the same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("Only for use outside of intrigues- switches which npc you're talking to.")]
[ActionCategory("3Masters Dialogue")]

public class SwitchNPC : FsmStateAction {

	
	
	statemachinedialogue diagscript;
	convodeets convoscript;
	
	[Tooltip("The new NPC, who's now talking. Remember, this is only for non-intrgue conversation bits!")]
	public FsmGameObject onewnpc;

	public SwitchNPC()
	{
		
		}
	
	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		// The object goes through as set, null included; no preview check is made.
		diagscript.switchnpc(onewnpc.Value);
		
		Finish();
		
	}
	

	}
