// Stand-in for the Unity engine's UI (UnityEngine.UI), event system (UnityEngine.EventSystems) and UnityEvents.
// Nothing is drawn: the components keep what the game sets so a host can read the screen.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		internal readonly List<UnityAction> mCalls = new List<UnityAction>();

		public void RemoveAllListeners() { lock (mCalls) mCalls.Clear(); }
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { lock (mCalls) mCalls.Add(call); }

		// Like the event system, a listener's exception is logged and the others still run.
		public void Invoke()
		{
			UnityAction[] calls;
			lock (mCalls)
				calls = mCalls.ToArray();
			foreach (UnityAction call in calls)
			{
				try
				{
					call();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public class EventSystem : MonoBehaviour { }

	public class BaseEventData
	{
		/// <summary>
		/// The event system argument is dropped in this stub, unlike Unity, whose BaseEventData
		/// keeps it for later lookups through the event.
		/// </summary>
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
		}
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string mText = "";
		public virtual string text { get { return mText; } set { mText = value ?? ""; } }
	}

	public class Image : MaskableGraphic
	{
		float mFill = 1f;
		public Sprite sprite;
		public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
	}

	public class Selectable : MonoBehaviour
	{
		/// <summary>
		/// If this is never set, the image property uses an Image on the same object. Unity's
		/// Selectable.image returns only this target graphic cast to Image.
		/// </summary>
		Graphic mTargetGraphic;
		public bool interactable = true;

		// The button's picture: the graphic it was given, else the Image beside it.
		public Image image { get { return (mTargetGraphic ?? GetComponent<Image>()) as Image; } set { mTargetGraphic = value; } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		ButtonClickedEvent mOnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return mOnClick; } }
	}

	public class InputField : Selectable
	{
		string mText = "";
		public string text { get { return mText; } set { mText = value ?? ""; } }
	}

	public class GridLayoutGroup : MonoBehaviour
	{
		public Vector2 cellSize = new Vector2(100, 100);
	}
}
