// Stand-in for the Unity engine's UI, events and scene manager (data only, no layout or drawing; not Unity's code).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal List<Delegate> calls = new List<Delegate>();
		public void RemoveAllListeners() => calls.Clear();
		internal UnityEventBase Copy() { UnityEventBase e = (UnityEventBase)MemberwiseClone(); e.calls = new List<Delegate>(calls); return e; }
		internal void Add(Delegate d) { if (d != null) calls.Add(d); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => Add(call);
		public void Invoke() { foreach (Delegate d in calls.ToArray()) ((UnityAction)d)(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => Add(call);
		public void Invoke(T0 arg0) { foreach (Delegate d in calls.ToArray()) ((UnityAction<T0>)d)(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class VertexHelper
	{
		/// <summary>
		/// Does nothing here; Unity's empties the helper's vertex and index lists.
		/// </summary>
		public void Clear() { }
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] protected Color m_Color = Color.white;
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public RectTransform rectTransform => transform as RectTransform;
		/// <summary>
		/// Leaves the helper empty here; Unity's version adds a quad covering the rect in the
		/// graphic's colour.
		/// </summary>
		protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
	}

	public class Text : Graphic
	{
		[SerializeField] protected string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		float m_Fill = 1f;
		public float fillAmount { get { return m_Fill; } set { m_Fill = Mathf.Clamp01(value); } }
		/// <summary>
		/// Uses the sprite's rect size as is; Unity divides it by the image's pixels per unit and
		/// also sets anchorMax to anchorMin.
		/// </summary>
		public void SetNativeSize() { if (!(sprite is null) && rectTransform != null) rectTransform.sizeDelta = sprite.rect.size; }
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Button : UIBehaviour
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } }
	}

	public class InputField : UIBehaviour
	{
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[SerializeField] protected string m_Text = "";
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public string text { get { return m_Text; } set { value = value ?? ""; if (m_Text == value) return; m_Text = value; onValueChanged.Invoke(value); } }
	}

	public class Scrollbar : UIBehaviour
	{
		[Serializable] public class ScrollEvent : UnityEvent<float> { }
		float m_Value;
		public ScrollEvent onValueChanged = new ScrollEvent();
		public float value { get { return m_Value; } set { value = Mathf.Clamp01(value); if (m_Value == value) return; m_Value = value; onValueChanged.Invoke(value); } }
	}

	public class GridLayoutGroup : UIBehaviour
	{
		public Vector2 cellSize = new Vector2(100, 100);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
