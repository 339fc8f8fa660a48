/*
 * A character picker: a click saves this object's index as IndexChar and loads Man1. Index 0 picks
 * at once. Any other index first rotates three objects over 1 s: this one goes to one's spot, two
 * goes to this one's, and one goes to two's. The pick happens when this object arrives.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class MoveDCH : UnityEngine.MonoBehaviour
{

	public UnityEngine.Transform one;

	public UnityEngine.Transform two;

	private UnityEngine.Transform static1;

	private UnityEngine.Transform static2;

	private UnityEngine.Transform static3;

	public int index;

	protected void Start()
	{
		this.static1 = this.transform;
		this.static2 = this.one;
		this.static3 = this.two;
	}

	protected void Update()
	{
	}

	private void OnMouseUpAsButton()
	{
		if (this.index == 0)
		{
			this.CallPick();
		}
		else
		{
			// All three target positions are read now, before any tween moves, so the swap uses
			// positions from the moment of the click.
			TweenParms toOne = new TweenParms().Prop("position", this.static2.position).Ease(EaseType.Linear);
			HOTween.To(this.transform, 1f, toOne).ApplyCallback(CallbackType.OnComplete, new TweenDelegate.TweenCallback(this.CallPick));
			TweenParms toThis = new TweenParms().Prop("position", this.static1.position).Ease(EaseType.Linear);
			HOTween.To(this.two, 1f, toThis);
			TweenParms toTwo = new TweenParms().Prop("position", this.static3.position).Ease(EaseType.Linear);
			HOTween.To(this.one, 1f, toTwo);
		}
	}

	private void CallPick()
	{
		UnityEngine.PlayerPrefs.SetInt("IndexChar", this.index);
		UnityEngine.Application.LoadLevel("Man1");
	}
}
