// Stand-in for the HOTween tweening library (Holoville.HOTween); not its code.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseOutBack }

	public class TweenParms
	{
		internal string prop;
		internal object endValue;
		internal EaseType ease = EaseType.Linear;
		internal float delay;

		public TweenParms Prop(string propName, object endValue) { prop = propName; this.endValue = endValue; return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms Delay(float seconds) { delay = seconds; return this; }
	}

	public class Tweener
	{
		internal object target, start, end;
		internal PropertyInfo prop;
		internal FieldInfo fld;
		internal float duration, elapsed;
		internal EaseType ease;

		internal object Value { get { return prop != null ? prop.GetValue(target) : fld.GetValue(target); } set { if (prop != null) prop.SetValue(target, value); else fld.SetValue(target, value); } }
		internal string Name { get { return prop != null ? prop.Name : fld.Name; } }

		internal static float Ease(EaseType ease, float t)
		{
			if (ease == EaseType.Linear) return t;
			const float s = 1.70158f;
			t -= 1f;
			return t * t * ((s + 1f) * t + s) + 1f;
		}

		internal static object Lerp(object a, object b, float t)
		{
			if (a is Vector3) return (Vector3)a + ((Vector3)b - (Vector3)a) * t;
			if (a is Vector2) return (Vector2)a + ((Vector2)b - (Vector2)a) * t;
			if (a is Color) { Color x = (Color)a, y = (Color)b; return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
			float f = Convert.ToSingle(a);
			return Convert.ChangeType(f + (Convert.ToSingle(b) - f) * t, a.GetType());
		}
	}

	public static class HOTween
	{
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			var t = new Tweener { target = target, duration = duration, ease = parms.ease, end = parms.endValue, elapsed = -parms.delay };
			t.prop = target.GetType().GetProperty(parms.prop, flags);
			if (t.prop == null) t.fld = target.GetType().GetField(parms.prop, flags);
			t.start = t.Value;
			var tweens = HOTweenRunner.Instance.tweens;
			tweens.RemoveAll(o => o.target == target && o.Name == t.Name);
			tweens.Add(t);
			return t;
		}

		public static bool IsTweening(object target)
		{
			return HOTweenRunner.instance != null && HOTweenRunner.instance.tweens.Exists(t => t.target == target);
		}
	}

	internal class HOTweenRunner : MonoBehaviour
	{
		internal static HOTweenRunner instance;
		internal readonly List<Tweener> tweens = new List<Tweener>();

		internal static HOTweenRunner Instance
		{
			get
			{
				if (instance == null)
				{
					var go = new GameObject("HOTween");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<HOTweenRunner>();
				}
				return instance;
			}
		}

		void Update()
		{
			foreach (var t in tweens.ToArray())
			{
				if (t.target is UnityEngine.Object && (UnityEngine.Object)t.target == null) { tweens.Remove(t); continue; }
				t.elapsed += Time.deltaTime;
				if (t.elapsed < 0) continue;
				bool done = t.elapsed >= t.duration;
				t.Value = done ? t.end : Tweener.Lerp(t.start, t.end, Tweener.Ease(t.ease, t.elapsed / t.duration));
				if (done) tweens.Remove(t);
			}
		}
	}
}
