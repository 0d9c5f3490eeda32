// Combat jobs on the combat scene the example builds (combatscene), then the rules they rest on.
using System;
using UnityEngine;
using Xunit;

public class CombatTests
{
	/// <summary>
	/// Squares are indexed [x, z] here, with z growing northward. gridcontrol.osquares holds the
	/// same squares as [z, x], as the first test checks.
	/// </summary>
	static GameObject Sq(int x, int z) { return combatscene.osquares[x, z]; }
	static ClickSquare Cs(int x, int z) { return Sq(x, z).GetComponent<ClickSquare>(); }
	static GameObject U(int u) { return combatscene.ounits[u]; }
	static charactersheet Sheet(int u) { return U(u).GetComponent<charactersheet>(); }
	static Squaremove Sm(int u) { return U(u).GetComponent<Squaremove>(); }
	static GameObject Master { get { return combatscene.omaster; } }

	// Scene with the units on these squares (A, B, C, X, Y, Z), first frame run: A's turn is open.
	static void Build(int[,] places = null)
	{
		Scene.Reset();
		combatscene.build(places);
		combatscene.frame();
	}

	// The pointer goes there for a frame, then presses, as the example's "click".
	static void Click(Vector3 pixel)
	{
		Host.mousePosition = pixel;
		combatscene.frame();
		Host.MouseDown(0);
		combatscene.frame();
	}
	static void ClickSq(int x, int z) { Click(Scene.ScreenOf(Sq(x, z).transform.position)); }
	static void ClickUnit(int u) { Click(Scene.ScreenOf(U(u).transform.position + Vector3.up)); }
	/// <summary>
	/// The button sits under the UI camera, so its pixel comes from that camera's projection rather
	/// than from Scene.ScreenOf, which the board clicks use.
	/// </summary>
	static void ClickButton() { Click(combatscene.ouicamera.GetComponent<Camera>().WorldToScreenPoint(combatscene.obutton.transform.position)); }
	static void Key(KeyCode k) { Host.KeyDown(k); combatscene.frame(); }
	/// <summary>
	/// Runs frames until done holds or max frames have passed, then asserts, so a state that is
	/// never reached fails the test instead of looping. The default allowance is 600 frames.
	/// </summary>
	static void Until(Func<bool> done, int max = 600)
	{
		for (int i = 0; i < max && !done(); i++) combatscene.frame();
		Assert.True(done());
	}

	[Fact]
	public void board_finds_neighbours_and_registers_squares_and_walls()
	{
		Build();
		GameObject[] adj = Cs(1, 1).adjacentsquares;
		// Neighbours run clockwise from north: N (1,2), NE (2,2), E (2,1), SE (2,0), S (1,0), SW
		// (0,0), W (0,1), NW (0,2).
		Assert.Equal(new[] { Sq(1, 2), Sq(2, 2), Sq(2, 1), Sq(2, 0), Sq(1, 0), Sq(0, 0), Sq(0, 1), Sq(0, 2) }, adj);
		// Index 5 is south-west, which for the corner (0, 0) lies off the board, so the slot holds
		// a hidden GridNull square rather than null.
		Assert.Equal("GridNull", Cs(0, 0).adjacentsquares[5].tag);
		Assert.False(Cs(0, 0).adjacentsquares[5].renderer.enabled);
		for (int x = 0; x < 6; x++)
			for (int z = 0; z < 6; z++)
				if (Sq(x, z) != null) Assert.Same(Sq(x, z), gridcontrol.osquares[z, x]);
		Assert.Same(combatscene.owall, gridcontrol.osquares[3, 2]);
		// icolum holds the z index and irow the x index, so square (2, 4) has column 4 and row 2.
		Assert.Equal(4, Cs(2, 4).icolum);
		Assert.Equal(2, Cs(2, 4).irow);
	}

