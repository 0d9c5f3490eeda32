/*
 * Runs a three-tab merchant window whose stock lists are handed in from outside, mirroring the
 * selected list into a fixed, ordered set of slot objects. Start gathers and orders the slots,
 * then hides the window's children. Weap, Armor and Misc each point selectedTabItems at one list,
 * highlight its tab and redraw every slot from that list by index. AddItem switches to the tab
 * that matches the item's type, writes the item into that list and redraws. Lists are read by
 * position, so no list may hold more entries than there are slots.
 */
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine;
using System.Collections;

public class NGUIMerchant : MonoBehaviour
{
    [HideInInspector]
    public List<NGUIItem> selectedTabItems;
    [HideInInspector]
    public List<NGUIItem> weapons;
    [HideInInspector]
    public List<NGUIItem> armors;
    [HideInInspector]
    public List<NGUIItem> miscellaneous;
    [HideInInspector]
    public List<NGUIMerchantSlot> slots;
    
    NGUIInventory inventory;
    [HideInInspector]
    public bool showMerchantWindow;

    NGUIItemDatabase database;
    public UISprite weaponsTabBackground;
    public UISprite armorsTabBackground;
    public UISprite miscellaneousTabBackground;

    /// <summary>
    /// Orders slots by their object names read as integers, so every slot name must parse as a
    /// number. For names "2" and "10" the result is 2 - 10 = -8, which puts "2" first, where a text
    /// sort would put "10" first.
    /// </summary>
    private static int CompareListByName(NGUIMerchantSlot i1, NGUIMerchantSlot i2)
    {
        return int.Parse(i1.transform.name) - int.Parse(i2.transform.name);
    }

    IEnumerator Start()
    {
        weaponsTabBackground.color = Color.grey;
        armorsTabBackground.color = Color.grey;
        miscellaneousTabBackground.color = Color.grey;
        inventory = GameObject.FindGameObjectWithTag("Inventory").GetComponent<NGUIInventory>();
        GameObject[] tempSlots = GameObject.FindGameObjectsWithTag("MerchantSlot");
        slots = new List<NGUIMerchantSlot>();
        for (int i = 0; i < tempSlots.Length; i++)
        {
            // A blank item name is the marker the rest of this code treats as an empty place.
            tempSlots[i].GetComponent<NGUIMerchantSlot>().item.itemName = string.Empty;
            slots.Add(tempSlots[i].GetComponent<NGUIMerchantSlot>());
        }
        // A slot's position in this sorted list is the stock index it shows, so this order decides
        // which item appears in which slot.
        slots.Sort(CompareListByName);
        yield return new WaitForEndOfFrame();

        // FindGameObjectsWithTag returns only active objects, so the children are hidden after the
        // slots have been collected.
        foreach (Transform trans in this.transform)
        {
            trans.gameObject.SetActive(false);
        }
        
    }

