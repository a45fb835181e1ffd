// Stand-in for UnityEngine.Screen (Unity engine): the members src/ uses; a window of 1240x720 on a 1920x1080 desktop.
namespace UnityEngine
{
	public static class Screen
	{
		static int w = 1240;
		static int h = 720;
		static int refresh = 60;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static bool fullScreen { get; internal set; }

		/// <summary>The resolutions the display offers, smallest first (the last is the desktop's).</summary>
		public static Resolution[] resolutions
		{
			get
			{
				return new Resolution[]
				{
					Make(800, 600, 60),
					Make(1024, 768, 60),
					Make(1280, 720, 60),
					Make(1600, 900, 60),
					Make(1920, 1080, 60),
				};
			}
		}

		/// <summary>In a window, the desktop's resolution; full screen, the screen's.</summary>
		public static Resolution currentResolution
		{
			get { return fullScreen ? Make(w, h, refresh) : Make(1920, 1080, 60); }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			SetResolution(width, height, fullscreen, 0);
		}

		/// <summary>preferredRefreshRate 0 keeps 60Hz.</summary>
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			w = width;
			h = height;
			fullScreen = fullscreen;
			refresh = preferredRefreshRate > 0 ? preferredRefreshRate : 60;
		}

		/// <summary>Back to the start-up window (for the stand-in's reset between runs).</summary>
		internal static void Reset()
		{
			SetResolution(1240, 720, false, 0);
		}

		static Resolution Make(int width, int height, int refreshRate)
		{
			Resolution r = new Resolution();
			r.width = width;
			r.height = height;
			r.refreshRate = refreshRate;
			return r;
		}
	}
}
