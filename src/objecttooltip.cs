using UnityEngine;

/// <summary>
/// On the HUD prefab adddialoguehud builds; dialoguehud.chudata fills the default text and
/// picture. obaloon is the balloon child, holding a UILabel and a UITexture.
/// </summary>
public class objecttooltip : MonoBehaviour
{
	public string sdefaltdescription;
	public Texture tdefaulttexture;
	public GameObject obaloon;

	public void showbaloon()
	{
		obaloon.SetActive(true);
		obaloon.GetComponentInChildren<UILabel>().text = sdefaltdescription;
		obaloon.GetComponentInChildren<UITexture>().mainTexture = tdefaulttexture;
	}

	/// <summary>
	/// true hides the balloon; false leaves it shown.
	/// </summary>
	public void clearbaloon(bool bclear)
	{
		obaloon.SetActive(!bclear);
	}
}
