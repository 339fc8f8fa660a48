// Stand-in for the ad services' full-screen banner switch on the Main Camera.
public class FullScreen : UnityEngine.MonoBehaviour {
	public bool EnableBanner = true;
}
