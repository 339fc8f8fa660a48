/*
 * Animates a talking mouth for as long as source's clip would last, timed from the first Update
 * rather than from playback. The sprite becomes mo from 0.3 s and returns to mim at 0.6 s, when
 * the cycle restarts. Once the clip length has passed, it ends on mo.
 */
using UnityEngine;

public class Learn : UnityEngine.MonoBehaviour
{

	public UnityEngine.Sprite mim;

	public UnityEngine.Sprite mo;

	public UnityEngine.AudioSource source;

	private float time;

	private float sec;

	protected void Start()
	{
	}

	protected void Update()
	{
		if (this.time < this.source.clip.length)
		{
			this.time += UnityEngine.Time.deltaTime;
			this.sec += UnityEngine.Time.deltaTime;
			if (this.sec >= 0.6f)
			{
				base.GetComponent<SpriteRenderer>().sprite = this.mim;
				this.sec = 0f;
			}
			else if (this.sec >= 0.3f)
			{
				base.GetComponent<SpriteRenderer>().sprite = this.mo;
			}
			if (this.time >= this.source.clip.length)
			{
				base.GetComponent<SpriteRenderer>().sprite = this.mo;
			}
		}
	}
}
