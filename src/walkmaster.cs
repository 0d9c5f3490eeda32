/*
 * Links each walk-and-talk character to a name button and tracks which one is selected. Awake
 * pairs characters with buttons in order. Start selects the first character after every Awake has
 * run, so the links already exist. selectpc turns the character's toggle on, passes it to the
 * dialogue state machine when one is running, and moves the shared camera focus.
 */
using UnityEngine;

public class walkmaster : MonoBehaviour 
{
	public GameObject[] owalktalkpcs = new GameObject[5];
	public GameObject[] opcbuttons = new GameObject[5];


	public int ibuttoncount;
	public static GameObject oactivepc;

		public static bool bisOver;
		public static Vector3 vfocus;

	
	public static bool bviewfixed;

	void Awake () 
	{
		print("WALKMASTER START FUNCTION FIRING <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<");

		bisOver = false;

		ibuttoncount = 0;
		// owalktalkpcs[0] must be set, because its position is read here and it becomes the first
		// selection.
		oactivepc = owalktalkpcs[0];
		vfocus = oactivepc.transform.position;


		GameObject oloop = owalktalkpcs[ibuttoncount];


		// Stops at the first empty slot or at the array end, so only a leading run of characters
		// is linked; opcbuttons needs at least that many entries, and ibuttoncount ends as that
		// count.
		while(oloop != null)
		{
			print("WALKMASTER SETTING UP PC NAME BOXES? <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<");
			opcbuttons[ibuttoncount].SetActive(true);

			Transform thislabel = opcbuttons[ibuttoncount].transform.Find("Label");
				UILabel othislabel = thislabel.GetComponent<UILabel>();

				clickpcbutton thispcbutton = opcbuttons[ibuttoncount].GetComponent<clickpcbutton>();
			walkingpc thisplayer = oloop.GetComponent<walkingpc>();

			dialoguevalues thisplayerdialoguevalues = oloop.GetComponent<dialoguevalues>();
			thisplayerdialoguevalues.icurrentmasterpclistpos = ibuttoncount;

			thisplayer.opcselectbutton = opcbuttons[ibuttoncount];
			thispcbutton.opc = oloop;
			othislabel.text = oloop.name;
			ibuttoncount++;
			oloop = ibuttoncount < owalktalkpcs.Length ? owalktalkpcs[ibuttoncount] : null;

		}

	}

	void Start () 
	{
		selectpc(oactivepc);
	}

	public void selectpc(GameObject opc)
	{
		oactivepc = opc;
		walkingpc opcwpscript = opc.GetComponent<walkingpc>();
		GameObject opcselectbutton = opcwpscript.opcselectbutton;
		UIToggle uipcselectbuttontoggle = opcselectbutton.GetComponent<UIToggle>();
		uipcselectbuttontoggle.value = true;

		// In dialogue but outside intrigue, the new character starts at position 0; in intrigue,
		// it resumes from its own iintriguearraypos.
		if(statemachinedialogue.bisindialogue == true && statemachinedialogue.bisintrigue == false)
		{
			statemachinedialogue smd = gameObject.GetComponent<statemachinedialogue>();
			smd.newpc(opc, 0);
		}

		if(statemachinedialogue.bisintrigue == true)
		{
			statemachinedialogue smd = gameObject.GetComponent<statemachinedialogue>();
			dialoguevalues thisplayerdialoguevalues = opc.GetComponent<dialoguevalues>();
			int iarraypos = thisplayerdialoguevalues.iintriguearraypos;
			smd.newpc(opc, iarraypos);

		}

			vfocus = opc.transform.position;
	}

}
