using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The dialogue controller, on the walkmaster object; every NPC's convodeets.masterscript. The NPC's
/// FSM builds the pc replies while bispreview is true. A clicked reply re-enters its state with
/// bispreview false, so the same calls then carry out their effects.
/// </summary>
public class statemachinedialogue : MonoBehaviour 
{
	public static bool bisindialogue;
	public static bool bisintrigue;

	public bool bispreview;
	// The reply table: UITable + tablecheck.
	public GameObject odialogueparent;
	// A reply line: UILabel, collider and clickboop.
	public GameObject oreplyprefab;
	// The scene's dialogue text file, "key = value" lines.
	public TextAsset tdialoguefile;
	public UITexture txnpcportrait;
	public UITexture txpcportrait;

	public GameObject ocurrentnpc;
	public GameObject ocurrentpc;
	public GameObject ohubnpc;
	public bool[] bintriguenodes = new bool[20];

	// The reply lines of the node, and what each one's checks chose.
	public GameObject[] oreplies = new GameObject[10];
	public string[] sreplystates = new string[10];
	public string[] sreplykeys = new string[10];
	public bool[] breplyimpacts = new bool[10];
	public bool[] breplyalts = new bool[10];
	public bool[] breplygreys = new bool[10];
	public int[] ireplysequences = new int[10];
	public intriguetechnique[] oreplyknacks = new intriguetechnique[10];
	public intriguetechnique[] oreplycreeds = new intriguetechnique[10];
	public int ireplycount;
	// The reply being built, or the one chosen; -1 in a node's own actions.
	public int ireply = -1;

	private Dictionary<string, string> dialoguelines;
	private walkmaster walkscript;
	private PlayMakerFSM npcfsm;
	// each NPC's last node in this conversation, where its FSM takes up again
	private Dictionary<PlayMakerFSM, string> snodestates = new Dictionary<PlayMakerFSM, string>();

	void Start () 
	{
		dialoguelines = new ByteReader(tdialoguefile).ReadDictionary();
		walkscript = GetComponent<walkmaster>();
	}

	public void convogo (GameObject onpc)
	{
		print("CONVERSATION STARTS WITH " + onpc.name);
		bisindialogue = true;
		bisintrigue = onpc.GetComponent<convodeets>().iintriguearraypos != 0;
		modAgent.bconvogoing = true;
		walkmaster.bviewfixed = true;
		bispreview = false;
		ohubnpc = onpc;
		ocurrentpc = walkmaster.oactivepc;
		setportraitdefault(false);
		snodestates.Clear();
		enternpc(onpc);
	}

	// onpc talks now: its FSM is entered at its last node, or at its start state.
	void enternpc (GameObject onpc)
	{
		ocurrentnpc = onpc;
		setportraitdefault(true);
		npcfsm = onpc.GetComponent<PlayMakerFSM>();
		if(snodestates.ContainsKey(npcfsm))
		{
			npcfsm.Fsm.SetState(snodestates[npcfsm]);
		}
		else
		{
			npcfsm.Fsm.Start();
		}
	}

	/// <summary>
	/// opc speaks now. In an intrigue it talks to the npc of its slot (0: the hub npc). The node is
	/// built again for it.
	/// </summary>
	public void newpc (GameObject opc, int iarraypos)
	{
		ocurrentpc = opc;
		setportraitdefault(false);
		GameObject onpc = ocurrentnpc;
		if(bisintrigue)
		{
			onpc = ohubnpc;
			foreach(GameObject ofind in GameObject.FindGameObjectsWithTag("NPC"))
			{
				if(iarraypos != 0 && ofind.GetComponent<convodeets>().iintriguearraypos == iarraypos)
				{
					onpc = ofind;
				}
			}
		}
		if(onpc == ocurrentnpc)
		{
			npcfsm.Fsm.SetState(snodestates[npcfsm]);
		}
		else
		{
			enternpc(onpc);
		}
	}

	public void newnode () 
	{
		clearreplies();
		ireplycount = 0;
		ireply = -1;
		bispreview = true;
		snodestates[npcfsm] = npcfsm.Fsm.ActiveStateName;
	}

