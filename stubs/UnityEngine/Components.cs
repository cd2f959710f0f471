// Stand-in for the Unity engine: cameras (orthographic), box colliders and raycasts, animation, sound
// (recorded only) and renderers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Imitates Unity's cameras, box colliders with a ray test, animation advanced by the engine
	/// each frame, recorded sound and renderers. Cameras here always project orthographically,
	/// unlike Unity's, which can be perspective.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 1;

		/// <summary>The enabled, active camera tagged MainCamera.</summary>
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera"); } }
		float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / (orthographicSize * aspect) + 1) / 2 * Screen.width, (l.y / orthographicSize + 1) / 2 * Screen.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) {
			Vector3 l = new Vector3((s.x / Screen.width * 2 - 1) * orthographicSize * aspect, (s.y / Screen.height * 2 - 1) * orthographicSize, s.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.rotation * Vector3.forward); }
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	/// <summary>Axis aligned in world space: the transform's rotation is not applied.</summary>
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics {
		/// <summary>The nearest active box collider the ray meets within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit { distance = Mathf.Infinity };
			foreach (BoxCollider b in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled && b.gameObject.activeInHierarchy)) {
				Vector3 c = b.transform.TransformPoint(b.center), h = Vector3.Scale(b.size, b.transform.lossyScale) * 0.5f;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { c.x - Math.Abs(h.x), c.y - Math.Abs(h.y), c.z - Math.Abs(h.z) }, hi = { c.x + Math.Abs(h.x), c.y + Math.Abs(h.y), c.z + Math.Abs(h.z) };
				float near = 0, far = distance;
				for (int i = 0; i < 3 && near <= far; i++) {
					if (Math.Abs(d[i]) < 1e-7f) {
						if (o[i] < lo[i] || o[i] > hi[i]) far = -1;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				// A ray that starts inside a box hits it at distance 0, unlike Unity, where
				// Raycast does not report colliders that contain the ray's origin.
				if (near <= far && near < hit.distance) hit = new RaycastHit { collider = b, distance = near, point = ray.origin + ray.direction * near };
			}
			return hit.collider != null;
		}
	}

	public enum WrapMode { Once, Loop }

	public class AnimationClip : Object {
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState {
		public AnimationClip clip;
		public float speed = 1;
		public float time;
		internal bool playing;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return clip.length > 0 ? time / clip.length : 1; } set { time = value * clip.length; } }
	}

	/// <summary>Plays clips over time: a clip that does not loop stops at its end (or its start, played backwards).</summary>
	public class Animation : Behaviour {
		public AnimationClip clip;
		List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip c, string newName) {
			c.name = newName;
			states.Add(new AnimationState { clip = c });
			if (clip == null) clip = c;
		}
		public AnimationState this[string clipName] { get { return states.FirstOrDefault(s => s.clip.name == clipName); } }
		public bool isPlaying { get { return states.Any(s => s.playing); } }
		public string playingClip { get { return states.Where(s => s.playing).Select(s => s.clip.name).FirstOrDefault(); } }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string clipName) {
			AnimationState s = this[clipName];
			if (s == null) return false;
			foreach (AnimationState o in states) o.playing = o == s;
			if (s.speed < 0 ? s.time <= 0 : s.time >= s.length) s.time = s.speed < 0 ? s.length : 0;
			s.playing = true;
			return true;
		}
		public void Stop() {
			foreach (AnimationState s in states) { s.playing = false; s.time = 0; }
		}

		internal void Advance(float dt) {
			foreach (AnimationState s in states.Where(s => s.playing)) {
				s.time += dt * s.speed;
				if (s.clip.wrapMode == WrapMode.Loop) s.time = s.length > 0 ? (s.time % s.length + s.length) % s.length : 0;
				else if (s.time >= s.length || s.time <= 0) {
					s.time = Mathf.Clamp(s.time, 0, s.length);
					s.playing = false;
				}
			}
		}
	}

	public class AudioClip : Object { }

	/// <summary>Sound is not played, only recorded.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		public List<AudioClip> oneShots = new List<AudioClip>();
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
		/// <summary>
		/// The volume scale is ignored and only the clip is recorded.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add(c); }
	}

	public class Material {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class SkinnedMeshRenderer : Renderer { }
}
