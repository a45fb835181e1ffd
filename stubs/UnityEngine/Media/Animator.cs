// Stand-in for UnityEngine.Animator (Unity engine): the members src/ uses.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		// Made on first use, so a clone made by Instantiate does not share them.
		private Dictionary<string, object> parameters;
		private string state;

		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		// Every layer reports the state last started by Play.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(state);
		}

		// Transitions are not run, so there is never a next state.
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(null);
		}

		public void Play(string stateName)
		{
			state = stateName;
		}

		public float GetFloat(string name)
		{
			object v;
			return parameters != null && parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f;
		}

		public void SetFloat(string name, float value)
		{
			Set(name, value);
		}

		// Moves the value toward the target, covering deltaTime / dampTime of the gap.
		public void SetFloat(string name, float value, float dampTime, float deltaTime)
		{
			float current = GetFloat(name);
			float step = dampTime > 0f ? Mathf.Clamp01(deltaTime / dampTime) : 1f;
			Set(name, current + (value - current) * step);
		}

		public void SetBool(string name, bool value)
		{
			Set(name, value);
		}

		public void SetInteger(string name, int value)
		{
			Set(name, value);
		}

		public void SetTrigger(string name)
		{
			Set(name, true);
		}

		private void Set(string name, object value)
		{
			if (parameters == null) parameters = new Dictionary<string, object>();
			parameters[name] = value;
		}
	}
}
