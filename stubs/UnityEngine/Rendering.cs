// Stand-in for Unity's engine (UnityEngine): cameras, meshes and textures; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }

		// Orthographic: the camera's position is the centre of its rect, orthographicSize half its height in world units.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float h = Screen.height * rect.height, unit = h / (2 * orthographicSize);
			return new Vector3(Screen.width * (rect.x + rect.width / 2) + (p.x - c.x) * unit,
				Screen.height * rect.y + h / 2 + (p.y - c.y) * unit, p.z - c.z);
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		public int subMeshCount = 1;
		public int vertexCount { get { return vertices.Length; } }

		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			// Only the vertices are joined here, and both flags are ignored; Unity also merges the
			// other vertex data and, with useMatrices, applies each part's transform.
			vertices = combine.SelectMany(c => c.mesh.vertices).ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
	}

	public struct BoneWeight
	{
		public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
		public float weight0, weight1, weight2, weight3;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { RGB565 }

	public class Texture2D : Texture
	{
		public static readonly Texture2D whiteTexture = new Texture2D(4, 4, TextureFormat.RGB565, false);

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		public void Compress(bool highQuality) { }

		// Lays the textures side by side in this atlas and returns each one's rect in it, in UV units.
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable)
		{
			// Packs in a single row with no power-of-two or maximumAtlasSize limit, unlike Unity's
			// packer: two 64-pixel parts and a 32 with padding 0 give a 160 x 64 atlas and x
			// offsets 0, 0.4 and 0.8.
			width = textures.Sum(t => t.width + padding);
			height = textures.Max(t => t.height);
			Rect[] rects = new Rect[textures.Length];
			float x = 0;
			for (int i = 0; i < textures.Length; i++)
			{
				rects[i] = new Rect(x / width, 0, (float)textures[i].width / width, (float)textures[i].height / height);
				x += textures[i].width + padding;
			}
			return rects;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } }
	}
}
