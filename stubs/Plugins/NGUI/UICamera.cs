// Stand-in for UICamera (NGUI): the object under the pointer and the input focus.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// The object under the pointer; whoever plays the user sets it before a click.
	/// </summary>
	public static GameObject hoveredObject;

	/// <summary>
	/// True while a text input has the focus.
	/// </summary>
	public static bool inputHasFocus
	{
		get { return UIInput.selection != null; }
	}

	/// <summary>
	/// True while the pointer is over a UI object.
	/// </summary>
	public static bool isOverUI
	{
		get { return hoveredObject != null; }
	}
}
