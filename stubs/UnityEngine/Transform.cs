// Stand-in for the Unity engine's Transform and RectTransform (not Unity's code).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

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
		public Vector3 localEulerAngles { get { return m_Rot.eulerAngles; } set { m_Rot = Quaternion.Euler(value); } }
		public Vector3 position { get { return m_Parent is null ? m_Pos : m_Parent.TransformPoint(m_Pos); } set { m_Pos = m_Parent is null ? value : m_Parent.InverseTransformPoint(value); } }
		public Quaternion rotation { get { return m_Parent is null ? m_Rot : m_Parent.rotation * m_Rot; } set { m_Rot = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale => m_Parent is null ? m_Scale : Vector3.Scale(m_Parent.lossyScale, m_Scale);
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 p) { Vector3 l = m_Pos + m_Rot * Vector3.Scale(m_Scale, p); return m_Parent is null ? l : m_Parent.TransformPoint(l); }
		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (!(m_Parent is null)) p = m_Parent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(m_Rot) * (p - m_Pos);
			return new Vector3(Div(v.x, m_Scale.x), Div(v.y, m_Scale.y), Div(v.z, m_Scale.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
		public Vector3 TransformVector(Vector3 v) => TransformPoint(v) - TransformPoint(Vector3.zero);

		public void Translate(Vector3 t, Space relativeTo = Space.Self) { position += relativeTo == Space.World ? t : TransformDirection(t); }
		public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => Translate(new Vector3(x, y, z), relativeTo);
		public void Translate(Vector3 t, Transform relativeTo) { position += relativeTo is null ? t : relativeTo.TransformDirection(t); }
		public void Rotate(Vector3 euler, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (relativeTo == Space.Self) m_Rot = m_Rot * q; else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) => Rotate(new Vector3(x, y, z), relativeTo);
		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self) => Rotate(Quaternion.AngleAxis(angle, axis).eulerAngles, relativeTo);

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (!(t.m_Parent is null)) t = t.m_Parent; return t; } }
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
		public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		public void DetachChildren() { foreach (Transform c in children.ToArray()) c.SetParent(null); }
		public int GetSiblingIndex() => m_Parent is null ? 0 : m_Parent.children.IndexOf(this);
		public void SetSiblingIndex(int i) { if (m_Parent is null) return; m_Parent.children.Remove(this); m_Parent.children.Insert(Mathf.Clamp(i, 0, m_Parent.children.Count), this); }
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public void SetAsFirstSibling() => SetSiblingIndex(0);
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
		public Transform FindChild(string n) => Find(n);
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100, 100);
		internal RectTransform() { }
		public Vector2 anchoredPosition { get { return new Vector2(m_Pos.x, m_Pos.y); } set { m_Pos = new Vector3(value.x, value.y, m_Pos.z); } }
		public Vector3 anchoredPosition3D { get { return m_Pos; } set { m_Pos = value; } }
		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
		}
		public void SetSizeWithCurrentAnchors(Axis axis, float size) { if (axis == Axis.Horizontal) sizeDelta = new Vector2(size, sizeDelta.y); else sizeDelta = new Vector2(sizeDelta.x, size); }
		public enum Axis { Horizontal, Vertical }
	}
}