    void Update()
    {
        // Escape hides the window but leaves the loaded lists and the selected tab as they are.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            foreach (Transform trans in this.transform)
            {
                trans.gameObject.SetActive(false);
                showMerchantWindow = false;
            }
        }
    }

    /// <summary>
    /// Weapons go to the weapons tab, consumables to the miscellaneous tab and every other type to
    /// armors; the item is stored by reference. Switching tabs first makes selectedTabItems the
    /// same list that is written below, so its Count bounds each loop.
    /// </summary>
    public void AddItem(NGUIItem item)
    {
        if (item.itemType == ItemType.weapon)
        {
            Weap();
            for (int i = 0; i < selectedTabItems.Count; i++)
            {
                if (weapons[i].itemName == string.Empty)
                {
                    weapons[i] = item;
                    break;
                }
            }
        }

        else if (item.itemType == ItemType.consumable)
        {
            Misc();
            // A consumable is added only if no entry already has its name; the empty-entry search
            // runs once, when the index reaches the last entry without a match. With entries
            // ["Potion", "", ""], adding "Potion" breaks at i = 0 and nothing changes.
            for (int i = 0; i < selectedTabItems.Count; i++)
            {
                if (item.itemName == miscellaneous[i].itemName)
                {
                    break;
                }
                else if (i == miscellaneous.Count - 1)
                {
                    for (int j = 0; j < miscellaneous.Count; j++)
                    {
                        if (miscellaneous[j].itemName == string.Empty)
                        {
                            miscellaneous[j] = item;
                            break;
                        }
                    }
                }
            }           
        }

        else
        {
            Armor();
            for (int i = 0; i < selectedTabItems.Count; i++)
            {
                if (armors[i].itemName == string.Empty)
                {
                    armors[i] = item;
                    break;
                }
            }
        }

        // Redraws after the insert: every slot is blanked, then filled from the current tab list
        // by index.
        for (int i = 0; i < slots.Count; i++)
        {
            slots[i].item = new NGUIItem();
            slots[i].item.itemName = string.Empty;
            slots[i].sprite.spriteName = inventory.emptySlotName;
        }
        for (int i = 0; i < selectedTabItems.Count; i++)
        {
            if (selectedTabItems[i].itemName != string.Empty)
            {
                slots[i].item = selectedTabItems[i];
                slots[i].sprite.spriteName = selectedTabItems[i].spriteName;
            }
            else
            {
                slots[i].sprite.spriteName = inventory.emptySlotName;
            }
        }
    }

	public void Close(){
		foreach(Transform trans in this.transform){
			trans.gameObject.SetActive(false);
		}
	}

    public void Weap()
    {
        // Assigns the list itself, so later writes through selectedTabItems change weapons as
        // well.
        selectedTabItems = weapons;
        weaponsTabBackground.color = Color.white;
        armorsTabBackground.color = Color.grey;
        miscellaneousTabBackground.color = Color.grey;

        // Fresh blank items are set first so that slots past the list's length don't keep items
        // from the previous tab.
        for (int i = 0; i < slots.Count; i++)
        {
            slots[i].item = new NGUIItem();
            slots[i].item.itemName = string.Empty;
            slots[i].sprite.spriteName = inventory.emptySlotName;
        }

        // Entry i goes to slot i; an empty entry leaves that slot showing the empty sprite.
        for (int i = 0; i < weapons.Count; i++)
        {
            if (weapons[i].itemName != string.Empty)
            {
                slots[i].item = weapons[i];
                slots[i].sprite.spriteName = weapons[i].spriteName;
            }
            else
            {
                slots[i].sprite.spriteName = inventory.emptySlotName;
            }
        }
    }

    public void Armor()
    {
        // Same steps as Weap, fed from the armors list.
        selectedTabItems = armors;
        weaponsTabBackground.color = Color.grey;
        armorsTabBackground.color = Color.white;
        miscellaneousTabBackground.color = Color.grey;
        
        for (int i = 0; i < slots.Count; i++)
        {
            slots[i].item = new NGUIItem();
            slots[i].item.itemName = string.Empty;
            slots[i].sprite.spriteName = inventory.emptySlotName;
        }

        for (int i = 0; i < armors.Count; i++)
        {
            if (armors[i].itemName != string.Empty)
            {
                slots[i].item = armors[i];
                slots[i].sprite.spriteName = armors[i].spriteName;
            }
            else
            {
                slots[i].sprite.spriteName = inventory.emptySlotName;
            }
        }
    }

    public void Misc()
    {
        // Same steps as Weap, fed from the miscellaneous list.
        selectedTabItems = miscellaneous;
        weaponsTabBackground.color = Color.grey;
        armorsTabBackground.color = Color.grey;
        miscellaneousTabBackground.color = Color.white;

        for (int i = 0; i < slots.Count; i++)
        {
            slots[i].item = new NGUIItem();
            slots[i].item.itemName = string.Empty;
            slots[i].sprite.spriteName = inventory.emptySlotName;
        }

        for (int i = 0; i < miscellaneous.Count; i++)
        {
            if (miscellaneous[i].itemName != string.Empty)
            {
                slots[i].item = miscellaneous[i];
                slots[i].sprite.spriteName = miscellaneous[i].spriteName;
            }
            else
            {
                slots[i].sprite.spriteName = inventory.emptySlotName;
            }
        }
    }
}
