/*
 * On mouse hover, spawns the optional eff prefab at the object's position and shrinks the object
 * to 0.8 scale. Leaving restores scale 1; spawned copies are not tracked here.
 */
using System;

public class EffectClick : UnityEngine.MonoBehaviour
{

	public UnityEngine.GameObject eff;

	protected void Start()
	{
	}

	protected void Update()
	{
	}

	private void OnMouseEnter()
	{
		if (this.eff != null)
		{
			UnityEngine.Object.Instantiate(this.eff, this.transform.position, UnityEngine.Quaternion.identity);
		}
		this.transform.localScale = new UnityEngine.Vector3(0.8f, 0.8f, 0.8f);
	}

	private void OnMouseExit()
	{
		this.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
	}
}
