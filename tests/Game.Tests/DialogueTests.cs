// Dialogue jobs: the PlayMaker dialogue actions on an NPC's FSM built in code, with statemachinedialogue
// on the controller, started by convogo and driven by clicks on the reply lines; then the rules the checks rest on.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds a dialogue controller and NPC state machines in code, starts each conversation with
/// convogo, then clicks reply lines and checks the reply table, the portraits, the static flags and
/// the NPC's active state. Build must run first in every test because it resets the scene and the
/// static flags that carry over between tests. Npc chains the reply states into a fixed graph
/// ending in a wait state, and the small helpers fill those states with actions. Shown reads the
/// table and Pick clicks it through the UI camera, so the checks see what a player would see.
/// </summary>
public class DialogueTests
{
	/// <summary>
	/// Keys map to lines, so Line(1) shows "Hello." and Line("three") shows "Farewell."; the
	/// one-letter keys a to j give the check tests one short text per reply, so the shown string
	/// tells which replies survived.
	/// </summary>
	const string Text = "// test lines\n1 = Hello.\n2 = Pay up.\nthree = Farewell.\n4 = I know the law.\n5 = By force, then.\n"
		+ "6 = I have no lore.\n7 = Go on.\n8 = Go on, go on.\na = A\nb = B\nc = C\nd = D\ne = E\nf = F\ng = G\nh = H\nj = J\n";
	/// <summary>
	/// Shared by every reply state: PCReplyEnd fires Next to move on to the next reply state, and
	/// Chosen when its line is clicked.
	/// </summary>
	static readonly FsmEvent Next = new FsmEvent("next"), Chosen = new FsmEvent("chosen");
	statemachinedialogue talk;
	walkmaster walk;
	GameObject pc1, pc2;
	Camera uicam;

	// The controller (walkmaster + statemachinedialogue), two PCs with name buttons, the reply table and its UI camera.
	void Build()
	{
		// The flags below are static, so they are cleared by hand or a conversation left open by
		// an earlier test would leak into this one.
		Scene.Reset();
		statemachinedialogue.bisindialogue = statemachinedialogue.bisintrigue = false;
		modAgent.bconvogoing = walkmaster.bviewfixed = intriguetutemaster.bisintute = false;
		// Fresh ten-slot static variable arrays; the checks test stores the static "war" flag in
		// slot 0.
		variabledeets.sstaticvariablenamess = new string[10];
		variabledeets.bstaticvariablebools = new bool[10];
		GameObject control = Scene.Obj("control", Vector3.zero);
		// Kept inactive until everything is filled in, so the components' Awake runs only after
		// their fields are set.
		control.SetActive(false);
		walk = control.AddComponent<walkmaster>();
		pc1 = walk.owalktalkpcs[0] = Pc("Ada", control);
		pc2 = walk.owalktalkpcs[1] = Pc("Bo", control);
		for (int i = 0; i < 2; i++)
		{
			walk.opcbuttons[i] = Scene.Obj("button" + i, Vector3.zero);
			walk.opcbuttons[i].AddComponent<UIToggle>();
			walk.opcbuttons[i].AddComponent<clickpcbutton>();
			// The child named Label holds the UILabel that shows the PC's name on the button.
			GameObject label = Scene.Obj("Label", Vector3.zero);
			label.transform.parent = walk.opcbuttons[i].transform;
			label.AddComponent<UILabel>();
		}
		talk = control.AddComponent<statemachinedialogue>();
		talk.tdialoguefile = new TextAsset(Text);
		// Sits 10 units in front of the reply table at x 1000, facing +z, so WorldToScreenPoint in
		// Pick lands on the reply lines.
		uicam = Scene.Obj("uicamera", new Vector3(1000, 0, -10)).AddComponent<Camera>();
		uicam.gameObject.AddComponent<UICamera>();
		talk.odialogueparent = Scene.Obj("replies", new Vector3(1000, 0, 0));
		talk.odialogueparent.AddComponent<UITable>();
		talk.odialogueparent.AddComponent<tablecheck>();
		// Each reply line is one unit tall with a 4 by 1 box, so clicks hit it and lines stack one
		// unit apart (0, -1, -2).
		GameObject line = Host.Prefab(new GameObject("reply"));
		line.AddComponent<UILabel>().height = 1;
		Scene.Box(line, new Vector3(4, 1, 0.1f));
		line.AddComponent<clickboop>();
		talk.oreplyprefab = line;
		talk.txnpcportrait = Scene.Obj("npcportrait", Vector3.zero).AddComponent<UITexture>();
		talk.txpcportrait = Scene.Obj("pcportrait", Vector3.zero).AddComponent<UITexture>();
		// Activating here runs the components' start-up with all fields in place; one frame then
		// lets them settle.
		control.SetActive(true);
		Host.Frame();
	}

