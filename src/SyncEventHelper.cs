using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Queues actions from any thread and runs them in order on the main thread in Update.
/// </summary>
public class SyncEventHelper : MonoSingleton<SyncEventHelper> {

	private object m_lock = new object ();
	private Queue<Action> m_eventQueue = new Queue<Action>();

	public void AddEvent(Action ac)
	{
		lock (m_lock) 
		{
			m_eventQueue.Enqueue (ac);	
		}
	}

	void Update()
	{
		lock (m_lock) 
		{
			// Actions run while the lock is held, so other threads wait in AddEvent until the
			// queue is drained. If an action throws, the rest stay queued for the next frame.
			while (m_eventQueue.Count > 0) 
			{
				m_eventQueue.Dequeue ().Invoke ();
			}
		}
	}
}
