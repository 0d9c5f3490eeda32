/*
 * Holds one merchant's stock, built once from item database ids, and loads it into the shared
 * merchant window when the player right-clicks this object. Start waits, finds the inventory, the
 * merchant window and the database by tag, makes three lists with one blank entry per merchant
 * slot, then sorts each id into the weapons, armors or miscellaneous list. Update hands those
 * lists to the window by reference, shows the weapons tab and opens both the window and the
 * inventory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections;

public class NGUIMerchantController : MonoBehaviour
{
    /// <summary>
    /// Item database ids, each placed, in this order, into the first free entry of the list
    /// matching its type.
    /// </summary>
    public List<int> itemsToLoad;

    NGUIInventory inventory;
    NGUIMerchant merchant;
    [HideInInspector]
    public List<NGUIItem> weapons;
	[HideInInspector]
	public List<NGUIItem> armors;
    [HideInInspector]
    public List<NGUIItem> miscellaneous;
    NGUIItemDatabase database;

    IEnumerator Start()
    {                
        // The lists are sized from merchant.slots, which the merchant's own Start fills, so the
        // lookups run after this delay instead of on the first frame.
        yield return new WaitForSeconds(0.5f);
		inventory = GameObject.FindGameObjectWithTag("Inventory").GetComponent<NGUIInventory>();
		merchant = GameObject.FindGameObjectWithTag("Merchant").GetComponent<NGUIMerchant>();
		database = GameObject.FindGameObjectWithTag("ItemDatabase").GetComponent<NGUIItemDatabase>();
        // Each list gets one blank-named entry per slot, matching the index-for-index mapping the
        // window uses when it draws.
        weapons = new List<NGUIItem>();
        for (int i = 0; i < merchant.slots.Count; i++)
        {
            NGUIItem temp = new NGUIItem();
            temp.itemName = string.Empty;
            weapons.Add(temp);
        }
        armors = new List<NGUIItem>();
        for (int i = 0; i < merchant.slots.Count; i++)
        {
            NGUIItem temp = new NGUIItem();
            temp.itemName = string.Empty;
            armors.Add(temp);
        }
        miscellaneous = new List<NGUIItem>();
        for (int i = 0; i < merchant.slots.Count; i++)
        {
            NGUIItem temp = new NGUIItem();
            temp.itemName = string.Empty;
            miscellaneous.Add(temp);
        }

        // Weapons fill the weapons list, any type other than consumable fills armors, and
        // consumables fill miscellaneous. An id that finds no free entry is skipped: with 4 slots
        // and 5 weapon ids, the fifth is not stocked.
        for (int i = 0; i < itemsToLoad.Count; i++)
        {
            if (database.FindItem(itemsToLoad[i]).itemType == ItemType.weapon)
            {
                for (int j = 0; j < weapons.Count; j++)
                {
                    if (weapons[j].itemName == string.Empty)
                    {
                        // Stock entries come from NGUIInventory.DeepCopy of the database item
                        // rather than from the database object itself.
                        weapons[j] = NGUIInventory.DeepCopy(database.FindItem(itemsToLoad[i]));
                        break;
                    }
                }
            }
            else if (database.FindItem(itemsToLoad[i]).itemType != ItemType.consumable)
            {
                for (int j = 0; j < armors.Count; j++)
                {
                    if (armors[j].itemName == string.Empty)
                    {
                        armors[j] = NGUIInventory.DeepCopy(database.FindItem(itemsToLoad[i]));
                        break;
                    }
                }
            }
            else if (database.FindItem(itemsToLoad[i]).itemType == ItemType.consumable)
            {
                for (int j = 0; j < miscellaneous.Count; j++)
                {
                    if (miscellaneous[j].itemName == string.Empty)
                    {
                        miscellaneous[j] = NGUIInventory.DeepCopy(database.FindItem(itemsToLoad[i]));
                        break;
                    }
                }
            }
        }
        yield return new WaitForEndOfFrame();
    }

    void Update()
    {
        {
            // The ray is cast every frame, whether or not a button is pressed.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                // Mouse button 1 is the right button. The click only counts when the ray's first
                // hit is named like this object, so any other object with the same name also opens
                // this stock. It is ignored until the delayed Start has found the merchant.
                if (Input.GetMouseButtonDown(1) && merchant)
                {
                    if(hit.transform.name == gameObject.name)
                    {
                        // The window receives this controller's own lists, so items added through
                        // the window stay in this merchant's stock the next time it opens.
                        merchant.weapons = weapons;
                        merchant.armors = armors;
                        merchant.miscellaneous = miscellaneous;
                        // These steps repeat what Weap does, so the window always opens on the
                        // weapons tab.
                        merchant.selectedTabItems = merchant.weapons;
                        merchant.weaponsTabBackground.color = Color.white;
                        merchant.armorsTabBackground.color =Color.grey;
                        merchant.miscellaneousTabBackground.color = Color.grey;
                        merchant.showMerchantWindow = true;

                        for (int j = 0; j < merchant.slots.Count; j++)
                        {
                            merchant.slots[j].item = new NGUIItem();
                            merchant.slots[j].item.itemName = string.Empty;
                            merchant.slots[j].sprite.spriteName = inventory.emptySlotName;
                        }
                        for (int j = 0; j < merchant.selectedTabItems.Count; j++)
                        {
                            if (merchant.selectedTabItems[j].itemName != string.Empty)
                            {
                                merchant.slots[j].item = merchant.selectedTabItems[j];
                                merchant.slots[j].sprite.spriteName = merchant.selectedTabItems[j].spriteName;
                            }
                            else
                            {
                                merchant.slots[j].sprite.spriteName = inventory.emptySlotName;
                            }
                        }
                        // The children of both the merchant window and the inventory are
                        // activated, so both show at once.
                        foreach (Transform trans in merchant.transform)
                        {
                            trans.gameObject.SetActive(true);
                        }

						foreach (Transform trans in inventory.transform)
						{
							trans.gameObject.SetActive(true);
						}

                    }
                }
            }
        }
    }
}
