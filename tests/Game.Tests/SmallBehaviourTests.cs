// The small behaviours, each through its own component on objects built in code, in one grouped test.
using System;
using UnityEngine;
using Xunit;

public class SmallBehaviourTests
{
	/// <summary>
	/// The unit box lets clicks aimed through the camera at the position hit the object.
	/// </summary>
	static GameObject Button(string name, float x, float z)
	{
		GameObject go = Scene.Obj(name, new Vector3(x, 0, z));
		Scene.Box(go, Vector3.one);
		return go;
	}

	[Fact]
	public void Small_behaviours_do_their_one_thing()
	{
		Scene.Reset();
		Camera.main.gameObject.AddComponent<UICamera>();
		Light lamp = Scene.Obj("lamp", new Vector3(1, 0, 9)).AddComponent<Light>();
		lamp.gameObject.AddComponent<LightFlicker>();
		Rotate spin = Scene.Obj("spinner", Vector3.zero).AddComponent<Rotate>();
		spin.axis = Vector3.up; spin.rate = 90;
		AudioSource radio = Scene.Obj("radio", Vector3.zero).AddComponent<AudioSource>();
		randommusic music = radio.gameObject.AddComponent<randommusic>();
		// The radio is filled with ten named clips; the test later expects the clip that played to
		// be one of indexes 1 to 9.
		for (int i = 0; i < 10; i++) { music.asongs[i] = new AudioClip(); music.asongs[i].name = "song" + i; }
		// The object is named Fire and renamed before firecreed runs, yet the log must still say
		// Fire.
		creeddata creed = Scene.Obj("Fire", Vector3.zero).AddComponent<creeddata>();
		testlabelchange change = Scene.Obj("changer", Vector3.zero).AddComponent<testlabelchange>();
		change.olabel = Scene.Obj("label", Vector3.zero);
		UILabel label = change.olabel.AddComponent<UILabel>();
		clickcommands commands = Scene.Obj("commands", Vector3.zero).AddComponent<clickcommands>();
		commands.gameObject.AddComponent<whoisactive>();
		whatstate state = Scene.Obj("state", Vector3.zero).AddComponent<whatstate>();
		GameObject[] buttons = { Button("c1", -6, 6), Button("c2", -3, 6), Button("c3", 0, 6) };
		foreach (GameObject b in buttons) b.AddComponent<clickboop>().target = commands.gameObject;
		commands.c1 = buttons[0]; commands.c2 = buttons[1]; commands.c3 = buttons[2];
		commands.label1 = Scene.Obj("l1", Vector3.zero); commands.label2 = Scene.Obj("l2", Vector3.zero);
		commands.label3 = Scene.Obj("l3", Vector3.zero); commands.changebg = Scene.Obj("bg", Vector3.zero);
		// The background starts inactive; clicking c2 must activate it and leave only label2
		// active.
		commands.changebg.SetActive(false);
		sendinfobox info = Button("info", 3, 6).AddComponent<sendinfobox>();
		info.buttonvalue = 2; info.barry = "!"; info.otarget = Scene.Obj("getinfo", Vector3.zero);
		info.otarget.AddComponent<getinfo>();
		GameObject quit = Button("quit", 6, 6);
		quit.AddComponent<quitdemo>();
		GameObject once = Button("once", 6, -6);
		once.AddComponent<testdisablescript>();
		// Both objects share x and z, with high raised to y 2 and tagged Finish; Mouse4 pressed
		// over that point must turn both green and log Finish.
		GameObject low = Button("low", -6, -6), high = Button("high", -6, -6);
		high.transform.position = new Vector3(-6, 2, -6); high.tag = "Finish";
		low.AddComponent<Renderer>(); high.AddComponent<Renderer>();
		low.AddComponent<cameraclick>();
		// This trigger box sits where body is moved at the end, and moo must then be logged.
		Scene.Box(Scene.Obj("pool", new Vector3(0, 0, -6)), Vector3.one, true).gameObject.AddComponent<triggermoo>();
		GameObject body = Button("body", 3, -6);
		body.AddComponent<Rigidbody>();

		// The limits start at 9 and 0 so the first intensity sample replaces both.
		float least = 9, most = 0;
		bool over = false;
		Vector3 facing = Vector3.zero;
		string log = Scene.Output(() =>
		{
			// These objects are made inside the capture so their startup logs are recorded.
			GameObject gui = Scene.Obj("gui", Vector3.zero);
			gui.layer = 8;
			gui.AddComponent<checklayer>();
			Scene.Obj("constants", Vector3.zero).AddComponent<testconstants2>();
			// Over 50 frames the lamp intensity must stay within 1.5 to 1.85 and must change.
			for (int i = 0; i < 50; i++) { Host.Frame(); least = Math.Min(least, lamp.intensity); most = Math.Max(most, lamp.intensity); }
			facing = spin.transform.forward;
			creed.name = "renamed";
			creed.firecreed();
			Scene.Key(KeyCode.Escape);
			Scene.Click(buttons[1].transform.position);
			state.SendMessage("Clickdone", 3);
			Scene.Click(info.transform.position);
			Scene.Hover(quit.transform.position);
			// bisOver is read while hovering, before the click; afterwards it must be false.
			over = walkmaster.bisOver;
			Scene.Click(quit.transform.position);
			Scene.Click(once.transform.position);
			Host.mousePosition = Scene.ScreenOf(new Vector3(-6, 0, -6));
			Host.KeyDown(KeyCode.Mouse4);
			Host.Frame();
			body.transform.position = new Vector3(0, 0, -6);
			// A second frame after the move lets the trigger entry run.
			Host.Frame();
		});

		Assert.InRange(least, 1.5f, 1.85f); Assert.InRange(most, 1.5f, 1.85f); Assert.True(most > least);
		Assert.True(Vector3.Distance(new Vector3(1, 0, 0), facing) < 1e-3f);
		int song = Array.IndexOf(music.asongs, radio.lastplayed);
		Assert.InRange(song, 1, 9);
		Assert.Same(radio.clip, radio.lastplayed);
		Assert.Contains("gui Camera layer initialized on layer: 8", log);
		Assert.Contains(testconstants1.booyah, log);
		Assert.Contains("FIRING RIGHT FWEAKING NAOWWW Fire", log);
		Assert.Equal("BOOYAH", label.text);
		Assert.True(commands.changebg.activeSelf && commands.label2.activeSelf);
		Assert.False(commands.label1.activeSelf || commands.label3.activeSelf);
		Assert.Same(buttons[1], whoisactive.owhosactive);
		Assert.Contains("button clicked2", log);
		Assert.Equal(3, whatstate.iwhatstate);
		Assert.Contains("two!", log);
		Assert.True(over && Application.isQuitting);
		Assert.False(walkmaster.bisOver);
		Assert.False(once.collider.enabled);
		Assert.Equal(Color.green, low.renderer.material.color);
		Assert.Equal(Color.green, high.renderer.material.color);
		Assert.Contains("Finish", log);
		Assert.Contains("moo! the trigger as been entered!!", log);

		banedata bane = Scene.Obj("bane", Vector3.zero).AddComponent<banedata>();
		bane.tbanepic = new Texture();
		Assert.Same(bane.tbanepic, bane.banegui());
		attackpower power = Scene.Obj("Cleave", Vector3.zero).AddComponent<attackpower>();
		power.sshortdesc = "hits two"; power.sflavquote = "chop";
		string[] words = power.sattackwords();
		Assert.Equal(new[] { "Cleave", "hits two", "chop" }, words);
		// Calling sattackwords again returns the same array object as the first call.
		Assert.Same(words, power.sattackwords());
	}
}
