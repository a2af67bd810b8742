// One object of a scene or prefab in the host's table, and how the host builds and wires it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

class Node
{
	public string name, tag;
	public Type[] types;
	public Node[] kids = new Node[0];
	public Vector3 position, boxSize, boxCenter;
	public bool hasBox, inactive;
	public float bounciness;
	public int stripRow, stripButtons;
	public Dictionary<string, string> links = new Dictionary<string, string>();
	public Dictionary<string, object> values = new Dictionary<string, object>();

	public Node(string name, Type[] types) { this.name = name; this.types = types; }
	public Node Tag(string t) { tag = t; return this; }
	public Node Kids(params Node[] n) { kids = n; return this; }
	public Node At(float x, float y, float z) { position = new Vector3(x, y, z); return this; }
	public Node Box(float cx, float cy, float cz, float sx, float sy, float sz) { hasBox = true; boxCenter = new Vector3(cx, cy, cz); boxSize = new Vector3(sx, sy, sz); return this; }
	public Node Off() { inactive = true; return this; }
	/// <summary>The bounciness of the box's physic material, as the scene sets it.</summary>
	public Node Bounce(float b) { bounciness = b; return this; }
	/// <summary>An inspector field wired to another object of the same scene or prefab, by name.</summary>
	public Node Link(string field, string node) { links[field] = node; return this; }
	/// <summary>A plain inspector value (a number, an enum) set on this object's scripts.</summary>
	public Node Set(string field, object value) { values[field] = value; return this; }
	/// <summary>A strip's card template: its pictures and buttons lie in the strip's first window, from this row of spots up.</summary>
	public Node Strip(int row) { stripRow = row; return this; }
}

/// <summary>Builds the table's objects and fills the inspector fields as DESIGN.md says.</summary>
static class Builder
{
	/// <summary>Sizes of inspector arrays that no initializer gives, by "Script.field".</summary>
	public static Dictionary<string, int> sizes = new Dictionary<string, int>();
	static int buttonCount;

	class Build
	{
		public List<GameObject> objects = new List<GameObject>();
		public Dictionary<GameObject, Node> nodes = new Dictionary<GameObject, Node>();
	}

	public static void Scene(Node[] roots)
	{
		Build b = new Build();
		foreach (Node n in roots) Make(n, null, b, false);
		Wire(b);
	}

	public static GameObject Prefab(Node root)
	{
		Build b = new Build();
		GameObject go = Make(root, null, b, true);
		Wire(b);
		return go;
	}

