// Stand-in for UnityEngine's renderers, materials, shaders, lights, projectors and particle systems (the Unity
// engine is not available here): they hold the values the scripts set; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader> ();
		/// <summary>The shader of that name (made on first use; the start uses it to fill shader fields).</summary>
		public static Shader Find (string name)
		{
			if (!known.TryGetValue (name, out Shader s)) known [name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		public Shader shader;

		public Material (Shader shader) { this.shader = shader; }
		public Material (Material source)
		{
			name = source.name;
			shader = source.shader;
			foreach (KeyValuePair<string, Texture> t in source.textures) textures [t.Key] = t.Value;
			foreach (KeyValuePair<string, Color> c in source.colors) colors [c.Key] = c.Value;
		}
		// The main color is the "_Color" property.
		public Color color { get { return colors.TryGetValue ("_Color", out Color c) ? c : Color.white; } set { colors ["_Color"] = value; } }
		public void SetColor (string propertyName, Color value) { colors [propertyName] = value; }
		public void SetTexture (string propertyName, Texture texture) { textures [propertyName] = texture; }
	}

	public class Renderer : Component
	{
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public Material[] sharedMaterials = new Material[0];
		[System.NonSerialized] bool ownCopies;

		public Material sharedMaterial {
			get { return sharedMaterials.Length > 0 ? sharedMaterials [0] : null; }
			set { sharedMaterials = new[] { value }; ownCopies = false; }
		}
		// The first use gives this renderer its own copies of its materials, as in Unity.
		public Material[] materials {
			get {
				if (!ownCopies) {
					ownCopies = true;
					sharedMaterials = System.Array.ConvertAll (sharedMaterials, m => m == null ? null : new Material (m) { name = m.name + " (Instance)" });
				}
				return (Material[])sharedMaterials.Clone ();
			}
		}
		public Material material { get { Material[] all = materials; return all.Length > 0 ? all [0] : null; } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Projector : Behaviour
	{
		public float orthographicSize = 10f;
	}

	public class ParticleSystem : Component
	{
		/// <summary>Seconds of one cycle (the start sets it).</summary>
		public float duration = 5f;
	}
}
