// Stand-in for Unity's audio and animation: an AudioSource plays by setting isPlaying, there is no
// sound; an Animation plays its clips by name over their length. Missing clips are blank placeholders.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { public float length = 1f; }

	public class AudioSource : Behaviour
	{
		private bool playing;
		private float startedAt;
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		public float time;
		/// <summary>Playing lasts the clip's length on unscaled time, unless it loops.</summary>
		public bool isPlaying { get { return playing && (loop || clip == null || Time.realtimeSinceStartup - startedAt < clip.length); } }
		public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; }
		/// <summary>
		/// The delay argument is ignored and the sound starts at once, whereas Unity's Play(ulong)
		/// postpones the start by that many samples.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		/// <summary>
		/// The clip is only recorded in lastOneShot and isPlaying is left as it was; Unity plays
		/// the clip.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { lastOneShot = c; }
		public AudioClip lastOneShot;
	}

	public class AudioListener : Behaviour
	{
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	[System.Serializable]
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public float weight;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip == null ? 0f : clip.length; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		public List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.name == name);
				if (s == null && clip != null && clip.name == name) AddClip(clip, name);
				return states.Find(x => x.name == name);
			}
		}
		public void AddClip(AnimationClip c, string name) { states.Add(new AnimationState { name = name, clip = c }); }
		public bool isPlaying { get { return states.Exists(s => s.enabled && (s.wrapMode == WrapMode.Loop || s.time < s.length)); } }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState o in states) o.enabled = false;
			s.enabled = true;
			s.time = 0f;
			return true;
		}
		/// <summary>
		/// Both overloads switch to the new clip at once, with no blend, while Unity fades the
		/// state weights in over the fade length.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { foreach (AnimationState s in states) s.enabled = false; }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.enabled = false; }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

		internal void Step()
		{
			foreach (AnimationState s in states)
				if (s.enabled) s.time += Time.deltaTime * s.speed;
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
	}

	/// <summary>A curve of keys, a cubic Hermite between two keys (the left key's outTangent, the right key's inTangent) and clamped outside.</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public int length { get { return keys.Length; } }
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
				{
					float dt = keys[i].time - keys[i - 1].time, s = (t - keys[i - 1].time) / dt, s2 = s * s, s3 = s2 * s;
					return (2f * s3 - 3f * s2 + 1f) * keys[i - 1].value + (s3 - 2f * s2 + s) * dt * keys[i - 1].outTangent
						+ (3f * s2 - 2f * s3) * keys[i].value + (s3 - s2) * dt * keys[i].inTangent;
				}
			return keys[keys.Length - 1].value;
		}
	}
}
