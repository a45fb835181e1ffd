/*
 * Swaps a mesh's shared material texture among three state textures as the value passed to
 * UpdateState crosses 50 and 0. Because sharedMaterial is used, every renderer sharing that
 * material changes with it.
 */
using UnityEngine;

public class StateDestroyCtrl : MonoBehaviour {

	public Transform tTransform;
	public Texture[] StateTextures;

	/// <summary>
	/// Starts at 0, which matches none of the three bands, so the first Update always applies a
	/// texture. After that the material is touched only when the band changes.
	/// </summary>
	private int LastState;
	
	private float P = 100f;

	void Start () {
	
	}
	
	void Update () {
		int t = -1;
		if(P > 50f)
		{
			if(LastState != 1)
			{
				LastState = 1;
				t = 0;
			}
		}
		else
		if(P <= 50f && P > 0f)
		{
			if(LastState != 2)
			{
				LastState = 2;
				t = 1;
			}
		}
		else
		if(P <= 0f && LastState != 3)
		{
			LastState = 3;
			t = 2;
		}

		if(t >= 0)
			tTransform.GetComponent<MeshRenderer>().sharedMaterial.mainTexture = StateTextures[t];
	}

	public void UpdateState(float p)
	{
		P = p;
	}
}
