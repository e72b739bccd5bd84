// Stand-in for the Unity engine's assets and built-in components, which are not rebuilt here: no
// rendering, no physics beyond Engine's trigger check and no audio output. Only the members the
// game's scripts, the example and the tests call.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Font : Object
	{
	}

	public class Sprite : Object
	{
		public Texture texture { get; set; }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Color> colours = new Dictionary<string, Color>();

		public Texture mainTexture { get; set; }

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			foreach (KeyValuePair<string, Color> colour in source.colours)
			{
				colours[colour.Key] = colour.Value;
			}
		}

		public Color GetColor(string propertyName)
		{
			return colours.TryGetValue(propertyName, out Color colour) ? colour : new Color(0, 0, 0, 0);
		}

		public void SetColor(string propertyName, Color colour)
		{
			colours[propertyName] = colour;
		}
	}

	public class Mesh : Object
	{
		private Vector3[] meshVertices = new Vector3[0];
		private Vector3[] meshNormals = new Vector3[0];

		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; }

		// As in Unity, the arrays read are copies: a change shows only once it is assigned back.
		public Vector3[] vertices
		{
			get { return (Vector3[])meshVertices.Clone(); }
			set { meshVertices = (Vector3[])value.Clone(); }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])meshNormals.Clone(); }
			set { meshNormals = (Vector3[])value.Clone(); }
		}

		/// <summary>
		/// Each vertex normal is the sum of its triangles' face normals, made unit length.
		/// </summary>
		public void RecalculateNormals()
		{
			meshNormals = new Vector3[meshVertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 a = meshVertices[triangles[i + 1]] - meshVertices[triangles[i]];
				Vector3 b = meshVertices[triangles[i + 2]] - meshVertices[triangles[i]];
				Vector3 face = new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
				for (int corner = 0; corner < 3; ++corner)
				{
					meshNormals[triangles[i + corner]] += face;
				}
			}
			for (int i = 0; i < meshNormals.Length; ++i)
			{
				float length = meshNormals[i].magnitude;
				meshNormals[i] = length > 0 ? meshNormals[i] * (1f / length) : meshNormals[i];
			}
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Renderer : Component
	{
		private Material ownMaterial;

		public Material sharedMaterial { get; set; }

		// As in Unity, reading material gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (ownMaterial == null || !ReferenceEquals(ownMaterial, sharedMaterial))
				{
					ownMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
					sharedMaterial = ownMaterial;
				}
				return ownMaterial;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SphereCollider : Collider
	{
		public float radius { get; set; } = 0.5f;
		public Vector3 center { get; set; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Animator : Behaviour
	{
		private readonly HashSet<string> triggers = new HashSet<string>();

		public void SetTrigger(string trigger)
		{
			triggers.Add(trigger);
		}

		public void ResetTrigger(string trigger)
		{
			triggers.Remove(trigger);
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
	}

	/// <summary>
	/// Plays nothing aloud: a source is playing between Play and Stop while it is enabled and its
	/// object active, and the one-shots it played are listed.
	/// </summary>
	public class AudioSource : Behaviour
	{
		private bool playing;

		public float volume { get; set; } = 1f;
		public List<AudioClip> playedOneShots { get; } = new List<AudioClip>();

		public bool isPlaying
		{
			get { return playing && enabled && gameObject.activeInHierarchy; }
		}

		public void Play()
		{
			playing = enabled && gameObject.activeInHierarchy;
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (enabled && gameObject.activeInHierarchy)
			{
				playedOneShots.Add(clip);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}
}
