// Merchant jobs (stock, open, tabs, AddItem) and the NGUI example scripts (EquipItems, ChatParticipant, CreateCSV), then their rules.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class MerchantTests
{
	/// <summary>
	/// Builds an item whose sprite name is its name plus "_icon", so a displayed sprite such as
	/// "axe_icon" traces back to the item called "axe".
	/// </summary>
	static NGUIItem Item(string name, ItemType type)
	{
		NGUIItem i = new NGUIItem();
		i.itemName = name; i.itemType = type; i.spriteName = name + "_icon";
		return i;
	}

	/// <summary>
	/// Makes a tagged child under parent and returns the UISprite added to it; the merchant's tab
	/// backgrounds and slots hold these sprites.
	/// </summary>
	static UISprite Child(GameObject parent, string name, string tag = "Untagged")
	{
		GameObject go = Scene.Obj(name, Vector3.zero, tag);
		go.transform.parent = parent.transform;
		return go.AddComponent<UISprite>();
	}

	// The shop as the editor wires it: inventory window, item database, merchant window (tab
	// backgrounds and slots named 0..n-1, made in reverse order), a trader with a collider at (3,0,0).
	static NGUIMerchantController Shop(int slots, params int[] stock)
	{
		// Starting from a fresh scene means FindGameObjectWithTag can only find this shop's
		// objects.
		Scene.Reset();
		GameObject inv = Scene.Obj("inventory", Vector3.zero, "Inventory");
		inv.AddComponent<NGUIInventory>().emptySlotName = "empty";
		// The inventory's only child starts inactive, so Shown(inventory) in the opening test
		// passes only if opening the shop activates it.
		Child(inv, "bag").gameObject.SetActive(false);
		// The tests read stock numbers as positions in this list (0 sword, 1 plate, 2 potion, 3
		// axe), so stock 0, 3 yields sword and axe.
		Scene.Obj("database", Vector3.zero, "ItemDatabase").AddComponent<NGUIItemDatabase>().items = new List<NGUIItem> {
			Item("sword", ItemType.weapon), Item("plate", ItemType.chest), Item("potion", ItemType.consumable), Item("axe", ItemType.weapon) };
		GameObject win = Scene.Obj("merchant", Vector3.zero, "Merchant");
		NGUIMerchant m = win.AddComponent<NGUIMerchant>();
		m.weaponsTabBackground = Child(win, "weap");
		m.armorsTabBackground = Child(win, "armor");
		m.miscellaneousTabBackground = Child(win, "misc");
		// Slots are created from n-1 down to 0, so child order is reversed; the rules test still
		// expects m.slots in 0..10 order, numerically rather than as strings, where "10" would
		// come before "2".
		for (int i = slots - 1; i >= 0; i--)
		{
			UISprite sprite = Child(win, i.ToString(), "MerchantSlot");
			sprite.gameObject.AddComponent<NGUIMerchantSlot>().sprite = sprite;
		}
		// The unit box at (3,0,0) is what the right click in Open hits, aimed at the trader's
		// position through the top-down camera.
		GameObject trader = Scene.Obj("trader", new Vector3(3, 0, 0));
		Scene.Box(trader, Vector3.one);
		NGUIMerchantController c = trader.AddComponent<NGUIMerchantController>();
		c.itemsToLoad = new List<int>(stock);
		return c;
	}

	static NGUIMerchant Open(NGUIMerchantController c)
	{
		// Open waits 30 frames first: after only 10 frames the tab lists are still null, so an
		// earlier click would find no stock.
		Host.Frames(30);
		Scene.Click(c.transform.position, 1);
		return GameObject.FindGameObjectWithTag("Merchant").GetComponent<NGUIMerchant>();
	}

	/// <summary>
	/// Empty places come out as "" here.
	/// </summary>
	static string[] Names(List<NGUIItem> items) { return items.ConvertAll(i => i.itemName).ToArray(); }
	/// <summary>
	/// Unfilled slots show the inventory's emptySlotName, "empty".
	/// </summary>
	static string[] Sprites(NGUIMerchant m) { return m.slots.ConvertAll(s => s.sprite.spriteName).ToArray(); }
	/// <summary>
	/// True only when every direct child is active; an object with no children counts as shown.
	/// </summary>
	static bool Shown(Component c) { foreach (Transform t in c.transform) if (!t.gameObject.activeSelf) return false; return true; }

	[Fact]
	public void stock_fills_the_tabs_with_copies_after_the_wait()
	{
		NGUIMerchantController c = Shop(3, 0, 1, 2, 3);
		Host.Frames(10);
		// After 10 frames nothing is loaded yet.
		Assert.Null(c.weapons);
		Host.Frames(20);
		// FindGameObjectWithTag finds only active objects, so this checks the slots are hidden
		// while the shop is closed.
		Assert.Null(GameObject.FindGameObjectWithTag("MerchantSlot"));
		// Each tab is padded with empty items up to the slot count, 3. Weapons keep stock order:
		// sword, then axe.
		Assert.Equal(new[] { "sword", "axe", "" }, Names(c.weapons));
		Assert.Equal(new[] { "plate", "", "" }, Names(c.armors));
		Assert.Equal(new[] { "potion", "", "" }, Names(c.miscellaneous));
		NGUIItem stored = GameObject.FindGameObjectWithTag("ItemDatabase").GetComponent<NGUIItemDatabase>().items[0];
		// The tab holds a different object from the database entry, yet its fields match, so
		// loading copies each item.
		Assert.NotSame(stored, c.weapons[0]);
		Assert.Equal(stored.spriteName, c.weapons[0].spriteName);
	}

	[Fact]
	public void right_click_on_the_trader_opens_weapons_and_the_inventory()
	{
		NGUIMerchantController c = Shop(3, 0, 3);
		NGUIMerchant m = Open(c);
		Assert.True(m.showMerchantWindow);
		Assert.True(Shown(m) && Shown(GameObject.FindGameObjectWithTag("Inventory").transform));
		// Only two weapons are stocked, so the third slot shows the empty sprite.
		Assert.Equal(new[] { "sword_icon", "axe_icon", "empty" }, Sprites(m));
		// The slot shares the tab's own item object; it does not make a further copy.
		Assert.Same(c.weapons[0], m.slots[0].item);
		// The open tab's background is white and the other tabs' are grey.
		Assert.Equal(Color.white, m.weaponsTabBackground.color);
		Assert.Equal(Color.grey, m.miscellaneousTabBackground.color);
	}

	[Fact]
	public void tabs_switch_and_close_or_escape_hide_the_window()
	{
		NGUIMerchant m = Open(Shop(3, 0, 1, 2));
		// SendMessage calls the method of that name on the window's components, the way a tab
		// button would.
		m.gameObject.SendMessage("Armor");
		Assert.Equal(new[] { "plate_icon", "empty", "empty" }, Sprites(m));
		Assert.Equal(Color.white, m.armorsTabBackground.color);
		Assert.Equal(Color.grey, m.weaponsTabBackground.color);
		m.gameObject.SendMessage("Misc");
		Assert.Equal("potion_icon", m.slots[0].sprite.spriteName);
		Assert.Equal(Color.white, m.miscellaneousTabBackground.color);
		m.gameObject.SendMessage("Close");
		Assert.False(m.transform.Find("0").gameObject.activeSelf);
		// After Close, a right click on the trader reopens the window. Escape below closes it
		// again and hides the tab backgrounds as well.
		Scene.Click(new Vector3(3, 0, 0), 1);
		m.gameObject.SendMessage("Weap");
		Assert.Equal("sword_icon", m.slots[0].sprite.spriteName);
		Scene.Key(KeyCode.Escape);
		Assert.False(m.showMerchantWindow || m.transform.Find("weap").gameObject.activeSelf);
	}

	[Fact]
	public void add_item_takes_the_first_free_place_and_no_second_consumable()
	{
		NGUIMerchantController c = Shop(3, 0, 2);
		NGUIMerchant m = Open(c);
		// The axe takes the first empty place, after the stocked sword, and the open weapons view
		// refreshes.
		m.AddItem(Item("axe", ItemType.weapon));
		Assert.Equal(new[] { "sword", "axe", "" }, Names(c.weapons));
		Assert.Equal(new[] { "sword_icon", "axe_icon", "empty" }, Sprites(m));
		// Adding armor also switches the view to the armor tab.
		m.AddItem(Item("plate", ItemType.chest));
		Assert.Equal(new[] { "plate", "", "" }, Names(c.armors));
		Assert.Equal(Color.white, m.armorsTabBackground.color);
		// Trace from misc [potion, "", ""]: a second potion is skipped, the first elixir fills
		// place 1, and the second elixir is skipped, because a consumable already in the tab is
		// not added again.
		m.AddItem(Item("potion", ItemType.consumable));
		m.AddItem(Item("elixir", ItemType.consumable));
		m.AddItem(Item("elixir", ItemType.consumable));
		Assert.Equal(new[] { "potion", "elixir", "" }, Names(c.miscellaneous));
		Assert.Equal(new[] { "potion_icon", "elixir_icon", "empty" }, Sprites(m));
	}

	[Fact]
	public void equip_items_equips_by_id_then_removes_itself()
	{
		Scene.Reset();
		InvDatabase db = Scene.Obj("db", Vector3.zero).AddComponent<InvDatabase>();
		InvBaseItem helm = new InvBaseItem();
		// The item has id 7, sits in the Body slot and has levels 3 to 5; id 99 below has no
		// database entry.
		helm.id = 7; helm.slot = InvBaseItem.Slot.Body; helm.minItemLevel = 3; helm.maxItemLevel = 5;
		db.items.Add(helm);
		GameObject hero = Scene.Obj("hero", Vector3.zero);
		EquipItems e = hero.AddComponent<EquipItems>();
		e.itemIDs = new[] { 7, 99 };
		// One frame both equips and logs; output is captured so the unknown-id message can be
		// checked.
		string log = Scene.Output(() => Host.Frame());
		// The equipped array is indexed by the Slot enum value.
		InvGameItem worn = hero.GetComponent<InvEquipment>().equipped[(int)InvBaseItem.Slot.Body];
		Assert.Same(helm, worn.baseItem);
		Assert.InRange((int)worn.quality, 0, 11);
		Assert.InRange(worn.itemLevel, 3, 5);
		Assert.Contains("Can't resolve the item ID of 99", log);
		// The component is gone only after another frame.
		Host.Frame();
		Assert.Null(hero.GetComponent<EquipItems>());
	}

	[Fact]
	public void chat_participant_follows_and_registers()
	{
		Scene.Reset();
		GameObject root = Scene.Obj("hud", Vector3.zero);
		// The HUD root is on layer 5, and the spawned label is expected to take the same layer.
		root.layer = 5;
		root.AddComponent<HUDRoot>();
		ChatManager chat = Scene.Obj("chat", Vector3.zero).AddComponent<ChatManager>();
		GameObject prefab = Host.Prefab(new GameObject("label"));
		Scene.Obj("text", Vector3.zero).transform.parent = prefab.transform;
		prefab.transform.Find("text").gameObject.AddComponent<HUDText>();
		ChatParticipant p = Scene.Obj("talker", new Vector3(4, 0, 2)).AddComponent<ChatParticipant>();
		p.prefab = prefab;
		Host.Frames(2);
		// The clone is parented under the HUD root and keeps Unity's "(Clone)" suffix.
		Transform label = root.transform.Find("label(Clone)");
		Assert.Equal(5, label.gameObject.layer);
		Assert.Equal(new Vector3(4, 0, 2), label.position);
		Assert.Same(label.GetComponentInChildren<HUDText>(), p.hudText);
		Assert.Same(p.transform, label.GetComponent<UIFollowTarget>().target);
		Assert.Contains(p, chat.participants);

		// With HUDRoot.go cleared, a new participant is expected to remove its own component.
		HUDRoot.go = null;
		ChatParticipant alone = Scene.Obj("alone", Vector3.zero).AddComponent<ChatParticipant>();
		Host.Frames(2);
		Assert.Null(alone.gameObject.GetComponent<ChatParticipant>());
	}

	/// <summary>
	/// Arguments come in name/content pairs, and an odd trailing entry is dropped by files.Length /
	/// 2. A unique temporary directory is made current so the relative output path lands there. The
	/// finally block restores the old directory and deletes the temporary one even when Execute
	/// fails.
	/// </summary>
	static string Csv(params string[] files)
	{
		string dir = Path.Combine(Path.GetTempPath(), "csv" + System.Guid.NewGuid().ToString("N")), cwd = Directory.GetCurrentDirectory();
		Directory.CreateDirectory(Path.Combine(dir, "Assets", "Resources"));
		try
		{
			Directory.SetCurrentDirectory(dir);
			Scene.Reset();
			CreateCSV csv = Scene.Obj("csv", Vector3.zero).AddComponent<CreateCSV>();
			csv.assets = new TextAsset[files.Length / 2];
			for (int i = 0; i < csv.assets.Length; i++) { csv.assets[i] = new TextAsset(files[2 * i + 1]); csv.assets[i].name = files[2 * i]; }
			csv.Execute();
			return File.ReadAllText("Assets/Resources/Localization.txt");
		}
		finally { Directory.SetCurrentDirectory(cwd); Directory.Delete(dir, true); }
	}

	[Fact]
	public void create_CSV_merges_the_languages_by_key()
	{
		// The header is KEY followed by the asset names in order. Rows follow the English key
		// order. French lines are matched by key whatever their order, and its comment line yields
		// no row.
		Assert.Equal("KEY,English,French\n\"Hi\",\"Hello\",\"Bonjour\"\n\"Bye\",\"Goodbye\",\"Au revoir\"\n",
			Csv("English", "Hi = Hello\nBye = Goodbye", "French", "// greetings\nBye = Au revoir\nHi = Bonjour"));
	}

	[Fact]
	public void Rules_slots_sort_numerically_and_full_tabs_skip()
	{
		// Twelve weapons are stocked into 11 slots: sword, axe, sword and so on. The first 11 fill
		// the tab, so place 10 holds a sword and the last axe is left out.
		NGUIMerchantController c = Shop(11, 0, 3, 0, 3, 0, 3, 0, 3, 0, 3, 0, 3);
		Host.Frames(30);
		// Slots are checked without opening the window, found by tag after loading.
		NGUIMerchant m = GameObject.FindGameObjectWithTag("Merchant").GetComponent<NGUIMerchant>();
		Assert.Equal(new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" }, m.slots.ConvertAll(s => s.name).ToArray());
		Assert.Equal("sword", c.weapons[10].itemName);
		m = Open(c);
		// The weapons tab is full, so the mace finds no free place.
		m.AddItem(Item("mace", ItemType.weapon));
		Assert.DoesNotContain("mace", Names(c.weapons));
	}

	[Fact]
	public void Rules_CSV_falls_back_to_the_key_and_escapes_newlines_and_quotes()
	{
		// French "Hi =" has an empty value and French has no Multi, so both fall back to the key.
		// The escaped backslash-n stays literal in the output. Quotes are doubled, and the key Say
		// "hi", present only in French, still gets a row whose English column falls back to the
		// key.
		string csv = Csv("English", "Hi = Hello\nMulti = one\\ntwo", "French", "Hi =\nSay \"hi\" = Dis \"salut\"");
		Assert.Contains("\"Hi\",\"Hello\",\"Hi\"\n", csv);
		Assert.Contains("\"Multi\",\"one\\ntwo\",\"Multi\"\n", csv);
		Assert.Contains("\"Say \"\"hi\"\"\",\"Say \"\"hi\"\"\",\"Dis \"\"salut\"\"\"\n", csv);
	}
}
