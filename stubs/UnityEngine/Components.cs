// Stand-in for the Unity engine, which cannot run here: the components the game's scripts use.
// Nothing is drawn or heard; each keeps the state that the scripts and the player read.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

		internal virtual void OnCloned() { }
	}

	// A child's position is its parent's plus its own offset, so it moves with the parent.
	public class Transform : Component
	{
		Vector3 offset;
		Transform parentTransform;

		public Vector3 position
		{
			get { return parentTransform == null ? offset : parentTransform.position + offset; }
			set { offset = parentTransform == null ? value : value - parentTransform.position; }
		}

		// As in Unity, a new parent keeps the child where it is.
		public Transform parent
		{
			get { return parentTransform; }
			set { Vector3 world = position; parentTransform = value; position = world; }
		}

		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public object StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(this, routine);
			return routine;
		}

		internal override void OnCloned()
		{
			awoken = false;
			started = false;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public Material material;
		public bool useWorldSpace;
		public float startWidth, endWidth;
		public Color startColor, endColor;
		public List<Vector3> points = new List<Vector3>();

		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }

		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }

		public void SetPosition(int index, Vector3 position)
		{
			while (points.Count <= index) points.Add(Vector3.zero);
			points[index] = position;
		}

		internal override void OnCloned() { points = new List<Vector3>(points); }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioClip : Object { }

	public class Material : Object { }

	// The glow the scripts switch on a node or the attempts counter, found by GetComponent("Halo").
	public class Halo : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() { PlayDelayed(0); }

		// The sound is only noted for the player; a started source plays until stopped.
		public void PlayDelayed(float delay)
		{
			isPlaying = true;
			int index = System.Array.IndexOf(GetComponents<AudioSource>(), this);
			Engine.sounds.Add(name + "#" + index + (clip == null ? "" : " " + clip.name));
		}

		public void Stop() { isPlaying = false; }
	}

	public enum ForceMode2D { Force, Impulse }

	// Mass 1 and no gravity: the frame loop moves the object by its velocity.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
		}
	}

	// An orthographic camera at the origin.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				var go = GameObject.Find("Main Camera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = orthographicSize * 2 / Screen.height;
			return new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float unit = orthographicSize * 2 / Screen.height;
			return new Vector3(position.x / unit + Screen.width / 2f, position.y / unit + Screen.height / 2f, position.z);
		}
	}
}
