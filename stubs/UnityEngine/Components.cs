// Stand-in for the Unity engine (not on these machines): the built-in components the scripts in
// src/ use. No physics simulation, no renderer, no sound: each keeps the state the scripts set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	[Flags]
	public enum RigidbodyConstraints { FreezePositionX = 2, FreezePositionZ = 8, FreezeRotation = 112 }

	/// <summary>
	/// AddForce changes velocity at once, where Unity applies the force in the next physics step,
	/// and here nothing moves the body by its velocity.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float drag, mass = 1;
		public RigidbodyConstraints constraints;
		// A force acts over one physics step of 0.02 s.
		public void AddForce(Vector3 force) => velocity += force / mass * 0.02f;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
	}

	public class Camera : Behaviour {
		const float far = 1000;
		public bool orthographic;
		public float orthographicSize = 5, nearClipPlane = 0.3f, fieldOfView = 60;
		public Rect rect = new Rect(0, 0, 1, 1);
		Matrix4x4? custom;

		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		float aspect => Screen.width * rect.width / (Screen.height * rect.height);

		public Matrix4x4 projectionMatrix {
			get {
				if (custom.HasValue) return custom.Value;
				float n = nearClipPlane, depth = far - n, c = 1 / MathF.Tan(fieldOfView * MathF.PI / 360);
				return orthographic
					? Matrix4x4.Rows(1 / (orthographicSize * aspect), 0, 0, 0, 0, 1 / orthographicSize, 0, 0, 0, 0, -2 / depth, -(far + n) / depth, 0, 0, 0, 1)
					: Matrix4x4.Rows(c / aspect, 0, 0, 0, 0, c, 0, 0, 0, 0, -(far + n) / depth, -2 * far * n / depth, 0, 0, -1, 0);
			}
			set => custom = value;
		}
		public void ResetProjectionMatrix() => custom = null;
		/// <summary>
		/// An empty body: there is no view matrix here to reset.
		/// </summary>
		public void ResetWorldToCameraMatrix() { }

		public Ray ScreenPointToRay(Vector3 position) {
			float nx = (position.x / Screen.width - rect.x) / rect.width * 2 - 1, ny = (position.y / Screen.height - rect.y) / rect.height * 2 - 1;
			var t = transform;
			var right = t.rotation * Vector3.right;
			if (orthographic)
				return new Ray(t.position + right * (nx * orthographicSize * aspect) + t.up * (ny * orthographicSize) + t.forward * nearClipPlane, t.forward);
			float h = MathF.Tan(fieldOfView * MathF.PI / 360);
			return new Ray(t.position, t.forward + right * (nx * h * aspect) + t.up * (ny * h));
		}
	}

	public class AudioClip : Object {
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	// Plays in real time: busy from Play until the clip's length has passed.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		public float pitch = 1;
		float endsAt = -1;
		public bool isPlaying => clip != null && Time.realtimeSinceStartup < endsAt;
		public void Play() => endsAt = clip == null ? -1 : Time.realtimeSinceStartup + clip.length;
		public void Stop() => endsAt = -1;
	}

	public class Animator : Behaviour {
		// Replaced, not changed, so a copy made by Instantiate keeps its own parameters.
		Dictionary<string, int> ints = new Dictionary<string, int>();
		public void SetInteger(string name, int value) => ints = new Dictionary<string, int>(ints) { [name] = value };
		public int GetInteger(string name) => ints.GetValueOrDefault(name);
	}

	public class Animation : Behaviour {
		string playing;
		public bool Play(string animation) { playing = animation; return true; }
		/// <summary>
		/// True from Play until another clip is played, unlike Unity, where it ends when the clip
		/// finishes.
		/// </summary>
		public bool IsPlaying(string name) => playing == name;
	}

	public class Texture : Object { }

	public class Texture2D : Texture {
		public static Texture2D whiteTexture { get; } = new Texture2D { name = "white" };
	}
}