	GameObject Pc(string name, GameObject control)
	{
		// Tagged PC; the texture is named "<name> face" so the portrait checks can compare by
		// name.
		GameObject pc = Scene.Obj(name, Vector3.zero, "PC");
		pc.AddComponent<walkingpc>();
		dialoguevalues v = pc.AddComponent<dialoguevalues>();
		v.ocontrol = control;
		v.txbase = new Texture { name = name + " face" };
		pc.AddComponent<variabledeets>();
		return pc;
	}

	// node (NewNode + node actions) -FINISHED-> r0 -next-> r1 ... -> wait (WaitForReply); each reply -chosen-> chosen -FINISHED-> node.
	GameObject Npc(string name, int slot, FsmStateAction[] nodeacts, params FsmStateAction[][] replies)
	{
		// The slot becomes iintriguearraypos, and PCLeaveHub's npcint refers to it: in the hub
		// test, Count uses slot 1 and Duke uses slot 2.
		GameObject npc = Scene.Obj(name, new Vector3(5, 0, 5), "NPC");
		convodeets deets = npc.AddComponent<convodeets>();
		deets.masterscript = talk;
		deets.iintriguearraypos = slot;
		deets.txbase = new Texture { name = name + " face" };
		npc.AddComponent<variabledeets>();
		Fsm fsm = npc.AddComponent<PlayMakerFSM>().Fsm;
		// NewNode always comes first, then any node actions the test passes in.
		List<FsmStateAction> node = new List<FsmStateAction> { new NewNode() };
		node.AddRange(nodeacts);
		fsm.AddState("node", node.ToArray());
		fsm.AddTransition("node", "FINISHED", "r0");
		for (int i = 0; i < replies.Length; i++)
		{
			// Each reply state runs NewPCReply, then the reply's own actions, then PCReplyEnd;
			// with three replies the chain is r0, r1, r2, then wait.
			List<FsmStateAction> acts = new List<FsmStateAction> { new NewPCReply() };
			acts.AddRange(replies[i]);
			acts.Add(new PCReplyEnd { nextsetup = Next, replychosen = Chosen });
			fsm.AddState("r" + i, acts.ToArray());
			fsm.AddTransition("r" + i, "next", i + 1 < replies.Length ? "r" + (i + 1) : "wait");
			fsm.AddTransition("r" + i, "chosen", "chosen");
		}
		fsm.AddState("wait", new WaitForReply());
		fsm.AddState("chosen");
		fsm.AddTransition("chosen", "FINISHED", "node");
		// Has no way out; tests that end a conversation add a chosen transition from their last
		// reply to it.
		fsm.AddState("end");
		return npc;
	}

	static FsmStateAction[] None = new FsmStateAction[0];
	static FsmStateAction[] R(params FsmStateAction[] a) { return a; }
	/// <summary>
	/// impact true makes the spoken line end in "(strong)".
	/// </summary>
	static PCDialogue Line(int key, bool impact = false) { return new PCDialogue { idialogueindex = key, bdialogueimpact = impact }; }
	static PCDialogue_stringkey Line(string key) { return new PCDialogue_stringkey { sdialogueindex = key }; }
	/// <summary>
	/// The reply passes when the named variable matches testbool, or reaches testint for counts;
	/// otarget reads another object's variables instead of the NPC's.
	/// </summary>
	static PCDialogueChecks Check(string tests, bool b, int i = 0, GameObject target = null)
	{
		return new PCDialogueChecks { teststrings = tests, testbool = b, testint = i, otesttarget = target };
	}
	static Fsm Fsm(GameObject npc) { return npc.GetComponent<PlayMakerFSM>().Fsm; }

