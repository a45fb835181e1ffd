// Stand-in for UIWidget (NGUI): colour, alpha and size of a widget.
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}
