using UnityEngine;
using System.Collections;

public class Kibollo : MonoBehaviour {

	private  Hashtable parts = new Hashtable();
	public Texture2D[] hats;
	public Texture2D[] shorts;
	public Texture2D[] trouses;
	public Texture2D[] sweaters;
	public Texture2D[] shirts;
	public Texture2D[] shoes;
	public Texture2D[] scarfs;
	private Transform czapka;
	private Transform chusta;
	private Transform spodnie;
	private Transform spodenki;
	private Transform bluza;
	private Transform tshirt;
	private Transform buty;

	private int hatIndex=0;
	private int scarfIndex=0;
	private int shortsIndex= 0;
	private int trousesIndex=0;
	private int sweterIndex=0;
	private int tshirtIndex=0;
	private int shoesIndex=0;

	// Use this for initialization
	void Start () {

		// The returned array includes this object's own transform, and Hashtable.Add throws if two
		// children share a name, so names under this object must be unique.
		Transform[] allChildren =  GetComponentsInChildren<Transform>();
		foreach(Transform child in allChildren){
			parts.Add(child.name, child);
		}
		// parts must be filled before this second loop, because setPart for Shorts and Sweater
		// looks up pieces 2 and 3, which may come later in the child order.
		foreach (Transform child in allChildren){
			if (child.name=="Hat1")
			{
				czapka = child;
			}
			if (child.name=="Trousers1")
			{
				spodnie = child;
			}
			if (child.name=="Shorts1")
			{
				spodenki = child;
				setPart ("Shorts",false);
			}
			if (child.name=="Sweater1")
			{
				bluza = child;
				 setPart ("Sweater",false);
			}
			if (child.name=="TShirt1")
			{
				tshirt = child;
			}
			if (child.name=="Shoes1")
			{
				buty = child;
			}
			if (child.name=="Scarf1")
			{
				chusta = child;
			}
		}
	}

	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.I))
		{
			// Only piece 1 of a garment is checked, since setPart keeps pieces 1 to 3 in the same
			// state.
			if (czapka.gameObject.activeSelf)
			{
				setPart ("Hat",false);
			}
			else
			{
				setPart("Hat",true);
			}
		}

		if (Input.GetKeyDown (KeyCode.U))
		{
			if (chusta.gameObject.activeSelf)
			{
				setPart ("Scarf",false);
			}
			else
			{
				setPart("Scarf",true);
			}
		}

		if (Input.GetKeyDown (KeyCode.O))
		{
			if (bluza.gameObject.activeSelf)
			{
				// Each press swaps which of sweater and T-shirt is shown; the P key below does the
				// same for trousers and shorts.
				setPart ("TShirt",true);
				setPart ("Sweater",false);
			}
			else
			{
				setPart("TShirt",false);
				setPart ("Sweater",true);
			}
		}

		if (Input.GetKeyDown (KeyCode.P))
		{
			if (spodnie.gameObject.activeSelf)
			{
				setPart ("Shorts",true);
				setPart ("Trousers",false);
			}
			else
			{
				setPart("Shorts",false);
				setPart ("Trousers",true);
			}
		}

		if (Input.GetKeyDown (KeyCode.H))
		{
			shiftHat ();
		}

		if (Input.GetKeyDown (KeyCode.Semicolon))
		{
			shiftScarf ();
		}

		if (Input.GetKeyDown (KeyCode.J))
		{
			shiftUp ();
		}        
		if (Input.GetKeyDown (KeyCode.K))
		{
			shiftDown ();

		}
		if (Input.GetKeyDown (KeyCode.L))
		{
			shiftShoes ();

		} 
		if (Input.GetKeyDown (KeyCode.M))
		{
			GetComponent <Animator>().SetBool ("Run", true);
		}
		if (Input.GetKeyDown (KeyCode.N))
		{
			GetComponent <Animator>().SetBool ("Run", false);
		}

	}

	public void shiftHat ()
	{
		// The texture at the current index is applied before advancing: with 3 hats, presses show
		// hats[0], hats[1] and hats[2], and the third press wraps hatIndex from 3 back to 0.
		czapka.GetComponent<Renderer>().material.mainTexture = hats[hatIndex];
		hatIndex ++;
		if (hatIndex == hats.Length)
		{
			hatIndex = 0;
		}
	}

	public void shiftScarf ()
	{
		chusta.GetComponent<Renderer>().material.mainTexture = scarfs[scarfIndex];
		scarfIndex ++;
		if (scarfIndex == scarfs.Length)
		{
			scarfIndex = 0;
		}
	}

	public void shiftUp ()
	{

		// One press changes both sweater and T-shirt textures with separate indices, so if the two
		// arrays differ in length the pairings shift on later cycles.
		bluza.GetComponent<Renderer>().material.mainTexture = sweaters [sweterIndex];
		sweterIndex ++;
		if (sweterIndex == sweaters.Length)
		{
			sweterIndex = 0;
		}
		tshirt.GetComponent<Renderer>().material.mainTexture = shirts[tshirtIndex];
		tshirtIndex ++;
		if (tshirtIndex == shirts.Length)
		{
			tshirtIndex = 0;
		}
	}

	public void shiftDown ()
	{
		// Same pattern for shorts and trousers, each index wrapping at its own array's length.
		spodenki.GetComponent<Renderer>().material.mainTexture = shorts[shortsIndex];
		shortsIndex ++;
		if (shortsIndex == shorts.Length)
		{
			shortsIndex = 0;
		}
		spodnie.GetComponent<Renderer>().material.mainTexture = trouses[trousesIndex];
		trousesIndex ++;
		if (trousesIndex == trouses.Length)
		{
			trousesIndex = 0;
		}
	}

	public void shiftShoes ()
	{
		buty.GetComponent<Renderer>().material.mainTexture = shoes[shoesIndex];
		shoesIndex ++;
		if (shoesIndex == shoes.Length)
		{
			shoesIndex = 0;
		}
	}

	/// <summary>
	/// Each garment is made of three children named with the suffixes 1, 2 and 3, and all three are
	/// set to the same active state.
	/// </summary>
	private void setPart(string part, bool activ)
	{
		(parts[(part+"1")] as Transform).gameObject.SetActive (activ);
		(parts[(part+"2")] as Transform).gameObject.SetActive (activ);
		(parts[(part+"3")] as Transform).gameObject.SetActive (activ);
	}

	private void setPart(string part, bool activ,string texture)
	{
		(parts[(part+"1")] as Transform).gameObject.SetActive (activ);
		(parts[(part+"2")] as Transform).gameObject.SetActive (activ);
		(parts[(part+"3")] as Transform).gameObject.SetActive (activ);
	}

}