	static intriguetechnique Tech(string name, string type, params string[] tags)
	{
		intriguetechnique t = Scene.Obj(name, Vector3.zero).AddComponent<intriguetechnique>();
		t.stype = type;
		t.stags = tags;
		return t;
	}

	// The reply lines the table shows, in order; a greyed-out one ends with "*".
	string Shown()
	{
		// Walks the table's children in order; an empty table gives "".
		List<string> s = new List<string>();
		foreach (Transform t in talk.odialogueparent.transform)
		{
			UILabel l = t.GetComponent<UILabel>();
			s.Add(l.text + (l.color == Color.grey ? "*" : ""));
		}
		return string.Join("|", s);
	}

	// Clicks the i-th reply line through the UI camera, then lets the table lay out what follows.
	void Pick(int i)
	{
		// Aims the mouse at the i-th line's screen point; two frames let the click land and the
		// rebuilt table lay out.
		Host.mousePosition = uicam.WorldToScreenPoint(talk.odialogueparent.transform.GetChild(i).position);
		Host.MouseDown(0);
		Host.Frames(2);
	}

	void Go(GameObject npc)
	{
		// convogo runs at once; the two frames only let the table lay out.
		talk.convogo(npc);
		Host.Frames(2);
	}

	[Fact]
	public void node_builds_reply_lines_from_the_dialogue_file()
	{
		Build();
		GameObject icon = Host.Prefab(new GameObject("faction"));
		GameObject npc = Npc("Guard", 0, None, R(Line(1)), R(Line("three")), R(Line(2), new PCIcon { oicon = icon }));
		// convogo is synchronous: the flags are set and the FSM is already parked in wait before
		// any frame passes.
		talk.convogo(npc);
		Assert.True(statemachinedialogue.bisindialogue && modAgent.bconvogoing && walkmaster.bviewfixed);
		Assert.False(statemachinedialogue.bisintrigue || talk.bispreview);
		Assert.Equal("wait", Fsm(npc).ActiveStateName);
		Host.Frames(2);
		// Order follows the reply states r0, r1, r2, not the key numbers.
		Assert.Equal("Hello.|Farewell.|Pay up.", Shown());
		Transform third = talk.odialogueparent.transform.GetChild(2);
		// Height-1 lines stack at 0, -1, -2, so the third sits at -2.
		Assert.Equal(-2f, third.localPosition.y);
		// PCIcon puts a clone of the icon as the line's first child.
		Assert.Equal("faction(Clone)", third.GetChild(0).name);
	}

	[Fact]
	public void checks_grey_out_or_remove_replies()
	{
		Build();
		// trusted is true, so Hello shows; gold is 5, short of 10, so Pay up is greyed; met is
		// never set, so the null_met reply is dropped entirely.
		GameObject npc = Npc("Guard", 0, None, R(Check("trusted", true), Line(1)), R(Check("gold", true, 10), Line(2)),
			R(Check("null_met", true), Line("three")));
		variabledeets vars = npc.GetComponent<variabledeets>();
		vars.svariablenamess[0] = "trusted"; vars.bvariablebools[0] = true;
		vars.svariablenamess[1] = "gold"; vars.ivariablevals[1] = 5;
		Go(npc);
		Assert.Equal("Hello.|Pay up.*", Shown());
	}

	[Fact]
	public void clicked_reply_runs_its_state_and_follows_reply_chosen()
	{
		Build();
		GameObject npc = Npc("Guard", 0, None, R(Line(1, true)), R(Check("gold", true, 10), Line(2)), R(Line("three")));
		Go(npc);
		Transform first = talk.odialogueparent.transform.GetChild(0);
		// A greyed line prints GREYED OUT and does nothing else, so the first line object still
		// exists.
		string said = Scene.Output(() => Pick(1));
		Assert.Contains("GREYED OUT", said);
		Assert.True(first);
		// A live click speaks the line, then chosen leads back to node, which rebuilds the table
		// and destroys the old line objects.
		said = Scene.Output(() => Pick(0));
		Assert.Contains("Ada: Hello. (strong)", said);
		Assert.False(first);
		Assert.Equal("Hello.|Pay up.*|Farewell.", Shown());
		Assert.Equal("wait", Fsm(npc).ActiveStateName);
	}

