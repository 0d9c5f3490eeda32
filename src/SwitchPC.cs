/*
 * PlayMaker action that passes a PC object to the master script's switchpc on every entry, with no
 * preview check, and finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("NOT FOR USE IN INTRIGUES: When in a normal conversation, you can switch to another pc as a conversation option. Use a PC portraitchange to preview this switch when the reply option is mouseovered." + 
         "If the PC isn't in the party ATM, the reply will be greyed out, as ineligable. Make sure this action is added high on the action list, with other checks.")]
[ActionCategory("3Masters Dialogue")]
public class SwitchPC : FsmStateAction {


	statemachinedialogue diagscript;
	convodeets convoscript;

	[Tooltip("If this character isn't currently in the party, this pc reply option will be greyed out.")]
	public FsmGameObject onewpc;


	public SwitchPC()
	{
		
		}

	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		// The same call runs in the preview pass and again once a reply has been chosen.
		diagscript.switchpc(onewpc.Value);
		
		Finish();
		
		}


	}
