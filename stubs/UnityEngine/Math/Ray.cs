// Stand-in for UnityEngine.Ray (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public struct Ray
	{
		internal Vector3 origin;
		/// <summary>Unit length (zero when built from a zero vector).</summary>
		internal Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		internal Vector3 GetPoint(float distance)
		{
			return origin + direction * distance;
		}
	}
}