	public void newreply () 
	{
		ireply = ireplycount;
		ireplycount++;
		GameObject oline = NGUITools.AddChild(odialogueparent, oreplyprefab);
		oline.name = "reply" + ireply;
		oline.GetComponent<clickboop>().target = gameObject;
		oreplies[ireply] = oline;
		sreplystates[ireply] = npcfsm.Fsm.ActiveStateName;
		sreplykeys[ireply] = "";
		breplyimpacts[ireply] = false;
		breplyalts[ireply] = false;
		breplygreys[ireply] = false;
		ireplysequences[ireply] = -1;
		oreplyknacks[ireply] = null;
		oreplycreeds[ireply] = null;
	}

	// A click on a reply line, from its clickboop.
	void Clickdone (GameObject oclicked)
	{
		int i = System.Array.IndexOf(oreplies, oclicked);
		if(i < 0)
		{
			return;
		}
		if(breplygreys[i])
		{
			print("REPLY GREYED OUT, CAN'T BE CHOSEN: " + sreplykeys[i]);
			return;
		}
		clearreplies();
		ireply = i;
		bispreview = false;
		npcfsm.Fsm.SetState(sreplystates[i]);
	}

	// True while a reply is being built; else the call carries out its effect.
	bool bbuilding ()
	{
		return bispreview && ireply >= 0;
	}

	public void pcdialogue (string skey, bool bimpact)
	{
		if(bbuilding())
		{
			if(oreplies[ireply] == null) return;
			if(!breplyalts[ireply])
			{
				sreplykeys[ireply] = skey;
				breplyimpacts[ireply] = bimpact;
			}
			showreply();
		}
		else
		{
			print(ocurrentpc.name + ": " + dialogueline(sreplykeys[ireply]) + (breplyimpacts[ireply] ? " (strong)" : " (weak)"));
		}
	}

	public void pcicon (GameObject oicon)
	{
		if(bbuilding() && oreplies[ireply] != null && oicon != null)
		{
			NGUITools.AddChild(oreplies[ireply], oicon);
		}
	}

	/// <summary>
	/// Each test string names a variable; all must pass, a failed one greys the reply out, or nulls
	/// it with the "null_" prefix. An int test (itestint not 0) passes when the value is >= itestint
	/// with btestbool, < without; a bool test when the value equals btestbool. An unknown variable
	/// is false.
	/// </summary>
	public void dialoguecheck (string stests, bool btestbool, int itestint, GameObject otarget)
	{
		foreach(string stest in stests.Split(' ', ','))
		{
			if(stest == "") continue;
			bool bnulltest = stest.StartsWith("null_");
			string sname = bnulltest ? stest.Substring(5) : stest;
			int ival;
			bool bval;
			bool bfound = findvariable(sname, otarget, out ival, out bval);
			bool bpass;
			if(sname == "_defeated")
			{
				bpass = bdefeated() == btestbool;
			}
			else if(itestint != 0)
			{
				bpass = bfound && (btestbool ? ival >= itestint : ival < itestint);
			}
			else
			{
				bpass = bval == btestbool;
			}
			if(!bpass)
			{
				if(bnulltest) nullreply();
				else greyreply();
			}
		}
	}

	// Looks on the target, else the current npc then pc, then in the statics.
	bool findvariable (string sname, GameObject otarget, out int ival, out bool bval)
	{
		GameObject[] olooks = otarget != null ? new GameObject[] {otarget} : new GameObject[] {ocurrentnpc, ocurrentpc};
		foreach(GameObject olook in olooks)
		{
			variabledeets vars = olook.GetComponent<variabledeets>();
			if(vars == null) continue;
			for(int i = 0; i < vars.svariablenamess.Length; i++)
			{
				if(vars.svariablenamess[i] == sname)
				{
					ival = vars.ivariablevals[i];
					bval = vars.bvariablebools[i];
					return true;
				}
			}
		}
		for(int i = 0; i < variabledeets.sstaticvariablenamess.Length; i++)
		{
			if(variabledeets.sstaticvariablenamess[i] == sname)
			{
				ival = variabledeets.istaticvariablevals[i];
				bval = variabledeets.bstaticvariablebools[i];
				return true;
			}
		}
		ival = 0;
		bval = false;
		return false;
	}

