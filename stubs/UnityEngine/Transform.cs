// Stand-in for the Unity engine's Transform and RectTransform (not Unity's code).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 m_Pos, m_Scale = Vector3.one;
		internal Quaternion m_Rot = Quaternion.identity;
		internal Transform() { }

		public Vector3 localPosition { get { return m_Pos; } set { m_Pos = value; } }
		public Quaternion localRotation { get { return m_Rot; } set { m_Rot = value; } }
		public Vector3 localScale { get { return m_Scale; } set { m_Scale = value; } }
		public Vector3 position { get { return m_Parent is null ? m_Pos : m_Parent.TransformPoint(m_Pos); } set { m_Pos = m_Parent is null ? value : m_Parent.InverseTransformPoint(value); } }
		public Quaternion rotation { get { return m_Parent is null ? m_Rot : m_Parent.rotation * m_Rot; } set { m_Rot = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale => m_Parent is null ? m_Scale : Vector3.Scale(m_Parent.lossyScale, m_Scale);

		public Vector3 TransformPoint(Vector3 p) { Vector3 l = m_Pos + m_Rot * Vector3.Scale(m_Scale, p); return m_Parent is null ? l : m_Parent.TransformPoint(l); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (!(m_Parent is null)) p = m_Parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(m_Rot) * (p - m_Pos);
			return new Vector3(Div(v.x, m_Scale.x), Div(v.y, m_Scale.y), Div(v.z, m_Scale.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_Parent)) return;
			bool was = go.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			m_Parent?.children.Remove(this);
			m_Parent = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p is null ? Vector3.one : p.lossyScale;
				m_Scale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (was != go.activeInHierarchy) Engine.RefreshTree(this);
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		public bool IsChildOf(Transform p) { for (Transform t = this; !(t is null); t = t.m_Parent) if (ReferenceEquals(t, p)) return true; return false; }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform hit = null;
				foreach (Transform c in t.children) if (c.go.name == part) { hit = c; break; }
				if (hit is null) return null;
				t = hit;
			}
			return t;
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100, 100);
		internal RectTransform() { }
		/// <summary>
		/// Plain local x and y here; Unity measures it from the anchor reference point instead.
		/// </summary>
		public Vector2 anchoredPosition { get { return new Vector2(m_Pos.x, m_Pos.y); } set { m_Pos = new Vector3(value.x, value.y, m_Pos.z); } }
		public Vector3 anchoredPosition3D { get { return m_Pos; } set { m_Pos = value; } }
		/// <summary>
		/// Always sizeDelta centred on the origin here; Unity derives it from the parent's rect,
		/// the anchors and the pivot.
		/// </summary>
		public Rect rect => new Rect(-0.5f * sizeDelta.x, -0.5f * sizeDelta.y, sizeDelta.x, sizeDelta.y);
	}
}
