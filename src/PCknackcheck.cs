/*
 * PlayMaker action that gathers a reply's knack requirements and passes them in one call to the
 * master script's pcknackandcheck. It makes no preview check of its own, so the call happens on
 * every entry to the state. The seven editor fields are read when the state is entered and
 * forwarded as plain values.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[Tooltip("Determines the Knacks/Techniques that can be used on this intrigue reply option, based on the type: Critical, Supportive, and Unique. Also lets you select a second target for the knack, if any." +
	"Checks if the pc has the knacks/techniques to use this conversation option. If they don't, the pc reply can be nulled or greyed out. Also checks the reverse of this, allowing for 'alternative' pc replys if you lack the right knacks. " +
	"MAke sure you put it up high with other check actions!.")]
[ActionCategory("3Masters Dialogue")]

public class PCknackcheck : FsmStateAction {

	[Tooltip("The type of knack/technique that this reply uses, based on the kind of argument/action taking place in the reply. Critical knacks pull pressure towards this npc, supporitve moves it away, and unique knacks have all sorts of strange effects. " +
		"If the current PC doesn't have knacks to fit this criteria, then the reply will be greted out or null.")]
	public FsmString knacktype;

	[Tooltip("Optional, leave blank for none. The PREFERRED knack or knacks for the pcreply. It will look for and filly in knacks using this tag first, and then fill in knacks with other tags. " +
		"Unlike type, this is only a prefernece, not a hard limit. Use this along with tagalttext to make the knacks and pcreplies 'fit' in narrative terms.")]
	public FsmString knackpreftag;


	[Tooltip("If this is clicked,the knack MUST have the tag noted in knackpreftag, instead of that tag just being prioritized.")]
	public FsmBool bmusthavetag;

	[Tooltip("This int refrences the intrigue array, and determines a second target for the knack. Leave it at 0 for a no target/aoe option. If the current NPC is currently blocked from targeting this target, then the reply will be greyed out or null.")]
	public FsmInt isecondtarget;

	[Tooltip("This bool determines wether a failed knack check will grey out a pcreply option, or declare it null.")]
	public FsmBool bnull;

	[Tooltip("If clicked true, the test is inverted- the PCreply will be placed ONLY if it DOES NOT qualify- this is for alternative replies such as 'i don't have a lore skill, lol'")]
	public FsmBool btestforfail;

	[Tooltip("Knacks with this tag are strictly excluded from the setup. Useful for creating genuinly alternative pcreplies, esp in combination with knackpreftag and bmusthavetag.")]
	public FsmString tagtoexclude;
	
	statemachinedialogue diagscript;
	convodeets convoscript;
	
	public PCknackcheck()
	{
		
	}
	
	public override void OnEnter()
	{
		// The owner must carry a convodeets component with masterscript set, or the next lines
		// throw.
		convoscript = Owner.GetComponent ("convodeets") as convodeets;
		diagscript = convoscript.masterscript;
		// Argument order is type, preferred tag, second target, null flag, inverted test,
		// must-have flag, excluded tag; bmusthavetag and bnull sit in different places here than
		// among the fields, so match this order when changing the parameters.
		diagscript.pcknackandcheck(knacktype.Value, knackpreftag.Value,isecondtarget.Value,bnull.Value,btestforfail.Value,bmusthavetag.Value,tagtoexclude.Value);
		Finish();
		
	}
	
}
