// Stand-in for the Unity engine's audio: placeholder clips, sources that print what they play, a mixer that stores its values.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>A placeholder with a name and a length in seconds.</summary>
	public class AudioClip : Object {
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		/// <summary>The speaker: prints "play: " and the clip's name.</summary>
		public void Play() {
			isPlaying = true;
			Console.WriteLine("play: " + clip.name);
		}

		public void Stop() {
			isPlaying = false;
		}
	}
}

namespace UnityEngine.Audio {

	public class AudioMixer : Object {
		private readonly Dictionary<string, float> values = new Dictionary<string, float>();

		public bool SetFloat(string name, float value) {
			values[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) {
			return values.TryGetValue(name, out value);
		}
	}
}
