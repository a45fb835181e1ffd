/*
 * Animates a sprite sheet by scaling the main texture to one cell of a colCount×rowCount grid and
 * offsetting it to the current cell, advancing fps cells per second. The material is shared, so
 * every object using it changes too.
 */
using UnityEngine;

public class AnimatedTextureExtendedUV : MonoBehaviour {
	public int colCount =  4;
	public int rowCount =  4;
	
	public int rowNumber =  0;
	public int colNumber =  0;
	public int totalCells =  4;
	public int fps =  10;
	
	Vector2 offset;
	
	Renderer REN;
	void Awake(){
		REN = GetComponent<Renderer>();
		
	}


	void Update() {
		SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber,totalCells,fps);
	}
	
	void SetSpriteAnimation(int colCount , int rowCount , int rowNumber , int colNumber , int totalCells , int fps){
		int index = (int)(Time.time * fps);
		index = index % totalCells;
		
		float sizex = 1.0f / colCount;
		float sizey = 1.0f / rowCount;
		
		var size = new Vector2(sizex,sizey);
		int uIndex = index % colCount;
		int vIndex = index / colCount;
		
		float offsetx = (uIndex+colNumber) * size.x;
		// V is flipped so cell 0 is the top row: on a 4×4 grid, index 3 gives offset (0.75, 0.75).
		float offsety = 1.0f - size.y - (vIndex+rowNumber) * size.y;
		
		var offset = new Vector2(offsetx,offsety);
		REN.sharedMaterial.SetTextureOffset("_MainTex",offset);
		REN.sharedMaterial.SetTextureScale("_MainTex",size);
	}
}
