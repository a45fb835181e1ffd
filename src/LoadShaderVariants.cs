/*
 * Warms up the assigned shader variant collection once at start, skipping it when unset or already
 * warmed up.
 */
using UnityEngine;

public class LoadShaderVariants : MonoBehaviour {

	public ShaderVariantCollection shaderVariants;

	void Start() {
		if (shaderVariants && !shaderVariants.isWarmedUp) {
			shaderVariants.WarmUp ();
			Debug.Log ("Shader Variants Loaded!");
		}

	}
}
