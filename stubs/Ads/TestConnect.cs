// Stand-in for the ad app's connection check: not connected unless the start or a test sets it.
public class TestConnect : UnityEngine.MonoBehaviour {
	public bool Connected;
}
