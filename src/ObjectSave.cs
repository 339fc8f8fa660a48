/*
 * Keeps an object alive across scene loads and sticks it to the object tagged checkTag on every
 * frame. It either becomes a child at the local origin with unit scale, or copies that object's
 * world position and local scale. A nonzero order also sets sorting layer layer, with children
 * drawn one order above.
 */
using System;

public class ObjectSave : UnityEngine.MonoBehaviour
{

	public string checkTag;

	public int layer;

	public int order;

	public bool setParent;

	protected void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	protected void Update()
	{
		if (UnityEngine.Application.loadedLevelName == "Home")
		{
			// Destroy takes effect at the end of the frame, so the rest of this Update still runs
			// once.
			UnityEngine.Object.Destroy(base.gameObject);
		}
		if (UnityEngine.GameObject.FindGameObjectWithTag(this.checkTag) == null)
		{
			return;
		}
		UnityEngine.GameObject target = UnityEngine.GameObject.FindGameObjectWithTag(this.checkTag);
		if (this.setParent)
		{
			this.transform.parent = target.transform;
			this.transform.localPosition = UnityEngine.Vector3.zero;
			this.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
		}
		else
		{
			this.transform.position = target.transform.position;
			this.transform.localScale = target.transform.localScale;
		}
		if (this.order == 0)
		{
			return;
		}
		for (int i = 0; i < this.transform.childCount; i++)
		{
			this.transform.GetChild(i).gameObject.renderer.sortingLayerID = this.layer;
			this.transform.GetChild(i).gameObject.renderer.sortingOrder = this.order + 1;
		}
		base.renderer.sortingLayerID = this.layer;
		base.renderer.sortingOrder = this.order;
	}
}