	[Fact]
	public void turn_resets_speed_runs_banes_and_passes_to_the_next_living_unit()
	{
		// The first frame is held back so that dead B, A's zero speed and A's bane are all in
		// place before A's turn opens.
		Scene.Reset();
		combatscene.build();
		Sheet(1).bisdead = true;
		Sheet(0).icurrentspeed = 0;
		Sheet(0).sufferbane(1);
		Master.GetComponent<attackmodes>().oattackbanes[1].GetComponent<banedata>().ibanestats[0] = 15;
		// Opening A's turn raises its speed from 0 back to 5.
		combatscene.frame();
		Assert.Equal(5, Sheet(0).icurrentspeed);
		Assert.Equal(1, turncombat.iturnphase);
		// Space ends the move, the button opens the action and clicking X attacks. With B dead,
		// the turn then goes to C.
		Key(KeyCode.Space);
		ClickButton();
		ClickUnit(3);
		Until(() => turncombat.owhosturn == U(2) && turncombat.iturnphase == 1);
		Assert.Equal(9, Sheet(0).ihitpoints);	// ongoing damage at A's turn end
	}

	[Fact]
	public void square_states_show_moves_threats_and_clear_old_paths()
	{
		Build(new[,] { { 1, 1 }, { 0, 3 }, { 0, 5 }, { 3, 1 }, { 5, 5 }, { 3, 5 } });
		// From the placements: A's square reads 3, an empty reachable square 1, a square beside X
		// 5, X's own square 7, the square past X 6 and ally B's square 2.
		Assert.Equal(3, Cs(1, 1).isquarestate);
		Assert.Equal(1, Cs(0, 0).isquarestate);
		Assert.Equal(5, Cs(2, 1).isquarestate);
		Assert.Equal(7, Cs(3, 1).isquarestate);
		Assert.Equal(6, Cs(4, 1).isquarestate);
		Assert.Equal(2, Cs(0, 3).isquarestate);
		// After a click on (0, 0), that square reads 3 and A's own square 4. Escape returns both
		// to their old states and empties the path.
		ClickSq(0, 0);
		Assert.Equal(3, Cs(0, 0).isquarestate);
		Assert.Equal(4, Cs(1, 1).isquarestate);
		Key(KeyCode.Escape);
		Assert.Equal(1, Cs(0, 0).isquarestate);
		Assert.Equal(3, Cs(1, 1).isquarestate);
		Assert.Equal(0, Sm(0).pathlength);
	}

	[Fact]
	public void a_unit_beside_a_foe_moves_one_square()
	{
		Build(new[,] { { 1, 1 }, { 0, 3 }, { 0, 5 }, { 2, 2 }, { 5, 5 }, { 3, 5 } });
		// X on (2, 2) is diagonal to A on (1, 1), so A is blocked with one square of speed. The
		// second click, a step beyond that, leaves the path at one.
		Assert.True(Sm(0).bisblocked);
		Assert.Equal(1, Sheet(0).icurrentspeed);
		ClickSq(0, 0);
		ClickSq(0, 1);
		Assert.Equal(1, Sm(0).pathlength);
	}

	[Fact]
	public void clicked_path_is_walked_and_the_unit_arrives_on_its_new_square()
	{
		Build();
		// Two clicks build a two-square path east. Space walks it, and phase 2 is reached once A
		// has arrived.
		ClickSq(2, 1);
		ClickSq(3, 1);
		Key(KeyCode.Space);
		Until(() => turncombat.iturnphase == 2);
		Assert.Same(Sq(3, 1), Sm(0).startsquare);
		Assert.Same(U(0), Cs(3, 1).owhosonthis);
		Assert.Null(Cs(1, 1).owhosonthis);
		Assert.True(Vector3.Distance(U(0).transform.position, Sq(3, 1).transform.position) < 1);
		Assert.True(Sm(0).omybox.GetComponent<UIToggle>().value);
		// The hover line prints each square as (column, row), that is (z, x). From A on x 3, z 1,
		// the path to (4, 4) runs through (4, 2), (4, 3) and (4, 4).
		string s = Scene.Output(() => Scene.Hover(Sq(4, 4).transform.position));
		Assert.Contains("path from Colum: 1 Row: 3 : (2,4) (3,4) (4,4)", s);
	}

