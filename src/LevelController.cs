/*
 * Unlocks a level button. If the saved Level, default 1, is at least level, it enables the
 * collider and calls Show(1) on number's UseImageControl.
 */
using UnityEngine;

public class LevelController : UnityEngine.MonoBehaviour
{

	public int level;

	public UnityEngine.GameObject number;

	public int moc;

	private bool status;

	private Animator ani;

	private float sec;

	protected void Start()
	{
		if (PlayerPrefs.GetInt("Level", 1) >= this.level)
		{
			base.collider2D.enabled = true;
			this.number.GetComponent<UseImageControl>().Show(1);
		}
	}

	protected void Update()
	{
	}
}
