// Stand-in for the Unity engine: EngineHost is the part of Unity that a console host drives —
// the frame loop, scenes, prefabs, the phone's settings — plus the engine's internal bookkeeping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static string ResourcesRoot, PersistentDataPath, DataPath;
		static string sPrefsPath;
		public static string PlayerPrefsPath { get { return sPrefsPath; } set { sPrefsPath = value; PlayerPrefs.sData = null; } }
		public static SystemLanguage Language = SystemLanguage.English;
		public static float FrameStep = 0.1f;
		public static bool QuitRequested;
		public static Vector3 MousePosition;
		public static bool LocationEnabled = true;
		public static int ScreenWidth = 1080, ScreenHeight = 1920;
		internal static readonly object Sync = new object();
		internal static int sHold, sFrame, sMainThread = -1;
		internal static double sTime, sFixedTime;
		internal static long sFixedCount;
		internal static bool sInFixed;
		internal static float sLat, sLon;
		internal static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>(), sKeysNext = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();
		internal static readonly Dictionary<string, object> sJava = new Dictionary<string, object>();
		internal static readonly List<(int index, string name, Action build)> sScenes = new List<(int, string, Action)>();
		internal static Scene sActive = new Scene(-1, "");
		static (int index, string name, Action build)? sPendingScene;
		static readonly List<GameObject> sObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> sRoutines = new List<Coroutine>();
		static readonly List<(Component owner, double due, Action act)> sTimers = new List<(Component, double, Action)>();
		static readonly List<Object> sDestroy = new List<Object>();

		public static void RegisterScene(int buildIndex, string name, Action build) { sScenes.Add((buildIndex, name, build)); }
		public static void RegisterPrefab(string resourcePath, GameObject prefab)
		{
			prefab.mAsset = true;
			prefab.mActive = true;
			SyncTree(prefab);
			sPrefabs[resourcePath] = prefab;
		}
		public static void RegisterJavaClass(string className, object target) { sJava[className] = target; }
		public static void RegisterAnimationEvent(Animator animator, string trigger, float seconds, string message)
		{
			animator.mEvents.Add((trigger, seconds, message));
		}
		public static void SetSeed(int seed) { Random.sRandom = new System.Random(seed); }
		public static void PressKey(KeyCode key) { lock (Sync) sKeysNext.Add(key); }
		public static void SetLocation(float lat, float lon) { sLat = lat; sLon = lon; }
		public static List<GameObject> RootObjects()
		{
			lock (Sync)
				return sObjects.Where(g => g.transform.mParent == null && !g.mAsset).ToList();
		}

		// Sends the message to every live and active behaviour, as the phone does when the app closes (OnApplicationQuit).
		internal static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Live())
				if (b.mGo.activeInHierarchy && !b.mDestroyed)
					b.Call(message);
		}

		public static void ResetState()
		{
			lock (Sync)
			{
				foreach (GameObject g in sObjects.Concat(sPrefabs.Values))
				{
					g.mDestroyed = true;
					g.mComps.ForEach(c => c.mDestroyed = true);
				}
				sObjects.Clear(); sBehaviours.Clear(); sRoutines.Clear(); sTimers.Clear(); sDestroy.Clear();
				sPrefabs.Clear(); sJava.Clear(); sScenes.Clear(); sKeys.Clear(); sKeysNext.Clear();
			}
			sPendingScene = null;
			sActive = new Scene(-1, "");
			sHold = sFrame = 0;
			sMainThread = -1;
			Time.fixedDeltaTime = 0.02f;
			sTime = sFixedTime = 0;
			sFixedCount = 0;
			QuitRequested = false;
			FrameStep = 0.1f;
			Language = SystemLanguage.English;
			LocationEnabled = true;
			sLat = sLon = 0;
			ScreenWidth = 1080; ScreenHeight = 1920;
			MousePosition = Vector3.zero;
			PlayerPrefs.sData = null;
			Resources.sCache.Clear();
			Input.location = new LocationService();
			Input.gyro = new Gyroscope();
			Random.sRandom = new System.Random();
		}

		// One frame: scene load, Start, FixedUpdate steps, Update, coroutines and timers, LateUpdate, end of frame.
		public static void Step()
		{
			sMainThread = Environment.CurrentManagedThreadId;
			lock (Sync)
			{
				sKeys.Clear();
				sKeys.UnionWith(sKeysNext);
				sKeysNext.Clear();
			}
			if (sPendingScene != null)
			{
				var s = sPendingScene.Value;
				sPendingScene = null;
				LoadNow(s);
			}
			foreach (MonoBehaviour b in Live())
				if (b.mOn && !b.mStarted && !b.mDestroyed)
				{
					b.mStarted = true;
					b.Call("Start");
				}
			// FixedUpdate catches up in steps of Time.fixedDeltaTime until it reaches the game
			// time. The 1e-6 absorbs rounding in the double sums. With the defaults 0.02 and
			// FrameStep 0.1, the first frame runs no step and each later frame runs five. Unity
			// also caps this catch-up by Time.maximumDeltaTime, which this loop does not.
			while (sFixedTime + Time.fixedDeltaTime <= sTime + 1e-6)
			{
				sFixedTime += Time.fixedDeltaTime;
				sInFixed = true;
				Each("FixedUpdate");
				Resume(r => r.mWait == Coroutine.Wait.Fixed && r.mMark < sFixedCount);
				sFixedCount++;
				sInFixed = false;
			}
			Each("Update");
			Resume(r => r.mMark < sFrame && (r.mWait == Coroutine.Wait.Frame
				|| r.mWait == Coroutine.Wait.Seconds && r.mDue <= sTime + 1e-6
				|| r.mWait == Coroutine.Wait.Custom && Ready(r)));
			RunTimers();
			Each("LateUpdate");
			Resume(r => r.mWait == Coroutine.Wait.EndOfFrame && r.mMark <= sFrame);
			List<Object> dead;
			lock (Sync)
			{
				dead = sDestroy.ToList();
				sDestroy.Clear();
			}
			dead.ForEach(DestroyNow);
			sFrame++;
			// Game time advances by the fixed FrameStep after every frame, not by the real time
			// between frames as in Unity.
			sTime += FrameStep;
		}

		static MonoBehaviour[] Live() { lock (Sync) return sBehaviours.ToArray(); }

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live())
				if (b.mOn && b.mStarted && !b.mDestroyed)
					b.Call(message);
		}

		// ---- objects ----

		internal static void Register(GameObject go) { lock (Sync) sObjects.Add(go); }

		internal static Component Attach(GameObject go, Type type, bool require = true)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				Transform old = go.transform;
				if (type.IsInstanceOfType(old))
					return old;
				Transform t = (Transform)Activator.CreateInstance(type, true);
				t.mGo = go;
				t.localPosition = old.localPosition; t.localRotation = old.localRotation; t.localScale = old.localScale;
				t.mParent = old.mParent;
				t.mChildren.AddRange(old.mChildren);
				lock (Sync)
				{
					t.mChildren.ForEach(c => c.mParent = t);
					if (t.mParent != null)
						t.mParent.mChildren[t.mParent.mChildren.IndexOf(old)] = t;
					go.mComps[0] = t;
				}
				old.mDestroyed = true;
				return t;
			}
			foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
				if (require && go.GetComponent(r.m_Type0) == null)
					go.AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGo = go;
			lock (Sync)
			{
				go.mComps.Add(c);
				if (c is MonoBehaviour m)
					sBehaviours.Add(m);
			}
			return c;
		}

		internal static void SyncTree(GameObject go)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			CollectTree(go, list);
			foreach (MonoBehaviour m in list)
				m.Sync();
		}

		static void CollectTree(GameObject go, List<MonoBehaviour> list)
		{
			lock (Sync)
				list.AddRange(go.mComps.OfType<MonoBehaviour>());
			foreach (Transform c in go.transform.mChildren.ToArray())
				CollectTree(c.mGo, list);
		}

		internal static void QueueDestroy(Object obj) { lock (Sync) sDestroy.Add(obj); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.mDestroyed)
				return;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted.");
				return;
			}
			GameObject go = obj as GameObject;
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			if (go != null)
				CollectTree(go, list);
			else if (obj is MonoBehaviour m)
				list.Add(m);
			foreach (MonoBehaviour b in list)
				if (b.mOn)
				{
					b.mOn = false;
					b.Call("OnDisable");
				}
			foreach (MonoBehaviour b in list)
				if (b.mAwoken)
					b.Call("OnDestroy");
			lock (Sync)
			{
				if (go == null)
				{
					obj.mDestroyed = true;
					if (obj is Component c)
						c.mGo.mComps.Remove(c);
					if (obj is MonoBehaviour mb)
						Forget(mb);
					return;
				}
				go.transform.mParent?.mChildren.Remove(go.transform);
				Kill(go);
			}
		}

		static void Kill(GameObject go)
		{
			go.mDestroyed = true;
			sObjects.Remove(go);
			foreach (Component c in go.mComps)
			{
				c.mDestroyed = true;
				if (c is MonoBehaviour m)
					Forget(m);
			}
			foreach (Transform t in go.transform.mChildren)
				Kill(t.mGo);
		}

		static void Forget(MonoBehaviour m)
		{
			sBehaviours.Remove(m);
			sTimers.RemoveAll(t => t.owner == m);
			foreach (Coroutine r in sRoutines.Where(r => r.mOwner == m))
				r.mDone = true;
			sRoutines.RemoveAll(r => r.mOwner == m);
		}

		// ---- Instantiate: copy the hierarchy, then remap references that point inside it ----

		internal static Object Clone(Object original)
		{
			GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
			if (src == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			sHold++;
			GameObject copy;
			try
			{
				copy = Copy(src, map);
				foreach (KeyValuePair<object, object> kv in map.ToList())
					if (kv.Key is Component c)
						CopyFields(c, (Component)kv.Value, map);
				copy.mName = src.mName + "(Clone)";
			}
			finally
			{
				sHold--;
			}
			SyncTree(copy);
			return (Object)map[original];
		}

		static GameObject Copy(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.mName, src.transform.GetType());
			go.mActive = src.mActive;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.mComps.Skip(1).ToList())
				map[c] = Attach(go, c.GetType(), false);
			foreach (Transform t in src.transform.mChildren.ToList())
				Copy(t.mGo, map).transform.SetParent(go.transform, false);
			return go;
		}

		static readonly Type[] sEngineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		/// <summary>
		/// Copies every instance field declared below the engine base classes, public or private,
		/// except delegates and the hierarchy links. Unity's Instantiate copies only serialized
		/// fields.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); !sEngineBases.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType) && f.Name != "mParent" && f.Name != "mChildren")
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null)
				return null;
			if (map.TryGetValue(v, out object m))
				return m;
			if (v is UnityEventBase e)
			{
				UnityEventBase ne = (UnityEventBase)Activator.CreateInstance(e.GetType(), true);
				foreach (UnityAction d in e.mCalls)
					ne.mCalls.Add(d.Target != null && map.TryGetValue(d.Target, out object nt) ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), nt, d.Method) : d);
				return ne;
			}
			if (v is Array a)
			{
				if (a.GetType().GetElementType().IsPrimitive)
					return a.Clone();
				Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					na.SetValue(Remap(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in l)
					nl.Add(Remap(o, map));
				return nl;
			}
			return v;
		}

		// ---- scenes ----

		internal static void RequestScene(Func<(int index, string name, Action build), bool> match, string what)
		{
			var s = sScenes.FirstOrDefault(x => match(x));
			if (s.build == null)
				Debug.LogError(what + " couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			else
				sPendingScene = s;
		}

		static void LoadNow((int index, string name, Action build) s)
		{
			foreach (GameObject go in RootObjects().Where(g => !g.mKeep))
				DestroyNow(go);
			sActive = new Scene(s.index, s.name);
			sHold++;
			try
			{
				s.build();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				sHold--;
			}
			foreach (MonoBehaviour b in Live())
				b.Sync();
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator it)
		{
			if (!owner.mGo.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine r = new Coroutine { mOwner = owner, mIt = it, mMark = -1 };
			lock (Sync)
				sRoutines.Add(r);
			// Called from a thread other than the one running Step, the coroutine is added but not
			// advanced here, whereas Unity throws when StartCoroutine is called off the main
			// thread.
			if (Environment.CurrentManagedThreadId == sMainThread || sMainThread == -1)
				Advance(r);
			return r;
		}

		internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			lock (Sync)
			{
				foreach (Coroutine r in sRoutines.Where(r => r.mOwner == owner && (match == null || match(r))).ToList())
					Stop(r);
			}
		}

		static void Stop(Coroutine r)
		{
			r.mDone = true;
			sRoutines.Remove(r);
			if (r.mChild != null && r.mChild.mNested)
				Stop(r.mChild);
		}

		static void Resume(Func<Coroutine, bool> due)
		{
			Coroutine[] all;
			lock (Sync)
			{
				sRoutines.RemoveAll(r => r.mDone);
				all = sRoutines.ToArray();
			}
			foreach (Coroutine r in all.Where(r => !r.mDone && due(r)).ToArray())
				if (!r.mDone && !r.mOwner.mDestroyed)
					Advance(r);
		}

		static bool Ready(Coroutine r)
		{
			try
			{
				return !r.mCustom.keepWaiting;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				r.mDone = true;
				return false;
			}
		}

		// Runs a coroutine to its next yield and records what it waits for.
		static void Advance(Coroutine r)
		{
			bool more;
			try
			{
				more = r.mIt.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (r.mDone)
				return;
			if (!more)
			{
				lock (Sync)
				{
					r.mDone = true;
					sRoutines.Remove(r);
				}
				if (r.mParent != null && !r.mParent.mDone && r.mParent.mChild == r)
					Advance(r.mParent);
				return;
			}
			object y = r.mIt.Current;
			r.mMark = sFrame;
			r.mWait = Coroutine.Wait.Frame;
			if (y is WaitForSeconds w)
			{
				r.mWait = Coroutine.Wait.Seconds;
				r.mDue = sTime + w.mSeconds;
			}
			else if (y is WaitForFixedUpdate)
			{
				r.mWait = Coroutine.Wait.Fixed;
				r.mMark = sInFixed ? sFixedCount : sFixedCount - 1;
			}
			else if (y is WaitForEndOfFrame)
				r.mWait = Coroutine.Wait.EndOfFrame;
			else if (y is CustomYieldInstruction c)
			{
				r.mWait = Coroutine.Wait.Custom;
				r.mCustom = c;
			}
			else if (y is Coroutine || y is IEnumerator)
			{
				Coroutine child = y as Coroutine;
				if (child == null)
				{
					child = new Coroutine { mOwner = r.mOwner, mIt = (IEnumerator)y, mNested = true, mParent = r };
					lock (Sync)
						sRoutines.Add(child);
					r.mChild = child;
					r.mWait = Coroutine.Wait.Child;
					Advance(child);
				}
				else if (!child.mDone)
				{
					child.mParent = r;
					r.mChild = child;
					r.mWait = Coroutine.Wait.Child;
				}
			}
		}

		// ---- Invoke and animation-event timers (game time) ----

		internal static void AddTimer(Component owner, float delay, Action act)
		{
			lock (Sync)
				sTimers.Add((owner, sTime + delay, act));
		}

		internal static void CancelTimers(Component owner)
		{
			lock (Sync)
				sTimers.RemoveAll(t => t.owner == owner);
		}

		static void RunTimers()
		{
			List<(Component owner, double due, Action act)> due;
			lock (Sync)
			{
				due = sTimers.Where(t => t.due <= sTime + 1e-6).ToList();
				sTimers.RemoveAll(t => t.due <= sTime + 1e-6);
			}
			foreach (var t in due)
				if (t.owner != null)
					t.act();
		}
	}
}
