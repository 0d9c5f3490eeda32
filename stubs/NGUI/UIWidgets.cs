// Stand-ins for NGUI's widgets and layout components (UIWidget, UILabel, UISprite, UITexture,
// UIAnchor, UIToggle, UIRoot, UITable): nothing is drawn, each keeps the state the game sets.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

// Marks the object UI built at run time is parented to.
public class UIAnchor : MonoBehaviour { }

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UIRoot : MonoBehaviour
{
	// 0: pixel-perfect. Otherwise the UI is laid out for this screen height and scaled to fit.
	public int manualHeight;

	// Virtual UI pixels per screen pixel under the UIRoot above go (1 without one).
	public static float GetPixelSizeAdjustment(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UIRoot root = t.GetComponent<UIRoot>();
			if (root != null)
				return root.manualHeight > 0 ? (float)root.manualHeight / Screen.height : 1f;
		}
		return 1f;
	}
}

public class UITable : MonoBehaviour
{
	// Lays the active children out one under another, in name order, each as tall as its widget.
	public void Reposition()
	{
		List<Transform> rows = new List<Transform>();
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf) rows.Add(child);
		rows.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		float y = 0f;
		foreach (Transform row in rows)
		{
			row.localPosition = new Vector3(0f, y, 0f);
			UIWidget w = row.GetComponentInChildren<UIWidget>();
			y -= w != null ? w.height : 0;
		}
	}
}
