// Engine stand-in (not Unity): renderers, materials, shaders and text meshes as plain data; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Shader : Object {
		// Nothing is drawn: there is nothing to warm up.
		public static void WarmupAllShaders() {
		}
	}

	// Colours kept by property name ("_Color", ...); textures and their offsets are not kept, as nothing is drawn.
	public class Material : Object {
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		// The renderer this material was instanced for by Renderer.material (null for a shared asset).
		internal Renderer m_InstanceOwner;

		public Material() {
			name = "Material";
		}

		public Material(Material source) {
			if (ReferenceEquals(source, null)) {
				throw new ArgumentNullException(nameof(source));
			}
			name = source.name;
			foreach (KeyValuePair<string, Color> kv in source.m_Colors) {
				m_Colors[kv.Key] = kv.Value;
			}
		}

		// A colour never set reads white, the usual default of a shader's colour property.
		public Color GetColor(string name) {
			return name != null && m_Colors.TryGetValue(name, out Color c) ? c : new Color(1f, 1f, 1f, 1f);
		}

		public void SetColor(string name, Color value) {
			if (name != null) {
				m_Colors[name] = value;
			}
		}

		public void SetTexture(string name, Texture value) {
		}

		public void SetTextureOffset(string name, Vector2 value) {
		}
	}

	public class Renderer : Component {
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material m_Material;

		public bool enabled {
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		// This renderer's own material: as in Unity, reading it first makes a copy of the shared material
		// (or a new material when there is none), so changing it changes this renderer only.
		public Material material {
			get {
				if (ReferenceEquals(m_Material, null)) {
					m_Material = new Material();
					m_Material.m_InstanceOwner = this;
				} else if (!ReferenceEquals(m_Material.m_InstanceOwner, this)) {
					Material copy = new Material(m_Material);
					copy.name = m_Material.name + " (Instance)";
					copy.m_InstanceOwner = this;
					m_Material = copy;
				}
				return m_Material;
			}
			set { m_Material = value; }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = new Color(1f, 1f, 1f, 1f);

		public Sprite sprite {
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Color color {
			get { return m_Color; }
			set { m_Color = value; }
		}
	}

	public class TrailRenderer : Renderer {
		[SerializeField] float m_Time = 5f;

		public float time {
			get { return m_Time; }
			set { m_Time = value; }
		}
	}

	public class TextMesh : Component {
		[SerializeField] string m_Text = "";
		[SerializeField] Color m_Color = new Color(1f, 1f, 1f, 1f);

		public string text {
			get { return m_Text; }
			set { m_Text = value; }
		}

		public Color color {
			get { return m_Color; }
			set { m_Color = value; }
		}
	}

	// GUIText (removed from later Unity versions; the game still uses it).
	public class GUIText : Behaviour {
		[SerializeField] string m_Text = "";

		public string text {
			get { return m_Text; }
			set { m_Text = value; }
		}
	}
}
