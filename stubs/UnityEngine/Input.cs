// Stand-in for the Unity engine: the pointer, the keyboard, 2D colliders and triggers, and the
// camera that maps screen points to the world. The start and the tests press, move and release.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Input {
		public static Vector3 mousePosition;
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static GameObject over, held;

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static void PressKey(KeyCode key) { pressed.Add(key); }

		internal static void NextFrame() {
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}

		/// <summary>
		/// Unlike Unity, no OnMouseDrag or OnMouseOver is sent on later frames; messages go out
		/// only when a test presses, moves or releases.
		/// </summary>
		public static void Press(Vector3 screenPoint) {
			Move(screenPoint);
			held = over;
			if (held != null) held.Send("OnMouseDown");
		}

		public static void Move(Vector3 screenPoint) {
			mousePosition = screenPoint;
			GameObject hit = Hit();
			if (hit == over) return;
			if (over != null) over.Send("OnMouseExit");
			over = hit;
			if (hit != null) hit.Send("OnMouseEnter");
		}

		public static void Release(Vector3 screenPoint) {
			Move(screenPoint);
			GameObject g = held;
			held = null;
			if (g == null || !g.components.OfType<Collider2D>().Any(c => c.enabled)) return;
			g.Send("OnMouseUp");
			if (over == g) g.Send("OnMouseUpAsButton");
		}

		// The nearest active object whose enabled collider holds the pointer.
		static GameObject Hit() {
			Camera cam = Camera.main;
			if (cam == null) return null;
			Vector3 p = cam.ScreenToWorldPoint(mousePosition);
			return Collider2D.Live().Where(c => c.Contains(p)).OrderBy(c => c.transform.position.z)
				.Select(c => c.gameObject).FirstOrDefault();
		}

		internal static void Reset() {
			pressed.Clear();
			down.Clear();
			over = held = null;
			mousePosition = new Vector3(0, 0, 0);
		}
	}

	public class Collider2D : Behaviour {
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		internal virtual Vector2 Size { get { return new Vector2(1, 1); } }

		Vector3 Half {
			get {
				Vector3 s = transform.lossyScale;
				return new Vector3(Math.Abs(Size.x * s.x) / 2, Math.Abs(Size.y * s.y) / 2, 0);
			}
		}

		/// <summary>
		/// The box is axis-aligned at the object's position and ignores rotation, unlike Unity's
		/// colliders.
		/// </summary>
		internal bool Contains(Vector3 p) {
			Vector3 c = transform.position, h = Half;
			return Math.Abs(p.x - c.x) <= h.x && Math.Abs(p.y - c.y) <= h.y;
		}

		bool Overlaps(Collider2D other) {
			Vector3 d = transform.position - other.transform.position, h = Half + other.Half;
			return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y;
		}

		internal static List<Collider2D> Live() {
			return GameObject.all.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
		}

		// Each object gets OnTriggerEnter2D with the other's collider when two begin to overlap.
		internal static void CheckTriggers() {
			// Any two enabled colliders on different objects trigger here, unlike Unity, which
			// needs a trigger collider and a Rigidbody2D; no OnTriggerStay2D or OnTriggerExit2D is
			// sent.
			List<Collider2D> cs = Live();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
					if (cs[i].gameObject != cs[j].gameObject && cs[i].Overlaps(cs[j])) now.Add(Tuple.Create(cs[i], cs[j]));
			List<Tuple<Collider2D, Collider2D>> begun = now.Where(p => !touching.Contains(p)).ToList();
			touching = now;
			foreach (Tuple<Collider2D, Collider2D> p in begun) {
				p.Item1.gameObject.Send("OnTriggerEnter2D", p.Item2);
				p.Item2.gameObject.Send("OnTriggerEnter2D", p.Item1);
			}
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Size { get { return size; } }
	}

	public class Camera : Behaviour {
		// One fixed scale: an 800 x 480 screen, 48 pixels to a world unit, centred on the camera.
		const float pixelsPerUnit = 48, halfWidth = 400, halfHeight = 240;
		public float aspect = 5f / 3f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 1);
		public RenderTexture targetTexture;

		public static Camera main {
			get {
				return GameObject.all.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - halfWidth) / pixelsPerUnit, c.y + (position.y - halfHeight) / pixelsPerUnit, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) * pixelsPerUnit + halfWidth, (position.y - c.y) * pixelsPerUnit + halfHeight, position.z - c.z);
		}

		// The renderer is not rebuilt: the target is filled with the background colour.
		public void Render() {
			if (targetTexture == null) return;
			for (int i = 0; i < targetTexture.pixels.Length; i++) targetTexture.pixels[i] = backgroundColor;
		}
	}
}
