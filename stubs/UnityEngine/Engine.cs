// Stand-in for the Unity engine's player loop: lifecycle messages found by name, the frame order
// (Start, FixedUpdate and physics, Update, Invoke, coroutines, LateUpdate, end of frame), the
// end-of-frame destroy and the scene loader. The host (Host.cs) drives it frame by frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal sealed class InvokeEntry
	{
		internal MonoBehaviour owner;
		internal string method;
		internal float time;
		internal float repeat;
	}

	internal static class Engine
	{
		internal static bool loading;
		internal static int frame;
		internal static int pendingScene = -1;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Action> posted = new List<Action>();
		static float fixedAccumulator;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static List<GameObject> Live() { return new List<GameObject>(objects); }

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}

		// Calls a message by name, private or public; an exception is logged and play goes on.
		internal static void Send(Component target, string name, object arg = null)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return;
			ParameterInfo[] p = m.GetParameters();
			try { m.Invoke(target, p.Length == 0 ? null : new object[] { arg ?? (p[0].HasDefaultValue ? p[0].DefaultValue : null) }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.m_Awoken || mb.m_Destroyed) return;
			mb.m_Awoken = true;
			Send(mb, "Awake");
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.m_Destroyed) Send(mb, "OnEnable");
		}

		static void WakeAll(List<GameObject> list)
		{
			foreach (GameObject go in list)
				foreach (Component c in go.m_Components.ToArray())
					if (go.activeInHierarchy && !go.m_Destroyed) Wake(c);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (loading) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				if (nowActive) { if (!mb.m_Awoken) Wake(mb); else if (mb.enabled) Send(mb, "OnEnable"); }
				else if (mb.m_Awoken && mb.enabled) Send(mb, "OnDisable");
			}
			if (!nowActive) coroutines.RemoveAll(r => r.owner.gameObject == go);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { coroutines.Remove(c); return; }
			object y = c.routine.Current;
			c.endOfFrame = y is WaitForEndOfFrame;
			c.resumeTime = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0;
			// Any other yielded value, such as a nested enumerator or a started coroutine, waits
			// only one frame here. Unity waits until that routine has finished.
			c.resumeFrame = frame + 1;
		}

		static void Broadcast(string message)
		{
			foreach (GameObject go in Live())
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_Started && mb.enabled && go.activeInHierarchy && !mb.m_Destroyed) Send(mb, message);
				}
		}

		internal static void Frame(float dt)
		{
			frame++;
			Time.Advance(dt);
			foreach (Action a in posted.ToArray()) { posted.Remove(a); a(); }
			foreach (GameObject go in Live())
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.m_Awoken && !mb.m_Started && mb.enabled && go.activeInHierarchy && !mb.m_Destroyed)
					{
						mb.m_Started = true;
						Send(mb, "Start");
					}
				}
			float frameDelta = Time.deltaTime;
			fixedAccumulator += frameDelta;
			// There is no cap like Unity's Time.maximumDeltaTime, so one long frame runs every
			// fixed step that fits: a dt of 1 with the default 0.02 gives 50 FixedUpdate calls.
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = frameDelta;
			Broadcast("Update");
			RunInvokes();
			RunCoroutines(false);
			Broadcast("LateUpdate");
			RunCoroutines(true);
			FlushDestroyed();
			if (pendingScene >= 0) LoadNow(pendingScene);
			Input.EndFrame();
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e)) continue;
				if (e.owner.m_Destroyed) { invokes.Remove(e); continue; }
				if (Time.time < e.time) continue;
				if (e.repeat > 0) e.time += e.repeat; else invokes.Remove(e);
				Send(e.owner, e.method);
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!coroutines.Contains(c)) continue;
				if (c.owner.m_Destroyed) { coroutines.Remove(c); continue; }
				if (c.endOfFrame != endOfFrame) continue;
				if (!endOfFrame && (frame < c.resumeFrame || Time.time < c.resumeTime)) continue;
				Step(c);
			}
		}

		static void FlushDestroyed()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o is GameObject) DestroyNow((GameObject)o);
				else if (o is Component) DestroyComponent((Component)o);
				else o.m_Destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.m_Awoken)
			{
				if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable");
				Send(mb, "OnDestroy");
			}
			c.m_Destroyed = true;
			c.gameObject.m_Components.Remove(c);
			invokes.RemoveAll(i => i.owner == (object)c);
			coroutines.RemoveAll(r => r.owner == (object)c);
		}

		internal static void DestroyNow(GameObject root)
		{
			if (root.m_Destroyed) return;
			List<GameObject> tree = new List<GameObject>();
			root.transform.Collect(tree);
			foreach (GameObject go in tree)
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).m_Awoken && ((MonoBehaviour)c).enabled) Send(c, "OnDisable");
			foreach (GameObject go in tree)
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).m_Awoken) Send(c, "OnDestroy");
			if (root.transform.parent != null) root.transform.parent.m_Children.Remove(root.transform);
			foreach (GameObject go in tree)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
				objects.Remove(go);
			}
			invokes.RemoveAll(i => i.owner.m_Destroyed);
			coroutines.RemoveAll(r => r.owner.m_Destroyed);
		}

		// Unloads every object not kept by DontDestroyOnLoad, builds the scene through the host's
		// builder, wakes its objects, then raises sceneLoaded before any Start.
		internal static void LoadNow(int index)
		{
			pendingScene = -1;
			FlushDestroyed();
			foreach (GameObject go in Live())
				if (go.transform.parent == null && !go.m_Persistent) DestroyNow(go);
			SceneManager.active = index;
			loading = true;
			try { SceneManager.builders[index].Value(); }
			finally { loading = false; }
			WakeAll(Live());
			Debug.Log("[scene] loaded " + index + " " + SceneManager.builders[index].Key);
			SceneManager.RaiseLoaded();
		}

		// Instantiate: the tree is copied with its components' fields, references inside the tree
		// pointing at the copies, then woken when active.
		internal static Object Clone(Object original, Transform parent, Vector3? position = null, Quaternion? rotation = null)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool was = loading;
			loading = true;
			GameObject copy = CopyTree(source, map);
			loading = was;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.AttachLocal(parent);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!loading)
			{
				List<GameObject> tree = new List<GameObject>();
				copy.transform.Collect(tree);
				WakeAll(tree);
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.m_ActiveSelf = source.m_ActiveSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.m_Components)
				if (!(c is Transform)) map[c] = copy.Attach(c.GetType());
			foreach (Transform child in source.transform) CopyTree(child.gameObject, map).transform.AttachLocal(copy.transform);
			return copy;
		}

		/// <summary>
		/// Every instance field is copied, private and non-serialized ones included, and reference
		/// values other than tree objects, such as lists, stay shared with the original. Unity's
		/// Instantiate copies only serialized fields and gives the copy its own lists.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					Object o = v as Object;
					if (!ReferenceEquals(o, null) && map.ContainsKey(o)) v = map[o];
					f.SetValue(to, v);
				}
		}

		internal static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			destroyQueue.Clear();
			invokes.Clear();
			coroutines.Clear();
			posted.Clear();
			objects.Clear();
			pendingScene = -1;
			fixedAccumulator = 0;
			frame = 0;
		}
	}
}
