// Stand-in for UILabel (NGUI): a widget that holds its text.
public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}
