// The host: builds the combat scene, then reads input lines as mouse and keyboard:
// click X Y / rclick X Y (pointer there for a frame, then the press), move X Y (screen pixels),
// key NAME (a KeyCode name, one frame), frames N. Lines starting with # are comments.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Host.Reset();
		combatscene.maincamera();
		combatscene.build();
		string sline;
		while ((sline = Console.ReadLine()) != null)
		{
			string[] a = sline.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0 || a[0].StartsWith("#")) continue;
			if (a[0] == "move" || a[0] == "click" || a[0] == "rclick")
				Host.mousePosition = new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0);
			if (a[0] == "click" || a[0] == "rclick")
			{
				combatscene.frame();
				Host.MouseDown(a[0] == "click" ? 0 : 1);
				combatscene.frame();
			}
			else if (a[0] == "key")
			{
				Host.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
				combatscene.frame();
			}
			else if (a[0] == "frames") combatscene.frames(int.Parse(a[1]));
			else if (a[0] != "move") Console.WriteLine("unknown input: " + sline);
		}
	}
}
