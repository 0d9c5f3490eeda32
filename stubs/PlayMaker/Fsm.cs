// Stand-in for PlayMaker's runtime FSM (HutongGames.PlayMaker): states with ordered actions and
// event -> state transitions. A graph is built in code (AddState/AddTransition), as a designer
// builds it in the editor.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmState
	{
		public string Name;
		public List<FsmStateAction> Actions = new List<FsmStateAction>();
		public Dictionary<string, string> Transitions = new Dictionary<string, string>();
	}

	public class Fsm
	{
		public string StartState;
		internal PlayMakerFSM component;
		Dictionary<string, FsmState> states = new Dictionary<string, FsmState>();
		FsmState active;
		int entry;
		bool entering;

		public GameObject GameObject { get { return component != null ? component.gameObject : null; } }

		public string ActiveStateName { get { return active == null ? null : active.Name; } }

		// The first state added is the start state unless StartState is set. Variable fields left
		// unset get an empty variable, as the editor gives every action field one.
		public FsmState AddState(string name, params FsmStateAction[] actions)
		{
			FsmState s = new FsmState { Name = name };
			foreach (FsmStateAction a in actions)
			{
				a.Fsm = this;
				a.State = s;
				foreach (FieldInfo f in a.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (typeof(NamedVariable).IsAssignableFrom(f.FieldType) && f.GetValue(a) == null)
						f.SetValue(a, Activator.CreateInstance(f.FieldType));
				s.Actions.Add(a);
			}
			states[name] = s;
			if (StartState == null) StartState = name;
			return s;
		}

		public void AddTransition(string fromState, string eventName, string toState)
		{
			states[fromState].Transitions[eventName] = toState;
		}

		public void Start() { SetState(StartState); }

		// Enters the state: OnEnter of each action in order, unless one of them moves the FSM on.
		public void SetState(string name)
		{
			FsmState s = states[name];
			active = s;
			int me = ++entry;
			foreach (FsmStateAction a in s.Actions) { a.finished = false; a.entry = me; }
			entering = true;
			foreach (FsmStateAction a in s.Actions)
			{
				a.OnEnter();
				if (entry != me) return;
			}
			entering = false;
			CheckFinished();
		}

		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent != null) Event(fsmEvent.Name);
		}

		public void Event(string eventName)
		{
			string to;
			if (active != null && eventName != null && active.Transitions.TryGetValue(eventName, out to))
				SetState(to);
		}

		internal void ActionFinished(FsmStateAction a)
		{
			if (a.State != active || a.entry != entry) return;
			a.finished = true;
			if (!entering) CheckFinished();
		}

		void CheckFinished()
		{
			foreach (FsmStateAction a in active.Actions)
				if (!a.finished) return;
			Event(FsmEvent.Finished);
		}
	}

	public class FsmStateAction
	{
		public Fsm Fsm;
		internal FsmState State;
		internal bool finished;
		internal int entry;

		public GameObject Owner { get { return Fsm == null ? null : Fsm.GameObject; } }

		public virtual void OnEnter() { }

		public void Finish()
		{
			if (Fsm != null) Fsm.ActionFinished(this);
		}
	}

	public class FsmEvent
	{
		public static readonly FsmEvent Finished = new FsmEvent("FINISHED");
		public string Name;
		public FsmEvent(string name) { Name = name; }
	}
}

// Stand-in for PlayMaker's FSM component: holds one Fsm whose owner is this object.
public class PlayMakerFSM : MonoBehaviour
{
	public HutongGames.PlayMaker.Fsm Fsm;

	public PlayMakerFSM()
	{
		Fsm = new HutongGames.PlayMaker.Fsm();
		Fsm.component = this;
	}
}
