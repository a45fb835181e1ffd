// Stand-in for UnityToolbag.Dispatcher (UnityToolbag plug-in): runs actions queued from any thread on the main thread.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityToolbag
{
	public class Dispatcher : MonoBehaviour
	{
		static readonly Queue<Action> queue = new Queue<Action>();

		public static void InvokeAsync(Action action)
		{
			lock (queue)
			{
				queue.Enqueue(action);
			}
		}

		void Update()
		{
			Action[] actions;
			lock (queue)
			{
				actions = queue.ToArray();
				queue.Clear();
			}
			foreach (Action action in actions)
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}
}
