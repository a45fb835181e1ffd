/*
 * Applies clothing textures, RGB masks and tint colours to numbered materials of a skinned mesh.
 * Textures from the inspector arrays are indexed by asset name once, on the first SetColor call.
 * SetColor picks a texture per clothing slot from its prefix plus the requested name, falling back
 * to Default. It then tints up to four materials, either through an RgbMaskCtrl on the same object
 * or directly through the material colour. Slots whose material index is negative are skipped and
 * marked as not changeable, which the canChangeColor getters report.
 */
using System.Collections;
using UnityEngine;

public class AvatarColorCtrl : MonoBehaviour
{
	public UnityEngine.Transform SkinnedMesh;
	/// <summary>
	/// Indices into the renderer's materials; a negative value switches that slot off, as slots 3
	/// and 4 are by default.
	/// </summary>
	public int MaterialNrColor1;
	public int MaterialNrColor2 = 1;
	public int MaterialNrColor3 = -1;
	public int MaterialNrColor4 = -1;
	public string PrefixTextureName1;
	public string PrefixTextureName2;
	public Texture[] Textures1;
	public Texture[] RGBMask1;
	public Texture[] Textures2;
	public Texture[] RGBMask2;
	private SkinnedMeshRenderer SMR;
	/// <summary>
	/// Texture tables keyed by asset name; a missing key reads back as null, which SetColor treats
	/// as absent.
	/// </summary>
	private Hashtable TEX1 = new Hashtable();
	private Hashtable TEX2 = new Hashtable();
	private Hashtable RGB1 = new Hashtable();
	private Hashtable RGB2 = new Hashtable();
	[HideInInspector]
	public bool bCanChangeColor1 = true;
	[HideInInspector]
	public bool bCanChangeColor2 = true;
	[HideInInspector]
	public bool bCanChangeColor3 = true;
	[HideInInspector]
	public bool bCanChangeColor4 = true;
	/// <summary>
	/// Counts only the non-null entries of Textures1.
	/// </summary>
	public int tCount;
    public string Ciuch1="Default";
    public string Ciuch2 = "Default";

    private bool _Inited;

	private void Init()
	{
		// The flag is set before the mesh check, so a missing SkinnedMesh is reported once and
		// later calls go on with SMR still null.
		if (_Inited) return;
		_Inited = true;

		if (this.SkinnedMesh == null)
		{
			Debug.LogError("SkinnedMeshRenderer==null, setup this first");
			return;
		}
		this.SMR = this.SkinnedMesh.GetComponent<SkinnedMeshRenderer>();
		Texture texture = null;
		for (int i = 0; i < this.Textures1.Length; i++)
		{
			texture = this.Textures1[i];
			if (texture)
			{
				string name = texture.name;
				this.TEX1[name] = texture;
				this.tCount++;
			}
		}
		texture = null;
		for (int i = 0; i < this.Textures2.Length; i++)
		{
			texture = this.Textures2[i];
			if (texture)
			{
				string name = texture.name;
				this.TEX2[name] = texture;
			}
		}
		texture = null;
		for (int i = 0; i < this.RGBMask1.Length; i++)
		{
			texture = this.RGBMask1[i];
			if (texture)
			{
				string name = texture.name;
				this.RGB1[name] = texture;
			}
		}
		texture = null;
		for (int i = 0; i < this.RGBMask2.Length; i++)
		{
			texture = this.RGBMask2[i];
			if (texture)
			{
				string name = texture.name;
				this.RGB2[name] = texture;
			}
		}
	}

