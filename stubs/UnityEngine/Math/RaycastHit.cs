// Stand-in for UnityEngine.RaycastHit (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider collider;
		internal float distance;

		/// <summary>The world point where the ray (or swept sphere) touched the collider.</summary>
		public Vector3 point { get; internal set; }

		/// <summary>The transform of the collider hit.</summary>
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
