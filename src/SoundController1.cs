/*
 * The same toggle as SoundController, but it also sets the global AudioListener volume to 1 or 0.
 * Muting therefore silences every source at once, including ones that never check the preference.
 * Start applies the saved volume again in each scene.
 */
using UnityEngine;

public class SoundController1 : UnityEngine.MonoBehaviour
{

	public UnityEngine.Sprite on;

	public UnityEngine.Sprite off;

	protected void Start()
	{
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0)
		{
			base.GetComponent<SpriteRenderer>().sprite = this.on;
			UnityEngine.AudioListener.volume = 1f;
		}
		else
		{
			base.GetComponent<SpriteRenderer>().sprite = this.off;
			UnityEngine.AudioListener.volume = 0f;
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
			UnityEngine.AudioListener.volume = 1f;
		}
		else
		{
			base.GetComponent<SpriteRenderer>().sprite = this.off;
			UnityEngine.PlayerPrefs.SetInt("Sound", 1);
			UnityEngine.AudioListener.volume = 0f;
		}
	}
}
