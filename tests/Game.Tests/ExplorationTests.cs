// Exploration jobs (party, walk, talk, camera, barks, tooltips) and the branches they rest on.
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>
/// Sets up a party of PCs, their name buttons, an NPC with a pcposition child and a terrain floor,
/// then drives clicks, hovers and frames to check selection, walking, the NPC approach, the
/// edge-scrolling camera, barks and hover tooltips. Build resets the scene and the static flags
/// shared by walkmaster, modAgent, guimaster and statemachinedialogue. This gives each test, and
/// each second Build within a test, a clean start. The controller stays inactive while its PCs and
/// buttons are filled in. Clicks reach world objects through the main camera's UICamera and reach
/// the buttons through a second UI camera.
/// </summary>
public class ExplorationTests
{
	GameObject ctl, npc, pcpos;
	GameObject[] pcs, buttons;
	statemachinedialogue smd;
	/// <summary>
	/// Build's n can reach five, one name per PC.
	/// </summary>
	static readonly string[] names = { "Ava", "Bo", "Cy", "Di", "Ed" };

	// Controller (walkmaster, statemachinedialogue), n PCs at z -4 with their name buttons under a UI camera
	// 100 units east, an NPC with a pcposition child, a terrain collider named Terrain; slot gap left empty.
	void Build(int n = 3, int gap = -1)
	{
		Camera cam = Scene.Reset();
		cam.gameObject.AddComponent<UICamera>();
		walkmaster.bviewfixed = modAgent.bconvogoing = guimaster.bisovergui = false;
		statemachinedialogue.bisindialogue = statemachinedialogue.bisintrigue = false;
		// The 1-unit-thick box centred at y -0.5 puts the ground surface at y 0.
		Scene.Box(Scene.Obj("Terrain", new Vector3(0, -0.5f, 0)), new Vector3(40, 1, 40));
		// Layer 5 is Unity's UI layer; the UI camera copies the main camera's rotation 100 units
		// east, where the buttons sit.
		GameObject ui = Scene.Obj("UI Camera", new Vector3(100, 20, 0));
		ui.layer = 5;
		ui.transform.rotation = cam.transform.rotation;
		ui.AddComponent<Camera>();
		ui.AddComponent<UICamera>();
		GameObject marker = Host.Prefab(Scene.Obj("marker", Vector3.zero, "Marker"));
		ctl = Scene.Obj("control", Vector3.zero);
		ctl.SetActive(false);
		walkmaster wm = ctl.AddComponent<walkmaster>();
		smd = ctl.AddComponent<statemachinedialogue>();
		smd.tdialoguefile = new TextAsset("");
		smd.txnpcportrait = Scene.Obj("npcpic", Vector3.zero).AddComponent<UITexture>();
		smd.txpcportrait = Scene.Obj("pcpic", Vector3.zero).AddComponent<UITexture>();
		pcs = new GameObject[n]; buttons = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			// PCs sit at x -2, 0, 2 and onward, on the line z -4.
			GameObject pc = pcs[i] = Scene.Obj(names[i], new Vector3(2 * i - 2, 0, -4), "PC");
			Scene.Box(pc, new Vector3(1, 2, 1));
			pc.AddComponent<Rigidbody>(); pc.AddComponent<NavMeshAgent>(); pc.AddComponent<Animator>();
			pc.AddComponent<walkingpc>();
			dialoguevalues dv = pc.AddComponent<dialoguevalues>();
			dv.ocontrol = ctl; dv.sfullname = names[i] + " the Bold"; dv.txbase = new Texture();
			modAgent ma = pc.AddComponent<modAgent>();
			ma.ocontrol = ctl; ma.particle = marker;
			GameObject b = buttons[i] = Scene.Obj("button" + i, new Vector3(96 + 4 * i, 0, 8));
			Scene.Box(b, new Vector3(2, 1, 1));
			b.AddComponent<UIToggle>(); b.AddComponent<clickpcbutton>();
			GameObject label = Scene.Obj("Label", b.transform.position);
			label.transform.parent = b.transform;
			label.AddComponent<UILabel>();
			// Buttons start inactive; walkmaster switches on those it links, as the slot test
			// checks.
			b.SetActive(false);
			// The gap slot stays null in both arrays.
			if (i != gap) { wm.owalktalkpcs[i] = pc; wm.opcbuttons[i] = b; }
		}
		npc = Scene.Obj("Elder", new Vector3(6, 0, 6), "NPC");
		Scene.Box(npc, new Vector3(1, 2, 1));
		convodeets cd = npc.AddComponent<convodeets>();
		cd.sdescript = "a wary old man"; cd.txbase = new Texture();
		npc.AddComponent<PlayMakerFSM>().Fsm.AddState("greeting");
		pcpos = Scene.Obj("pcposition", new Vector3(6, 0, 4));
		// Faces -x; an approaching PC must end at this position and rotation.
		pcpos.transform.rotation = Quaternion.LookRotation(new Vector3(-1, 0, 0));
		pcpos.transform.parent = npc.transform;
		ctl.SetActive(true);
	}

	/// <summary>
	/// Button i's position less the UI camera's 100-unit x offset, so a click here meets the
	/// button's screen point.
	/// </summary>
	static Vector3 Button(int i) { return new Vector3(4 * i - 4, 0, 8); }
	/// <summary>
	/// Full three-axis distance from a's position.
	/// </summary>
	static float Flat(GameObject a, Vector3 b) { return Vector3.Distance(a.transform.position, b); }

	[Fact]
	public void name_buttons_and_pc_clicks_select_the_pc()
	{
		Build();
		ctl.AddComponent<selectpc>().ocontrol = ctl;
		Host.Frame();
		Assert.Same(pcs[0], walkmaster.oactivepc);
		Assert.True(buttons[0].GetComponent<UIToggle>().value);
		Assert.Equal("Bo", buttons[1].GetComponentInChildren<UILabel>().text);
		Scene.Click(Button(1));
		Assert.Same(pcs[1], walkmaster.oactivepc);
		Assert.True(buttons[1].GetComponent<UIToggle>().value);
		Scene.Click(pcs[2].transform.position);
		Assert.Same(pcs[2], walkmaster.oactivepc);
	}

	[Fact]
	public void terrain_click_walks_the_pc_with_a_marker_and_the_others_follow()
	{
		Build();
		Host.Frame();
		Vector3 spot = new Vector3(14, 0, -8);	// Bo's walk ends a float's hair outside its stop
		Scene.Click(spot);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Marker"));
		Host.Frames(300);
		// The clicked PC reaches the spot; the followers stop between 2 and 7.01 units away, with
		// Speed 0 and the marker gone.
		Assert.True(Flat(pcs[0], spot) < 0.01f);
		for (int i = 1; i < 3; i++) Assert.InRange(Flat(pcs[i], spot), 2f, 7.01f);
		Assert.All(pcs, pc => Assert.Equal(0f, pc.GetComponent<Animator>().GetFloat("Speed")));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Marker"));
	}

	[Fact]
	public void npc_click_walks_to_pcposition_and_starts_the_talk_on_arrival()
	{
		Build();
		Host.Frame();
		Scene.Click(npc.transform.position);
		// Talk starts only on arrival, not on the click.
		Assert.False(statemachinedialogue.bisindialogue);
		Host.Frames(300);
		Assert.True(modAgent.bconvogoing && statemachinedialogue.bisindialogue);
		Assert.Same(npc, smd.ocurrentnpc);
		Assert.True(Flat(pcs[0], pcpos.transform.position) < 0.01f);
		Assert.Equal(pcpos.transform.rotation, pcs[0].transform.rotation);
		for (int i = 1; i < 3; i++) Assert.True(Flat(pcs[i], pcpos.transform.position) > 2.9f);
		Vector3 at = pcs[0].transform.position;
		// Once the talk has started, a ground click no longer moves the PC.
		Scene.Click(new Vector3(-8, 0, 0));
		Host.Frames(20);
		Assert.Equal(at, pcs[0].transform.position);
	}

	[Fact]
	public void camera_scrolls_at_the_edges_unless_fixed_and_eases_to_the_focus()
	{
		Build();
		Camera.main.gameObject.AddComponent<movecamera>();
		// With the mouse at the screen centre, the camera settles at the focus plus (10, 10, -10).
		Host.mousePosition = new Vector3(512, 384, 0);
		Host.Frames(400);
		Vector3 f = walkmaster.vfocus;
		Assert.True(Flat(Camera.main.gameObject, new Vector3(f.x + 10, 10, f.z - 10)) < 0.01f);
		// Near the right edge, the focus slides 5 units along both +x and +z over 50 frames.
		Host.mousePosition = new Vector3(1020, 384, 0);
		Host.Frames(50);
		Assert.Equal(f.x + 5, walkmaster.vfocus.x, 3);
		Assert.Equal(f.z + 5, walkmaster.vfocus.z, 3);
		f = walkmaster.vfocus;
		Host.mousePosition = new Vector3(512, 760, 0);
		// A fixed view ignores the top edge entirely.
		walkmaster.bviewfixed = true;
		Host.Frames(50);
		Assert.Equal(f, walkmaster.vfocus);
	}

	[Fact]
	public void bark_trigger_barks_once_per_entry_then_again_after_30s()
	{
		Build();
		GameObject group = Scene.Obj("guards", new Vector3(-8, 0, 6));
		group.AddComponent<barkmaster>().sbarklines = new[] { "", "Halt!", "Who goes there?" };
		GameObject trig = Scene.Obj("bark trigger", group.transform.position);
		trig.transform.parent = group.transform;
		Scene.Box(trig, new Vector3(4, 4, 4), true);
		barkscript bs = trig.AddComponent<barkscript>();
		bs.bbarkonceperentry = true;
		// Once-per-entry: leaving and re-entering right away stays silent, until the 1500 frames
		// have passed.
		bs.ibarks = new[] { 0, 0, 2, 0, 0 };
		Host.Frame();
		System.Func<string> enter = () => Scene.Output(() =>
		{
			pcs[0].transform.position = new Vector3(-2, 0, -4); Host.Frame();
			pcs[0].transform.position = group.transform.position; Host.Frame();
		});
		Assert.Contains("Who goes there?", enter());
		Assert.DoesNotContain("Who goes there?", enter());
		Host.Frames(1500);
		Assert.Contains("Who goes there?", enter());
	}

	[Fact]
	public void huds_carry_name_and_picture_and_hover_shows_then_hides_the_balloon()
	{
		Build();
		// The prefab's hidden balloon holds a text label and a texture; objecttooltip switches it
		// on during hover.
		GameObject hud = Host.Prefab(Scene.Obj("hud", Vector3.zero));
		hud.layer = 5;
		GameObject balloon = Scene.Obj("balloon", Vector3.zero), text = Scene.Obj("text", Vector3.zero);
		balloon.transform.parent = hud.transform;
		text.transform.parent = balloon.transform;
		text.AddComponent<UILabel>();
		balloon.AddComponent<UITexture>();
		balloon.SetActive(false);
		hud.AddComponent<objecttooltip>().obaloon = balloon;
		GameObject chest = Scene.Obj("chest", new Vector3(-6, 0, 2));
		Scene.Box(chest, Vector3.one);
		worldobject wo = chest.AddComponent<worldobject>();
		wo.sdescript = "An iron chest"; wo.ttexture = new Texture();
		foreach (GameObject go in new[] { pcs[0], npc, chest })
		{
			go.AddComponent<dialoguehud>();
			go.AddComponent<adddialoguehud>().prefab = hud;
		}
		Host.Frame();
		objecttooltip Tip(GameObject go) => go.GetComponent<dialoguehud>().omyhud.GetComponent<objecttooltip>();
		// PCs show sfullname; NPCs show "name: description"; world objects show sdescript and
		// their own texture.
		Assert.Equal("Ava the Bold", Tip(pcs[0]).sdefaltdescription);
		Assert.Same(pcs[0].GetComponent<dialoguevalues>().txbase, Tip(pcs[0]).tdefaulttexture);
		Assert.Equal("Elder: a wary old man", Tip(npc).sdefaltdescription);
		Assert.Equal("An iron chest", Tip(chest).sdefaltdescription);
		Assert.Same(wo.ttexture, Tip(chest).tdefaulttexture);
		Scene.Hover(npc.transform.position);
		Host.Frames(30);
		GameObject shown = Tip(npc).obaloon;
		Assert.True(shown.activeSelf);
		Assert.Equal("Elder: a wary old man", shown.GetComponentInChildren<UILabel>().text);
		Assert.Same(npc.GetComponent<convodeets>().txbase, shown.GetComponent<UITexture>().mainTexture);
		// Hovering away hides the balloon on that same step, with no frames in between.
		Scene.Hover(new Vector3(-10, 0, -8));
		Assert.False(shown.activeSelf);
	}

	[Fact]
	public void Walkmaster_links_buttons_up_to_the_first_empty_slot_or_a_full_array()
	{
		// With all five slots filled, every button is linked and the last PC gets list position 4.
		Build(5);
		Host.Frame();
		Assert.All(buttons, b => Assert.True(b.activeSelf));
		Assert.Equal(4, pcs[4].GetComponent<dialoguevalues>().icurrentmasterpclistpos);
		// An empty slot 1 stops the linking, so button 2 stays off and PC 2 gets no button.
		Build(3, 1);
		Host.Frame();
		Assert.True(buttons[0].activeSelf);
		Assert.False(buttons[2].activeSelf);
		Assert.Null(pcs[2].GetComponent<walkingpc>().opcselectbutton);
	}

	[Fact]
	public void Ground_click_before_arriving_ends_the_npc_approach()
	{
		Build();
		Host.Frame();
		Scene.Click(npc.transform.position);
		Host.Frames(5);
		// A ground click mid-approach cancels the talk and walks the PC there instead.
		Scene.Click(new Vector3(-8, 0, 0));
		Host.Frames(300);
		Assert.True(Flat(pcs[0], new Vector3(-8, 0, 0)) < 0.01f);
		Assert.False(statemachinedialogue.bisindialogue);
	}

	[Fact]
	public void Npc_click_wins_over_pc_and_terrain_and_bisOver_blocks_ground_but_not_selection()
	{
		Build();
		Host.Frame();
		// Bo stands under the NPC, yet the click still counts as an NPC click, so Ava stays active
		// and starts an approach.
		pcs[1].transform.position = npc.transform.position + new Vector3(0, -1.5f, 0);
		Scene.Click(npc.transform.position);
		Assert.Same(pcs[0], walkmaster.oactivepc);
		Assert.True(pcs[0].GetComponent<modAgent>().bisconvoapproach);

		Build();
		Host.Frame();
		// bisOver blocks ground and NPC clicks, but a click on a PC still selects it.
		walkmaster.bisOver = true;
		Vector3 at = pcs[0].transform.position;
		Scene.Click(new Vector3(8, 0, -2));
		Scene.Click(npc.transform.position);
		Host.Frames(20);
		Assert.Equal(at, pcs[0].transform.position);
		Scene.Click(pcs[2].transform.position);
		Assert.Same(pcs[2], walkmaster.oactivepc);
	}
}
