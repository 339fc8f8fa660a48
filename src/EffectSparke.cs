/*
 * Bobs the object forever. Start sets a target 0.07 units below the start position. Each tween
 * goes there and back, two yoyo loops of time seconds each, then restarts itself through the
 * OnComplete callback.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class EffectSparke : UnityEngine.MonoBehaviour
{

	private UnityEngine.Vector3 pos;

	public float time;

	protected void Start()
	{
		this.pos = this.transform.localPosition;
		this.pos.y -= 0.07f;
		this.Move();
	}

	protected void Update()
	{
	}

	private void Move()
	{
		TweenParms tweenParms = new TweenParms().Prop("localPosition", this.pos).Ease(EaseType.Linear).Loops(2, LoopType.Yoyo);
		HOTween.To(this.transform, this.time, tweenParms).ApplyCallback(CallbackType.OnComplete, new TweenDelegate.TweenCallback(this.Move));
	}
}
