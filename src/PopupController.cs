/*
 * Shows a popup for the length of source's clip, timed from Start. It then reveals nen if set and
 * shrinks to zero scale over 1 s. Des deactivates the popup; for an end-game popup it first hides
 * the banner and loads Home.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class PopupController : UnityEngine.MonoBehaviour
{

	public UnityEngine.AudioSource source;

	public UnityEngine.GameObject nen;

	public bool endgame;

	protected void Start()
	{
		base.Invoke("Deactive", this.source.clip.length);
	}

	protected void Update()
	{
	}

	private void Deactive()
	{
		if (this.nen != null)
		{
			this.nen.SetActive(true);
		}
		TweenParms tweenParms = new TweenParms().Prop("localScale", UnityEngine.Vector3.zero).Ease(EaseType.Linear);
		HOTween.To(this.transform, 1f, tweenParms).ApplyCallback(CallbackType.OnComplete, new TweenDelegate.TweenCallback(this.Des));
	}

	private void Des()
	{
		if (this.endgame)
		{
			MyAdsManager.HideBanner();
			UnityEngine.Application.LoadLevel("Home");
		}
		base.gameObject.SetActive(false);
	}
}
