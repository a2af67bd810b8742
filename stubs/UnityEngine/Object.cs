// Stand-in for the Unity engine (objects, components, transforms, behaviours, coroutines):
// Unity 4 names, doing plainly what the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool destroyed;
		// A component's name is its object's name.
		public string name
		{
			get { Component c = this as Component; return c != null && c.m_gameObject != null ? c.m_gameObject.name : m_name; }
			set { Component c = this as Component; if (c != null && c.m_gameObject != null) c.m_gameObject.name = value; else m_name = value; }
		}

		// A destroyed object compares equal to null and tests false, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static Object Instantiate(Object original) { return Cloner.Clone(original); }
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}
		static void Collect<T>(Transform t, List<T> found) where T : Component
		{
			if (!t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components) if (c is T) found.Add((T)c);
			foreach (Transform child in t.children) Collect(child, found);
		}
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal string methodName;
		internal MonoBehaviour owner;
		internal bool done;
		internal object waitFor;
		internal int lastFrame;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum SendMessageOptions { DontRequireReceiver = 1 }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			return Start((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value }), methodName);
		}
		Coroutine Start(IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine();
			c.routine = routine; c.methodName = methodName; c.owner = this;
			coroutines.Add(c);
			Engine.Resume(c);
			return c;
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines) if (c.methodName == methodName) c.done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
		}
	}

	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		Vector3 m_localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				// World position and rotation are kept, as Unity's parent setter does.
				Vector3 p = position; Quaternion r = rotation;
				if (m_parent != null) m_parent.children.Remove(this);
				m_parent = value;
				if (value != null) value.children.Add(this);
				// Local scale is kept as it was, so the world scale changes under a scaled parent;
				// Unity's parent setter also changes the local scale to keep the world scale.
				position = p; rotation = r;
				gameObject.AfterActivation();
			}
		}
		internal Transform root { get { return m_parent == null ? this : m_parent.root; } }
		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, m_localScale); } }

		Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * new Vector3(p.x * m_localScale.x, p.y * m_localScale.y, p.z * m_localScale.z);
		}
		Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(l.x, m_localScale.x), Div(l.y, m_localScale.y), Div(l.z, m_localScale.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public void Translate(Vector3 translation) { Translate(translation.x, translation.y, translation.z, Space.Self); }
		public void Translate(float x, float y, float z) { Translate(x, y, z, Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo)
		{
			Vector3 d = new Vector3(x, y, z);
			position = position + (relativeTo == Space.World ? d : rotation * d);
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(xAngle, yAngle, zAngle, Space.Self); }
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(xAngle, yAngle, zAngle);
			rotation = relativeTo == Space.World ? q * rotation : rotation * q;
		}
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true, keepOnLoad, isAsset;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.m_gameObject = this;
			components.Add(t);
			Engine.objects.Add(this);
		}
		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelf) return false;
				Transform p = transform.m_parent;
				return p == null ? !isAsset : p.gameObject.activeInHierarchy;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was && !activeInHierarchy) Engine.Deactivated(this);
			AfterActivation();
		}
		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}
		// Components of an object that has just become active in the hierarchy wake up.
		internal void AfterActivation()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Wake((MonoBehaviour)c);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.AfterActivation();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.m_gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.Wake((MonoBehaviour)c);
			return c;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Call((MonoBehaviour)c, methodName);
		}
		public static GameObject Find(string name)
		{
			// Names are compared whole, so a name with a slash is not read as a path through the
			// hierarchy as Unity's Find does; the first active match in Engine.objects order is
			// returned.
			foreach (GameObject g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			// A tag that no object has gives null here, unlike Unity, which throws when the tag is
			// not defined in its tag list.
			foreach (GameObject g in Engine.objects) if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is dropped, so adding a script never adds the component it requires; Unity's
		/// AddComponent adds that component too.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	// Instantiate: the clone gets copies of the original's objects, components and public fields,
	// and every reference into the original's hierarchy points into the clone.
	static class Cloner
	{
		public static Object Clone(Object original)
		{
			GameObject go = original is Component ? ((Component)original).gameObject : original as GameObject;
			// Anything other than a GameObject or Component comes back as the same object, not a
			// copy; Unity's Instantiate clones such objects as well.
			if (go == null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(new RefEq());
			Engine.deferWake++;
			GameObject copy = CopyTree(go, null, map);
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			copy.isAsset = false;
			copy.transform.localPosition = go.transform.position;
			copy.transform.localRotation = go.transform.rotation;
			Engine.deferWake--;
			copy.AfterActivation();
			return map[original];
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			// The copy keeps the original's name; Unity adds "(Clone)" to the name of the object
			// it instantiates.
			GameObject dst = new GameObject(src.name);
			dst.tag = src.tag; dst.activeSelf = src.activeSelf; dst.isAsset = src.isAsset;
			map[src] = dst;
			map[src.transform] = dst.transform;
			if (parent != null)
			{
				dst.transform.m_parent = parent;
				parent.children.Add(dst.transform);
			}
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			for (int i = 1; i < src.components.Count; i++)
			{
				Component c = (Component)Activator.CreateInstance(src.components[i].GetType());
				c.m_gameObject = dst;
				dst.components.Add(c);
				map[src.components[i]] = c;
			}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, dst.transform, map);
			return dst;
		}
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unity copies the public fields of scripts and the engine's own state, not a script's
					// private fields or the behaviour's run-time state.
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || t == typeof(MonoBehaviour)) continue;
					// Public fields marked NonSerialized or of types Unity cannot serialize are
					// copied too, with reference values shared with the original; Unity's
					// Instantiate leaves them as the new script initializes them.
					if (!f.IsPublic && t.Assembly != typeof(Object).Assembly) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object r; return map.TryGetValue(o, out r) ? r : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) copy.Add(Remap(e, map));
				return copy;
			}
			return v;
		}
		class RefEq : IEqualityComparer<Object>
		{
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}
	}
}
