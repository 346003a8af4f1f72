// NGUI stand-in: the base of every drawn widget; holds its colour, alpha, depth and pivot (its size is its scale).
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		Left,
		Center,
		Right,
	}

	public Color color = Color.white;
	public int depth;
	public Pivot pivot = Pivot.Center;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	// a widget is drawn on whole pixels
	public virtual void MakePixelPerfect()
	{
		Vector3 v = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), v.z);
	}

	public virtual void Update()
	{
	}

	// the drawn area in the widget's own units, before its scale
	public virtual Vector2 LocalSize()
	{
		return Vector2.one;
	}
}
