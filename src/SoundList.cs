/*
 * PlayRandom plays a random clip from clips, only while sound is on and with a one-in-three
 * chance. Range(0, 3) returns 0, 1 or 2, and only 1 passes.
 */
using System;

public class SoundList : UnityEngine.MonoBehaviour
{

	public UnityEngine.AudioClip[] clips;

	private UnityEngine.AudioSource source;

	protected void Start()
	{
		this.source = base.GetComponent<UnityEngine.AudioSource>();
	}

	protected void Update()
	{
	}

	public void PlayRandom()
	{
		if (UnityEngine.PlayerPrefs.GetInt("Sound") != 0)
		{
			return;
		}
		if (UnityEngine.Random.Range(0, 3) != 1)
		{
			return;
		}
		this.source.clip = this.clips[UnityEngine.Random.Range(0, this.clips.Length)];
		this.source.loop = false;
		this.source.volume = 1f;
		this.source.Play();
	}
}
