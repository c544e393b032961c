using UnityEngine;
using System;
using System.Collections.Generic;

/* Runs on the main thread, in its Update, the actions queued from other threads (Parse's task continuations) */
public class EventProcessor : MonoBehaviour {

	public static EventProcessor instance;

	private List<Action> queuedEvents = new List<Action>();

	void Awake()
	{
		instance = this;
	}

	public void QueueEvent(Action action)
	{
		lock (queuedEvents) {
			queuedEvents.Add(action);
		}
	}

	void Update()
	{
		List<Action> events;
		lock (queuedEvents) {
			events = new List<Action>(queuedEvents);
			queuedEvents.Clear();
		}
		foreach (Action action in events) {
			action();
		}
	}
}