	static GameObject Make(Node n, Transform parent, Build b, bool asset)
	{
		GameObject go = asset ? Engine.CreateAsset(n.name) : new GameObject(n.name);
		if (n.tag != null) go.tag = n.tag;
		if (parent != null) go.transform.parent = parent;
		go.transform.position = n.position;
		b.objects.Add(go);
		b.nodes[go] = n;
		if (n.hasBox)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.center = n.boxCenter; box.size = n.boxSize;
			box.material.bounciness = n.bounciness;
		}
		foreach (Type t in n.types) go.AddComponent(t);
		if (go.guiTexture != null) Place(go, b);
		foreach (Node k in n.kids) Make(k, go.transform, b, false);
		if (n.inactive) go.SetActive(false);
		return go;
	}

	static GameObject Named(Build b, string name)
	{
		foreach (GameObject g in b.objects) if (g.name == name) return g;
		throw new Exception("host table: no object named " + name);
	}

	static void Wire(Build b)
	{
		for (int i = 0; i < b.objects.Count; i++)
			foreach (Component c in Engine.Components(b.objects[i]))
				if (c is MonoBehaviour && c.GetType().Assembly != typeof(Object).Assembly) WireScript((MonoBehaviour)c, b);
	}

	static void WireScript(MonoBehaviour s, Build b)
	{
		Node n;
		b.nodes.TryGetValue(s.gameObject, out n);
		foreach (FieldInfo f in s.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.IsDefined(typeof(HideInInspector), false)) continue;
			string link;
			object value;
			if (n != null && n.values.TryGetValue(f.Name, out value)) { f.SetValue(s, value); continue; }
			if (n != null && n.links.TryGetValue(f.Name, out link))
			{
				// A list of names wires an array.
				string[] names = link.Split(',');
				Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				Array a = Array.CreateInstance(t, names.Length);
				for (int i = 0; i < names.Length; i++)
				{
					GameObject target = Named(b, names[i]);
					a.SetValue(t == typeof(GameObject) ? (object)target : target.GetComponent(t.Name), i);
				}
				f.SetValue(s, f.FieldType.IsArray ? a : a.GetValue(0));
				continue;
			}
			if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
			{
				Array a = (Array)f.GetValue(s);
				int size;
				if (a == null) a = Array.CreateInstance(f.FieldType.GetElementType(), sizes.TryGetValue(s.GetType().Name + "." + f.Name, out size) ? size : 0);
				for (int i = 0; i < a.Length; i++)
					if (a.GetValue(i) == null) a.SetValue(Fill(s, a.GetType().GetElementType(), f.Name + i, b, true), i);
				f.SetValue(s, a);
			}
			else if (typeof(Object).IsAssignableFrom(f.FieldType) && (Object)f.GetValue(s) == null)
				f.SetValue(s, Fill(s, f.FieldType, f.Name, b, false));
		}
	}

	// What a field of this type gets: a script of the same scene or prefab, a blank button, or a
	// blank placeholder.
	static Object Fill(MonoBehaviour s, Type t, string name, Build b, bool element)
	{
		if (t == typeof(MyButton)) return Blank(s, name, typeof(GUITexture), typeof(MyButton), b).GetComponent<MyButton>();
		if (t.Assembly != typeof(Object).Assembly)
		{
			foreach (Transform child in s.transform)
				if (child.name == name && child.gameObject.GetComponent(t.Name) != null) return child.gameObject.GetComponent(t.Name);
			if (element) return null;
			foreach (GameObject g in b.objects) if (g.GetComponent(t.Name) != null) return g.GetComponent(t.Name);
			return null;
		}
		// A child that the table declares under the field's name comes first.
		foreach (Transform child in s.transform)
			if (child.name == name && (t == typeof(GameObject) || child.gameObject.GetComponent(t.Name) != null))
				return t == typeof(GameObject) ? (Object)child.gameObject : t == typeof(Transform) ? child : child.gameObject.GetComponent(t.Name);
		if (t == typeof(GameObject)) return Blank(s, name, null, null, b);
		if (typeof(Component).IsAssignableFrom(t))
		{
			if (!element)
				foreach (Component c in Engine.Components(s.gameObject)) if (t.IsInstanceOfType(c)) return c;
			GameObject g = Blank(s, name, t == typeof(Transform) ? null : t, null, b);
			return t == typeof(Transform) ? (Object)g.transform : g.GetComponent(t.Name);
		}
		if (t == typeof(Texture)) return new Texture2D();
		if (!t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null) return (Object)Activator.CreateInstance(t);
		return null;
	}

	// Each button or picture has a spot of its own on the screen, so a tap reaches only it. A strip
	// lays its cards 0.25 of the screen apart from its template, so the template's pictures lie at
	// the centre of the first card and its buttons each in a row of its own, above all other spots.
	static void Place(GameObject g, Build b)
	{
		Node card = null, n;
		for (Transform t = g.transform; t != null && card == null; t = t.parent)
			if (b.nodes.TryGetValue(t.gameObject, out n) && n.stripRow > 0) card = n;
		if (card != null)
			g.transform.position = new Vector3(0.125f, 0.02f + (card.stripRow + (g.GetComponent<MyButton>() != null ? card.stripButtons++ : 0)) / 24f, 0);
		else
		{
			int k = buttonCount++;
			g.transform.position = new Vector3(0.03f + (k % 16) * 0.0625f, 0.02f + (k / 16 % 18) / 24f, 0);
		}
		g.guiTexture.pixelInset = new Rect(-20, -8, 40, 16);
	}

	static GameObject Blank(MonoBehaviour s, string name, Type engine, Type script, Build b)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = s.transform;
		if (engine != null) g.AddComponent(engine);
		if (script != null) g.AddComponent(script);
		if (engine == typeof(GUITexture)) Place(g, b);
		b.objects.Add(g);
		return g;
	}
}
