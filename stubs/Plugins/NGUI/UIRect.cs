// Stand-in for UIRect (NGUI): the anchors and parent rectangle src/ uses.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	/// <summary>
	/// The nearest UIRect on an ancestor of this object, or null.
	/// </summary>
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIRect r = t.GetComponent<UIRect>();
				if (r != null)
				{
					return r;
				}
			}
			return null;
		}
	}
}
