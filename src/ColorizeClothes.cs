/*
 * Reads and sets the color of the SkinnedMeshRenderer's materials by index, and converts between
 * Color and six-digit RRGGBB hex strings. Colorize packs its two arguments into an ArrayList
 * because starting a coroutine by name passes a single object, and ColorSkin unpacks them in the
 * same order.
 */
using UnityEngine;
using System.Collections;

public class ColorizeClothes : MonoBehaviour {
	
	private SkinnedMeshRenderer skinRenerer;
	
	private int rand  = 0;
	// Use this for initialization
	void Start () {
		skinRenerer = GetComponent<SkinnedMeshRenderer>();
	}
	
	private Color getRandomColor(){
		rand  = (int)(Random.value*10);
		switch(rand) {
		case 0: return Color.black;
		case 1: return Color.blue;
		case 2: return Color.cyan;
		case 3: return Color.green;
		case 4: return Color.magenta;
		case 5: return Color.red;
		case 6: return Color.white;
		case 7: return Color.yellow;
		case 8: return Color.gray;
		case 9: return Color.grey;
		default: return Color.clear;
		}
	}
	
	public void Colorize(int type, string color){
		
		
		ArrayList param = new ArrayList();
		param.Add(type);
		param.Add(color);
		
		StartCoroutine("ColorSkin",param);
	}
	
	public Color GetColor(int type)
	{
		Color col = new Color();
		if(skinRenerer!=null){
			// Before Start has found the renderer, this returns a default Color with every
			// component zero; type must be a valid material index.
			col = skinRenerer.materials[type].color;
		}
		
		return col;
	}
	
	private IEnumerator ColorSkin(ArrayList d){
		int type = (int)d[0];
		string color = d[1].ToString();
		
		// Yielding an object that is not a yield instruction waits one frame, so the color is
		// applied on the frame after Colorize.
		yield return skinRenerer;
		
		// The first six characters are read as RR, GG and BB; for example, "FF8000" gives r =
		// 255/255 = 1, g = 128/255 ≈ 0.502 and b = 0.
		string rText = color.Substring(0,2);
		string gText = color.Substring(2,2);
		string bText = color.Substring(4,2);
		float r,g,b;
		
		r = HexStringToInt(rText)/255.0f;
		g = HexStringToInt(gText)/255.0f;
		b = HexStringToInt(bText)/255.0f;
		
		Color col = new Color(r,g,b,1.0f);
		
		if(skinRenerer!=null){
			skinRenerer.materials[type].color = col;
		}
		
	}
	
	public void SetColor(int type, Color color)
	{
		if(skinRenerer!=null){
			skinRenerer.materials[type].color = color;
		}
	}
	
	
	/// <summary>
	/// Same parsing as ColorSkin, but it returns the Color and doesn't touch any renderer; alpha is
	/// always 1.
	/// </summary>
	public static Color HextToColor(string color)
	{
		string rText = color.Substring(0,2);
		string gText = color.Substring(2,2);
		string bText = color.Substring(4,2);
		float r,g,b;
		
		r = HexStringToInt(rText)/255.0f;
		g = HexStringToInt(gText)/255.0f;
		b = HexStringToInt(bText)/255.0f;
		
		Color col = new Color(r,g,b,1.0f);
		return col;
	}

	private static string GetHex(int dec )
	{
		// Values of 16 or more become F, which covers the case in ColorToHex where a rounded
		// remainder reaches 16.
		if( dec >= 16 ) dec = 15;
	
		ArrayList alChars = new ArrayList();
		
		alChars.Add("0");
		alChars.Add("1");
		alChars.Add("2");
		alChars.Add("3");
		alChars.Add("4");
		alChars.Add("5");
		alChars.Add("6");
		alChars.Add("7");
		alChars.Add("8");
		alChars.Add("9");
		alChars.Add("A");
		alChars.Add("B");
		alChars.Add("C");
		alChars.Add("D");
		alChars.Add("E");
		alChars.Add("F");
		
		return "" + alChars[dec] ;
	}

	public static string ColorToHex(Color color)
	{

		float r,g,b;
		r = color.r*255.0f;
		g = color.g*255.0f;
		b = color.b*255.0f;
		// Each channel is split into a floored high digit and a rounded low digit. For example, r
		// = 0.5 gives 127.5: high digit 7, low digit round(15.5) = 16, which is clamped to F, so
		// the result is "7F".
		string rs = GetHex((int)Mathf.Floor (r/16.0f));
		string rss = GetHex((int)Mathf.Round (r%16.0f));
		string gs = GetHex((int)Mathf.Floor (g/16.0f));
		string gss = GetHex((int)Mathf.Round (g%16.0f));
		
		string bs = GetHex((int)Mathf.Floor (b/16.0f));
		string bss = GetHex((int)Mathf.Round (b%16.0f));
		
		string full = rs+rss+gs+gss+bs+bss;
		
		return full;

	}
  
	// decode the hex string and return the corresponding number
	public static int HexStringToInt(string hexString)
	{
		// Walks from the last character and weights each digit by a growing power of 16; for
		// example, "1A" gives 10*1 + 1*16 = 26.
		int result = 0, multplier = 1;
		hexString = hexString.ToUpper();
		char[] hexArray = hexString.ToCharArray(0, hexString.Length);
		for (int i = (hexString.Length - 1); i >= 0; i--)
		{
			// assume character is not valid
			int charValue = 0;
			// check for valid character
			if (hexArray[i] >= '0' && hexArray[i] <= '9')
			{
				charValue = hexArray[i] - '0';
			}
			else if (hexArray[i] >= 'A' && hexArray[i] <= 'F')
			{
				charValue = hexArray[i] - 'A' + 10;
			}
			else 
			{
				// Any non-hex character turns the whole result into -1; lowercase letters still
				// pass because of ToUpper.
				return -1; // error
			}
			// add it to the running total
			result += charValue * multplier;
			multplier *= 16;
		}
		return result;
	}
}
