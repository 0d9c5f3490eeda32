using UnityEngine;

/// <summary>
/// The player's inventory (tag Inventory). Its children are the inventory window.
/// </summary>
public class NGUIInventory : MonoBehaviour
{
    public string emptySlotName;

    // A new item with the same values, so changes to the copy do not touch the original.
    public static NGUIItem DeepCopy(NGUIItem item)
    {
        NGUIItem copy = new NGUIItem();
        copy.itemName = item.itemName;
        copy.itemType = item.itemType;
        copy.spriteName = item.spriteName;
        return copy;
    }
}
