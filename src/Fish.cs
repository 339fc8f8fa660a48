/*
 * Swims the object back and forth forever. On the first Update after enabling, Swim tweens it to
 * its mirrored x at a random height. Each arrival runs Quay, which turns the object 180° about y
 * and starts the next swim.
 */
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class Fish : UnityEngine.MonoBehaviour
{

	public float y;

	private bool check;

	protected void Start()
	{
	}

	protected void Update()
	{
		if (!this.check)
		{
			this.check = true;
			this.Swim();
		}
	}

	private void Swim()
	{
		UnityEngine.Vector3 position = this.transform.position;
		position.x = -1f * position.x;
		// y is a half-range, so y = 2 picks a height in [-2, 2]. The random 3–8 s duration gives
		// each leg its own speed.
		position.y = UnityEngine.Random.Range(-1f * this.y, this.y);
		TweenParms tweenParms = new TweenParms().Prop("localPosition", position).Ease(EaseType.Linear);
		HOTween.To(this.transform, UnityEngine.Random.Range(3f, 8f), tweenParms).ApplyCallback(CallbackType.OnComplete, new TweenDelegate.TweenCallback(this.Quay));
	}

	private void Quay()
	{
		UnityEngine.Vector3 eulerAngles = this.transform.rotation.eulerAngles;
		eulerAngles.y += 180f;
		this.transform.rotation = UnityEngine.Quaternion.Euler(eulerAngles);
		this.Swim();
	}

	protected void OnDisable()
	{
		this.check = false;
	}
}