	public void SetColor(string ciuch1, string ciuch2, string sc1, string sc2, string sc3, string sc4)
	{
		// Shorthand that lets all four colours change.
		this.SetColor(ciuch1, ciuch2, sc1, true, sc2, true, sc3, true, sc4, true);
	}
	public void SetColor(string ciuch1, string ciuch2, string sc1, bool CCC1, string sc2, bool CCC2, string sc3, bool CCC3, string sc4, bool CCC4)
	{
        Init();

		this.bCanChangeColor1 = CCC1;
		this.bCanChangeColor2 = CCC2;
		this.bCanChangeColor3 = CCC3;
		this.bCanChangeColor4 = CCC4;
		if (this.SMR == null)
		{
			Debug.LogWarning("SMR == null");
			return;
		}

		RgbMaskCtrl rmc = this.GetComponent<RgbMaskCtrl>();

        bool foundTexture = true;
		if (this.MaterialNrColor1 < 0)
		{
            foundTexture = false;
        }
        // Worked example: prefix Shirt_ with ciuch1 Red looks for Shirt_Red; if that is absent the
        // slot uses Shirt_Default and Ciuch1 becomes Default.
        if(foundTexture && this.TEX1[this.PrefixTextureName1 + ciuch1] == null)
		{
            foundTexture = false;
        }
        this.Ciuch1 = foundTexture ? ciuch1 : "Default";
        string textureKey1 = this.PrefixTextureName1 + this.Ciuch1;
		if (this.MaterialNrColor1 >= 0)
		{
			Material material = this.SMR.materials[this.MaterialNrColor1];
			if (this.TEX1[textureKey1] != null)
			{
				material.mainTexture = (Texture)this.TEX1[textureKey1];
			}
			// Masks are found by the texture key plus _RGB, so Shirt_Red pairs with Shirt_Red_RGB;
			// a missing texture or mask leaves the material's current one in place.
			if (this.RGB1[textureKey1 + "_RGB"] != null)
			{
				material.SetTexture("_MaskTex", (Texture)this.RGB1[textureKey1 + "_RGB"]);
			}
		}

		foundTexture = true;
        if (this.MaterialNrColor2 < 0)
        {
            foundTexture = false;
        }

        // When the second texture set also has a texture for ciuch1, that name replaces ciuch2, so
        // both slots use the same clothing name.
        if (foundTexture && this.TEX2[this.PrefixTextureName2 + ciuch1] != null) ciuch2 = ciuch1;
        if(foundTexture && this.TEX2[this.PrefixTextureName2 + ciuch2] == null)
        {
            foundTexture = false;
        }

        this.Ciuch2 = foundTexture ? ciuch2 : "Default"; 
        string textureKey2 = this.PrefixTextureName2 + this.Ciuch2;
        if (this.MaterialNrColor2 >= 0)
        {
            Material material = this.SMR.materials[this.MaterialNrColor2];
            if (this.TEX2[textureKey2] != null)
            {
                material.mainTexture = (Texture)this.TEX2[textureKey2];
            }
            if (this.RGB2[textureKey2 + "_RGB"] != null)
            {
                material.SetTexture("_MaskTex", (Texture)this.RGB2[textureKey2 + "_RGB"]);
            }
        }
        
        // Each of the four colour slots repeats this pattern: a negative index turns the slot off,
        // a slot that may not change is forced to white, and the colour goes to RgbMaskCtrl when
        // present, otherwise to the material's own colour.
        if (this.MaterialNrColor1 < 0)
		{
			this.bCanChangeColor1 = false;
		}
		if (!this.bCanChangeColor1)
		{
			sc1 = "ffffff";
		}
		if (this.MaterialNrColor1 >= 0)
		{
				if (rmc != null)
				{
					rmc.SetCiuch1(sc1);
                }
				else
				{
					this.SMR.materials[this.MaterialNrColor1].color = HexToColor(sc1);
				}
		}
		if (this.MaterialNrColor2 < 0)
		{
			this.bCanChangeColor2 = false;
		}
		if (!this.bCanChangeColor2)
		{
			sc2 = "ffffff";
		}
		if (this.MaterialNrColor2 >= 0)
		{
				if (rmc != null)
				{
					rmc.SetCiuch2(sc2);
                }
				else
				{
					this.SMR.materials[this.MaterialNrColor2].color = HexToColor(sc2);
				}
		}
		if (this.MaterialNrColor3 < 0)
		{
			this.bCanChangeColor3 = false;
		}
		if (!this.bCanChangeColor3)
		{
			sc3 = "ffffff";
		}
		if (this.MaterialNrColor3 >= 0)
		{
				if (rmc != null)
				{
					rmc.SetCiuch3(sc3);
                }
				else
				{
					this.SMR.materials[this.MaterialNrColor3].color = HexToColor(sc3);
				}
		}
		if (this.MaterialNrColor4 < 0)
		{
			this.bCanChangeColor4 = false;
		}
		if (!this.bCanChangeColor4)
		{
			sc4 = "ffffff";
		}
		if (this.MaterialNrColor4 >= 0)
		{
				if (rmc != null)
				{
					rmc.SetCiuch4(sc4);
                }
				else
				{
					this.SMR.materials[this.MaterialNrColor4].color = HexToColor(sc4);
				}
		}
	}
	/// <summary>
	/// The getters report the flags left by the latest SetColor, including slots it turned off.
	/// </summary>
	public bool canChangeColor1()
	{
		return this.bCanChangeColor1;
	}
	public bool canChangeColor2()
	{
		return this.bCanChangeColor2;
	}
	public bool canChangeColor3()
	{
		return this.bCanChangeColor3;
	}
	public bool canChangeColor4()
	{
		return this.bCanChangeColor4;
	}
	/// <summary>
	/// Drops alpha and writes upper-case hex, e.g. (255, 128, 0) gives FF8000.
	/// </summary>
	internal static string ColorToHex(Color32 color)
	{
		return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
	}
	/// <summary>
	/// Reads the first six characters as rrggbb with alpha fixed at 255, e.g. ff8000 gives (255,
	/// 128, 0, 255); shorter strings throw from Substring and non-hex digits throw from byte.Parse.
	/// </summary>
	internal static Color HexToColor(string hex)
	{
		byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
		return new Color32(r, g, b, 255);
	}
}
