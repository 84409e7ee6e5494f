// Stand-in for the engine (UnityEngine): the built-in components and assets. Their fields are kept;
// sounds, animations and forces go into the host's log; nothing is simulated or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		Material instance;

		internal Material sharedMaterial
		{
			get { return shared; }
			set { shared = value; instance = null; }
		}

		// As in the engine, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (instance == null)
				{
					instance = shared == null ? new Material("") : new Material(shared);
					instance.name = (shared == null ? "" : shared.name) + " (Instance)";
				}
				return instance;
			}
			set { shared = value; instance = value; }
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			enabled = ((Renderer)source).enabled;
			shared = ((Renderer)source).shared;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			Mesh sourceMesh = ((MeshFilter)source).mesh;
			mesh = sourceMesh == null ? null : (Mesh)sourceMesh.CloneAsset();
		}
	}

	public class Collider : Component
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public RigidbodyInterpolation interpolation;

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			EngineHost.Record("explosion force " + explosionForce + " on " + name + " from " + explosionPosition);
		}
	}

	public class ConfigurableJoint : Component
	{
		public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion yMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion zMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularYMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularZMotion = ConfigurableJointMotion.Free;
		public bool configuredInWorldSpace;
		public SoftJointLimit linearLimit;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public float range = 10;
		public Color color = Color.white;
		public LightRenderMode renderMode;
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;

		/// <summary>
		/// Returns the first live object tagged MainCamera that has a Camera, whether enabled or
		/// not; Unity's Camera.main skips disabled cameras.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject candidate in EngineHost.liveObjects)
				{
					if (candidate && candidate.tag == "MainCamera" && candidate.camera)
					{
						return candidate.camera;
					}
				}
				return null;
			}
		}

		// No projection is modelled: the ray goes straight into the screen from the pointer.
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public float pitch = 1;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;
		public float minDistance = 1;
		public AudioClip clip;
		float playingUntil = -1;

		/// <summary>
		/// A looping source with a clip counts as playing even if Play was never called, unlike
		/// Unity, where isPlaying stays false until playback starts.
		/// </summary>
		public bool isPlaying
		{
			get { return clip != null && (loop || Time.realtimeSinceStartup < playingUntil); }
		}

		public void Play()
		{
			if (clip == null)
			{
				return;
			}
			playingUntil = Time.realtimeSinceStartup + clip.length;
			EngineHost.Record("sound " + clip.name + " on " + name + Describe());
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot != null)
			{
				EngineHost.Record("sound " + oneShot.name + " on " + name + Describe());
			}
		}

		string Describe()
		{
			return " volume " + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + (mute ? " muted" : "");
		}
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

		public void AddClip(AnimationClip clip, string newName)
		{
			clips[newName] = clip;
		}

		public void RemoveClip(string clipName)
		{
			clips.Remove(clipName);
		}

		public bool Play(string animationName)
		{
			EngineHost.Record("animation " + animationName + " on " + name);
			return clips.ContainsKey(animationName);
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		internal Color[] pixels = new Color[0];

		/// <summary>
		/// Out-of-range coordinates give transparent black here; Unity instead clamps or repeats
		/// them according to the texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y)
		{
			int index = y * width + x;
			return x >= 0 && x < width && y >= 0 && y < height && index < pixels.Length ? pixels[index] : new Color(0, 0, 0, 0);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public bool isPowerOfTwo;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		// No graphics memory is held here, so there is nothing to free.
		public void Release()
		{
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here; Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Shader shader;

		public Material(string contents)
		{
			shader = new Shader();
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Color GetColor(string propertyName)
		{
			Color value;
			return colors.TryGetValue(propertyName, out value) ? value : new Color(0, 0, 0, 0);
		}

		public void SetColor(string propertyName, Color value)
		{
			colors[propertyName] = value;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture value;
			return textures.TryGetValue(propertyName, out value) ? value : null;
		}

		public void SetTexture(string propertyName, Texture value)
		{
			textures[propertyName] = value;
		}

		public bool SetPass(int pass)
		{
			return true;
		}

		internal override Object CloneAsset()
		{
			return new Material(this);
		}
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];

		// The engine hands out a copy of the vertices; they change only when written back.
		public Vector3[] vertices
		{
			get { return (Vector3[])points.Clone(); }
			set { points = (Vector3[])value.Clone(); }
		}

		internal override Object CloneAsset()
		{
			Mesh copy = (Mesh)base.CloneAsset();
			copy.points = (Vector3[])points.Clone();
			return copy;
		}
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AnimationClip : Object
	{
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public Collider collider;

		// What the engine hands to OnCollision…: the other object's collider, the speed and the contacts.
		public Collision(Collider collider, Vector3 relativeVelocity, params ContactPoint[] contacts)
		{
			this.collider = collider;
			this.relativeVelocity = relativeVelocity;
			this.contacts = contacts;
		}

		// As in the engine: the body the collider belongs to, else the collider's own object.
		public GameObject gameObject { get { return transform.gameObject; } }

		public Transform transform
		{
			get
			{
				for (Transform body = collider.transform; body != null; body = body.parent)
				{
					if (body.rigidbody)
					{
						return body;
					}
				}
				return collider.transform;
			}
		}
	}
}
