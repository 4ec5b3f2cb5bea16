// Stand-in for Unity's camera, audio, animation and rendering components (UnityEngine), not Unity
// itself: the camera projects as a perspective camera does, so that clicks find what is on screen;
// sound and animation print what they play; renderers, texts and assets are plain data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A perspective camera with a 60 degree vertical field of view on the whole screen.</summary>
	public class Camera : Behaviour
	{
		const float tanHalfView = 0.57735f;

		public static Camera main {
			get { return Engine.Components<Camera> ().FirstOrDefault (c => c.enabled && c.tag == "MainCamera"); }
		}

		static float aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay (Vector3 point)
		{
			return new Ray (transform.position, transform.rotation * View (point, 1));
		}

		/// <summary>Pixels from the bottom left, and the depth in front of the camera as z.</summary>
		public Vector3 WorldToScreenPoint (Vector3 point)
		{
			Vector3 v = Quaternion.Inverse (transform.rotation) * (point - transform.position);
			return new Vector3 ((v.x / (v.z * tanHalfView * aspect) + 1) / 2 * Screen.width, (v.y / (v.z * tanHalfView) + 1) / 2 * Screen.height, v.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 point)
		{
			return transform.position + transform.rotation * View (point, point.z);
		}

		static Vector3 View (Vector3 point, float depth)
		{
			return new Vector3 ((point.x / Screen.width * 2 - 1) * tanHalfView * aspect * depth, (point.y / Screen.height * 2 - 1) * tanHalfView * depth, depth);
		}
	}

	public enum AudioRolloffMode
	{
		Linear = 1,
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public bool loop;
		public float volume = 1;
		public float pitch = 1;
		public AudioRolloffMode rolloffMode;
		bool playing;
		float playAt;

		public bool isPlaying { get { return playing && Time.time >= playAt; } }

		public void PlayDelayed (float delay)
		{
			playing = true;
			playAt = Time.time + delay;
		}

		public void Stop ()
		{
			playing = false;
		}

		public void PlayOneShot (AudioClip sound)
		{
			if (sound)
				Console.WriteLine ("sound " + sound.name);
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class AnimationState
	{
		public float length;
	}

	/// <summary>Holds the clips that the host adds, by name and length.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState> ();

		public AnimationState this [string name] { get { return clips [name]; } }

		public void AddClip (string name, float length)
		{
			clips [name] = new AnimationState { length = length };
		}

		public void Play (string name)
		{
			Console.WriteLine (gameObject.name + " plays " + name);
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
	}

	public class Texture2D : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text;
	}
}
