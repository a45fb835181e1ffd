/*
 * In the editor, draws this object's BoxCollider as a solid cube gizmo in m_Color, and draws
 * nothing without one.
 */
using UnityEngine;

public class DrawColliders : MonoBehaviour
{
	
	public Color m_Color = Color.red;
	
	void OnDrawGizmos()
	{
		// get the BoxCollider
		BoxCollider collider = GetComponent<BoxCollider>();
		if(collider==null){
			return;
		}
		// set the drawing color
		Gizmos.color = m_Color;
		Matrix4x4 oldMatrix = Gizmos.matrix;
		// Puts the collider's world centre, rotation and scale into the gizmo matrix so a cube at
		// the origin lines up with it.
		Gizmos.matrix = Matrix4x4.TRS(transform.TransformPoint(collider.center),transform.rotation,transform.lossyScale);
		Gizmos.DrawCube(Vector3.zero,collider.size);
		Gizmos.matrix = oldMatrix;
	}
}
