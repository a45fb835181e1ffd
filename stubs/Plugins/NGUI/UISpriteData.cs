// Stand-in for UISpriteData (NGUI): one sprite of an atlas, known by its name.
[System.Serializable]
public class UISpriteData
{
	public string name;
}
