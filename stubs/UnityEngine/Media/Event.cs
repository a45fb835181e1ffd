// Stand-in for UnityEngine.Event (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class Event
	{
		// The GUI event now: the pointer in GUI coordinates, measured from the top left of the screen.
		public static Event current
		{
			get
			{
				Vector3 p = Input.mousePosition;
				Event e = new Event();
				e.mousePosition = new Vector2(p.x, Screen.height - p.y);
				return e;
			}
		}

		public Vector2 mousePosition { get; private set; }
	}
}
