/*
 * Sets the GUI's remaining count for the weapon key "DragBron" plus the drag type, e.g. type "X"
 * gives "DragBronX".
 */
using System.Collections;
using UnityEngine;

public class comDrag : COM
{
	
	public comDrag()
	{
	}
	
	public override void  Execute(NetworkConnection nc, ArrayList D)
	{
		string WorldID = (string)D[0];
		string DragType = (string)D[1];
		int Left = (int)D[2];

		GUIGameController.getInstance().SetDragBron("DragBron" + DragType, Left);
	}
}
