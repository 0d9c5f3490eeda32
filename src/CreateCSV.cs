using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Attach this script to a static object in your localization scene.
/// </summary>

public class CreateCSV : MonoBehaviour
{
	public TextAsset[] assets;
	
	Dictionary<string, string> ReadDictionary (TextAsset asset)
	{
		ByteReader reader = new ByteReader(asset);
		return reader.ReadDictionary();
	}
	
	void Assign (Dictionary<string, string[]> full, string key, string value, int index, int max)
	{
		// One slot per asset. A key missing from an asset leaves that slot null.
		if (!full.ContainsKey(key)) full[key] = new string[max];
    	full[key][index] = value;
	}

	/// <summary>
	/// Merge the assigned TextAssets into a single localization table.
	/// The result is written as CSV, which can then be imported into a spreadsheet editor.
	/// </summary>

	[ContextMenu("Execute")]
	public void Execute ()
	{
		Dictionary<string, string[]> full = new Dictionary<string, string[]> ();
		
		for (int i = 0; i < assets.Length; ++i) {
			Dictionary<string, string> dict = ReadDictionary (assets [i]);
			
			foreach (KeyValuePair<string, string> kv in dict) {
				Assign (full, kv.Key, kv.Value, i, assets.Length);
			}
			
		}
		
		StringWriter sw = new StringWriter ();
		sw.Write ("KEY");
		for (int i = 0; i < assets.Length; ++i)
			sw.Write ("," + assets [i].name);
		sw.Write ("\n");
		
		foreach (KeyValuePair<string, string[]> kv in full) {
			sw.Write ("\"" + kv.Key.Replace ("\"", "\"\"") + "\"");
			
			for (int i = 0; i < assets.Length; ++i) {
				string val = kv.Value [i];
				// A missing or empty translation falls back to the key itself.
				if (string.IsNullOrEmpty (val))
					val = kv.Key;
				// Newlines are escaped so that each key stays on one CSV line, and quotes are doubled.
				sw.Write (",\"" + val.Replace ("\n", "\\n").Replace ("\"", "\"\"") + "\"");
			}
			
			sw.Write ("\n");
		}

		// Overwrites the file on every run, with a path relative to the working directory.
		StreamWriter writer = new StreamWriter ("Assets/Resources/Localization.txt", false, System.Text.Encoding.UTF8);
		writer.Write (sw.ToString ());
		writer.Flush ();
		writer.Close ();
	}
}