	[Fact]
	public void knacks_pick_by_type_and_tag_and_swap_the_line()
	{
		Build();
		dialoguevalues v = pc1.GetComponent<dialoguevalues>();
		v.techniquescripts[0] = Tech("Law", "Critical", "lore");
		v.techniquescripts[1] = Tech("Fist", "Critical", "force");
		v.techniquescripts[2] = Tech("Charm", "Supportive");
		GameObject npc = Npc("Guard", 0, None,
			R(new PCknackcheck { knacktype = "Critical", knackpreftag = "force" }, new PCtagalttext { stags = "force", sdialogueindex = "5", bdialogueimpact = true }, Line(4)),
			R(new PCknackcheck { knacktype = "Unique" }, Line(4)),
			R(new PCknackcheck { knacktype = "Unique", btestforfail = true }, Line(6)));
		Go(npc);
		Assert.Equal("By force, then. [Fist]|I know the law.*|I have no lore.", Shown());
		string said = Scene.Output(() => Pick(0));
		Assert.Contains("Ada USES Fist", said);
		Assert.Contains("Ada: By force, then. (strong)", said);
	}

	[Fact]
	public void creed_reply_names_the_creed_and_makes_it_current()
	{
		Build();
		dialoguevalues v = pc1.GetComponent<dialoguevalues>();
		v.creedscripts[0] = Tech("Honour", "Creed");
		v.creedscripts[1] = Tech("Greed", "Creed");
		// creedint 1 names creedscripts[1], Greed; creedint 2 points at an empty slot, and that
		// reply is left out.
		GameObject npc = Npc("Guard", 0, None, R(new PCCreed { creedint = 1 }, Line(1)), R(new PCCreed { creedint = 2 }, Line(2)));
		Go(npc);
		Assert.Equal("Greed: Hello.", Shown());
		Pick(0);
		Assert.Equal("Greed", v.currentcreed.name);
	}

	[Fact]
	public void sequence_shows_its_stage_and_keeps_the_end_reply()
	{
		Build();
		GameObject npc = Npc("Guard", 0, None,
			R(new SequenceOfReplies { isequence = 2, istage = 0 }, Line(7, true)),
			R(new SequenceOfReplies { isequence = 2, istage = 1, bsequenceend = true }, Line(8)), R(Line("three")));
		Go(npc);
		Assert.Equal("Go on.|Farewell.", Shown());
		Pick(0);
		Assert.Equal("Go on, go on. (-)|Farewell.", Shown());
		Pick(0);
		Assert.Equal("Go on, go on. (-)|Farewell.", Shown());
		Assert.Equal(1, npc.GetComponent<variabledeets>().isequences[2]);
	}

	[Fact]
	public void intrigue_hub_slots_nodes_and_victory()
	{
		Build();
		pc1.GetComponent<dialoguevalues>().techniquescripts[0] = Tech("Law", "Critical");
		// Slot 1 is the hub. The knack reply needs node 3, which stays locked until Duke's reply
		// unlocks it, so it is greyed until then.
		GameObject hub = Npc("Count", 1, None, R(new StartIntrigueTutorial(), new PCLeaveHub { npcint = 2 }, Line(7)),
			R(new PCknackcheck { knacktype = "Critical", isecondtarget = 3 }, Line(4)), R(new PCVictory(), Line("three")));
		Fsm(hub).AddTransition("r2", "chosen", "end");
		GameObject duke = Npc("Duke", 2, None, R(new PCReturnToHub(), new unlockintriguenode { iintriguenode = 3 }, Line(1)));
		Go(hub);
		Assert.True(statemachinedialogue.bisintrigue && intriguetutemaster.bisintute);
		Assert.True(statemachinedialogue.bisindialogue);
		Assert.Equal("Go on.|I know the law.*|Farewell.", Shown());
		// PCLeaveHub moves Ada's array position to Duke's slot 2, and the left reply no longer
		// shows in the hub.
		Pick(0);
		Assert.Equal(2, pc1.GetComponent<dialoguevalues>().iintriguearraypos);
		Assert.Equal("I know the law.*|Farewell.", Shown());
		// Reselecting Ada opens the NPC at her array position, here Duke.
		walk.selectpc(pc1);
		Host.Frames(2);
		Assert.Equal(duke, talk.ocurrentnpc);
		Assert.Equal("Hello.", Shown());
		Assert.False(talk.bintriguenodes[3] || pc1.GetComponent<dialoguevalues>().iintriguearraypos == 0);
		Pick(0);
		// PCReturnToHub sets her position back to 0 and unlocks node 3, so the knack reply now
		// shows with Law.
		Assert.Equal(0, pc1.GetComponent<dialoguevalues>().iintriguearraypos);
		walk.selectpc(pc1);
		Host.Frames(2);
		Assert.Equal("Go on.|I know the law. [Law]|Farewell.", Shown());
		// PCVictory ends the intrigue and the dialogue, clearing every flag and the table.
		Assert.Contains("INTRIGUE WON AGAINST Count", Scene.Output(() => Pick(2)));
		Assert.False(statemachinedialogue.bisindialogue || statemachinedialogue.bisintrigue || modAgent.bconvogoing || walkmaster.bviewfixed);
		Assert.Equal("", Shown());
	}

