/// <summary>
/// Hides the banner ad while this object exists and shows it again on destroy. NextScene loads Man
/// plus the saved Scene number, default 1, for example Man1.
/// </summary>
public class Loading : UnityEngine.MonoBehaviour
{

	protected void Awake()
	{
		MyAdsManager.HideBanner();
	}

	protected void Start()
	{
	}

	protected void Update()
	{
	}

	private void ShowAd()
	{
		UnityEngine.MonoBehaviour.print(MyAdsManager.GetNumAdsShow());
		MyAdsManager.ShowInterStitial();
	}

	private void NextScene()
	{
		UnityEngine.Application.LoadLevel("Man" + UnityEngine.PlayerPrefs.GetInt("Scene", 1));
	}

	protected void OnDestroy()
	{
		MyAdsManager.ShowBanner();
	}
}
