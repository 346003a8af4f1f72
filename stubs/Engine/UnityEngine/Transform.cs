// Engine stand-in: position, rotation and scale of an object, local and world, and the tree of objects.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_pParent;
		internal List<Transform> m_lstChildren = new List<Transform>();
		Vector3 m_vLocalPosition = Vector3.zero;
		Quaternion m_qLocalRotation = Quaternion.identity;
		Vector3 m_vLocalScale = Vector3.one;

		public Vector3 localPosition { get { return m_vLocalPosition; } set { m_vLocalPosition = value; } }
		public Quaternion localRotation { get { return m_qLocalRotation; } set { m_qLocalRotation = value; } }
		public Vector3 localScale { get { return m_vLocalScale; } set { m_vLocalScale = value; } }

		public Vector3 localEulerAngles
		{
			get { return m_qLocalRotation.eulerAngles; }
			set { m_qLocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return m_pParent == null ? m_vLocalPosition : m_pParent.TransformPoint(m_vLocalPosition); }
			set { m_vLocalPosition = m_pParent == null ? value : m_pParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_pParent == null ? m_qLocalRotation : m_pParent.rotation * m_qLocalRotation; }
			set { m_qLocalRotation = m_pParent == null ? value : Quaternion.Inverse(m_pParent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return m_pParent == null ? m_vLocalScale : Vector3.Scale(m_pParent.lossyScale, m_vLocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformPoint(Vector3 v)
		{
			Vector3 p = m_vLocalPosition + m_qLocalRotation * Vector3.Scale(m_vLocalScale, v);
			return m_pParent == null ? p : m_pParent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 v)
		{
			Vector3 p = m_pParent == null ? v : m_pParent.InverseTransformPoint(v);
			p = Quaternion.Inverse(m_qLocalRotation) * (p - m_vLocalPosition);
			return new Vector3(Div(p.x, m_vLocalScale.x), Div(p.y, m_vLocalScale.y), Div(p.z, m_vLocalScale.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 TransformDirection(Vector3 v) { return rotation * v; }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) m_qLocalRotation = m_qLocalRotation * q;
			else rotation = q * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp);
		}

		// --- the tree

		public Transform parent
		{
			get { return m_pParent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_pParent) return;
			Vector3 vPos = position;
			Quaternion qRot = rotation;
			Vector3 vScale = lossyScale;
			if (m_pParent != null) m_pParent.m_lstChildren.Remove(this);
			m_pParent = p;
			if (p != null) p.m_lstChildren.Add(this);
			if (worldPositionStays)
			{
				position = vPos;
				rotation = qRot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_vLocalScale = new Vector3(Div(vScale.x, ps.x), Div(vScale.y, ps.y), Div(vScale.z, ps.z));
			}
			// a child of a blank object is blank too
			if (p != null && p.gameObject.m_bBlank) Cloner.MarkBlank(gameObject);
			gameObject.RefreshTree();
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_pParent != null) t = t.m_pParent;
				return t;
			}
		}

		public int childCount { get { return m_lstChildren.Count; } }

		public int GetChildCount() { return m_lstChildren.Count; }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, while Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return m_lstChildren[index]; }

		// a child by name, or by path "a/b/c"; under a blank object a missing child is made
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string strPart in name.Split('/'))
			{
				if (strPart.Length == 0) continue;
				Transform pNext = null;
				foreach (Transform c in t.m_lstChildren)
					if (c.gameObject.name == strPart && !c.m_bDestroyed) { pNext = c; break; }
				if (pNext == null && t.gameObject.m_bBlank && !t.m_bDestroyed)
				{
					pNext = new GameObject(strPart, t.gameObject.m_bAsset).m_pTransform;
					pNext.SetParent(t, false);
				}
				if (pNext == null) return null;
				t = pNext;
			}
			return t;
		}

		/// <summary>
		/// Enumerates a copy of the child list, so reparenting during the loop doesn't change it,
		/// while Unity's enumerator reads the live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return m_lstChildren.ToArray().GetEnumerator(); }
	}
}
