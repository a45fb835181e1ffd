/*
 * At start, logs the index and position of each vertex in the MeshCollider's shared mesh.
 */
using UnityEngine;

public class QuadTEst : MonoBehaviour {
	void Start () {
		MeshCollider mc = GetComponent<MeshCollider>();
		int ll = mc.sharedMesh.vertices.Length;
		for (int i = 0; i < ll; i++) {
			Debug.Log(""+i+". "+mc.sharedMesh.vertices[i]);
		}
	}

	void Update () {

	}
}
