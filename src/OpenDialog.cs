/*
 * On click, hides every object in close, shows dialogOpen and turns off its own collider for 1 s,
 * until EnableBox turns it back on. For an end button, the first click also looks up TestConnect
 * on LoadAdsApp. When it is connected, the click hides the banner, turns off the camera's
 * FullScreen banner and shows menu1 and menu2.
 */
using UnityEngine;

public class OpenDialog : UnityEngine.MonoBehaviour
{

	public UnityEngine.GameObject dialogOpen;

	public UnityEngine.GameObject[] close;

	public bool isEnd;

	public UnityEngine.GameObject menu1;

	public UnityEngine.GameObject menu2;
	private bool showEndOnce = true;

	private TestConnect Connect;

	protected void Start()
	{
	}

	protected void Update()
	{
	}

	private void OnMouseDown()
	{
		if (this.isEnd) {
			Debug.Log("aaa");
			if(this.showEndOnce)
				{
					this.showEndOnce = false;
				
			GameObject loadAds = GameObject.Find("LoadAdsApp");
			this.Connect = loadAds != null ? loadAds.GetComponent<TestConnect>() : null;
			if (this.Connect != null && this.Connect.Connected) {
				MyAdsManager.HideBanner();
				GameObject.Find("Main Camera").GetComponent<FullScreen>().EnableBanner = false;
				this.menu1.SetActive(true);
				this.menu2.SetActive(true);
			}
		}
			}
		for (int i = 0; i < this.close.Length; i++)
		{
			this.close[i].SetActive(false);
		}
		this.dialogOpen.SetActive(true);
		base.collider2D.enabled = false;
		base.Invoke("EnableBox", 1f);
	}

	private void EnableBox()
	{
		base.collider2D.enabled = true;
	}
}
