// Stand-ins for Unity's yield instructions (Unity engine): YieldInstruction, WaitForSeconds, WaitForEndOfFrame,
// Coroutine and AsyncOperation, as the player loop waits on them.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		internal object waitingFor;
		internal float resumeAt;
		internal int lastStepFrame = -1;
		internal bool finished;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		bool done;
		float progressValue;

		public virtual bool isDone
		{
			get { return done; }
		}

		public virtual float progress
		{
			get { return done ? 1f : progressValue; }
		}

		/// <summary>
		/// This is only stored, and scene loads here complete whatever its value. Unity holds a
		/// scene load at progress 0.9 until this is true.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;

		internal void Complete()
		{
			progressValue = 1f;
			done = true;
		}
	}
}
