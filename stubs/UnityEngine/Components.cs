// Stand-in for the Unity engine (UnityEngine): the camera, physics, lights, renderers, audio,
// animation and particle components the scripts call, written from those callers. Nothing is
// drawn or heard; what the scripts read back is kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Color backgroundColor;

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				return Host.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
			}
		}

		// From the camera through the pixel, by the vertical field of view and the screen's aspect.
		public Ray ScreenPointToRay(Vector3 pixel)
		{
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float aspect = Screen.width / (float)Screen.height;
			Vector3 local = new Vector3((pixel.x / Screen.width * 2f - 1f) * tan * aspect, (pixel.y / Screen.height * 2f - 1f) * tan, 1f);
			return new Ray { origin = transform.position, direction = (transform.rotation * local).normalized };
		}
	}

	public static class Physics
	{
		// The nearest active box collider (axis-aligned) that the ray meets within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (GameObject o in Host.objects.Where(o => o.activeInHierarchy))
			{
				BoxCollider box = o.GetComponent<BoxCollider>();
				if (!box)
					continue;
				Vector3 center = o.transform.position + box.center;
				float[] origin = { ray.origin.x - center.x, ray.origin.y - center.y, ray.origin.z - center.z };
				float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] half = { box.size.x / 2f, box.size.y / 2f, box.size.z / 2f };
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int face = 0;
				for (int axis = 0; axis < 3; axis++)
				{
					if (direction[axis] == 0f)
					{
						if (Math.Abs(origin[axis]) > half[axis])
							exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (-half[axis] - origin[axis]) / direction[axis];
					float t2 = (half[axis] - origin[axis]) / direction[axis];
					if (Math.Min(t1, t2) > enter)
					{
						enter = Math.Min(t1, t2);
						face = axis;
					}
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter > exit || enter < 0f || enter > nearest)
					continue;
				nearest = enter;
				float[] normal = new float[3];
				normal[face] = direction[face] > 0f ? -1f : 1f;
				hitInfo = new RaycastHit
				{
					point = ray.origin + ray.direction * enter,
					normal = new Vector3(normal[0], normal[1], normal[2]),
					collider = box
				};
			}
			return hitInfo.collider != null;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }

		// On the collider's object or a parent.
		public Rigidbody rigidbody
		{
			get
			{
				for (Transform t = collider.transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body)
						return body;
				}
				return null;
			}
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;

		// As one 0.02 s physics step would.
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			velocity = velocity + force * (0.02f / mass);
		}
	}

	public class Light : Behaviour
	{
		float lightIntensity = 1f;
		public Color color = Color.white;

		public float intensity
		{
			get { return lightIntensity; }
			set { lightIntensity = Math.Max(0f, value); }
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool ownMaterial;

		// The first read gives the renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!ownMaterial && sharedMaterial != null)
				{
					sharedMaterial = new Material(sharedMaterial);
					ownMaterial = true;
				}
				return sharedMaterial;
			}
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		internal Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public void SetColor(string propertyName, Color value)
		{
			colors[propertyName] = value;
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Color fogColor;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float sourceVolume = 1f;

		public float volume
		{
			get { return sourceVolume; }
			set { sourceVolume = Mathf.Clamp(value, 0f, 1f); }
		}

		// No sound device here: playing is a no-op.
		public void Play() { }
		public void PlayOneShot(AudioClip oneShot) { }
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	// The clip played last is playing until its length has passed.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		string playing;
		float playStart;

		public void AddClip(AnimationClip added, string newName) { clips[newName] = added; }

		public void Play(string animation)
		{
			if (!clips.ContainsKey(animation))
				return;
			playing = animation;
			playStart = Time.time;
		}

		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Rewind(string animation)
		{
			if (playing == animation)
				playStart = Time.time;
		}

		public bool IsPlaying(string animation)
		{
			return playing == animation && Time.time - playStart < clips[animation].length;
		}
	}

	public class ParticleSystem : Component
	{
		// Nothing is drawn here: emitting is a no-op.
		public void Emit(int count) { }
	}

	// The legacy particle emitter.
	public class ParticleEmitter : Component
	{
		public float minEmission;
		public float maxEmission;
	}
}
