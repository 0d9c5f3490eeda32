// The combat scene built in code, as the editor scene would hold it (the example and the tests use it):
// a 6x6 board of squares with one wall, ringed by GridNull, six units (three of each side), the
// combat controller with one power and one booster, the UI camera with a command button and labels.
// It also does the host's part the engine would: frame() runs a frame and then moves walking bodies,
// as root motion would (the stand-in Animator applies none).
using UnityEngine;

public static class combatscene
{
	public const int isize = 6;
	public const int iuilayer = 5;
	public static GameObject omaster, oboard, owall, ouicamera, obutton, opclabel, otargetlabel;
	public static GameObject[,] osquares = new GameObject[isize, isize];	// by x step, z step
	public static GameObject[] ounits = new GameObject[6];
	public static attackpower opower, obooster;
	// squares (x step, z step) of A, B, C (one side) and X, Y, Z (the other); the wall's square
	public static readonly int[,] idefaultplaces = { { 1, 1 }, { 0, 3 }, { 0, 5 }, { 5, 3 }, { 5, 5 }, { 3, 5 } };
	public static readonly int[] iwallplace = { 2, 3 };

	public static Vector3 spot(int ix, int iz) { return new Vector3(-5 + 2 * ix, 0, -5 + 2 * iz); }

	// Main camera 20 up looking straight down (screen right = +x, up = +z), as the tests' Scene.Reset makes it.
	public static void maincamera()
	{
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 20, 0);
		cam.transform.rotation = Quaternion.LookRotation(-Vector3.up, Vector3.forward);
		cam.AddComponent<Camera>();
	}

	static GameObject obj(string sname, Vector3 pos, Transform parent, string stag = "Untagged")
	{
		GameObject go = new GameObject(sname) { tag = stag };
		if (parent != null) go.transform.parent = parent;
		go.transform.position = pos;
		return go;
	}

	static BoxCollider box(GameObject go, Vector3 size, bool btrigger = false)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = btrigger;
		return b;
	}

	static AudioClip clip(string sname, float flength) { return new AudioClip { name = sname, length = flength }; }

	static attackpower power(string sname, Transform parent)
	{
		attackpower p = obj(sname, Vector3.zero, parent).AddComponent<attackpower>();
		return p;
	}

	// Builds the scene inactive, wires it, then activates it (Awake runs then, as at scene load).
	public static void build(int[,] iplaces = null)
	{
		iplaces = iplaces ?? idefaultplaces;
		// the game's statics as a fresh run has them
		turncombat.bincombat = true; turncombat.ispecialactions = 0; turncombat.ispecialactionsprep = 0;
		Squaremove.bisshifting = false; guimaster.bisovergui = false; attackmodes.oattackpower = null; attackmodes.oattackbooster = null;
		clickmovemodes.ilastspecialattack = 0; clickmovemodes.ilastspecialbooster = 0;

		// UI camera far off the board, with its labels, menus and command button
		ouicamera = obj("UI Camera", new Vector3(1000, 20, 0), null);
		ouicamera.layer = iuilayer;
		ouicamera.transform.rotation = Quaternion.LookRotation(-Vector3.up, Vector3.forward);
		ouicamera.SetActive(false);
		ouicamera.AddComponent<Camera>();
		ouicamera.AddComponent<UICamera>();
		opclabel = obj("pclabel", new Vector3(1000, 0, 9), ouicamera.transform);
		opclabel.AddComponent<UILabel>();
		otargetlabel = obj("targetlabel", new Vector3(1000, 0, 8), ouicamera.transform);
		otargetlabel.AddComponent<UILabel>();
		GameObject omenu = obj("menu", new Vector3(1000, 0, 0), ouicamera.transform);
		GameObject oaltmenu = obj("altmenu", new Vector3(1000, 0, 0), ouicamera.transform);
		oaltmenu.SetActive(false);
		obutton = obj("attack", new Vector3(1012, 0, -9), omenu.transform);
		obutton.layer = iuilayer;
		box(obutton, new Vector3(3, 0.2f, 2));
		GameObject ohud = obj("unithud", Vector3.zero, null);
		ohud.layer = iuilayer;
		ohud.AddComponent<UnitHUD>();
		obj("label", Vector3.zero, ohud.transform).AddComponent<UILabel>();
		Host.Prefab(ohud);

		// combat controller with its power, booster, banes and routine
		omaster = obj("combat", Vector3.zero, null);
		omaster.SetActive(false);
		pcstate pcscript = omaster.AddComponent<pcstate>();
		omaster.AddComponent<turncombat>();
		guimaster guiscript = omaster.AddComponent<guimaster>();
		attackmodes attackscript = omaster.AddComponent<attackmodes>();
		omaster.AddComponent<attacktemplate>();
		omaster.AddComponent<specialcombatactions>();
		guiscript.opclabel = opclabel; guiscript.otargetlabel = otargetlabel;
		guiscript.omenu = omenu; guiscript.oaltmenu = oaltmenu;
		opower = power("Strike", omaster.transform);
		opower.iattacktemplate = 5; opower.iprimarydmg = 3; opower.ibane = 1; opower.iroutine = 1;
		obooster = power("Focus", omaster.transform);
		obooster.ibane = 2;
		attackscript.oattackpowers[1] = opower.gameObject;
		attackscript.oattackboosters[1] = obooster.gameObject;
		attackscript.oattackbanes[1] = obj("Weakened", Vector3.zero, omaster.transform);
		attackscript.oattackbanes[1].AddComponent<banedata>();
		attackscript.oattackbanes[2] = obj("Dazed", Vector3.zero, omaster.transform);
		attackscript.oattackbanes[2].AddComponent<banedata>();
		attackroutine routine = obj("swing", Vector3.zero, omaster.transform).AddComponent<attackroutine>();
		routine.aattackbase = clip("swoosh", 1f);
		attackscript.oattackroutines[1] = routine.gameObject;
		clickmovemodes buttonscript = obutton.AddComponent<clickmovemodes>();
		buttonscript.omaster = omaster; buttonscript.ipower = 1; buttonscript.ibooster = 1;

		// board: the corner square (0,0) is the first child square, so gridcontrol starts its walks there
		oboard = obj("board", Vector3.zero, null);
		oboard.SetActive(false);
		oboard.AddComponent<gridcontrol>();
		for (int ix = -1; ix <= isize; ix++)
		{
			for (int iz = -1; iz <= isize; iz++)
			{
				bool bring = ix < 0 || iz < 0 || ix == isize || iz == isize;
				bool biswall = ix == iwallplace[0] && iz == iwallplace[1];
				GameObject osquare = obj((bring ? "null " : biswall ? "wall " : "square ") + ix + "," + iz, spot(ix, iz), oboard.transform,
					bring ? "GridNull" : biswall ? "GridWall" : "Grid");
				box(osquare, new Vector3(1.8f, 0.1f, 1.8f));
				if (bring)
				{
					osquare.AddComponent<Renderer>();
					osquare.AddComponent<gridnull>();
				}
				else if (biswall)
				{
					owall = osquare;
					osquare.AddComponent<gridwall>();
				}
				else
				{
					osquare.AddComponent<Renderer>();
					ClickSquare clsq = osquare.AddComponent<ClickSquare>();
					clsq.omaster = omaster;
					// the trigger a walking body enters; raycasts ignore its layer
					GameObject otrigger = obj("enter", spot(ix, iz), osquare.transform);
					otrigger.layer = 2;
					box(otrigger, new Vector3(0.4f, 1f, 0.4f), true);
					osquares[ix, iz] = osquare;
				}
			}
		}

		// six units: the first three one side, the others the foes
		string[] snames = { "A", "B", "C", "X", "Y", "Z" };
		for (int u = 0; u < 6; u++)
		{
			Vector3 vpos = spot(iplaces[u, 0], iplaces[u, 1]);
			vpos.y = 0.1f;
			GameObject ounit = obj(snames[u], vpos, null);
			ounit.SetActive(false);
			Squaremove sqm = ounit.AddComponent<Squaremove>();
			sqm.omaster = omaster;
			sqm.bispcally = u < 3;
			sqm.omybox = obj(snames[u] + " box", new Vector3(1000, 0, 6 - u), ouicamera.transform);
			sqm.omybox.AddComponent<UIToggle>();
			CapsuleCollider capsule = ounit.GetComponent<CapsuleCollider>();
			capsule.center = new Vector3(0, 1, 0); capsule.radius = 0.3f; capsule.height = 2f;
			ounit.AddComponent<AudioSource>();
			charactersheet sheet = ounit.AddComponent<charactersheet>();
			sheet.aattackcry = clip("cry", 0.5f); sheet.ahitimpact = clip("thud", 0.3f); sheet.ahitcry = clip("ouch", 0.5f);
			ounit.AddComponent<AddUnitHUD>().prefab = ohud;
			ounits[u] = ounit;
		}
		pcscript.pcarray = ounits;

		ouicamera.SetActive(true);
		oboard.SetActive(true);
		omaster.SetActive(true);
		foreach (GameObject ounit in ounits) ounit.SetActive(true);
	}

	// One frame, then the host moves every walking body one step along its facing (back for "BackDist").
	public static void frame()
	{
		Host.Frame();
		foreach (GameObject ounit in ounits)
		{
			Animator anim = ounit.GetComponent<Animator>();
			Transform t = ounit.transform;
			if (anim.GetFloat("Dist") > 0.1f) t.position = t.position + t.rotation * Vector3.forward * 0.1f;
			else if (anim.GetFloat("BackDist") > 0.1f) t.position = t.position - t.rotation * Vector3.forward * 0.1f;
		}
	}

	public static void frames(int n) { for (int i = 0; i < n; i++) frame(); }
}
