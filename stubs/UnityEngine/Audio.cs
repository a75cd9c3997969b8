// Stand-in for UnityEngine (Unity 4), written for this project: AudioSource and AudioClip. Nothing
// is heard: a played clip is recorded in Host.Events as "sound: <clip name>".
namespace UnityEngine {

public sealed class AudioClip : Object {
	public float length { get; set; }   // settable by the host
}

public sealed class AudioSource : Behaviour {
	public AudioClip clip { get; set; }
	public void Play() { PlayOneShot(clip); }
	public void PlayOneShot(AudioClip clip) {
		if (clip != null && enabled && gameObject.activeInHierarchy) Host.Events.Add("sound: " + clip.name);
	}
}
}
