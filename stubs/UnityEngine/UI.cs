// Stand-in for the Unity engine's UI (UnityEngine.UI), event system (UnityEngine.EventSystems) and UnityEvents.
// Nothing is drawn: the components keep what the game sets so a host can read the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> mCalls = new List<Delegate>();

		public void RemoveAllListeners() { lock (mCalls) mCalls.Clear(); }

		// Like the event system, a listener's exception is logged and the others still run.
		internal void Fire(params object[] args)
		{
			Delegate[] calls;
			lock (mCalls)
				calls = mCalls.ToArray();
			foreach (Delegate d in calls)
			{
				try
				{
					d.DynamicInvoke(args);
				}
				catch (System.Reflection.TargetInvocationException e)
				{
					Debug.LogException(e.InnerException ?? e);
				}
			}
		}
		internal void Add(Delegate d) { lock (mCalls) mCalls.Add(d); }
		internal void Remove(Delegate d) { lock (mCalls) mCalls.Remove(d); }
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke() { Fire(); }
	}

	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0) { Fire(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : MonoBehaviour
	{
		Color mColor = Color.white;
		Material mMaterial;

		public virtual Color color { get { return mColor; } set { mColor = value; } }
		public virtual Material material
		{
			get { return mMaterial ?? (mMaterial = new Material { mName = "Default UI Material" }); }
			set { mMaterial = value; }
		}
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string mText = "";
		public virtual string text { get { return mText; } set { mText = value ?? ""; } }
		public int fontSize = 14;
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }

		float mFill = 1f;
		public Sprite sprite;
		public Type type;
		public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
	}

	public class Selectable : MonoBehaviour
	{
		bool mInteractable = true;
		public Graphic targetGraphic;

		public bool interactable { get { return mInteractable; } set { mInteractable = value; } }
		public Image image { get { return (targetGraphic ?? GetComponent<Image>()) as Image; } set { targetGraphic = value; } }
		public virtual bool IsInteractable() { return mInteractable; }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		ButtonClickedEvent mOnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return mOnClick; } set { mOnClick = value; } }

		// A tap on the button: only an active, enabled, interactable button reacts.
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && IsInteractable())
				onClick.Invoke();
		}
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string> { }
		public class OnChangeEvent : UnityEvent<string> { }

		string mText = "";
		public SubmitEvent onEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChanged = new OnChangeEvent();

		public string text
		{
			get { return mText; }
			set
			{
				string v = value ?? "";
				if (v == mText)
					return;
				mText = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class GridLayoutGroup : MonoBehaviour
	{
		public Vector2 cellSize = new Vector2(100, 100);
	}
}