	[Fact]
	public void command_button_shapes_the_move_then_opens_the_action_phase_preview_and_commit()
	{
		Build(new[,] { { 1, 1 }, { 0, 3 }, { 0, 5 }, { 2, 2 }, { 5, 5 }, { 3, 5 } });
		combatscene.opower.iattackturnspecial = 2;	// shift move
		combatscene.opower.imove = 3;
		Assert.Equal(1, Sheet(0).icurrentspeed);	// blocked by X
		// In phase 1 the button locks in the power and booster and turns on shifting. A second
		// press, made in phase 2, opens action phase 3.
		ClickButton();
		Assert.Same(combatscene.opower.gameObject, attackmodes.oattackpower);
		Assert.Same(combatscene.obooster.gameObject, attackmodes.oattackbooster);
		Assert.Equal(1, turncombat.iturnphase);
		Assert.True(Squaremove.bisshifting);
		ClickSq(2, 1);	// threatened by X: shifting keeps the speed
		ClickSq(3, 1);
		ClickSq(4, 1);
		Key(KeyCode.Space);
		Until(() => turncombat.iturnphase == 2);
		Assert.Same(Sq(4, 1), Sm(0).startsquare);
		ClickButton();
		Assert.Equal(3, turncombat.iturnphase);
		Assert.Equal(3, pcstate.icurrentstate);
		Scene.Hover(U(3).transform.position + Vector3.up);
		// The label still shows X's 10 hit points before the strike. The click then takes X from
		// 10 to 7.
		Assert.Equal("A: Strike + Focus -> X (10)", combatscene.otargetlabel.GetComponent<UILabel>().text);
		Assert.Equal(6, Cs(2, 2).isquarestate);
		ClickUnit(3);
		Assert.True(Master.GetComponent<attackmodes>().battackunderway);
		Assert.Equal(7, Sheet(3).ihitpoints);
		Assert.Equal(new[] { 1, 2, 0, 0, 0, 0 }, Sheet(3).ibanes);
	}

	[Fact]
	public void blast_hits_first_foe_then_others_lays_a_zone_and_passes_the_turn()
	{
		Build(new[,] { { 1, 1 }, { 0, 3 }, { 0, 5 }, { 5, 2 }, { 5, 1 }, { 3, 5 } });	// X on the edge: the blast reaches the ring
		attackpower p = combatscene.opower;
		p.iattacktemplate = 0; p.iprimarydmg = 4; p.isecondarydmg = 2; p.ibane2 = 2; p.izone = 1;
		GameObject zone = new GameObject("fire");
		zone.AddComponent<zoneeffects>().izonestats = new[] { 0, 0, 0, 1, 0, 0, 1 };
		Master.GetComponent<attackmodes>().oattackzones[1] = zone;
		Key(KeyCode.Space);
		ClickButton();
		ClickUnit(3);
		// X takes the primary 4 (10 to 6). Y takes the secondary 2 (10 to 8) and bane 2 in its
		// first slot.
		Assert.Equal(6, Sheet(3).ihitpoints);
		Assert.Equal(8, Sheet(4).ihitpoints);
		Assert.Equal(new[] { 2, 0, 0, 0, 0, 0 }, Sheet(4).ibanes);
		Assert.Equal(1, Cs(4, 1).isquarezone);
		// The six zone squares are the 3x3 blast around X on (5, 2) minus the three that lie past
		// x 5.
		Assert.Equal(6, Sheet(0).izonescount);
		// Waits up to 200 frames for Y's hit cry. The attack is still in phase 3 at that point,
		// and the turn passes to B only later.
		Until(() => U(4).GetComponent<AudioSource>().lastplayed == Sheet(4).ahitcry, 200);
		Assert.Equal(3, turncombat.iturnphase);
		Until(() => turncombat.owhosturn == U(1));
		// X's HUD label has followed its hit points down to 6.
		Assert.Equal("X 6", Sheet(3).ohud.GetComponentInChildren<UILabel>().text);
	}

