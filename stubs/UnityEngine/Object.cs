// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): only the members the game's scripts and the host call. There is no
// engine here; Engine.cs runs the lifecycle the way the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		internal bool m_DestroyPending;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (IsNull(obj) || obj.m_DestroyPending) return;
			obj.m_DestroyPending = true;
			Engine.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// For a child, this stub marks the root of its tree; Unity leaves a non-root object
			// alone and only logs a warning.
			if (go != null) go.transform.root.gameObject.m_Persistent = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Engine.Clone(original, null, position, rotation);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components)
						if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_Persistent;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Transform t = new Transform();
			t.m_GameObject = this;
			m_Components.Add(t);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			List<GameObject> tree = new List<GameObject>();
			transform.Collect(tree);
			List<bool> before = tree.ConvertAll(g => g.activeInHierarchy);
			m_ActiveSelf = value;
			for (int i = 0; i < tree.Count; i++)
				if (tree[i].activeInHierarchy != before[i]) Engine.ActivationChanged(tree[i], !before[i]);
		}

		// The engine's old API: sets the object and its whole tree.
		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = Attach(type);
			if (!Engine.loading && activeInHierarchy) Engine.Wake(c);
			return c;
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}
		public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }

		public static GameObject Find(string name)
		{
			// This matches the name alone, so a path such as "A/B" finds nothing here, while
			// Unity's GameObject.Find also takes hierarchy paths.
			foreach (GameObject go in Engine.Live()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			foreach (GameObject go in Engine.Live()) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		// Inactive children are skipped, as the engine does by default.
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Gather(transform, found, true);
			return found.ToArray();
		}

		static void Gather<T>(Transform t, List<T> found, bool root)
		{
			if (!root && !t.gameObject.activeSelf) return;
			foreach (Component c in t.gameObject.m_Components) if (c is T && !c.m_Destroyed) found.Add((T)(object)c);
			foreach (Transform child in t) Gather(child, found, false);
		}

		internal T GetComponentInParent<T>() where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value); }
		}

		// World values stay, as with the engine's parent setter.
		public void SetParent(Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			position = pos;
			rotation = rot;
		}

		internal void AttachLocal(Transform p)
		{
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
		}

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public IEnumerator GetEnumerator() { return new List<Transform>(m_Children).GetEnumerator(); }

		public Vector3 lossyScale
		{
			get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		// Paths such as "Container/face"; inactive children are included.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.m_Children.Find(c => c.name == part && !c.m_Destroyed);
				if (t == null) return null;
			}
			return t;
		}

		internal void Collect(List<GameObject> list)
		{
			list.Add(gameObject);
			foreach (Transform c in m_Children) c.Collect(list);
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour && ((MonoBehaviour)this).m_Awoken && gameObject.activeInHierarchy)
					Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == (object)this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }

		/// <summary>
		/// This starts even on an inactive object; Unity refuses and logs an error when the object
		/// is inactive.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			Engine.Step(c);
			return c;
		}

		public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == (object)this); }
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal int resumeFrame;
		internal float resumeTime;
		internal bool endOfFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
	}
}
