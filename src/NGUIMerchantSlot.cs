using UnityEngine;

/// <summary>
/// One slot of the merchant window (tag MerchantSlot, named 0, 1, 2...): the item it holds and the
/// sprite that shows it.
/// </summary>
public class NGUIMerchantSlot : MonoBehaviour
{
    public NGUIItem item = new NGUIItem();
    public UISprite sprite;
}