	// No pc of the party is left unbanished.
	bool bdefeated ()
	{
		foreach(GameObject opc in walkscript.owalktalkpcs)
		{
			if(opc != null && !opc.GetComponent<dialoguevalues>().bisbanished) return false;
		}
		return true;
	}

	/// <summary>
	/// Picks the pc's knack of this type for the reply, one with the preferred tag first, none with
	/// the excluded tag. No knack, or a second target whose node is locked, fails the check (or,
	/// inverted, passes it).
	/// </summary>
	public void pcknackandcheck (string stype, string spreftag, int isecondtarget, bool bnull, bool btestforfail, bool bmusthavetag, string stagtoexclude)
	{
		if(!bbuilding())
		{
			if(oreplyknacks[ireply] != null) print(ocurrentpc.name + " USES " + oreplyknacks[ireply].name + " ON TARGET " + isecondtarget);
			return;
		}
		if(oreplies[ireply] == null) return;
		intriguetechnique oknack = null;
		foreach(intriguetechnique otech in ocurrentpc.GetComponent<dialoguevalues>().techniquescripts)
		{
			if(otech == null || otech.stype != stype || hastag(otech, stagtoexclude)) continue;
			if(hastag(otech, spreftag))
			{
				oknack = otech;
				break;
			}
			if(!bmusthavetag && oknack == null) oknack = otech;
		}
		bool bqualifies = oknack != null && (isecondtarget == 0 || bintriguenodes[isecondtarget]);
		if(bqualifies == btestforfail)
		{
			if(bnull) nullreply();
			else greyreply();
		}
		if(bqualifies && !btestforfail)
		{
			oreplyknacks[ireply] = oknack;
			showreply();
		}
	}

	bool hastag (intriguetechnique otech, string stags)
	{
		if(otech == null) return false;
		foreach(string stag in stags.Split(' ', ','))
		{
			if(stag != "" && System.Array.IndexOf(otech.stags, stag) >= 0) return true;
		}
		return false;
	}

	// The line and impact are swapped when the reply's knack has one of the tags.
	public void pctagalttext (string stags, string skey, bool bimpact, int isequence)
	{
		if(!bbuilding() || oreplies[ireply] == null || !hastag(oreplyknacks[ireply], stags)) return;
		sreplykeys[ireply] = skey;
		breplyimpacts[ireply] = bimpact;
		breplyalts[ireply] = true;
		if(ireplysequences[ireply] >= 0) ireplysequences[ireply] = isequence;
		showreply();
	}

	// An empty creed slot nulls the reply; chosen, the creed becomes the pc's current one.
	public void newcreed (int icreed)
	{
		dialoguevalues pcvalues = ocurrentpc.GetComponent<dialoguevalues>();
		intriguetechnique ocreed = pcvalues.creedscripts[icreed];
		if(bbuilding())
		{
			if(oreplies[ireply] == null) return;
			if(ocreed == null)
			{
				nullreply();
				return;
			}
			oreplycreeds[ireply] = ocreed;
			showreply();
		}
		else
		{
			pcvalues.currentcreed = ocreed;
			print(ocurrentpc.name + " TAKES UP THE CREED " + ocreed.name);
		}
	}

	/// <summary>
	/// Only the reply of the npc's current stage of the sequence shows. Chosen, the stage goes on,
	/// unless this is the end reply, which stays.
	/// </summary>
	public void sequence (int isequence, int istage, bool bend)
	{
		variabledeets npcvars = ocurrentnpc.GetComponent<variabledeets>();
		if(bbuilding())
		{
			if(oreplies[ireply] == null) return;
			ireplysequences[ireply] = isequence;
			if(npcvars.isequences[isequence] != istage) nullreply();
		}
		else if(!bend)
		{
			npcvars.isequences[isequence]++;
		}
	}

