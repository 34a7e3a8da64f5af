// Plain Unity engine stand-in for this project: Camera with a real perspective/orthographic projection.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity also has TransparencySortMode.CustomAxis = 3, which this stub does not define.
	/// </summary>
	public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2 }

	public sealed class Camera : Behaviour
	{
		internal static List<Camera> all = new List<Camera>();
		internal override void Attached() { all.Add(this); }
		internal override void Detached() { all.Remove(this); }

		// The first active, enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in all) if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public static Camera[] allCameras { get { return all.FindAll(c => c.isActiveAndEnabled).ToArray(); } }

		float? aspectSet;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public TransparencySortMode transparencySortMode { get; set; }
		public Rect pixelRect { get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } }
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }
		public float aspect { get { return aspectSet ?? pixelRect.width / pixelRect.height; } set { aspectSet = value; } }
		public void ResetAspect() { aspectSet = null; }

		// Half height of the view at distance z (view space, +z forward).
		float HalfHeight(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float hy = HalfHeight(v.z), hx = hy * aspect;
			return new Vector3(v.x / hx * 0.5f + 0.5f, v.y / hy * 0.5f + 0.5f, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hy = HalfHeight(position.z), hx = hy * aspect;
			Vector3 v = new Vector3((position.x - 0.5f) * 2f * hx, (position.y - 0.5f) * 2f * hy, position.z);
			return transform.position + transform.rotation * v;
		}
		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 o = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(o, orthographic ? transform.forward : o - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}
}
