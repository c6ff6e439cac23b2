// Engine stand-in (see Engine.cs): GUI elements and IMGUI, sound, plain physics, rendering and
// animation. No sound is made and nothing is drawn; IMGUI keeps what it drew for the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum FontStyle { Normal, Italic }
	public enum TextAlignment { Left, Center }
	public enum TextAnchor { UpperLeft, MiddleCenter }
	public enum WrapMode { Default, Once }
	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Font : Object { }
	public class AudioClip : Object { }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, unlike Unity, whose Find returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color color = Color.white;
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			shader = source.shader;
			floats = new Dictionary<string, float>(source.floats);
		}

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0; }
	}

	/// <summary>Stands on the screen at its transform's position in viewport units plus its pixel inset.</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			float x = transform.position.x * Screen.width + pixelInset.x, y = transform.position.y * Screen.height + pixelInset.y;
			return enabled && gameObject.activeInHierarchy && screenPosition.x >= x && screenPosition.x < x + pixelInset.width
				&& screenPosition.y >= y && screenPosition.y < y + pixelInset.height;
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public Font font;
		public TextAlignment alignment;
		public TextAnchor anchor;
		public Material material = new Material((Shader)null);
	}

	public class TextMesh : Component
	{
		public string text = "";
		public FontStyle fontStyle;
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle(), window = new GUIStyle(), toggle = new GUIStyle();
	}

	public class GUILayoutOption { }

	/// <summary>A button or toggle answers the host's click on its text in that frame.</summary>
	public class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin = new GUISkin();

		internal static bool Clicked(string text)
		{
			Engine.Drawn.Add(text);
			return Engine.Clicks.Contains(text);
		}

		/// <summary>
		/// The rectangle is ignored: a click is matched by the button's text in Engine.Clicks,
		/// while Unity tests the pointer against the rectangle.
		/// </summary>
		public static bool Button(Rect position, string text) { return Clicked(text); }
		public static bool Toggle(Rect position, bool value, string text) { return Clicked(text) ? !value : value; }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return Engine.Slider ?? value; }
	}

	public class GUILayout
	{
		public static Rect Window(int id, Rect clientRect, GUI.WindowFunction func, string text)
		{
			Engine.Drawn.Add(text);
			func(id);
			return clientRect;
		}

		public static void Label(string text) { Engine.Drawn.Add(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Clicked(text); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	/// <summary>Forces change the velocity by force / mass for one fixed step; nothing moves the body.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
		public float drag, mass = 1;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
		/// <summary>
		/// The position is ignored, so no turning results; Unity also adds torque when the point is
		/// off the centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float falloff = explosionRadius > 0 ? Mathf.Clamp01(1 - away.magnitude / explosionRadius) : 1;
			AddForce(away.normalized * explosionForce * falloff);
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 min { get { return center - size / 2; } }
		public Vector3 max { get { return center + size / 2; } }
	}

	/// <summary>An axis-aligned box of the given size about its transform's position.</summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public struct WheelHit
	{
		public Vector3 point;
		public Collider collider;
	}

	/// <summary>The host sets what the wheel touches (groundHit) and how fast it turns (rpm).</summary>
	public class WheelCollider : Collider
	{
		/// <summary>
		/// The torques and steerAngle change nothing here, and rpm is only what the host set; in
		/// Unity the motor and brake torques drive the wheel.
		/// </summary>
		public float rpm, radius = 0.5f, suspensionDistance = 0.1f, motorTorque, brakeTorque, steerAngle;
		public WheelHit groundHit;
		public bool isGrounded { get { return groundHit.collider != null; } }

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = groundHit;
			return isGrounded;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Transform transform { get { return gameObject.transform; } }
	}

	/// <summary>Rays and spheres against the boxes of the active colliders.</summary>
	public static class Physics
	{
		static IEnumerable<Collider> Colliders()
		{
			return Engine.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider>()).ToArray();
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
		}

		/// <summary>A box that holds the origin is not hit, as in Unity.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Colliders())
			{
				Bounds b = c.bounds;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					if (Mathf.Abs(d[i]) < 1e-6f)
					{
						if (origin[i] < b.min[i] || origin[i] > b.max[i])
							near = float.PositiveInfinity;
						continue;
					}
					float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near <= far && near >= 0 && near <= best)
				{
					best = near;
					hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c =>
			{
				Bounds b = c.bounds;
				Vector3 nearest = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
				return (nearest - position).magnitude <= radius;
			}).ToArray();
		}
	}

	/// <summary>Materials are instanced on the first read, named "&lt;name&gt; (Instance)", as in Unity.</summary>
	public class Renderer : Component
	{
		public Material[] sharedMaterials = new Material[0];
		[System.NonSerialized] Material[] instances;

		public Material[] materials
		{
			get
			{
				if (instances == null)
					instances = sharedMaterials.Select(m => new Material(m) { name = m.name + " (Instance)" }).ToArray();
				return instances;
			}
		}

		public Material material { get { return materials[0]; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get
			{
				// Any name gets a new state here; Unity's indexer gives null for a name with no
				// clip.
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}

		/// <summary>
		/// Any name counts as playing and true is returned without a clip; Unity returns false when
		/// there is no clip of that name.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}
}
