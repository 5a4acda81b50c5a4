using System;
using System.Collections.Generic;

/// <summary>
/// Carries work from Parse task threads to the main thread: continuations Enqueue actions, and the
/// owner's Process (ConnectionManager.Update, through Auth.Process) runs them once a frame.
/// </summary>
public class MessageQueue
{
	private readonly Queue<Action> actions = new Queue<Action>();
	private readonly object queueLock = new object();

	/// <summary>
	/// Safe from any thread.
	/// </summary>
	public void Enqueue(Action action)
	{
		lock (queueLock)
		{
			actions.Enqueue(action);
		}
	}

	/// <summary>
	/// Runs, in order, the actions queued before this call; actions they queue wait for the next
	/// call.
	/// </summary>
	public void Process()
	{
		Action[] pending;

		lock (queueLock)
		{
			if (actions.Count == 0)
			{
				return;
			}

			pending = actions.ToArray();
			actions.Clear();
		}

		foreach (Action action in pending)
		{
			action();
		}
	}
}
