// Stand-in for the Unity engine's rendering, GUI, animation and sound: these keep their values and
// do nothing else; GUI elements work out their screen rectangles so that touches can hit them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		Texture m_mainTexture;
		public Texture mainTexture { get { return m_mainTexture; } set { m_mainTexture = value; } }
	}

	public class Renderer : Component
	{
		Material m_material = new Material(), m_shared;
		public Material material { get { return m_material; } set { m_material = value; } }
		public Material sharedMaterial { get { return m_shared ?? m_material; } set { m_shared = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		float m_time;
		public float time { get { return m_time; } set { m_time = value; } }
	}

	public class Mesh : Object
	{
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) { }
	}

	public struct CombineInstance
	{
		Mesh m_mesh;
		Matrix4x4 m_transform;
		public Mesh mesh { get { return m_mesh; } set { m_mesh = value; } }
		public Matrix4x4 transform { get { return m_transform; } set { m_transform = value; } }
	}

	public class MeshFilter : Component
	{
		Mesh m_mesh = new Mesh();
		public Mesh mesh { get { return m_mesh; } set { m_mesh = value; } }
		public Mesh sharedMesh { get { return m_mesh; } set { m_mesh = value; } }
	}

	public class Camera : Behaviour
	{
		float m_fieldOfView = 60f;
		Rect m_rect = new Rect(0, 0, 1, 1);
		public float fieldOfView { get { return m_fieldOfView; } set { m_fieldOfView = value; } }
		public Rect rect { get { return m_rect; } set { m_rect = value; } }
		public float pixelWidth { get { return m_rect.width * Screen.width; } }
		public float pixelHeight { get { return m_rect.height * Screen.height; } }
		internal Rect pixelRect { get { return new Rect(m_rect.x * Screen.width, m_rect.y * Screen.height, pixelWidth, pixelHeight); } }

		// A perspective camera: the screen point at distance z in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			float vx = (p.x - r.x) / r.width * 2 - 1, vy = (p.y - r.y) / r.height * 2 - 1;
			float halfH = p.z * Mathf.Tan(m_fieldOfView * Mathf.Deg2Rad / 2), halfW = halfH * r.width / r.height;
			return transform.position + transform.rotation * new Vector3(vx * halfW, vy * halfH, p.z);
		}
	}

	public class GUIElement : Behaviour
	{
		// Unity's GUI layout: the transform's x and y are a point of the screen (or of the camera's
		// part of it) in 0..1, and the pixel inset is the rectangle around that point.
		public Rect GetScreenRect(Camera camera = null)
		{
			Rect area = camera != null ? camera.pixelRect : new Rect(0, 0, Screen.width, Screen.height);
			Vector3 p = transform.position;
			Rect inset = Inset;
			return new Rect(area.x + p.x * area.width + inset.x, area.y + p.y * area.height + inset.y, inset.width, inset.height);
		}
		internal virtual Rect Inset { get { return new Rect(0, 0, 0, 0); } }
	}

	public class GUITexture : GUIElement
	{
		Texture m_texture;
		Color m_color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		Rect m_pixelInset;
		public Texture texture { get { return m_texture; } set { m_texture = value; } }
		public Color color { get { return m_color; } set { m_color = value; } }
		public Rect pixelInset { get { return m_pixelInset; } set { m_pixelInset = value; } }
		internal override Rect Inset { get { return m_pixelInset; } }
	}

	public class GUIText : GUIElement
	{
		string m_text = "";
		public string text { get { return m_text; } set { m_text = value; } }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		float m_speed = 1f;
		WrapMode m_wrapMode;
		public float speed { get { return m_speed; } set { m_speed = value; } }
		public float length { get { return 1f; } }
		public WrapMode wrapMode { get { return m_wrapMode; } set { m_wrapMode = value; } }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		// The game's clips on GUI elements show them (the banner is switched on by its clip alone);
		// nothing else of a clip is played.
		void Shows() { GUIElement g = GetComponent<GUIElement>(); if (g != null) g.enabled = true; }
		public void CrossFade(string animation, float fadeLength) { Shows(); }
		public bool Play() { Shows(); return true; }
		public void Stop() { }
		public AnimationState PlayQueued(string animation) { Shows(); return this[animation]; }
	}
}

namespace UnityEngine
{
	/// <summary>Plays nothing: it keeps the clip and whether it is playing.</summary>
	public class AudioSource : Behaviour
	{
		AudioClip m_clip;
		bool m_loop;
		public AudioClip clip { get { return m_clip; } set { m_clip = value; } }
		public bool loop { get { return m_loop; } set { m_loop = value; } }
		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) { }
	}
}