	[Fact]
	public void push_then_move_after_attack()
	{
		// X on (2, 1) is straight east of A. The booster's special 4 is the push.
		Build(new[,] { { 1, 1 }, { 0, 3 }, { 0, 5 }, { 2, 1 }, { 5, 5 }, { 3, 5 } });
		combatscene.opower.iattacktemplate = 1;
		combatscene.opower.iattackturnspecial = 1;
		combatscene.opower.imove = 2;
		combatscene.obooster.iattackturnspecial = 4;
		ClickButton();
		// The button prepares one special action and drops the speed to 0. The speed comes back as
		// the power's imove of 2 once the attack is over.
		Assert.Equal(1, turncombat.ispecialactionsprep);
		Assert.Equal(0, Sheet(0).icurrentspeed);
		Assert.Same(combatscene.opower.gameObject, Master.GetComponent<guimaster>().olockedinpower);
		Key(KeyCode.Space);
		ClickButton();
		ClickUnit(3);
		Until(() => turncombat.iturnphase == 5);
		// The push moves X away from A, from (2, 1) to (3, 1).
		Assert.Same(Sq(3, 1), Sm(3).startsquare);
		Assert.Equal(2, Sheet(0).icurrentspeed);
		Assert.Equal(1, pcstate.icurrentstate);
		// Phase 5 is the move after the attack. Walking it passes the turn to B and releases the
		// lock on the power.
		ClickSq(1, 2);
		Key(KeyCode.Space);
		Until(() => turncombat.owhosturn == U(1) && turncombat.iturnphase == 1);
		Assert.Null(Master.GetComponent<guimaster>().olockedinpower);
	}

	[Fact]
	public void out_of_combat_return_frees_the_unit_and_a_selection_follows()
	{
		Scene.Reset();
		combatscene.build();
		// Combat is switched off before the first frame, so no turn opens and the phase stays at
		// 0.
		turncombat.bincombat = false;
		combatscene.frame();
		Assert.Equal(0, turncombat.iturnphase);
		// Return frees A to move: its square shows 3 and the next square 1, and a single click
		// makes a one-square path.
		Key(KeyCode.Return);
		Assert.Equal(3, Cs(1, 1).isquarestate);
		Assert.Equal(1, Cs(2, 2).isquarestate);
		ClickSq(2, 2);
		Assert.Equal(1, Sm(0).pathlength);
		// Selecting B makes it the active unit, gives its square (0, 3) state 3 and switches the
		// unit label to B.
		Master.GetComponent<pcstate>().pcselected(U(1));
		Assert.Same(U(1), pcstate.owhoisactive);
		Assert.Equal(3, Cs(0, 3).isquarestate);
		Assert.Contains("B ", combatscene.opclabel.GetComponent<UILabel>().text);
	}

	[Fact]
	public void unit_hud_is_built_under_the_ui_camera_and_handed_to_the_sheet()
	{
		Build();
		combatscene.frame();
		for (int u = 0; u < 6; u++)
		{
			GameObject hud = Sheet(u).ohud;
			Assert.Same(combatscene.ouicamera.transform, hud.transform.parent);
			Assert.Same(U(u).transform, hud.GetComponent<UnitHUD>().target);
			Assert.Equal(U(u).name + " 10", hud.GetComponentInChildren<UILabel>().text);
			// AddUnitHUD is gone once its HUD is made. GetComponent skips destroyed components, so
			// the lookup reads null.
			Assert.Null(U(u).GetComponent<AddUnitHUD>());
		}
	}

