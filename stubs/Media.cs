// Stand-in for the Unity engine: animations, sounds and the renderer's parts, all without drawing or sound.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationState
	{
		public float speed = 1;
		public int layer;
		public float length = 1;
		public WrapMode wrapMode;
	}

	/// <summary>Clips by name; one the scene never gave is a blank placeholder one second long. One clip plays at a time.</summary>
	public class Animation : Behaviour
	{
		[System.NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		float started;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}

		public bool Play() { return Play(states.Count > 0 ? states.Keys.First() : "default"); }

		public bool Play(string animation)
		{
			playing = animation;
			started = Time.time;
			return true;
		}

		public bool Play(string animation, PlayMode mode) { return Play(animation); }
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { playing = null; }

		/// <summary>A clip plays for length / speed of scaled time, or until stopped when it loops.</summary>
		public bool IsPlaying(string name)
		{
			if (playing != name)
				return false;
			AnimationState s = this[name];
			return s.wrapMode == WrapMode.Loop || Time.time - started < s.length / s.speed;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	/// <summary>Plays nothing aloud: it is playing for its clip's length of real time; a start and a change of volume print one line each.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float level = 1;
		double started = double.MinValue;

		public float volume
		{
			get { return level; }
			set
			{
				if (value != level)
					Debug.Log("volume " + name + " = " + value);
				level = value;
			}
		}

		public void Play()
		{
			started = Time.realTime;
			Debug.Log("sound " + name + " plays, volume " + level);
		}

		public void Stop() { started = double.MinValue; }
		public bool isPlaying { get { return clip != null && Time.realTime - started < clip.length; } }
	}

	public class Texture : Object { }

	/// <summary>A change of its texture prints one line, as the skin on screen changes.</summary>
	public class Material : Object
	{
		Texture texture;

		public Texture mainTexture
		{
			get { return texture; }
			set
			{
				if (value != texture)
					Debug.Log("texture " + name + " = " + value);
				texture = value;
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SkinnedMeshRenderer : Renderer { }
	public class CharacterController : Component { }
	public class ParticleEmitter : Component { }

	public class TextAsset : Object
	{
		public string text;
	}
}
