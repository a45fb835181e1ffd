// Stand-in for NJGMapItem (NJG MiniMap plug-in, with the project's DestroyType/DestroyID): marks a world object for the map.
using UnityEngine;

public class NJGMapItem : MonoBehaviour
{
	public int type;
	public string content = string.Empty;
	public bool isRevealed;
	public int DestroyType;
	public int DestroyID;
}
