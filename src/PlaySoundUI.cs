/// <summary>
/// Plays source on each mouse press on this object's collider, only when the Sound preference is 0.
/// </summary>
public class PlaySoundUI : UnityEngine.MonoBehaviour
{

	public UnityEngine.AudioSource source;

	protected void Start()
	{
	}

	protected void Update()
	{
	}

	private void OnMouseDown()
	{
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0)
		{
			this.source.Play();
		}
	}
}
