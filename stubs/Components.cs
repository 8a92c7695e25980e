// Stand-in for the Unity engine's built-in components and assets (audio, GUI textures, meshes,
// renderers, physics bodies, textures, fonts, styles, uGUI Text and Button): they hold their data
// and draw, sound or simulate nothing.
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	/// <summary>
	/// One submesh: its triangles are those set last.
	/// </summary>
	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector3[] normals;
		public Vector2[] uv;
		public int[] triangles;
		public int subMeshCount = 1;

		public int[] GetTriangles(int submesh)
		{
			return triangles;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Material : Object
	{
	}

	public class MeshRenderer : Behaviour
	{
		public Material[] materials = new Material[0];

		public Material material
		{
			get { return materials.FirstOrDefault(); }
			set { materials = new[] { value }; }
		}
	}

	public class BoxCollider : Component
	{
	}

	public class Rigidbody : Component
	{
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Font : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class GUIStyle
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
	}
}
