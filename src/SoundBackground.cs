/*
 * Background music that survives scene loads and follows the Sound preference. Start plays source
 * if sound is on. Update then plays or pauses the object's own AudioSource whenever the preference
 * changes, and checkPlay makes it act once per change.
 */
using System;
using UnityEngine;

public class SoundBackground : UnityEngine.MonoBehaviour
{

	public UnityEngine.AudioSource source;

	private bool checkPlay;

	protected void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	protected void Start()
	{
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0)
		{
			this.source.Play();
		}
	}

	protected void Update()
	{
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0 && !this.checkPlay)
		{
			if (base.audio != null)
			{
				base.audio.Play();
			}
			this.checkPlay = true;
		}
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 1 && this.checkPlay)
		{
			if (base.audio != null)
			{
				base.audio.Pause();
			}
			this.checkPlay = false;
		}
	}
}
