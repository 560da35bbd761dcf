// A plain stand-in for the Unity engine's camera: orthographic, seeing the screen's aspect.
namespace UnityEngine
{
	public sealed class Camera : Component
	{
		public float orthographicSize = 5;
		public Color backgroundColor;

		// The first active camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject o in Engine.Objects)
					if (o.tag == "MainCamera" && o.GetComponent<Camera>() is Camera c) return c;
				return null;
			}
		}

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		// Viewport x and y run from 0 to 1 across the view; z is the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(l.x / (2 * halfWidth) + 0.5f, l.y / (2 * orthographicSize) + 0.5f, l.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 viewport)
		{
			var l = new Vector3((viewport.x - 0.5f) * 2 * halfWidth, (viewport.y - 0.5f) * 2 * orthographicSize, viewport.z);
			return transform.position + transform.rotation * l;
		}

		// Screen pixels from the bottom left.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}
	}
}
