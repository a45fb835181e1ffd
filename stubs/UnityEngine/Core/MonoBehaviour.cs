// Stand-in for UnityEngine.MonoBehaviour (Unity engine): scripts with coroutines and delayed calls.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutineNamed(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = StandInPlayer.FindMethod(GetType(), methodName);
			if (method == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
				return null;
			}
			object[] args = method.GetParameters().Length == 1 ? new object[] { value } : new object[0];
			IEnumerator routine = (IEnumerator)method.Invoke(this, args);
			return StartCoroutineNamed(routine, methodName);
		}

		Coroutine StartCoroutineNamed(IEnumerator routine, string methodName)
		{
			if ((object)gameObject != null && !gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return StandInPlayer.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			StandInPlayer.StopCoroutines(this, methodName);
		}

		public void Invoke(string methodName, float time)
		{
			StandInPlayer.AddInvoke(this, methodName, time);
		}

		public void CancelInvoke(string methodName)
		{
			StandInPlayer.CancelInvoke(this, methodName);
		}
	}
}
