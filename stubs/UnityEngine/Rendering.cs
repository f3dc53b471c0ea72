// Stand-in for the Unity engine's camera, sprites, canvases and 2D colliders: data and bounds only, no drawing and no physics forces.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				GameObject go = Engine.all.Find(g => g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() != null);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>What an orthographic camera sees at 16:9.</summary>
		internal Bounds view { get { return new Bounds(transform.position, new Vector3(orthographicSize * 2f * 16f / 9f, orthographicSize * 2f, 0f)); } }
	}

	/// <summary>A blank placeholder with a size in world units.</summary>
	public class Sprite : Object {
		internal readonly Vector2 size;
		public Sprite(string name, Vector2 size) { this.name = name; this.size = size; }
	}

	public class Texture2D : Object {
		private readonly Color[] pixels;
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		/// <summary>Uploads to the graphics card in Unity; nothing is drawn here.</summary>
		public void Apply() { }
	}

	public class Material : Object {
		private readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
		public void SetTexture(string name, Texture2D value) { textures[name] = value; }
		public Texture2D GetTexture(string name) { Texture2D t; textures.TryGetValue(name, out t); return t; }
	}

	public class SpriteRenderer : Component {
		private Material ownMaterial;
		public Sprite sprite;
		public int sortingOrder;
		public string sortingLayerName = "Default";

		/// <summary>This renderer's own material, made at the first use.</summary>
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }

		/// <summary>The sprite's size times the scale, around the position.</summary>
		public Bounds bounds {
			get {
				Vector3 scale = transform.lossyScale;
				Vector2 size = sprite == null ? Vector2.zero : sprite.size;
				return new Bounds(transform.position, new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y), 0f));
			}
		}

		/// <summary>Whether the bounds overlap the main camera's view.</summary>
		public bool isVisible { get { return gameObject.activeInHierarchy && Camera.main != null && bounds.overlaps(Camera.main.view); } }
	}

	public static class Gizmos {
		public static Color color { get; set; }
		/// <summary>Editor drawing; nothing is drawn here.</summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public enum RenderMode {
		ScreenSpaceOverlay,
		ScreenSpaceCamera,
		WorldSpace,
	}

	public class Canvas : Behaviour {
		public RenderMode renderMode;
		public Camera worldCamera;
	}

	public class CanvasGroup : Component {
		private float value = 1f;
		/// <summary>Kept within 0 and 1.</summary>
		public float alpha { get { return value; } set { this.value = Mathf.Clamp01(value); } }
	}

	public class Rigidbody2D : Component {
		public bool isKinematic;
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 offset;
		public Vector2 size = new Vector2(1f, 1f);

		/// <summary>Position plus offset, size times scale, in world units.</summary>
		internal Bounds box {
			get {
				Vector3 scale = transform.lossyScale;
				Vector3 p = transform.position;
				return new Bounds(new Vector3(p.x + offset.x * scale.x, p.y + offset.y * scale.y, 0f), new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y), 0f));
			}
		}
	}
}
