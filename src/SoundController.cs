/*
 * A sound toggle button. Start shows on or off to match the Sound preference, where 0 means on,
 * which is also the value when the key is unset. Each click flips the preference and the sprite.
 * Playback is left to components that read the preference, such as SoundBackground.
 */
using UnityEngine;

public class SoundController : UnityEngine.MonoBehaviour
{

	public UnityEngine.Sprite on;

	public UnityEngine.Sprite off;

	protected void Start()
	{
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0)
		{
			base.GetComponent<SpriteRenderer>().sprite = this.on;
		}
		else
		{
			base.GetComponent<SpriteRenderer>().sprite = this.off;
		}
	}

	protected void Update()
	{
	}

	private void OnMouseUpAsButton()
	{
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 1)
		{
			base.GetComponent<SpriteRenderer>().sprite = this.on;
			UnityEngine.PlayerPrefs.SetInt("Sound", 0);
		}
		else
		{
			base.GetComponent<SpriteRenderer>().sprite = this.off;
			UnityEngine.PlayerPrefs.SetInt("Sound", 1);
		}
	}
}