	[Fact]
	public void Intrigue_npcs_take_up_their_last_node_and_a_new_conversation_starts_afresh()
	{
		Build();
		GameObject hub = Npc("Count", 1, None, R(new PCLeaveHub { npcint = 2 }, Line(7)), R(Line("three")));
		// After r0 is picked, the hub goes to node2, which starts straight at r1.
		Fsm(hub).AddState("node2", new NewNode());	// the second node shows only the last reply
		Fsm(hub).AddTransition("node2", "FINISHED", "r1");
		Fsm(hub).AddTransition("r0", "chosen", "node2");
		Npc("Duke", 2, None, R(new PCReturnToHub(), Line(1)));
		Go(hub);
		Pick(0);
		Assert.Equal("Farewell.", Shown());
		// Coming back to Count resumes at node2, its last node, showing only Farewell.
		walk.selectpc(pc1);
		Host.Frames(2);
		Assert.Equal("Hello.", Shown());
		Pick(0);
		walk.selectpc(pc1);
		Host.Frames(2);
		Assert.Equal("Farewell.", Shown());
		// A fresh convogo starts again at the first node.
		Go(hub);
		Assert.Equal("Go on.|Farewell.", Shown());
	}

	[Fact]
	public void portraits_view_and_switching_speakers()
	{
		Build();
		GameObject spot = Scene.Obj("balcony", new Vector3(7, 0, 3));
		GameObject stranger = Pc("Stranger", null);
		GameObject npc2 = Npc("Captain", 0, None);
		Texture smile = new Texture { name = "smile" };
		// The node actions set the NPC portrait and move the view focus to the balcony; the
		// Stranger has no control and is outside the party, so the reply switching to it is
		// greyed.
		GameObject npc = Npc("Guard", 0, R(new Portraitchange { bisnpc = true }, new SetView { olocation = spot }),
			R(new SwitchPC { onewpc = pc2 }, new Portraitchange { tnewpic = smile }, Line(1)),
			R(new SwitchPC { onewpc = stranger }, Line(2)), R(new SwitchNPC { onewnpc = npc2 }, Line("three")));
		UIWidget bar = Scene.Obj("talkstuff", Vector3.zero).AddComponent<UIWidget>();
		bar.gameObject.AddComponent<talkstuffwidth>();
		// With a 1650-pixel screen, talkstuffwidth sets the bar to 1000.
		Screen.width = 1650;
		Go(npc);
		Assert.Equal(1000, bar.width);
		Assert.Equal(npc, talk.ocurrentnpc);
		Assert.Equal("Guard face", talk.txnpcportrait.mainTexture.name);
		Assert.Equal("Ada face", talk.txpcportrait.mainTexture.name);
		Assert.Equal(spot.transform.position, walkmaster.vfocus);
		Assert.Equal("Hello.|Pay up.*|Farewell.", Shown());
		// SwitchPC changes the speaker to Bo, and Portraitchange then replaces his face with
		// "smile".
		Pick(0);
		Assert.Equal(pc2, talk.ocurrentpc);
		Assert.Equal("smile", talk.txpcportrait.mainTexture.name);
		// SwitchNPC moves the talk to Captain, whose own texture becomes the NPC portrait.
		Pick(2);
		Assert.Equal(npc2, talk.ocurrentnpc);
		Assert.Equal("Captain face", talk.txnpcportrait.mainTexture.name);
	}

