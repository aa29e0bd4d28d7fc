// Stand-in for the Unity engine's audio: sources keep their settings and each Play writes a line
// to standard output, so a run's transcript shows what the game played.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; } = 1;
	}

	public class AudioSource : Behaviour
	{
		float playedAt = -1;
		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		/// <summary>Playing until the clip's length has passed, or until stopped when it loops.</summary>
		public bool isPlaying { get { return playedAt >= 0 && (loop || Time.time < playedAt + (clip != null ? clip.length : 0)) && isActiveAndEnabled; } }

		public void Play ()
		{
			playedAt = Time.time;
			Log ("plays", clip);
		}
		public void Stop () { playedAt = -1; }
		void Log (string what, AudioClip c)
		{
			Console.WriteLine ("[audio] " + gameObject.name + " " + what + " " + (c != null ? c.name : "nothing") + (mute ? " (muted)" : "") + (volume != 1 ? " at volume " + volume : ""));
		}
	}
}