	[Fact]
	public void Speed_rules_and_blocking()
	{
		Build(new[,] { { 1, 1 }, { 0, 3 }, { 0, 5 }, { 2, 2 }, { 5, 5 }, { 3, 5 } });
		charactersheet a = Sheet(0);
		// With the unit's move set to 3, the four calls show that 99 and 999 each give that move,
		// while 0 and 7 are taken as given.
		Sm(0).ithispcsmove = 3;
		a.speed(0, true); Assert.Equal(0, a.icurrentspeed);
		a.speed(99, true); Assert.Equal(3, a.icurrentspeed);
		a.speed(7, true); Assert.Equal(7, a.icurrentspeed);
		a.speed(999, true); Assert.Equal(3, a.icurrentspeed);
		turncombat t = Master.GetComponent<turncombat>();
		// In phase 2 the unit is marked blocked but its speed is left alone. In phase 1 with
		// shifting on, it is not blocked at all.
		turncombat.iturnphase = 2;
		t.amiblocked(U(0));
		Assert.True(Sm(0).bisblocked);
		Assert.Equal(3, a.icurrentspeed);	// only phases 1 and 5 cut the speed
		Squaremove.bisshifting = true;
		turncombat.iturnphase = 1;
		t.amiblocked(U(0));
		Assert.False(Sm(0).bisblocked);
		Assert.Equal(3, a.icurrentspeed);
	}

	[Fact]
	public void Turn_order_skips_the_dead_wraps_at_six_and_ends_when_all_are_dead()
	{
		Build();
		// With Y and Z dead, three turn ends go from A to B, C and X. A fourth skips both and
		// wraps back to A.
		Sheet(4).bisdead = true;
		Sheet(5).bisdead = true;
		turncombat t = Master.GetComponent<turncombat>();
		for (int u = 1; u <= 3; u++) { t.moveturn(6); Assert.Same(U(u), turncombat.owhosturn); }
		t.moveturn(6);
		Assert.Same(U(0), turncombat.owhosturn);
		// moveturn by itself leaves the new turn in phase 0.
		Assert.Equal(0, turncombat.iturnphase);
		for (int u = 0; u < 6; u++) Sheet(u).bisdead = true;
		// Runs on another task with a 5-second wait, so a search that never ends fails the test
		// instead of hanging it.
		Assert.True(System.Threading.Tasks.Task.Run(() => t.moveturn(6)).Wait(5000));	// all dead: the search ends
		Assert.Same(U(0), turncombat.owhosturn);
	}

	[Fact]
	public void Bane_slots_and_bane_and_zone_countdowns_expire()
	{
		Build();
		charactersheet a = Sheet(0), x = Sheet(3);
		a.sufferbane(1); a.sufferbane(2); a.sufferbane(0);
		a.removebane(0);
		Assert.Equal(new[] { 0, 2, 0, 0, 0, 0 }, a.ibanes);
		Assert.Equal(1, a.ibanecount);
		a.sufferbane(1);
		// The freed first slot is filled again ahead of any later slot.
		Assert.Equal(new[] { 1, 2, 0, 0, 0, 0 }, a.ibanes);
		a.removebane(1);
		Assert.Equal(0, a.ibanecount);

		GameObject bane2 = Master.GetComponent<attackmodes>().oattackbanes[2];
		x.sufferbane(2);
		a.inflictbane(bane2, U(3));
		// A zone with a countdown of 1 is laid on square (2, 2) and held in A's zone slot 1.
		a.izonescount = 1; a.izonescountdown[1] = 1;
		a.ozones[1, 0] = new GameObject("zone"); a.ozones[1, 1] = Sq(2, 2);
		Cs(2, 2).isquarezone = 1;
		turncombat t = Master.GetComponent<turncombat>();
		t.moveturn(6);	// A's turn ends: both at 2, still in force
		Assert.Equal(2, a.iinflictedbanescountdown[0]);
		Assert.Equal(2, x.ibanes[0]);
		Assert.Equal(1, Cs(2, 2).isquarezone);
		turncombat.owhosturn = U(0);
		t.moveturn(6);	// A's next turn end: both expire
		Assert.Equal(0, x.ibanes[0]);
		Assert.Equal(0, Cs(2, 2).isquarezone);
		Assert.Equal(0, a.izonescount);
		Assert.Equal(0, a.iinflictedbanescountdown[0]);	// freed: a second one lasts two turn ends again
		x.sufferbane(2);
		a.inflictbane(bane2, U(3));
		turncombat.owhosturn = U(0);
		t.moveturn(6);
		Assert.Equal(2, x.ibanes[0]);
		turncombat.owhosturn = U(0);
		t.moveturn(6);
		Assert.Equal(0, x.ibanes[0]);
	}