	[Fact]
	public void Checks_unknown_variables_targets_statics_null_and_defeat()
	{
		Build();
		GameObject other = Scene.Obj("Spy", Vector3.zero);
		variabledeets spy = other.AddComponent<variabledeets>();
		spy.svariablenamess[0] = "fear"; spy.ivariablevals[0] = 3;
		variabledeets.sstaticvariablenamess[0] = "war"; variabledeets.bstaticvariablebools[0] = true;
		// An unknown "lost" passes as false, so A shows and B greys; the unknown count greys
		// either way; gold 5 passes only the true check; "met war" needs both the NPC's met and
		// the static war; Spy's fear of 3 is under 4, so H shows; the ninth reply is dropped.
		GameObject npc = Npc("Guard", 0, None,
			R(Check("lost", false), Line("a")), R(Check("lost", true), Line("b")),
			R(Check("count", true, 1), Line("c")), R(Check("count", false, 1), Line("d")),
			R(Check("gold", true, 5), Line("e")), R(Check("gold", false, 5), Line("f")),
			R(Check("met war", true), Line("g")), R(Check("fear", false, 4, other), Line("h")),
			R(Check("met", false), Check("null_war", false), Line("a")),
			R(Check("null__defeated", true), new PCDefeat(), Line("j")));
		Fsm(npc).AddTransition("r9", "chosen", "end");
		npc.GetComponent<variabledeets>().svariablenamess[0] = "met";
		npc.GetComponent<variabledeets>().bvariablebools[0] = true;
		variabledeets pcvars = pc1.GetComponent<variabledeets>();
		pcvars.svariablenamess[0] = "gold"; pcvars.ivariablevals[0] = 5;
		Go(npc);
		Assert.Equal("A|B*|C*|D*|E|F*|G|H", Shown());
		// The null__defeated reply shows only once both PCs are banished.
		pc1.GetComponent<dialoguevalues>().bisbanished = pc2.GetComponent<dialoguevalues>().bisbanished = true;
		walk.selectpc(pc1);
		Host.Frames(2);
		Assert.Equal("A|B*|C*|D*|E|F*|G|H|J", Shown());
		// Index 8 is J, because the ninth reply is not in the table; PCDefeat ends the dialogue as
		// a loss.
		Assert.Contains("INTRIGUE LOST AGAINST Guard", Scene.Output(() => Pick(8)));
		Assert.False(statemachinedialogue.bisindialogue);
	}

	[Fact]
	public void Knacks_must_have_excluded_inverted_and_locked_target()
	{
		Build();
		dialoguevalues v = pc1.GetComponent<dialoguevalues>();
		v.techniquescripts[0] = Tech("Law", "Critical", "lore");
		v.techniquescripts[1] = Tech("Fist", "Critical", "force");
		v.techniquescripts[2] = Tech("Charm", "Supportive", "lore");
		// A finds Law with the required lore tag; B greys because Charm lacks force; C skips lore
		// and takes Fist; D has no Critical knack left and is dropped; E greys because a
		// Supportive knack exists; G greys while node 4 is locked.
		GameObject npc = Npc("Guard", 0, None,
			R(new PCknackcheck { knacktype = "Critical", knackpreftag = "lore", bmusthavetag = true }, Line("a")),
			R(new PCknackcheck { knacktype = "Supportive", knackpreftag = "force", bmusthavetag = true }, Line("b")),
			R(new PCknackcheck { knacktype = "Critical", tagtoexclude = "lore" }, Line("c")),
			R(new PCknackcheck { knacktype = "Critical", tagtoexclude = "lore force", bnull = true }, Line("d")),
			R(new PCknackcheck { knacktype = "Supportive", btestforfail = true }, Line("e")),
			R(new PCknackcheck { knacktype = "Critical", isecondtarget = 4 }, Line("g")));
		Go(npc);
		Assert.Equal("A [Law]|B*|C [Fist]|E*|G*", Shown());
	}
}
