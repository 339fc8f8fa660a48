/*
 * Animates a hint. With drap set, it tweens the object from its start position by x units and
 * back, forever; hoz puts that offset on y instead of x. Without drap, Update pulses the scale
 * between 1 and 1.15.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class HelpControl : UnityEngine.MonoBehaviour
{

	private int direction;

	public bool drap;

	public bool hoz;

	public float x;

	private UnityEngine.Vector3 save;

	private UnityEngine.Vector3 end;

	protected void Start()
	{
		this.direction = 1;
		this.save = this.transform.position;
		this.end = this.save;
		if (this.hoz)
		{
			this.end.y += this.x;
		}
		else
		{
			this.end.x += this.x;
		}
		if (this.drap)
		{
			this.HelpDrap();
		}
	}

	protected void Update()
	{
		if (!this.drap)
		{
			UnityEngine.Vector3 localScale = this.transform.localScale;
			if (localScale.y >= 1.15f)
			{
				this.direction = -1;
			}
			if (localScale.y <= 1f)
			{
				this.direction = 1;
			}
			// Scale changes by one third of a unit per second, so going from 1 to 1.15 takes about
			// 0.45 s. The direction flips once a bound is reached or passed.
			localScale.y += this.direction * UnityEngine.Time.deltaTime / 3f;
			localScale.x += this.direction * UnityEngine.Time.deltaTime / 3f;
			this.transform.localScale = localScale;
		}
	}

	private void HelpDrap()
	{
		TweenParms tweenParms = new TweenParms().Prop("position", this.end).Ease(EaseType.Linear).Loops(2, LoopType.Yoyo);
		// Each call runs out and back over 0.75 s per leg, then calls itself again when it
		// completes.
		HOTween.To(this.transform, 0.75f, tweenParms).ApplyCallback(CallbackType.OnComplete, new TweenDelegate.TweenCallback(this.HelpDrap));
	}
}
