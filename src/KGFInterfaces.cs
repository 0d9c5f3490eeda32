/*
 * Alignment and orientation choices, plus interfaces for objects that render themselves, report a
 * name, icon, tags or GUI layer, or return validation messages as a KGFMessageList.
 */
using UnityEngine;

public enum KGFAlignmentHorizontal
{
	Left = 0,
	Middle = 1,
	Right = 2
}

public enum KGFAlignmentVertical
{
	Top = 0,
	Middle = 1,
	Bottom = 2
}

public enum KGFOrientation
{
	Horizontal = 0,
	Vertical = 1
}

public interface KGFIControl
{
	void Render();
	string GetName();
	bool IsVisible();
}

public interface KGFICustomGUI
{
	string GetName();
	string GetHeaderName();
	Texture2D GetIcon();
	void Render();
}

public interface KGFICustomInspectorGUI
{
	void DrawInspectorGUI(object theObject, bool theIsPrefab);
}

public interface KGFIGui2D
{
	void RenderGUI();
	int GetLayer();
}

public interface KGFITaggable
{
	string[] GetTags();
}

public interface KGFIValidator
{
	KGFMessageList Validate();
}
