/*
 * PlayMaker action that sets the static intriguetutemaster.bisintute flag to true on state entry.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("3Masters Dialogue")]
public class StartIntrigueTutorial : FsmStateAction
{
	public StartIntrigueTutorial ()
	{
		
	}
	
	public override void OnEnter(){
		intriguetutemaster.bisintute = true;
	}
}
