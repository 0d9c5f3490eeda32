using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every item of the game (tag ItemDatabase). An item's id is its place in the list.
/// </summary>
public class NGUIItemDatabase : MonoBehaviour
{
    public List<NGUIItem> items;

    public NGUIItem FindItem(int id)
    {
        return items[id];
    }
}
