// Plain stand-in for the Unity engine's audio: no sound is made here. A clip is a blank
// placeholder with a name and a length; a source plays it for that length, or on while it loops.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public AudioClip (string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool mute;
		private bool playing;
		private float startTime;

		public bool isPlaying {
			get { return this.playing && this.clip != null && (this.loop || Time.time - this.startTime < this.clip.length); }
		}

		public void Play ()
		{
			this.playing = true;
			this.startTime = Time.time;
		}

		public void Stop ()
		{
			this.playing = false;
		}
	}
}
