// Stand-in for the Unity engine (UnityEngine.dll): objects, components, transforms, behaviours, coroutines.
// No rendering; the life cycle is driven by EngineHost.Step() (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model on plain .NET. A GameObject keeps its Transform as the first
	/// entry of its component list. Registration, attaching, destroying and tree syncing go through
	/// EngineHost. MonoBehaviour messages such as Awake, OnEnable and OnDisable are found by
	/// reflection and run from Sync when the object's activity or the behaviour's enabled flag
	/// changes.
	/// </summary>
	public class Object
	{
		internal string mName = "";
		internal bool mDestroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject.mName : mName; }
			set { if (this is Component c) c.gameObject.mName = value; else mName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.mDestroyed, bn = b is null || b.mDestroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Equals here compares references only, so a destroyed object does not equal null. Unity's
		/// Equals treats destroyed objects as null, as its == operator does.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return mDestroyed ? "null" : name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj)
		{
			if (obj != null)
				EngineHost.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go != null)
				go.transform.root.gameObject.mKeep = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)EngineHost.Clone(original); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComps = new List<Component>();
		internal bool mActive = true, mAsset, mKeep;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name, typeof(Transform))
		{
			foreach (Type t in components)
				AddComponent(t);
		}
		internal GameObject(string name, Type transformType)
		{
			mName = name;
			Transform tr = (Transform)Activator.CreateInstance(transformType, true);
			tr.mGo = this;
			mComps.Add(tr);
			EngineHost.Register(this);
		}

		public Transform transform { get { return (Transform)mComps[0]; } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.mParent)
					if (!t.mGo.mActive || t.mGo.mAsset || t.mGo.mDestroyed)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (mActive == value)
				return;
			mActive = value;
			EngineHost.SyncTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = EngineHost.Attach(this, type);
			if (c is MonoBehaviour m)
				m.Sync();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			lock (EngineHost.Sync)
				return mComps.FirstOrDefault(c => type.IsInstanceOfType(c));
		}
		public T[] GetComponents<T>()
		{
			lock (EngineHost.Sync)
				return mComps.OfType<T>().ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list, bool inactive)
		{
			if (!inactive && !go.activeInHierarchy)
				return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform c in go.transform.mChildren.ToArray())
				Collect(c.mGo, list, inactive);
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
					found |= m.Call(methodName, value) != null;
			if (!found)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject mGo;

		public GameObject gameObject { get { return mGo; } }
		public Transform transform { get { return mGo.transform; } }
		public T GetComponent<T>() { return mGo.GetComponent<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return mGo.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGo.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { mGo.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				mEnabled = value;
				if (this is MonoBehaviour m)
					m.Sync();
			}
		}
		public bool isActiveAndEnabled { get { return mEnabled && mGo.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mOn, mStarted;
		static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();

		// Awake on first activation, then OnEnable/OnDisable as the object and the behaviour switch.
		internal void Sync()
		{
			if (mDestroyed || EngineHost.sHold > 0 || mGo.mAsset)
				return;
			bool active = mGo.activeInHierarchy;
			if (active && !mAwoken)
			{
				mAwoken = true;
				Call("Awake");
				active = mGo.activeInHierarchy;
			}
			bool on = active && mEnabled && !mDestroyed;
			if (on && !mOn)
			{
				mOn = true;
				Call("OnEnable");
			}
			else if (!on && mOn)
			{
				mOn = false;
				Call("OnDisable");
			}
			if (!active)
				EngineHost.StopRoutines(this, null);
		}

		internal static MethodInfo Find(Type type, string name)
		{
			lock (sMethods)
			{
				if (sMethods.TryGetValue((type, name), out MethodInfo mi))
					return mi;
				for (Type t = type; mi == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
				return sMethods[(type, name)] = mi;
			}
		}

		// Calls a message by name (private ones too); returns null if there is none. Exceptions are logged.
		internal object Call(string name, object arg = null)
		{
			MethodInfo mi = Find(GetType(), name);
			if (mi == null)
				return null;
			try
			{
				object r = mi.Invoke(this, mi.GetParameters().Length == 0 ? null : new object[] { arg });
				if (r is IEnumerator e)
					StartCoroutine(e);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			return mi;
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartRoutine(this, routine); }
		// The coroutines of the iterator method of that name.
		public void StopCoroutine(string methodName) { EngineHost.StopRoutines(this, r => r.mIt.GetType().Name.StartsWith("<" + methodName + ">")); }
		public void StopAllCoroutines() { EngineHost.StopRoutines(this, null); }

		public void Invoke(string methodName, float time) { EngineHost.AddTimer(this, time, () => Call(methodName)); }
		public void CancelInvoke() { EngineHost.CancelTimers(this); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform root { get { return mParent == null ? this : mParent.root; } }
		public IEnumerator GetEnumerator() { return mChildren.ToList().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			lock (EngineHost.Sync)
			{
				if (mParent != null)
					mParent.mChildren.Remove(this);
				mParent = p;
				if (p != null)
					p.mChildren.Add(this);
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			EngineHost.SyncTree(mGo);
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> mPredicate;
		public WaitUntil(Func<bool> predicate) { mPredicate = predicate; }
		public override bool keepWaiting { get { return !mPredicate(); } }
	}

	// A running coroutine: what it waits for is kept here and checked by the frame loop.
	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Custom, Child }
		internal MonoBehaviour mOwner;
		internal IEnumerator mIt;
		internal Wait mWait;
		internal double mDue;
		internal long mMark;
		internal CustomYieldInstruction mCustom;
		internal Coroutine mChild, mParent;
		internal bool mDone, mNested;
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to standard output with a "log:" prefix and on one line, with line breaks
		/// removed or made spaces. They do not reach a Unity console or player log.
		/// </summary>
		static void Print(string s) { Console.WriteLine("log: " + (s ?? "Null").Replace("\r", "").Replace('\n', ' ')); }
		public static void Log(object message) { Print(message?.ToString()); }
		public static void LogError(object message) { Print("Error: " + message); }
		public static void LogException(Exception e)
		{
			string at = (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
			Print("Exception: " + e.GetType().Name + ": " + e.Message + (string.IsNullOrEmpty(at) ? "" : " " + at));
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return EngineHost.sInFixed ? fixedDeltaTime : EngineHost.FrameStep; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}
}
