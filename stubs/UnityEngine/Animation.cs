// Stand-in for UnityEngine (Unity 4), written for this project: Animation (named clips with
// lengths, what plays and for how long; nothing is animated), AnimationState, AnimationClip,
// WrapMode and ParticleSystem (records whether it plays).
using System.Collections.Generic;

namespace UnityEngine {

public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

public sealed class AnimationClip : Object {
	public float length { get; set; }
}

public sealed class AnimationState {
	internal AnimationClip clip;
	internal bool playing;
	internal AnimationState(AnimationClip clip) { this.clip = clip; }
	public float time { get; set; }
	public float speed { get; set; } = 1f;
	internal AnimationState Copy() { return new AnimationState(clip) { time = time, speed = speed, playing = playing }; }
}

public sealed class Animation : Behaviour {
	List<AnimationState> states = new List<AnimationState>();

	public WrapMode wrapMode { get; set; }
	public bool isPlaying { get { return states.Exists(s => s.playing); } }
	public AnimationState this[string name] { get { return states.Find(s => s.clip.name == name); } }

	public bool Play(string animation) {
		var st = this[animation];
		if (st == null) return false;
		foreach (var s in states) if (s != st) { s.playing = false; s.time = 0; }
		if (!st.playing) { st.playing = true; st.time = 0; }
		return true;
	}
	public void Stop() { foreach (var s in states) { s.playing = false; s.time = 0; } }
	public void CrossFade(string animation, float fadeLength) { Play(animation); }
	public bool IsPlaying(string name) { var s = this[name]; return s != null && s.playing; }
	public AnimationClip GetClip(string name) { var s = this[name]; return s == null ? null : s.clip; }

	// host side
	public void AddClip(string name, float length) {
		states.RemoveAll(s => s.clip.name == name);
		states.Add(new AnimationState(new AnimationClip { name = name, length = length }));
	}

	// Advances the playing clip by scaled time; a clip that does not loop stops after its length.
	internal void Tick(float dt) {
		foreach (var s in states) {
			if (!s.playing) continue;
			s.time += dt * s.speed;
			if (wrapMode != WrapMode.Loop && s.time >= s.clip.length) { s.playing = false; s.time = 0; }
		}
	}

	internal override void CopyFrom(Component src, Dictionary<object, object> map) {
		base.CopyFrom(src, map);
		states = ((Animation)src).states.ConvertAll(s => s.Copy());
	}
}

public sealed class ParticleSystem : Component {
	public bool isPlaying { get; private set; }
	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
}
}
