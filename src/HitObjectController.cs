/*
 * Swaps the mesh and materials of a child object named Mesh between states chosen by index, and
 * gives the object a short shake when the state changes. Start finds that child's MeshFilter,
 * MeshRenderer and MeshCollider by name and makes the collider convex. changeState starts
 * changeMat, which waits 0.3 seconds before applying meshes[index] to both the filter and the
 * collider, while AnimateGO starts the shake immediately.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class HitObjectController : MonoBehaviour {
	
	MeshFilter meshFilter;
	MeshRenderer meshRenderer;
	MeshCollider meshCollider;
	
	public Mesh[] meshes;
	public Material[] materials;
	
	private void Start()
	{
		MeshFilter[] mfs = GetComponentsInChildren<MeshFilter>();
		foreach(MeshFilter component in mfs)
		{
		  	if(component.name == "Mesh")
			{
				meshFilter = component;
			}
		}
		
		MeshRenderer[] mrs = GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer component in mrs)
		{
		  	if(component.name == "Mesh")
			{
				meshRenderer = component;
			}
		}
		
		MeshCollider[] mcs = GetComponentsInChildren<MeshCollider>();
		foreach(MeshCollider component in mcs)
		{
		  	if(component.name == "Mesh")
			{
				meshCollider = component;
			}
		}
		
		meshCollider.convex = true;
		
		HOTween.EnableOverwriteManager(false);
	}
	
	public void changeState(int index)
	{
		// Starting the coroutine by name lets StopCoroutine("changeMat") stop it.
		StartCoroutine("changeMat", index);
		
		AnimateGO();
	}
	
	IEnumerator initState(int index)
	{
		yield return meshFilter;
		yield return meshRenderer;
		yield return meshCollider;
		
		meshFilter.sharedMesh = meshes[index];
		meshCollider.sharedMesh=meshes[index];
		if(materials.Length>3){
			Material[] twoMaterials = new Material[2];
			twoMaterials[0]=materials[index];
			twoMaterials[1]=materials[index+3];
			meshRenderer.materials=twoMaterials;
		} else {
			meshRenderer.sharedMaterial = materials[index];
		}
	}
	
	IEnumerator changeMat(int index)
	{
		yield return new WaitForSeconds(0.3f);
		
		meshFilter.sharedMesh = meshes[index];
		meshCollider.sharedMesh=meshes[index];
		// With more than three materials, the array is read as two groups of three: slot 0 gets
		// materials[index] and slot 1 gets materials[index+3]. For example, index 1 uses materials
		// 1 and 4.
		if(materials.Length>3){
			Material[] twoMaterials = new Material[2];
			twoMaterials[0]=materials[index];
			twoMaterials[1]=materials[index+3];
			meshRenderer.materials=twoMaterials;
		} else {
			meshRenderer.sharedMaterial = materials[index];
		}
	}
	
	public void isNotTarget()
	{
		if(meshRenderer != null)
		{
			// Reading materials gives this renderer its own material instances, so greying the
			// first one does not change the shared material.
			meshRenderer.materials[0].color = Color.grey;
		}
	}
	
	public void AnimateGO()
	{
		 
		 

		 Vector3 dest = transform.position;
		 Vector3 euler = transform.eulerAngles;

		// Two tweens start after a 0.2 second delay and each last 0.2 seconds, looping twice with
		// YoyoInverse so each goes out and back. One moves the position by +0.04 on x and z, the
		// other by -0.04, and both tilt the x rotation by 1.5 degrees.
		TweenParms parms = new TweenParms();
		parms.Prop("position",new Vector3(dest.x+0.04f,dest.y,dest.z+0.04f));
		parms.Prop("eulerAngles",new Vector3(euler.x+1.5f,euler.y,euler.z));
		parms.Delay(0.2f).Ease(EaseType.EaseInBack).Loops(2,LoopType.YoyoInverse);
		
		HOTween.To(transform,0.2f,parms);
		
		parms = new TweenParms();
		parms.Prop("position",new Vector3(dest.x-0.04f,dest.y,dest.z-0.04f));
		parms.Prop("eulerAngles",new Vector3(euler.x+1.5f,euler.y,euler.z));
		parms.Delay(0.2f).Ease(EaseType.EaseInBack).Loops(2,LoopType.YoyoInverse);
		
		HOTween.To(transform,0.2f,parms);
	}
	
	
}