	[Fact]
	public void Push_goes_opposite_the_pusher_else_to_the_side_squares()
	{
		Build(new[,] { { 1, 1 }, { 0, 3 }, { 0, 5 }, { 3, 2 }, { 5, 5 }, { 3, 5 } });
		Squaremove x = Sm(3);
		x.pcforcedmove(1, 1, Sq(3, 1));	// from the south: straight north
		Until(() => x.startsquare == Sq(3, 3));
		x.pcforcedmove(1, 1, Sq(4, 3));	// from the east: west is the wall, so the lower side
		Until(() => x.startsquare == Sq(2, 2));
		Cs(1, 3).isquarestate = 7;	// from the south: north the wall, lower side taken, so the higher
		x.pcforcedmove(1, 1, Sq(2, 1));
		Until(() => x.startsquare == Sq(3, 3));
		Cs(2, 2).isquarestate = 2;
		Cs(2, 4).isquarestate = 7;
		x.pcforcedmove(1, 1, Sq(4, 3));	// all three blocked: no move
		Assert.Equal(0, x.go);
		x.pcforcedmove(1, 1, Sq(0, 0));	// from a square that is no neighbour: no move
		Assert.Equal(0, x.go);
		// Thirty frames let any walk finish. X still being on (3, 3) shows that neither call moved
		// it.
		combatscene.frames(30);
		Assert.Same(Sq(3, 3), x.startsquare);
		Build(new[,] { { 4, 2 }, { 0, 3 }, { 0, 5 }, { 5, 2 }, { 5, 5 }, { 3, 5 } });
		combatscene.opower.iattacktemplate = 1;
		combatscene.obooster.iattackturnspecial = 4;	// a push of a foe on the board's edge: the attack still ends
		Key(KeyCode.Space);
		ClickButton();
		ClickUnit(3);
		Until(() => turncombat.owhosturn == U(1));
		// X stays on its edge square (5, 2).
		Assert.Same(Sq(5, 2), Sm(3).startsquare);
	}

	[Fact]
	public void Templates_pick_squares_by_facing()
	{
		Build();
		attacktemplate t = Master.GetComponent<attacktemplate>();
		GameObject[] s = t.template(2, Sq(1, 1), Sq(1, 2));	// nn
		// Each slice starts with the target square, then its side squares, with null where the
		// template has no square.
		Assert.Equal(new[] { Sq(1, 2), Sq(2, 2), Sq(0, 2), null }, s[..4]);
		s = t.template(2, Sq(1, 1), Sq(2, 1));	// ee
		Assert.Equal(new[] { Sq(2, 1), Sq(2, 2), Sq(2, 0), null }, s[..4]);
		s = t.template(3, Sq(1, 1), Sq(2, 1));	// ee reaches two past the target
		Assert.Equal(new[] { Sq(2, 1), Sq(3, 1), Sq(4, 1), Sq(2, 2), Sq(2, 0), Sq(3, 2), Sq(3, 0), null, Sq(4, 2), Sq(4, 0) }, s[..10]);
		s = t.template(2, Sq(1, 1), Sq(2, 2));	// ne
		Assert.Equal(new[] { Sq(2, 2), Sq(2, 1), Sq(1, 2) }, s[..3]);
		Assert.Null(t.template(1, Sq(1, 1), Sq(3, 1)));
		// Template 0 around (3, 3) covers all nine squares of its 3x3.
		Assert.Equal(9, Array.FindAll(t.template(0, Sq(3, 3), Sq(3, 3)), o => o != null).Length);
		Assert.Single(Array.FindAll(t.template(5, Sq(1, 1), Sq(4, 4)), o => o != null));
	}

