/*
 * Plays a one-shot HOTween move on the object delayTime seconds after it is enabled. On the first
 * Update, Move is scheduled. OnDisable puts the object back at the local position saved in Start
 * and clears the flag, so the next enable replays the move from the same place. EndMove passes a
 * SavePosition message to other components on the object.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class EffectBegin : UnityEngine.MonoBehaviour
{

	private bool check;

	public float delayTime;

	private UnityEngine.Vector3 savePos;

	public bool dialog;

	public float kinematic;

	protected void Start()
	{
		this.savePos = this.transform.localPosition;
	}

	protected void Update()
	{
		if (!this.check)
		{
			this.check = true;
			// Invoke looks Move up by name, so renaming Move stops the effect without a compile
			// error.
			base.Invoke("Move", this.delayTime);
		}
	}

	protected void OnDisable()
	{
		this.transform.localPosition = this.savePos;
		this.check = false;
	}

	private void Move()
	{
		UnityEngine.Vector3 localPosition = this.transform.localPosition;
		// A nonzero kinematic wins over dialog: a quick 0.1s nudge by that many units on x, with
		// no return.
		if (this.kinematic != 0f)
		{
			localPosition.x += this.kinematic;
			TweenParms tweenParms = new TweenParms().Prop("localPosition", localPosition).Ease(EaseType.EaseOutSine);
			HOTween.To(this.transform, 0.1f, tweenParms);
		}
		else if (this.dialog)
		{
			// Dialog mode mirrors x around the parent's origin and comes back: with Yoyo and two
			// loops of 1s each, x = 2 goes to -2 and then returns to 2.
			localPosition.x *= -1f;
			TweenParms tweenParms = new TweenParms().Prop("localPosition", localPosition).Ease(EaseType.EaseInOutQuint).Loops(2, LoopType.Yoyo);
			HOTween.To(this.transform, 1f, tweenParms);
		}
		else
		{
			localPosition.y *= -1f;
			TweenParms tweenParms = new TweenParms().Prop("localPosition", localPosition).Ease(EaseType.EaseInOutQuint).Loops(2, LoopType.Yoyo);
			HOTween.To(this.transform, 1f, tweenParms);
		}
	}

	private void EndMove()
	{
		base.gameObject.SendMessage("SavePosition", UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
}
