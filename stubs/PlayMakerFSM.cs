// Stand-in for the PlayMaker plug-in's state machine component: states joined by the transitions that the
// scene defines; an event follows the active state's transition for it, or does nothing. PlayMaker's
// actions are the scene's part: the host's part listens to OnStateEnter.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FsmState
{
	public string Name;
}

public class Fsm
{
	public FsmState PreviousActiveState = new FsmState();
}

public class PlayMakerFSM : MonoBehaviour
{
	private readonly Dictionary<(string, string), string> transitions = new Dictionary<(string, string), string>();
	public string ActiveStateName;
	public Fsm Fsm = new Fsm();

	/// <summary>Called with the new state's name each time the machine enters a state.</summary>
	public event Action<string> OnStateEnter;

	public void AddTransition(string from, string eventName, string to)
	{
		transitions[(from, eventName)] = to;
	}

	public void SendEvent(string eventName)
	{
		if (transitions.TryGetValue((ActiveStateName, eventName), out var next)) SetState(next);
	}

	public void SetState(string stateName)
	{
		Fsm.PreviousActiveState = new FsmState { Name = ActiveStateName };
		ActiveStateName = stateName;
		OnStateEnter?.Invoke(stateName);
	}
}
