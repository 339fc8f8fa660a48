// What the start and the tests do in the engine's place: build objects as a scene would hold them,
// then press, drag and wait as a player would.
using UnityEngine;

public static class Play {
	public static GameObject Obj(string name, float x, float y) {
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	// An object with a sprite and a collider, as buttons, items and targets are.
	public static GameObject Button(string name, float x, float y) {
		GameObject g = Obj(name, x, y);
		g.AddComponent<SpriteRenderer>();
		g.AddComponent<BoxCollider2D>();
		return g;
	}

	// A blank sprite stands in for the art.
	public static Sprite Image(string name) {
		Sprite s = Sprite.Create(new Texture2D(1, 1, TextureFormat.ARGB32, false), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		s.name = name;
		return s;
	}

	public static Sprite[] Images(string name, int count) {
		var images = new Sprite[count];
		for (int i = 0; i < count; i++) images[i] = Image(name + i);
		return images;
	}

	// A silent clip of the given length stands in for the sound.
	public static AudioSource Sound(GameObject g, float length) {
		AudioSource s = g.AddComponent<AudioSource>();
		s.clip = new AudioClip { name = g.name + " clip", length = length };
		return s;
	}

	public static Camera Camera() {
		GameObject g = Obj("Main Camera", 0, 0);
		g.transform.position = new Vector3(0, 0, -20);
		g.tag = "MainCamera";
		return g.AddComponent<Camera>();
	}

	public static Vector3 Screen(GameObject g) {
		return UnityEngine.Camera.main.WorldToScreenPoint(g.transform.position);
	}

	public static void Click(GameObject g) {
		Vector3 at = Screen(g);
		Input.Press(at);
		Input.Release(at);
	}

	public static void Frames(float seconds) {
		for (int i = 0; i < (int)System.Math.Round(seconds / 0.02f); i++) Time.Step(0.02f);
	}

	// Drags item onto target and lets go there.
	public static void Drag(GameObject item, GameObject target) {
		Vector3 to = Screen(target);
		Input.Press(Screen(item));
		Frames(0.1f);
		Input.Move(to);
		Frames(0.1f);
		Input.Release(to);
		Frames(0.02f);
	}
}
