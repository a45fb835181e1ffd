// Stand-in for UnityEngine.Time (Unity engine): each frame of the player loop advances a fixed 1/60 s.
namespace UnityEngine
{
	public static class Time
	{
		const float Step = 1f / 60f;
		static float timeScaleValue = 1f;

		public static float time { get; private set; }

		public static float deltaTime { get; private set; }

		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get { return timeScaleValue; }
			set { timeScaleValue = value; }
		}

		internal static void Advance()
		{
			frameCount++;
			deltaTime = Step * timeScaleValue;
			time += deltaTime;
		}

		internal static void ResetClock()
		{
			time = 0f;
			deltaTime = 0f;
			frameCount = 0;
			timeScaleValue = 1f;
		}
	}
}
