// Stand-in for UIImageButton (NGUI): a button whose enabled flag it holds.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public bool isEnabled = true;
}
