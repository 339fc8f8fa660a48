/// <summary>
/// Plays source only while the Sound preference is 0, in two Update modes. playOnActive plays it
/// again each time a clip length has passed; isNowPlay plays it once after time seconds. Play and
/// Stop are manual calls with the same check.
/// </summary>
public class PlaySoundController : UnityEngine.MonoBehaviour
{

	public UnityEngine.AudioSource source;

	public bool isNowPlay;

	public bool playOnActive;

	private bool play;

	public float time;

	private float sec;

	protected void Start()
	{
	}

	protected void Update()
	{
		if (this.playOnActive)
		{
			if (!this.play)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0 && this.source != null)
				{
					this.source.Play();
				}
				this.play = true;
			}
			if (this.play)
			{
				// Both modes add to the same sec timer, so with both on it advances twice per
				// frame and each mode fires early.
				this.sec += UnityEngine.Time.deltaTime;
				if (this.sec >= this.source.clip.length)
				{
					this.sec = 0f;
					this.play = false;
				}
			}
		}
		if (this.isNowPlay)
		{
			this.sec += UnityEngine.Time.deltaTime;
			if (this.sec >= this.time)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0)
				{
					this.source.Play();
				}
				this.isNowPlay = false;
			}
		}
	}

	public void Play()
	{
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0)
		{
			this.source.Play();
		}
	}

	public void Stop()
	{
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0)
		{
			this.source.Stop();
		}
	}
}
