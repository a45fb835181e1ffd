// Stand-in for UISprite (NGUI): a sprite widget holding its atlas and sprite name.
public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName;
}
