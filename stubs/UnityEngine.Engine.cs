// Stand-in for the part of the Unity player that runs a scene: the scene's objects, the message
// calls, serialized defaults, Instantiate's copy, Destroy, coroutines and the frame loop. The host
// drives it through StandIn.Host; the game only sees it through Unity's own names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the scene in static lists and drives it: the host loads the scene, steps frames and
	/// unloads it, while the Core types call in to refresh lifecycle state, copy hierarchies and
	/// queue destruction. Messages are found by reflection on the behaviour's own classes and
	/// cached per name and argument count, and a message that returns an enumerator becomes a
	/// coroutine. Nothing is live until LoadScene sets loaded, so objects built before then get
	/// Awake, OnEnable and Start only at that point.
	/// </summary>
	internal static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool loaded;
		internal static bool inEndOfFrame;
		internal static int frameCount;

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && !go.IsPrefab) yield return go;
			}
		}

		static bool Live(GameObject go) { return loaded && !go.destroyed && !go.IsPrefab; }

		// ---------- messages ----------

		static MethodInfo Method(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
				}
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		// Runs a message; an exception is printed and the caller goes on, as in Unity.
		internal static bool CallMessage(Behaviour b, string name, object value)
		{
			MethodInfo m = Method(b.GetType(), name, value == null ? 0 : 1);
			if (m == null) return false;
			try
			{
				object[] args = value == null ? null : new object[] { value };
				object result = m.Invoke(b, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, routine);
			}
			catch (TargetInvocationException e)
			{
				PrintException(e.InnerException);
			}
			return true;
		}

		internal static void PrintException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
		}

		static string FirstFrame(Exception e)
		{
			string trace = e.StackTrace ?? "";
			int end = trace.IndexOf('\n');
			return (end < 0 ? trace : trace.Substring(0, end)).Trim();
		}

		// Brings every behaviour of the object and its children to the state their activity and
		// enabled flags ask for: Awake once when first active, then OnEnable or OnDisable.
		internal static void Refresh(GameObject go)
		{
			if (!Live(go)) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c is Behaviour) RefreshBehaviour((Behaviour)c);
			}
			if (!go.activeInHierarchy)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void RefreshBehaviour(Behaviour b)
		{
			GameObject go = b.gameObject;
			if (!Live(go) || b.destroyed) return;
			if (!b.awoken && go.activeInHierarchy)
			{
				b.awoken = true;
				CallMessage(b, "Awake", null);
			}
			bool on = b.awoken && b.enabled && go.activeInHierarchy && !b.destroyed;
			if (on && !b.enabledCalled)
			{
				b.enabledCalled = true;
				CallMessage(b, "OnEnable", null);
			}
			else if (!on && b.enabledCalled)
			{
				b.enabledCalled = false;
				CallMessage(b, "OnDisable", null);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is Behaviour) RefreshBehaviour((Behaviour)c);
		}

		internal static void LoadScene()
		{
			loaded = true;
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is Behaviour) RefreshBehaviour((Behaviour)c);
				}
			}
			RunStarts();
		}

		static List<Behaviour> ActiveBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.enabled && b.awoken) list.Add(b);
				}
			}
			return list;
		}

		static void RunStarts()
		{
			foreach (Behaviour b in ActiveBehaviours())
			{
				if (!b.started && b.isActiveAndEnabled && !b.destroyed)
				{
					b.started = true;
					CallMessage(b, "Start", null);
				}
			}
		}

		// One frame: Start where due, Update on what was active and enabled when the frame began,
		// then the coroutines, then the end of the frame.
		internal static void Step()
		{
			// Only Start and Update are sent from the frame loop; Unity also sends LateUpdate
			// after Update each frame and FixedUpdate on its fixed timestep.
			frameCount++;
			Time.Advance();
			List<Behaviour> running = ActiveBehaviours();
			RunStarts();
			foreach (Behaviour b in running)
			{
				if (b.destroyed || !b.isActiveAndEnabled) continue;
				if (!b.started)
				{
					b.started = true;
					CallMessage(b, "Start", null);
				}
				CallMessage(b, "Update", null);
			}
			ResumeCoroutines(false);
			inEndOfFrame = true;
			ResumeCoroutines(true);
			inEndOfFrame = false;
			foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToArray())
			{
				if (pending.Value <= Time.time)
				{
					pendingDestroys.Remove(pending);
					DestroyNow(pending.Key);
				}
			}
		}

		// ---------- coroutines ----------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (ReferenceEquals(c.owner, owner))
				{
					c.done = true;
					coroutines.Remove(c);
				}
			}
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				PrintException(e);
				more = false;
			}
			if (!more || c.done)
			{
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			c.waitFor = c.routine.Current;
			c.frameYielded = frameCount;
			c.yieldedAtEndOfFrame = inEndOfFrame;
			WaitForSeconds wait = c.waitFor as WaitForSeconds;
			if (wait != null) c.resumeTime = Time.time + wait.seconds;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !coroutines.Contains(c)) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					coroutines.Remove(c);
					continue;
				}
				bool due;
				if (c.waitFor is WaitForEndOfFrame)
				{
					due = endOfFrame && !(c.frameYielded == frameCount && c.yieldedAtEndOfFrame);
				}
				else if (endOfFrame)
				{
					due = false;
				}
				else if (c.waitFor is WaitForSeconds)
				{
					due = c.frameYielded < frameCount && Time.time >= c.resumeTime;
				}
				else if (c.waitFor is Coroutine)
				{
					due = ((Coroutine)c.waitFor).done;
				}
				else
				{
					due = c.frameYielded < frameCount;
				}
				if (due) Advance(c);
			}
		}

		// ---------- Instantiate ----------

		internal static Transform TransformOf(Object original)
		{
			GameObject go = original as GameObject;
			return go != null ? go.transform : ((Component)original).transform;
		}

		internal static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject sourceRoot = TransformOf(original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			List<GameObject> sources = new List<GameObject>();
			Gather(sourceRoot.transform, sources);

			foreach (GameObject source in sources)
			{
				GameObject copy = new GameObject(source == sourceRoot ? source.name + "(Clone)" : source.name, source.activeSelf);
				copy.tag = source.tag;
				map[source] = copy;
				foreach (Component c in source.components)
				{
					Component cc = copy.AddComponentOfType(c.GetType());
					map[c] = cc;
				}
			}
			foreach (GameObject source in sources)
			{
				GameObject copy = (GameObject)map[source];
				for (int i = 0; i < source.components.Count; i++) CopyFields(source.components[i], copy.components[i], map);
				if (source != sourceRoot) copy.transform.Attach((Transform)map[source.transform.parent]);
			}
			Transform rootCopy = ((GameObject)map[sourceRoot]).transform;
			rootCopy.localPosition = position;
			rootCopy.localRotation = rotation;
			foreach (GameObject source in sources) Register((GameObject)map[source]);
			Refresh(rootCopy.gameObject);
			return (T)map[original];
		}

		static void Gather(Transform t, List<GameObject> into)
		{
			into.Add(t.gameObject);
			foreach (Transform child in t.children) Gather(child, into);
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Engine).Assembly && t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (!engineType && !IsSerialized(f))) continue;
					if ((t == typeof(Behaviour) && f.Name != "isEnabled") || f.Name == "parentTransform") continue;
					f.SetValue(copy, Map(f.GetValue(source), map, 0));
				}
			}
		}

		static object Map(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type type = value.GetType();
			if (type.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(Map(source.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList source = (IList)value;
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in source) copy.Add(Map(item, map, depth + 1));
				return copy;
			}
			if (IsSerializableClass(type) && depth < 7)
			{
				object copy = Activator.CreateInstance(type, true);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (IsSerialized(f)) f.SetValue(copy, Map(f.GetValue(value), map, depth + 1));
				}
				return copy;
			}
			// Other values, such as a Dictionary or an object of a class without [Serializable],
			// go to the copy as the same reference. Unity does not serialize such fields, so its
			// clone keeps what its own constructor gave them.
			return value;
		}

		static bool IsSerializableClass(Type type)
		{
			return type.IsClass && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		// Unity gives every serialized field a value: an empty array or list, "" for a string, a
		// new instance of a [Serializable] class.
		internal static void FillSerializedDefaults(object target) { FillDefaults(target, 0); }

		static void FillDefaults(object target, int depth)
		{
			if (depth > 7) return;
			for (Type t = target.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.GetValue(target) != null) continue;
					Type ft = f.FieldType;
					if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
					else if (ft == typeof(string)) f.SetValue(target, "");
					else if (IsSerializableClass(ft))
					{
						object value = Activator.CreateInstance(ft, true);
						FillDefaults(value, depth + 1);
						f.SetValue(target, value);
					}
				}
			}
		}

		// ---------- Destroy ----------

		internal static void DestroyLater(Object obj, float delay)
		{
			if (obj == null) return;
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> all = new List<GameObject>();
				Gather(go.transform, all);
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components.ToArray()) DestroyComponent(c);
				}
				go.transform.Detach();
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
				return;
			}
			Component component = (Component)obj;
			DestroyComponent(component);
			component.destroyed = true;
			component.gameObject.components.Remove(component);
		}

		// The scene closes as in Unity: every object is destroyed and nothing is left running.
		internal static void UnloadScene()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null) DestroyNow(go);
			}
			objects.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			loaded = false;
		}

		static void DestroyComponent(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed) return;
			if (b.enabledCalled)
			{
				b.enabledCalled = false;
				CallMessage(b, "OnDisable", null);
			}
			if (b is MonoBehaviour) StopCoroutines((MonoBehaviour)b);
			if (b.awoken) CallMessage(b, "OnDestroy", null);
		}

		sealed class ReferenceComparer : IEqualityComparer<Object>
		{
			internal static readonly ReferenceComparer Instance = new ReferenceComparer();
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}
	}
}