	[Fact]
	public void Target_syntax_decides_who_else_is_hit_and_boosters_4_to_6_override()
	{
		// A attacks a blast on X: Y (a foe) and B (an ally) are the other targets
		Build(new[,] { { 1, 1 }, { 3, 1 }, { 0, 5 }, { 3, 2 }, { 4, 2 }, { 3, 5 } });
		attackmodes am = Master.GetComponent<attackmodes>();
		attackpower p = combatscene.opower, b = combatscene.obooster;
		p.iattacktemplate = 0; p.iprimarydmg = 3; p.isecondarydmg = 2; p.ibane = 0; p.ibane2 = 0; p.iboon = 3;
		b.ibane = 0;
		attackmodes.oattackpower = p.gameObject;
		attackmodes.oattackbooster = b.gameObject;
		Func<int, int, string> run = (powersyntax, boostersyntax) =>
		{
			// Each run puts A, B and Y back to 10 hit points with no banes or boons. It also
			// clears battackunderway, which the run before left set.
			foreach (int u in new[] { 0, 1, 4 }) { Sheet(u).ihitpoints = 10; Sheet(u).removeallbanesnboons(); }
			p.itargetsyntax = powersyntax; b.itargetsyntax = boostersyntax;
			am.battackunderway = false;
			am.attackmode(2, Sq(3, 2));
			// The result gives Y's hit points, B's hit points and first slot, and A's first slot.
			// The secondary 2 takes 10 to 8, and the boon 3 shows up in a first slot.
			return "Y" + Sheet(4).ihitpoints + " B" + Sheet(1).ihitpoints + "/" + Sheet(1).ibanes[0] + " A" + Sheet(0).ibanes[0];
		};
		Assert.Equal("Y8 B8/0 A0", run(0, 0));	// everyone else
		Assert.Equal("Y8 B10/0 A0", run(1, 0));	// own side spared
		Assert.Equal("Y8 B10/3 A0", run(2, 0));	// own side gets the boon
		Assert.Equal("Y10 B10/0 A3", run(3, 0));	// the boon to the attacker only
		Assert.Equal("Y8 B8/0 A0", run(1, 4));	// booster 4 acts as 0
		Assert.Equal("Y8 B10/0 A0", run(0, 5));	// booster 5 acts as 1
		Assert.Equal("Y8 B10/3 A0", run(0, 6));	// booster 6 acts as 2
	}

	[Fact]
	public void Skeleport_lands_beside_the_target_or_nowhere()
	{
		Build(new[,] { { 1, 1 }, { 0, 3 }, { 0, 5 }, { 4, 1 }, { 5, 5 }, { 3, 5 } });
		specialcombatactions sa = Master.GetComponent<specialcombatactions>();
		// Every neighbour of X on (4, 1) gets a zone, so the first teleport finds nowhere to land
		// and A stays on (1, 1).
		foreach (GameObject sq in Cs(4, 1).adjacentsquares) sq.GetComponent<ClickSquare>().isquarezone = 1;
		sa.specialaction(12, 8, false, U(3), null);
		Assert.Same(Sq(1, 1), Sm(0).startsquare);
		Cs(3, 2).isquarezone = 0;
		sa.specialaction(12, 8, false, U(3), null);
		// Once (3, 2), X's north-west neighbour, is clear of its zone, A lands there and the
		// occupants of both squares are updated.
		Assert.Same(Sq(3, 2), Sm(0).startsquare);
		Assert.Same(U(0), Cs(3, 2).owhosonthis);
		Assert.Null(Cs(1, 1).owhosonthis);
		combatscene.frames(12);	// the teleport's cooldown
		sa.specialaction(12, 8, false, U(4), null);	// Y in the corner: the ring squares are passed over
		// For Y on (5, 5), (5, 4) is the first square on the board in the clockwise neighbour
		// order that starts from north.
		Assert.Same(Sq(5, 4), Sm(0).startsquare);
	}

