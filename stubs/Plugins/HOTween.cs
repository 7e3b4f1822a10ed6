// Stand-in for the HOTween tweening library (Holoville.HOTween); not its code.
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
		internal float duration, elapsed;
		internal EaseType ease;

		internal object Value { get { return prop.GetValue(target); } set { prop.SetValue(target, value); } }
		internal string Name { get { return prop.Name; } }

		internal static float Ease(EaseType ease, float t)
		{
			if (ease == EaseType.Linear) return t;
			const float s = 1.70158f;
			t -= 1f;
			return t * t * ((s + 1f) * t + s) + 1f;
		}

		/// <summary>
		/// Only Vector3 values can be tweened here, because any other type fails the cast, whereas
		/// HOTween also tweens floats, colors and more.
		/// </summary>
		internal static object Lerp(object a, object b, float t)
		{
			return (Vector3)a + ((Vector3)b - (Vector3)a) * t;
		}
	}

	public static class HOTween
	{
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			var t = new Tweener { target = target, duration = duration, ease = parms.ease, end = parms.endValue, elapsed = -parms.delay };
			// Only properties are looked up here, so a field name fails on the next line, whereas
			// HOTween also tweens fields.
			t.prop = target.GetType().GetProperty(parms.prop, flags);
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
