// Engine stand-in: a camera's settings and its screen/world conversions (no rendering).
namespace UnityEngine
{
	/// <summary>
	/// Holds a camera's settings and converts between screen pixels and world points from its
	/// viewport rect, its field of view or orthographic size, and its transform; unlike Unity's
	/// camera, it renders nothing.
	/// </summary>
	public class Camera : Behaviour
	{
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
		public float fieldOfView = 60f;
		public float depth;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// the first active, enabled camera tagged "MainCamera"
		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		float aspect { get { Rect r = pixelRect; return r.height > 0f ? r.width / r.height : 1f; } }

		// half size of the view at distance z (camera space)
		Vector2 HalfView(float z)
		{
			float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}

		// screen x, y in pixels and z as the distance in front of the camera
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			Vector2 half = HalfView(position.z);
			Vector3 v = new Vector3(((position.x - r.x) / r.width * 2f - 1f) * half.x, ((position.y - r.y) / r.height * 2f - 1f) * half.y, position.z);
			return transform.position + transform.rotation * v;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfView(v.z);
			if (half.x == 0f || half.y == 0f) return new Vector3(r.x + r.width * 0.5f, r.y + r.height * 0.5f, v.z);
			return new Vector3(r.x + (v.x / half.x + 1f) * 0.5f * r.width, r.y + (v.y / half.y + 1f) * 0.5f * r.height, v.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 vNear = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 vFar = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
			return new Ray(vNear, vFar - vNear);
		}
	}
}
