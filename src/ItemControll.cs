/*
 * One step in a chain of hints. Next sends NextHelp to the parent object, spawns effect at this
 * position and, when tagParent is set, moves under the object with that tag. NextHelp activates
 * nextHelp, or sends it IsHelp if it is already active. IsHelp turns its collider back on and
 * shows its obHelp.
 */
using System;

public class ItemControll : UnityEngine.MonoBehaviour
{

	public UnityEngine.GameObject nextHelp;

	public UnityEngine.GameObject obHelp;

	public UnityEngine.GameObject effect;

	public string tagParent;

	public int index;

	protected void Start()
	{
	}

	protected void Update()
	{
	}

	private void IsHelp()
	{
		base.collider2D.enabled = true;
		this.obHelp.SetActive(true);
	}

	private void NextHelp()
	{
		if (this.nextHelp.activeSelf)
		{
			this.nextHelp.SendMessage("IsHelp", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			this.nextHelp.SetActive(true);
		}
	}

	private void Next()
	{
		this.transform.parent.gameObject.SendMessage("NextHelp", UnityEngine.SendMessageOptions.DontRequireReceiver);
		this.ShowEffect();
		if (this.tagParent != string.Empty)
		{
			this.SetParent();
		}
	}

	private void Des()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void ShowEffect()
	{
		UnityEngine.Object.Instantiate(this.effect, base.transform.position, UnityEngine.Quaternion.identity);
	}

	private void SetParent()
	{
		this.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag(this.tagParent).transform;
	}
}
