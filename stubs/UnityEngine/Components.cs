// Stand-in for the Unity engine's built-in components and assets (sound, rendering, camera, physics,
// particles, animation) and its enums and attributes: plain data with the members the game calls.
// Sound prints a line for each sound started; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		void OnEnable() { if (playOnAwake && clip) Play(); }
		void OnDisable() { isPlaying = false; }

		public void Play()
		{
			isPlaying = true;
			Engine.Print(string.Format("[{0}] {1} (volume {2:0.##})", loop ? "music" : "sound", clip ? clip.name : "no clip", volume * AudioListener.volume));
		}

		public void Stop() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Engine.Print(string.Format("[sound] {0} (volume {1:0.##})", clip.name, volume * AudioListener.volume));
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material _material;
		// Each renderer gets its own material, as the engine gives on first access.
		public Material material { get { return _material ?? (_material = new Material()); } }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }
	public class Collision { }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	// Alive for its duration after it wakes or plays.
	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool enableEmission = true;
		public float duration = 1f;
		float playedAt;

		void Awake() { playedAt = Time.time; }
		public void Play(bool withChildren = true) { playedAt = Time.time; }
		public bool IsAlive(bool withChildren = true) { return Time.time < playedAt + duration; }
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public float speed = 1f;
		public int layer;
	}

	// Records the clip that plays; a clip that doesn't loop gives way, once its length has passed,
	// to the queued clip or the last looping one.
	public class Animation : Behaviour
	{
		[SerializeField]
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string current, queued, lastLoop;
		float since;

		public AnimationState this[string name]
		{
			get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, clip = clip };
		}

		public bool Play(string animation)
		{
			if (this[animation] == null) return false;
			current = animation;
			queued = null;
			since = Time.time;
			if (this[animation].wrapMode == WrapMode.Loop) lastLoop = animation;
			return true;
		}

		public void PlayQueued(string animation) { queued = animation; }

		/// <summary>The clip playing now; the host's `look` shows it.</summary>
		public string playing
		{
			get
			{
				AnimationState s = current == null ? null : this[current];
				if (s == null || s.wrapMode == WrapMode.Loop || Time.time - since < s.clip.length / Math.Max(s.speed, 0.01f)) return current;
				return queued ?? lastLoop ?? current;
			}
		}
	}

	public enum Space { World, Self }
	public enum WrapMode { Default, Loop }
	public enum KeyCode { Escape }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { Android }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}
