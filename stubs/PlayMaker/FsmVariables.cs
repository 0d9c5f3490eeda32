// Stand-in for PlayMaker's FSM variables and action attributes (HutongGames.PlayMaker): a variable
// holds a Value and converts implicitly from the plain value, as an action field's initializer does.
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public abstract class NamedVariable { }

	public class FsmInt : NamedVariable
	{
		public int Value;
		public static implicit operator FsmInt(int v) { return new FsmInt { Value = v }; }
	}

	public class FsmBool : NamedVariable
	{
		public bool Value;
		public static implicit operator FsmBool(bool v) { return new FsmBool { Value = v }; }
	}

	public class FsmString : NamedVariable
	{
		public string Value = "";
		public static implicit operator FsmString(string v) { return new FsmString { Value = v }; }
	}

	public class FsmGameObject : NamedVariable
	{
		public GameObject Value;
		public static implicit operator FsmGameObject(GameObject v) { return new FsmGameObject { Value = v }; }
	}

	public class FsmTexture : NamedVariable
	{
		public Texture Value;
		public static implicit operator FsmTexture(Texture v) { return new FsmTexture { Value = v }; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(string category) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text) { }
	}
}
