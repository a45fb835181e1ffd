/*
 * Places four sphere primitives as children at the corners of the attached box collider's X–Z
 * footprint, 1.5 units up, and logs their world positions.
 */
using UnityEngine;

public class TestBoxCollider : MonoBehaviour {

	
	void Start () {
Transform Obj=transform;
BoxCollider Box=Obj.GetComponent<BoxCollider>();
		// These are edge coordinates in local space: a center.x of 0 with a size.x of 4 gives
		// latsup 2 and latsdown -2, and z works the same way.
		float latsup=  (Box.center.x+((Box.size.x)/2));
		float latsdown=  (Box.center.x- ((Box.size.x)/2));
		float upsup=  (Box.center.z+Box.size.z/2);
	  float updown=  (Box.center.z- Box.size.z/2);
		
		GameObject up=GameObject.CreatePrimitive(PrimitiveType.Sphere);
		GameObject down=GameObject.CreatePrimitive(PrimitiveType.Sphere);
		GameObject left=GameObject.CreatePrimitive(PrimitiveType.Sphere);
		GameObject right=GameObject.CreatePrimitive(PrimitiveType.Sphere);
		// Parenting comes before setting localPosition, so the corner values, which are in the
		// collider's local space, apply relative to this object.
		up.transform.parent=Obj;
		down.transform.parent=Obj;
		left.transform.parent=Obj;
		right.transform.parent=Obj;
		
	 up.transform.localPosition=new Vector3(latsup,1.5f,upsup);		
		down.transform.localPosition=new Vector3(latsup,1.5f,updown);	
		left.transform.localPosition=new Vector3(latsdown,1.5f,updown);	
		right.transform.localPosition=new Vector3(latsdown,1.5f,upsup);	
		Debug.Log( up.transform.position ) ;
		Debug.Log( down.transform.position );
		Debug.Log( left.transform.position );
		Debug.Log( right.transform.position );
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
