// Stand-in for the Unity engine's built-in components and assets (UnityEngine): Camera, Animation,
// AudioSource, renderers, materials, meshes, GUITexture, colliders and ParticleEmitter. No
// rendering, sound output or physics: each keeps the state the scripts read and write.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public Matrix4x4 projectionMatrix;

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Behaviour b in Host.behaviours)
					if (b is Camera c && c._enabled && !c.destroyed && c.tag == "MainCamera" && c.go.activeInHierarchy) return c;
				return null;
			}
		}

		float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(l.z);
			return new Vector3((l.x / (h * Aspect) + 1) * 0.5f * Screen.width, (l.y / h + 1) * 0.5f * Screen.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float h = HalfHeight(s.z);
			Vector3 l = new Vector3((s.x / Screen.width * 2 - 1) * h * Aspect, (s.y / Screen.height * 2 - 1) * h, s.z);
			return transform.position + transform.rotation * l;
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 origin = orthographic ? ScreenToWorldPoint(new Vector3(s.x, s.y, 0)) : transform.position;
			return new Ray(origin, ScreenToWorldPoint(new Vector3(s.x, s.y, 1)) - origin);
		}
	}

	public enum AnimationBlendMode { Blend, Additive }

	public class AnimationState
	{
		public float time, speed = 1, weight = 1, length = 1;
		public int layer;
		public AnimationBlendMode blendMode;
		internal bool playing;
	}

	// Every clip lasts one second and does not loop.
	public class Animation : Behaviour
	{
		public string clip = "";
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			// An unknown name creates a new state in this stub; Unity's indexer gives null for a
			// clip the Animation does not have.
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool Play() { return Play(clip); }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			foreach (AnimationState o in states.Values)
				if (o.layer == s.layer) o.playing = false;
			s.playing = true;
			s.time = s.speed < 0 ? s.length : 0;
			return true;
		}
		public void Stop(string name) { this[name].playing = false; }
		public bool IsPlaying(string name) { return states.ContainsKey(name) && states[name].playing; }

		void Update()
		{
			foreach (AnimationState s in states.Values)
				if (s.playing)
				{
					s.time += Time.deltaTime * s.speed;
					if (s.time > s.length || s.time < 0) s.playing = false;
				}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// isPlaying stays true until Pause or Stop is called, unlike Unity, where it turns false
		/// when a clip that does not loop ends.
		/// </summary>
		public void Play() { playing = true; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Plays nothing and changes no state, unlike Unity, which plays the clip once alongside
		/// whatever is already playing.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
	}

	public class Texture : Object
	{
		public int width = 1, height = 1;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
		public void SetTextureScale(string name, Vector2 scale) { scales[name] = scale; }
		public Vector2 GetTextureOffset(string name) { return offsets.ContainsKey(name) ? offsets[name] : Vector2.zero; }
		public Vector2 GetTextureScale(string name) { return scales.ContainsKey(name) ? scales[name] : new Vector2(1, 1); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
	}

	public class MeshFilter : Component
	{
		[NonSerialized] Mesh _mesh;
		public Mesh mesh { get { return _mesh ?? (_mesh = new Mesh()); } }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class ParticleEmitter : Component
	{
		public float maxEnergy;
	}
}
