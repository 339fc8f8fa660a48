using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine with a camera, no saved settings and no ads shown.
public abstract class GameTest {
	protected GameTest() {
		Application.Reset();
		PlayerPrefs.DeleteAll();
		MyAdsManager.interstitialsShown = 0;
		MyAdsManager.bannerShown = true;
		DrapController.coutTrigger = 0;
		AudioListener.volume = 1;
		Play.Camera();
	}

	// A script on an object with a sprite and a collider, as the scenes hold them.
	protected static T Add<T>(string name, float x, float y) where T : Component, new() {
		return Play.Button(name, x, y).AddComponent<T>();
	}

	protected static GameObject Hidden(string name) {
		GameObject g = Play.Obj(name, 0, 9);
		g.SetActive(false);
		return g;
	}

	protected static GameObject Tagged(string name, string tag, float x, float y) {
		GameObject g = Play.Button(name, x, y);
		g.tag = tag;
		return g;
	}

	protected static void Click(Component c) { Play.Click(c.gameObject); }
	protected static void Send(Component c, string message) { c.SendMessage(message, SendMessageOptions.DontRequireReceiver); }
	protected static Collider2D Box(Component c) { return c.GetComponent<Collider2D>(); }
	protected static string Shown(Component c) { return c.GetComponent<SpriteRenderer>().sprite.name; }

	// Brings item onto target for a frame, then takes it away again.
	protected static void Touch(GameObject item, Component target) {
		Vector3 home = item.transform.position;
		item.transform.position = target.transform.position;
		Play.Frames(0.02f);
		item.transform.position = home;
		Play.Frames(0.02f);
	}
}
