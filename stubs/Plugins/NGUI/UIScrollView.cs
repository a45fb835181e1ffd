// Stand-in for UIScrollView (NGUI): a scrolled area; nothing is drawn, so resetting moves nothing.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition()
	{
	}
}
