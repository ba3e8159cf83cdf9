// Stand-in of the Unity engine: the camera's projection of screen pixels (origin bottom-left) into
// the world. A perspective camera has a vertical field of view of 60 degrees.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool isOrthoGraphic;
		public float orthographicSize = 5f;

		/// <summary>The first active camera tagged "MainCamera".</summary>
		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject g in GameObject.all)
					if (g.active && g.tag == "MainCamera" && g.GetComponent<Camera>() != null) return g.GetComponent<Camera>();
				return null;
			}
		}

		/// <summary>The offset of a pixel from the view's centre, on the camera plane (orthographic) or
		/// at distance 1 (perspective).</summary>
		Vector3 Offset(Vector3 pixel)
		{
			float half = isOrthoGraphic ? orthographicSize : (float)Math.Tan(Math.PI / 6);
			float scale = half / (Screen.height / 2f);
			return transform.right * ((pixel.x - Screen.width / 2f) * scale) + transform.up * ((pixel.y - Screen.height / 2f) * scale);
		}

		public Ray ScreenPointToRay(Vector3 pixel)
		{
			if (isOrthoGraphic) return new Ray(transform.position + Offset(pixel), transform.forward);
			return new Ray(transform.position, transform.forward + Offset(pixel));
		}

		/// <summary>The point under pixel (p.x, p.y) at distance p.z in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			if (isOrthoGraphic) return transform.position + Offset(p) + transform.forward * p.z;
			return transform.position + (transform.forward + Offset(p)) * p.z;
		}
	}
}
