// Stand-in for Unity's built-in components and assets (Renderer, Collider, Rigidbody, Animation, ParticleSystem,
// AudioSource, AudioClip, Texture, Shader): they keep their state and report what plays to the host.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public class Material {
	public Color color = Color.white;
	public Shader shader;
}

public class Shader : Object {
	public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
}

public class Renderer : Component {
	[NonSerialized]
	public Material material = new Material();
	internal Vector3 mySize = new Vector3(0.3f, 0.3f, 0.3f);

	/// <summary>
	/// A fixed 0.3 cube around the position, where Unity takes renderer bounds from the mesh.
	/// </summary>
	public Bounds bounds { get { return new Bounds(transform.position, mySize); } }
}

public class PhysicMaterial {
	public float bounciness;
}

public class Collider : Component {
	[NonSerialized]
	public PhysicMaterial material = new PhysicMaterial();
	internal Vector3 mySize = new Vector3(0.3f, 0.3f, 0.3f);

	public Bounds bounds { get { return new Bounds(transform.position, mySize); } }
}

public class Collision {
}

public class Rigidbody : Component {
	public bool isKinematic;
	public Vector3 myLastForce;

	public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { myLastForce = force; }
}

public class AnimationState {
	public float speed = 1;
	public float time;
	public float length = 1;
}

public class Animation : Behaviour {
	public string myClip = string.Empty;
	[NonSerialized]
	private Dictionary<string, AnimationState> myStates = new Dictionary<string, AnimationState>();

	public AnimationState this[string clip] {
		get {
			AnimationState s;
			if (!myStates.TryGetValue(clip, out s)) {
				s = new AnimationState();
				myStates[clip] = s;
			}
			return s;
		}
	}

	/// <summary>
	/// Always returns true and starts the clip at once, where Unity's Play returns false for a
	/// missing clip. CrossFade here also skips the fade.
	/// </summary>
	public bool Play(string clip) {
		myClip = clip;
		this[clip].time = 0;
		Host.reportAnimation(this);
		return true;
	}

	public void CrossFade(string clip) { Play(clip); }
	public void Stop() { myClip = string.Empty; }
}

public class ParticleSystem : Component {
	public bool myPlaying;

	public void Play() { myPlaying = true; }
	public void Stop() { myPlaying = false; }
	public void Pause() { myPlaying = false; }
	public void Clear() { }
}

public class AudioClip : Object {
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public bool loop;
	public bool isPlaying;

	public void Play() {
		isPlaying = true;
		Host.report("sound " + (clip ? clip.name : gameObject.name));
	}

	public void PlayOneShot(AudioClip c) { Host.report("sound " + c.name); }
	public void PlayOneShot(AudioClip c, float volume) { PlayOneShot(c); }

	public void Stop() {
		if (isPlaying) {
			Host.report("sound stopped " + (clip ? clip.name : gameObject.name));
		}
		isPlaying = false;
	}

	public void Pause() {
		if (isPlaying) {
			Host.report("sound paused " + (clip ? clip.name : gameObject.name));
		}
		isPlaying = false;
	}
}

public class Texture : Object {
	public int width = 64;
	public int height = 64;
}

public class Texture2D : Texture {
	public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
		this.width = width;
		this.height = height;
		name = "Texture2D";
	}
}

public class RenderTexture : Texture {
}

public class GUIStyle {
	public string name = string.Empty;
}

}
