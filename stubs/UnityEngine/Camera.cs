// Stand-in for Unity's engine API: Camera (looks along its transform's forward, screen 960 x 640).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		/// <summary>
		/// A read-only screen ratio in this stub; in Unity, aspect can also be set, and it keeps
		/// the set value until ResetAspect is called.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (Camera c in allEnabled())
					if (c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		internal static List<Camera> allEnabled()
		{
			List<Camera> list = new List<Camera>();
			foreach (Camera c in (Camera[])FindObjectsOfType(typeof(Camera)))
				if (c.enabled) list.Add(c);
			return list;
		}

		// half extents of the view at distance 1 (perspective) or of the box (orthographic)
		Vector2 HalfView()
		{
			float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			return new Vector2(h * aspect, h);
		}

		Vector3 ViewPoint(Vector3 screen, float z)
		{
			Vector2 half = HalfView();
			float nx = screen.x / Screen.width * 2f - 1f, ny = screen.y / Screen.height * 2f - 1f;
			float k = orthographic ? 1f : z;
			return new Vector3(nx * half.x * k, ny * half.y * k, z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Transform t = transform;
			Vector3 near = t.position + t.rotation * ViewPoint(position, nearClipPlane);
			Vector3 dir = orthographic ? t.forward : near - t.position;
			return new Ray(near, dir);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + transform.rotation * ViewPoint(position, position.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfView();
			float k = orthographic ? 1f : local.z;
			return new Vector3((local.x / (half.x * k) + 1f) / 2f, (local.y / (half.y * k) + 1f) / 2f, local.z);
		}

		// some part of the box is in front of the camera and inside the view
		internal bool Sees(Bounds b)
		{
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			bool front = false;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = b.center + new Vector3((i & 1) == 0 ? -b.extents.x : b.extents.x,
					(i & 2) == 0 ? -b.extents.y : b.extents.y, (i & 4) == 0 ? -b.extents.z : b.extents.z);
				Vector3 v = WorldToViewportPoint(corner);
				if (v.z < nearClipPlane || v.z > farClipPlane) continue;
				front = true;
				minX = Math.Min(minX, v.x); maxX = Math.Max(maxX, v.x);
				minY = Math.Min(minY, v.y); maxY = Math.Max(maxY, v.y);
			}
			return front && maxX >= 0 && minX <= 1 && maxY >= 0 && minY <= 1;
		}
	}
}
