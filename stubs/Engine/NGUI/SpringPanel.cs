// NGUI stand-in: eases a panel to a target local position (faster for a larger strength), moving its clip area the other way.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel[] arr = go.GetComponents<SpringPanel>();
		SpringPanel sp = arr.Length > 0 ? arr[0] : go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 vOld = transform.localPosition;
		Vector3 vNew = Vector3.Lerp(vOld, target, 1f - System.MathF.Exp(-strength * Time.deltaTime));
		if ((vNew - target).sqrMagnitude < 0.0001f)
		{
			vNew = target;
			enabled = false;
		}
		transform.localPosition = vNew;
		UIPanel[] arr = GetComponents<UIPanel>();
		if (arr.Length == 0) return;
		Vector4 vClip = arr[0].clipRange;
		vClip.x -= vNew.x - vOld.x;
		vClip.y -= vNew.y - vOld.y;
		arr[0].clipRange = vClip;
	}
}
