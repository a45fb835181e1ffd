/*
 * Sets a 1000 by 1000 window at start, and on each K press captures the rendered frame into a
 * texture, encodes it as PNG and counts the capture.
 */
using UnityEngine;
using System.Collections;

public class SnapShot : MonoBehaviour {
	
	private int count = 0;
	
	void Start ()
	{
		Screen.SetResolution(1000, 1000, false);
	}
	
	void Update ()
	{
		if (Input.GetKeyDown("k")) {
			StartCoroutine(ScreenshotEncode());
		}
	
	}
	
	IEnumerator ScreenshotEncode() {
		// wait for graphics to render
		yield return new WaitForEndOfFrame();
		
		// RGB24 with no mipmaps, sized to the current screen, so the read covers the whole frame
		// from the texture's origin.
		Texture2D texture = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false);
		texture.ReadPixels( new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		texture.Apply ();
		
		yield return 0;
		
		byte[] bytes = texture.EncodeToPNG();
		
		count++;
		// The texture is destroyed once the PNG bytes exist, so a new one is made for each
		// capture.
		DestroyObject(texture);
		
	}
}
