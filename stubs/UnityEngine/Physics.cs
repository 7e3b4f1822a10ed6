// Stand-in for the Unity engine's colliders and Physics2D queries (bounds only, no simulation; not Unity's code).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		public virtual Bounds bounds { get { Bounds b = new Bounds(transform.TransformPoint(offset), Vector3.zero); return b; } }
		public virtual bool OverlapPoint(Vector2 point) { Bounds b = bounds; return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y; }
		internal static Bounds Box(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 e = size * 0.5f;
			Bounds b = new Bounds(t.TransformPoint(center - e), Vector3.zero);
			for (int i = 1; i < 8; i++) b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
			Vector3 c = b.center; c.z = t.position.z; b.center = c; Vector3 x = b.extents; x.z = 0; b.extents = x;
			return b;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public override Bounds bounds => Box(transform, offset, size);
		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 l = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z)) - (Vector3)offset;
			return Mathf.Abs(l.x) <= size.x * 0.5f + 1e-5f && Mathf.Abs(l.y) <= size.y * 0.5f + 1e-5f;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		/// <summary>
		/// This stub has no radius property: the local radius is fixed at 0.5 and scaled by the
		/// larger of the absolute x and y of lossyScale. Unity's CircleCollider2D has a settable
		/// radius.
		/// </summary>
		float WorldRadius { get { Vector3 s = transform.lossyScale; return 0.5f * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
		public override Bounds bounds { get { float r = WorldRadius; return new Bounds(transform.TransformPoint(offset), new Vector3(r * 2, r * 2, 0)); } }
		public override bool OverlapPoint(Vector2 point) { Vector3 c = transform.TransformPoint(offset); return ((Vector2)c - point).sqrMagnitude <= WorldRadius * WorldRadius; }
	}

	public class Collider : Component
	{
		/// <summary>
		/// Bounds here is a zero-size box at the transform's position, whereas Unity's
		/// Collider.bounds encloses the collider's shape in world space.
		/// </summary>
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public static class Physics2D
	{
		public static Collider2D[] OverlapPointAll(Vector2 point)
		{
			List<Collider2D> r = new List<Collider2D>();
			foreach (Component c in Engine.components) if (c is Collider2D k && Live(k) && k.enabled && k.OverlapPoint(point)) r.Add(k);
			r.Sort((a, b) => a.bounds.min.z.CompareTo(b.bounds.min.z));
			return r.ToArray();
		}
		public static Collider2D OverlapPoint(Vector2 point) { Collider2D[] a = OverlapPointAll(point); return a.Length > 0 ? a[0] : null; }
		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB)
		{
			Bounds area = new Bounds(); area.SetMinMax(Vector2.Min(pointA, pointB), Vector2.Max(pointA, pointB));
			List<Collider2D> r = new List<Collider2D>();
			foreach (Component c in Engine.components)
				if (c is Collider2D k && Live(k) && k.enabled) { Bounds b = k.bounds; b.center = new Vector3(b.center.x, b.center.y, 0); if (b.Intersects(area)) r.Add(k); }
			r.Sort((a, b) => a.bounds.min.z.CompareTo(b.bounds.min.z));
			return r.ToArray();
		}
		static bool Live(Component c) => !c.destroyed && c.go.activeInHierarchy && c.go.layer != 2;

		internal static GameObject Pick(Vector3 world)
		{
			GameObject best = null; float z = float.PositiveInfinity;
			foreach (Component c in Engine.components)
			{
				if (!Live(c)) continue;
				Bounds b;
				if (c is Collider2D k) { if (!k.enabled || !k.OverlapPoint(world)) continue; b = k.bounds; }
				else if (c is Collider d) { b = d.bounds; if (world.x < b.min.x || world.x > b.max.x || world.y < b.min.y || world.y > b.max.y) continue; }
				else continue;
				if (b.min.z < z) { z = b.min.z; best = c.go; }
			}
			return best;
		}
	}
}
