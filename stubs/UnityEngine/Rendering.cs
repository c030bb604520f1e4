// Stand-in for Unity's renderers, materials, shaders, textures and GUI text/texture: they keep state and draw nothing.
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;

		// As Unity: the first read gives this renderer its own copy of the shared material.
		public Material material {
			get {
				if (sharedMaterial == null) sharedMaterial = new Material();
				else if (sharedMaterial.owner != this) sharedMaterial = new Material(sharedMaterial);
				sharedMaterial.owner = this;
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class TrailRenderer : Renderer { }

	public class Projector : Behaviour { }

	public class Material : Object {
		public Shader shader = new Shader();
		public Color color = Color.white;
		public Texture mainTexture;
		internal Renderer owner;
		Dictionary<string, object> props = new Dictionary<string, object>();

		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) {
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			props = new Dictionary<string, object>(source.props);
		}

		public Texture GetTexture(string propertyName) {
			return props.TryGetValue(propertyName, out object v) ? v as Texture : null;
		}
		public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }
		public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
		public void SetVector(string propertyName, Vector4 vector) { props[propertyName] = vector; }
	}

	public class Shader : Object {
		public int maximumLOD;
		public static int globalMaximumLOD;
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		/// <summary>
		/// Always white in this stub, whatever the texture or coordinates, unlike Unity, which
		/// samples the texture's pixels.
		/// </summary>
		public Color GetPixelBilinear(float u, float v) { return Color.white; }
	}

	public class RenderTexture : Texture {
		public int depth;

		public RenderTexture() { }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
	}

	public static class Graphics {
		/// <summary>
		/// Both overloads do nothing in this stub, unlike Unity, which copies source into dest,
		/// through the material's shader when one is given.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
	}

	public static class StaticBatchingUtility {
		public static void Combine(GameObject staticBatchRoot) { }
	}

	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;
		Material mat;

		public Material material {
			get { return mat ??= new Material(); }
			set { mat = value; }
		}
	}

	public class GUITexture : Behaviour {
		public Texture texture;
	}
}