	// A slot a pc already holds nulls the reply; chosen, the pc takes the slot.
	public void pcleavehub (int islot)
	{
		if(bbuilding())
		{
			foreach(GameObject opc in walkscript.owalktalkpcs)
			{
				if(opc != null && opc.GetComponent<dialoguevalues>().iintriguearraypos == islot) nullreply();
			}
		}
		else
		{
			ocurrentpc.GetComponent<dialoguevalues>().iintriguearraypos = islot;
		}
	}

	public void pcenterhub ()
	{
		if(!bbuilding()) ocurrentpc.GetComponent<dialoguevalues>().iintriguearraypos = 0;
	}

	public void unlockintriguenode (int inode, bool bunlock)
	{
		if(!bbuilding()) bintriguenodes[inode] = bunlock;
	}

	public void intriguevictory ()
	{
		if(bbuilding()) return;
		print("INTRIGUE WON AGAINST " + ohubnpc.name);
		endconvo();
	}

	public void intriguedefeat ()
	{
		if(bbuilding()) return;
		print("INTRIGUE LOST AGAINST " + ohubnpc.name);
		endconvo();
	}

	void endconvo ()
	{
		clearreplies();
		bispreview = false;
		bisindialogue = false;
		bisintrigue = false;
		modAgent.bconvogoing = false;
		walkmaster.bviewfixed = false;
	}

	public void setportrait (bool bisnpc, Texture tnewpic)
	{
		if(bbuilding()) return;
		if(bisnpc) txnpcportrait.mainTexture = tnewpic;
		else txpcportrait.mainTexture = tnewpic;
	}

	public void setportraitdefault (bool bisnpc)
	{
		if(bisnpc) setportrait(true, ocurrentnpc.GetComponent<convodeets>().txbase);
		else setportrait(false, ocurrentpc.GetComponent<dialoguevalues>().txbase);
	}

	public void setview (Transform tpos)
	{
		if(bbuilding()) return;
		walkmaster.vfocus = tpos.position;
		walkmaster.bviewfixed = true;
	}

	public void switchnpc (GameObject onewnpc)
	{
		if(bbuilding()) return;
		ocurrentnpc = onewnpc;
		setportraitdefault(true);
	}

	// A pc out of the party greys the reply out.
	public void switchpc (GameObject onewpc)
	{
		if(bbuilding())
		{
			if(System.Array.IndexOf(walkscript.owalktalkpcs, onewpc) < 0) greyreply();
		}
		else
		{
			ocurrentpc = onewpc;
			setportraitdefault(false);
		}
	}

	void greyreply ()
	{
		if(oreplies[ireply] == null) return;
		breplygreys[ireply] = true;
		showreply();
	}

	void nullreply ()
	{
		if(oreplies[ireply] != null) Destroy(oreplies[ireply]);
		oreplies[ireply] = null;
	}

	void clearreplies ()
	{
		for(int i = 0; i < ireplycount; i++)
		{
			if(oreplies[i] != null) Destroy(oreplies[i]);
			oreplies[i] = null;
		}
	}

	// Creed, line, impact once its sequence has begun, knack; grey when greyed out.
	void showreply ()
	{
		if(sreplykeys[ireply] == "") return;
		string stext = dialogueline(sreplykeys[ireply]);
		if(oreplycreeds[ireply] != null) stext = oreplycreeds[ireply].name + ": " + stext;
		if(ireplysequences[ireply] >= 0 && ocurrentnpc.GetComponent<variabledeets>().isequences[ireplysequences[ireply]] > 0) stext += breplyimpacts[ireply] ? " (+)" : " (-)";
		if(oreplyknacks[ireply] != null) stext += " [" + oreplyknacks[ireply].name + "]";
		UILabel olabel = oreplies[ireply].GetComponentInChildren<UILabel>();
		olabel.text = stext;
		olabel.color = breplygreys[ireply] ? Color.grey : Color.white;
	}

	string dialogueline (string skey)
	{
		string sline;
		if(!dialoguelines.TryGetValue(skey, out sline))
		{
			print("NO DIALOGUE LINE FOR KEY " + skey);
			sline = skey;
		}
		return sline;
	}
}
