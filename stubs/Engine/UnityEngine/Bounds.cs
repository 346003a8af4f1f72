// Engine stand-in: an axis-aligned box (centre and size).
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }

		public void Encapsulate(Vector3 point)
		{
			Vector3 vMin = Vector3.Min(min, point), vMax = Vector3.Max(max, point);
			center = (vMin + vMax) * 0.5f;
			size = vMax - vMin;
		}
	}
}
