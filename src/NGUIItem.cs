using System;

/// <summary>
/// One item of the merchant package: what a slot shows and which tab it belongs to.
/// </summary>
[Serializable]
public class NGUIItem
{
    public string itemName;
    public ItemType itemType;
    public string spriteName;
}
