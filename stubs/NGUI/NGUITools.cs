// Stand-ins for NGUI's NGUITools helpers (AddChild, RandomRange) and ByteReader (reads a
// "key = value" text asset into a dictionary).
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	// A copy of prefab under parent, on the parent's layer, at the parent's origin.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	// Both ends included.
	public static int RandomRange(int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}
}

public class ByteReader
{
	string text;

	public ByteReader(TextAsset asset) { text = asset.text; }

	// One "key = value" per line; blank lines, lines without '=' and "//" comment lines are
	// skipped; "\n" written in a value becomes a line break; a repeated key keeps the last value.
	public Dictionary<string, string> ReadDictionary()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		foreach (string raw in text.Split('\n'))
		{
			string line = raw.Trim();
			if (line.StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq < 1) continue;
			dict[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		return dict;
	}
}
