// Stand-in for the Unity engine's renderers, camera, audio, animator and particles. Nothing is drawn
// or heard: each keeps its state, and what was played or triggered last, for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Font : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return Engine.Live<Camera>().Find(c => c.tag == "MainCamera"); }
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Orthographic: the screen's height spans twice orthographicSize around the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// The camera is always treated as orthographic and unrotated, whatever orthographic
			// holds. Unity uses a perspective projection when orthographic is false, and it
			// applies the camera's rotation.
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		/// <summary>
		/// In this stub isPlaying stays true once Play has been called, unlike Unity, where it
		/// turns false when the clip ends.
		/// </summary>
		public bool isPlaying;
		public AudioClip lastPlayed;
		public int playCount;

		public void Play() { isPlaying = true; Played(clip); }
		public void PlayOneShot(AudioClip clip) { Played(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Played(clip); }
		void Played(AudioClip played) { lastPlayed = played; playCount++; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public readonly List<string> triggers = new List<string>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public bool enableEmission = true;
		public float emissionRate;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
