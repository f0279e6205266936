// Plain stand-in for the game engine: placeholder assets and components that keep what is set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		internal byte[] png;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
		/// <summary>
		/// EncodeToPNG gives back only the bytes a PNG was loaded from, or null for a texture made
		/// with the constructor. SetPixel and Apply above change nothing. Unity instead encodes the
		/// texture's current pixels.
		/// </summary>
		public byte[] EncodeToPNG() { return png; }

		/// <summary>A PNG's size is read from its header; other bytes make the engine's 8x8 error texture.</summary>
		internal static Texture2D FromBytes(byte[] bytes, string name)
		{
			bool isPng = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
			Func<int, int> word = i => bytes[i] << 24 | bytes[i + 1] << 16 | bytes[i + 2] << 8 | bytes[i + 3];
			return new Texture2D(isPng ? word(16) : 8, isPng ? word(20) : 8) { png = isPng ? bytes : null, name = name };
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Font : Object { }
	public class AudioClip : Object { }
	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;
		/// <summary>
		/// RecalculateNormals does nothing here, while Unity computes the mesh's normals.
		/// </summary>
		public void RecalculateNormals() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool ownMaterial;
		/// <summary>Each renderer gets its own copy of the shared material on first use.</summary>
		public Material material
		{
			get
			{
				// The copy keeps the shared material's name, while Unity appends " (Instance)" to
				// a renderer's own material.
				if (!ownMaterial) sharedMaterial = sharedMaterial ? new Material { name = sharedMaterial.name, mainTexture = sharedMaterial.mainTexture, color = sharedMaterial.color } : new Material();
				ownMaterial = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }
	public class MeshFilter : Component
	{
		Mesh meshData;
		public Mesh mesh { get { return meshData ?? (meshData = new Mesh()); } set { meshData = value; } }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class TextMesh : Component { public string text = ""; }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main { get { GameObject g = GameObject.FindWithTag("MainCamera"); return g ? g.camera : null; } }
	}

	public class ParticleEmitter : Component
	{
		public int emitted;
		/// <summary>
		/// Emit here only counts and prints, while Unity spawns a particle.
		/// </summary>
		public void Emit() { emitted++; Host.Print("Particles: emitted on " + name); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time;
		public bool isPlaying;
		public void Play() { isPlaying = true; Host.Print("Sound: " + (clip ? clip.name : "none") + " plays on " + name); }
		public void Stop() { isPlaying = false; }
	}

	public class Rigidbody : Component { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class Collision
	{
		public Collider collider;
		public Collision(Collider collider) { this.collider = collider; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>The nearest box on the mask's layers along the ray; a box that holds the origin is ignored.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
			// Every collider is tested as the axis-aligned box from Host.Box, whatever its shape
			// or rotation, where Unity tests the collider's real shape.
			foreach (Collider c in Host.Colliders())
			{
				if ((layerMask & 1 << c.gameObject.layer) == 0 || !Host.Box(c, out Vector3 min, out Vector3 max)) continue;
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				float near = 0, far = distance;
				bool inside = true;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					inside &= o[i] >= lo[i] && o[i] <= hi[i];
					if (dir[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) near = far + 1; continue; }
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far && near < hit.distance) hit = new RaycastHit { distance = near, collider = c };
			}
			return hit.collider != null;
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); events.Sort((a, b) => a.time.CompareTo(b.time)); }
	}

	/// <summary>Plays clips by name; a clip's events call their method by SendMessage at their time.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip playing;
		float playTime;
		int nextEvent;

		public bool isPlaying { get { return playing != null; } }
		public void AddClip(AnimationClip added, string newName) { clips[newName] = added; }
		public bool Play() { return clip != null && Start(clip); }
		public bool Play(string animation)
		{
			if (clips.TryGetValue(animation, out AnimationClip c)) return Start(c);
			Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
			return false;
		}

		bool Start(AnimationClip c)
		{
			playing = c; playTime = 0; nextEvent = 0;
			Host.Print("Animation: " + c.name + " plays on " + name);
			return true;
		}

		internal void Advance(float seconds)
		{
			if (playing == null) return;
			AnimationClip c = playing;
			playTime += seconds;
			while (playing == c && nextEvent < c.events.Count && c.events[nextEvent].time <= playTime)
				gameObject.SendMessage(c.events[nextEvent++].functionName, null, SendMessageOptions.RequireReceiver);
			if (playing == c && playTime >= c.length) playing = null;
		}
	}
}
