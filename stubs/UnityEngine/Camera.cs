// Part of the stand-in for Unity's engine API (UnityEngine.Camera): plain, no rendering. It keeps its
// settings and maps points between screen, viewport and world with the camera's transform, its
// projection and Screen's size, as a camera would.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public int cullingMask { get; set; } = -1;
		/// <summary>The part of the screen drawn to, in viewport units.</summary>
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		public float aspect
		{
			get
			{
				Rect pixels = pixelRect;
				return pixels.height > 0f ? pixels.width / pixels.height : 1f;
			}
		}

		/// <summary>The first enabled camera, in an active object, tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera camera in FindObjectsOfType<Camera>())
				{
					if (camera.enabled && camera.gameObject.activeInHierarchy && camera.CompareTag("MainCamera"))
					{
						return camera;
					}
				}
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				System.Collections.Generic.List<Camera> cameras = new System.Collections.Generic.List<Camera>();
				foreach (Camera camera in FindObjectsOfType<Camera>())
				{
					if (camera.enabled && camera.gameObject.activeInHierarchy)
					{
						cameras.Add(camera);
					}
				}
				return cameras.ToArray();
			}
		}

		public Vector3 ScreenToViewportPoint(Vector3 _position)
		{
			Rect pixels = pixelRect;
			return new Vector3((_position.x - pixels.x) / pixels.width, (_position.y - pixels.y) / pixels.height, _position.z);
		}

		/// <summary>Viewport x, y (0..1) and z as the distance in front of the camera, to world space.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 _position)
		{
			float halfHeight = orthographic ? orthographicSize : _position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 local = new Vector3((_position.x * 2f - 1f) * halfHeight * aspect, (_position.y * 2f - 1f) * halfHeight, _position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 _position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (_position - transform.position);
			float halfHeight = orthographic ? orthographicSize : local.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (halfHeight == 0f)
			{
				return new Vector3(0.5f, 0.5f, local.z);
			}
			return new Vector3(local.x / (halfHeight * aspect) * 0.5f + 0.5f, local.y / halfHeight * 0.5f + 0.5f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 _position) { return ViewportToWorldPoint(ScreenToViewportPoint(_position)); }
	}
}
