// NGUI stand-in: a bitmap font; holds its pixel size (no glyphs here).
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public int size;
}
