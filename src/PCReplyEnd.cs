/*
 * PlayMaker action that picks a reply state's exit: while the master script is in its preview pass
 * it fires nextsetup so the next option gets built, and once WaitForReply has cleared that flag it
 * fires replychosen.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("Put this at the end of each PCreply, it cheaks a bool and moves the state on to one of two transitions.")]
[ActionCategory("3Masters Dialogue")]

public class PCReplyEnd : FsmStateAction {

	statemachinedialogue diagscript;
	convodeets convoscript;

	[Tooltip("Event to send if the pc replies are being set up- it chains to the next reply to set up, or the wait node.")]
	public FsmEvent nextsetup;

	[Tooltip("Event to send when the reply is actually clicked.")]
	public FsmEvent replychosen;

	public PCReplyEnd ()
	{
		
		
		}

	
	public override void OnEnter()
	{
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;

		if(diagscript.bispreview){
		Fsm.Event(nextsetup);
			
		}
		else{
			Fsm.Event(replychosen);
			
			}

		Finish ();
		
		}
		
		
		
		}
