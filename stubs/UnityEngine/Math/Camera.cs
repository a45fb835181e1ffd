// Stand-in for UnityEngine.Camera (Unity engine): the members src/ uses; a perspective camera over the whole screen.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Looks along its transform's +Z with +Y up. Screen points are pixels from the bottom left
	/// (Screen.width x Screen.height), with z the distance in front of the camera.
	/// </summary>
	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
		internal float nearClipPlane = 0.3f;
		/// <summary>Vertical field of view in degrees.</summary>
		internal float fieldOfView = 60f;

		internal float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first active, enabled camera tagged "MainCamera", or null.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in UnityEngine.Object.FindObjectsOfType<Camera>())
				{
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera")
						return c;
				}
				return null;
			}
		}

		/// <summary>Half the view's height and width at distance 1 in front of the camera.</summary>
		void HalfView(out float halfWidth, out float halfHeight)
		{
			halfHeight = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			halfWidth = halfHeight * aspect;
		}

		/// <summary>The point in camera space at the screen position, pos.z in front of the camera.</summary>
		Vector3 ScreenToCamera(Vector3 pos)
		{
			float hw, hh;
			HalfView(out hw, out hh);
			float nx = pos.x / Screen.width * 2f - 1f;
			float ny = pos.y / Screen.height * 2f - 1f;
			return new Vector3(nx * hw * pos.z, ny * hh * pos.z, pos.z);
		}

		/// <summary>The ray from the near plane through the screen point (its z is ignored).</summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			Transform t = transform;
			Vector3 local = ScreenToCamera(new Vector3(pos.x, pos.y, nearClipPlane));
			Vector3 origin = t.position + t.rotation * local;
			return new Ray(origin, t.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			float hw, hh;
			HalfView(out hw, out hh);
			float nx = local.x / (local.z * hw);
			float ny = local.y / (local.z * hh);
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Transform t = transform;
			return t.position + t.rotation * ScreenToCamera(position);
		}
	}
}
