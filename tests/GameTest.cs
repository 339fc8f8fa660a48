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

	// Brings item onto target for a frame, then takes it away again.
	protected static void Touch(GameObject item, GameObject target) {
		Vector3 home = item.transform.position;
		item.transform.position = target.transform.position;
		Play.Frames(0.02f);
		item.transform.position = home;
		Play.Frames(0.02f);
	}

	protected static Collider2D Box(GameObject g) {
		return g.GetComponent<Collider2D>();
	}

	protected static GameObject Tagged(string name, string tag, float x, float y) {
		GameObject g = Play.Button(name, x, y);
		g.tag = tag;
		return g;
	}
}