	[Fact]
	public void Escape_in_the_move_phase_cancels_the_buttons_specials()
	{
		Build();
		combatscene.opower.iattackturnspecial = 2;	// shift move
		combatscene.opower.imove = 3;
		ClickButton();
		// A shift move with imove 3 sets the speed to 3. Escape restores the usual 5, clears
		// shifting and the lock, and stays in phase 1.
		Assert.Equal(3, Sheet(0).icurrentspeed);
		Assert.True(Squaremove.bisshifting);
		Key(KeyCode.Escape);
		Assert.Equal(5, Sheet(0).icurrentspeed);
		Assert.False(Squaremove.bisshifting);
		Assert.Null(Master.GetComponent<guimaster>().olockedinpower);
		Assert.Equal(1, turncombat.iturnphase);
	}

	[Fact]
	public void Bane_actions_fire_at_turn_start_and_end()
	{
		Scene.Reset();
		combatscene.build();
		GameObject[] banes = Master.GetComponent<attackmodes>().oattackbanes;
		banes[1].GetComponent<banedata>().ibanestats[0] = 9;	// immobilize
		banes[2].GetComponent<banedata>().ibanestats[0] = 7;	// holy light
		Sheet(0).sufferbane(1);
		Sheet(0).sufferbane(2);
		// The first frame opens A's turn and runs the start-of-turn actions of both banes.
		combatscene.frame();
		Assert.True(Sheet(0).bisimmob);
		Assert.Equal(0, Sheet(0).icurrentspeed);
		Assert.Equal(1, Sheet(0).iaccuracy);
		// Ending A's turn clears bane 2 from the second slot and records bane 1 as inflicted, with
		// a countdown of 2.
		Master.GetComponent<turncombat>().moveturn(6);
		Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, Sheet(0).ibanes);
		Assert.Same(banes[1], Sheet(0).oinflictedbanes[0, 0]);
		Assert.Equal(2, Sheet(0).iinflictedbanescountdown[0]);
	}

	[Fact]
	public void Phase_10_bane_actions_upgrade_drain_take_accuracy_and_end_challenges()
	{
		Build();
		specialcombatactions sa = Master.GetComponent<specialcombatactions>();
		GameObject[] banes = Master.GetComponent<attackmodes>().oattackbanes;
		banes[1].GetComponent<banedata>().iupgradedbanes[0] = 2;
		banes[1].GetComponent<banedata>().iupgradedbanes[1] = 1;
		sa.specialaction(13, 10, false, banes[1], null);	// lich servant: A suffers the upgraded bane
		Assert.Equal(new[] { 2, 0, 0, 0, 0, 0 }, Sheet(0).ibanes);
		sa.specialaction(14, 10, false, banes[1], U(3));	// energy drain: upgrade again and inflict on X
		Assert.Equal(new[] { 2, 2, 0, 0, 0, 0 }, Sheet(0).ibanes);
		Assert.Same(U(3), Sheet(0).oinflictedbanes[1, 0]);
		sa.specialaction(14, 10, true, banes[1], U(3));	// cancelled: the inflicted slot is freed
		Assert.Equal(0, Sheet(0).iinflictedbanescountdown[0]);
		sa.specialaction(16, 10, false, null, U(3));	// accuracy -1 on X, given back on a cancel
		Assert.Equal(-1, Sheet(3).iaccuracy);
		sa.specialaction(16, 10, true, null, U(3));
		Assert.Equal(0, Sheet(3).iaccuracy);
		Sheet(4).sufferbane(1);
		sa.specialaction(17, 10, false, banes[1], null);	// final challenge: child banes 2 and 1 leave every unit
		Assert.Equal(new int[6], Sheet(0).ibanes);
		Assert.Equal(new int[6], Sheet(4).ibanes);
	}
}
