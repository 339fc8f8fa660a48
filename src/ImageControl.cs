/*
 * A sprite object whose reaction to a collision is chosen in data. When a collider tagged checktag
 * enters, it records that object and sends mess to its own components. Any of the parameterless
 * methods here can then be the reaction: alpha fades, show or hide, sound, particles, animation,
 * falling or a scene load. Sound plays only while the Sound preference is 0. The fade in Update is
 * driven by checkShowToHidden and check, which ShowToHidden or NuocSang start.
 */
using System;
using UnityEngine;

public class ImageControl : UnityEngine.MonoBehaviour
{

	public UnityEngine.GameObject duplicate;

	public UnityEngine.GameObject shadow;

	public string checktag;

	public string mess;

	/// <summary>
	/// The last checktag object to enter. Dinh needs it set first; ShowSub reads it when present.
	/// </summary>
	private UnityEngine.GameObject obTrigger;

	private bool checkShowToHidden;

	/// <summary>
	/// Set once alpha reaches 1 and never cleared here, so a second fade skips the rise and only
	/// fades out.
	/// </summary>
	private bool check;

	public AudioSource source;

	public UnityEngine.Material[] mater;

	public UnityEngine.GameObject effect;

	protected void Start()
	{
	}

	protected void Update()
	{
		if (this.checkShowToHidden)
		{
			UnityEngine.Color color = base.GetComponent<SpriteRenderer>().color;
			// Alpha rises at 0.5 per second. Once it reaches 1, the net change is -0.5 per second
			// (0.5·dt added, dt taken away). From 0 that is about 2 s up and 2 s down, after which
			// duplicate is shown.
			color.a += UnityEngine.Time.deltaTime * 0.5f;
			if (color.a >= 1f)
			{
				this.check = true;
			}
			if (this.check)
			{
				color.a -= UnityEngine.Time.deltaTime;
			}
			base.GetComponent<SpriteRenderer>().color = color;
			if (color.a <= 0f)
			{
				this.checkShowToHidden = false;
				if (this.duplicate != null)
				{
					this.duplicate.SetActive(true);
				}
			}
		}
	}

	public void Show(UnityEngine.Sprite sprite)
	{
		// Only swaps duplicate's sprite and shows shadow; duplicate itself is not activated here.
		this.duplicate.GetComponent<SpriteRenderer>().sprite = sprite;
		this.shadow.SetActive(true);
	}

	private void Show2()
	{
		base.renderer.enabled = true;
	}

	private void Show1()
	{
		UnityEngine.Color color = base.GetComponent<SpriteRenderer>().color;
		// Alpha rises in fixed steps. Show1 goes from 0 to full in two calls; Show3 needs three (3
		// × 0.33 = 0.99).
		color.a += 0.5f;
		base.GetComponent<SpriteRenderer>().color = color;
	}

	private void Show3()
	{
		UnityEngine.Color color = base.GetComponent<SpriteRenderer>().color;
		color.a += 0.33f;
		base.GetComponent<SpriteRenderer>().color = color;
	}

	private void OnTriggerEnter2D(UnityEngine.Collider2D other)
	{
		if (other.gameObject.tag == this.checktag)
		{
			this.obTrigger = other.gameObject;
			// SendMessage runs the method named by mess on every component of this object. With
			// DontRequireReceiver, an unknown name does nothing.
			base.SendMessage(this.mess, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void Hidden()
	{
		UnityEngine.Color color = base.GetComponent<SpriteRenderer>().color;
		// Lowers alpha by 0.5 but, unlike Hidden2, Hidden3 and Hidden4, never deactivates the
		// object.
		color.a -= 0.5f;
		base.GetComponent<SpriteRenderer>().color = color;
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0 && this.source != null)
		{
			this.source.Play();
		}
	}

	private void Hidden2()
	{
		UnityEngine.Color color = base.GetComponent<SpriteRenderer>().color;
		color.a -= 0.2f;
		base.GetComponent<SpriteRenderer>().color = color;
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0 && this.source != null)
		{
			this.source.Play();
		}
		// Hidden2 takes 5 calls from full alpha to deactivate, Hidden4 takes 10, and Hidden3 takes
		// 2; five steps of 0.2 leave a float remainder just above 0.
		if (color.a <= 0.0001f)
		{
			base.gameObject.SetActive(false);
		}
	}

	private void Hidden4()
	{
		UnityEngine.Color color = base.GetComponent<SpriteRenderer>().color;
		color.a -= 0.1f;
		base.GetComponent<SpriteRenderer>().color = color;
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0 && this.source != null)
		{
			this.source.Play();
		}
		if (color.a <= 0f)
		{
			base.gameObject.SetActive(false);
		}
	}

	private void Hidden3()
	{
		UnityEngine.Color color = base.GetComponent<SpriteRenderer>().color;
		color.a -= 0.5f;
		base.GetComponent<SpriteRenderer>().color = color;
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0 && this.source != null)
		{
			this.source.Play();
		}
		if (color.a <= 0f)
		{
			base.gameObject.SetActive(false);
		}
	}

	private void Dinh()
	{
		// Reparents to the trigger object so this object moves with it.
		base.transform.parent = this.obTrigger.transform;
	}

	private void ShowToHidden()
	{
		this.checkShowToHidden = true;
	}

	private void RunAni()
	{
		// The collider goes off first, so no further entry sends another message while the
		// animation plays.
		base.collider2D.enabled = false;
		base.GetComponent<Animator>().SetInteger("state", 1);
	}

	private void EndAni()
	{
		// Resets the saved scene to 1. Once MyAdsManager reports at least 4 ads shown, it loads
		// Man1 directly; otherwise it goes through the Loading scene, whose NextScene reads the
		// same key.
		UnityEngine.PlayerPrefs.SetInt("Scene", 1);
		if (MyAdsManager.GetNumAdsShow() >= 4)
		{
			UnityEngine.Application.LoadLevel("Man" + UnityEngine.PlayerPrefs.GetInt("Scene", 1));
		}
		else
		{
			UnityEngine.Application.LoadLevel("Loading");
		}
	}

	private void GotGiay()
	{
		UnityEngine.Vector3 eulerAngles = base.transform.rotation.eulerAngles;
		eulerAngles.z += 3f;
		base.transform.rotation = UnityEngine.Quaternion.Euler(eulerAngles);
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0 && this.source != null)
		{
			this.source.Play();
		}
	}

	private void ShowNow()
	{
		base.renderer.enabled = true;
	}

	private void HiddenNow()
	{
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0 && this.source != null)
		{
			this.source.Play();
		}
		if (this.effect != null)
		{
			UnityEngine.Object.Instantiate(this.effect, base.transform.position, UnityEngine.Quaternion.identity);
		}
		base.renderer.enabled = false;
	}

	private void ShowSub()
	{
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0 && this.source != null)
		{
			this.source.Play();
		}
		base.transform.GetChild(0).gameObject.SetActive(true);
		if (this.obTrigger != null && this.obTrigger.GetComponent<ItemControll>() != null)
		{
			// The particle material is picked by the trigger's ItemControll index, so that index
			// must be within mater. Child 0 must carry a particle system.
			base.transform.GetChild(0).gameObject.particleSystem.renderer.material = this.mater[this.obTrigger.GetComponent<ItemControll>().index];
		}
	}

	private void HiddenSub()
	{
		base.transform.GetChild(0).gameObject.SetActive(false);
	}

	private void RunAnim()
	{
		base.GetComponent<Animator>().SetInteger("state", 1);
	}

	private void SetAniDefault()
	{
		base.GetComponent<Animator>().SetInteger("state", 0);
	}

	private void RungLong()
	{
		base.collider2D.enabled = false;
		// The object falls at half gravity with its collider off, and Des destroys it 1 s later.
		base.rigidbody2D.gravityScale = 0.5f;
		base.Invoke("Des", 1f);
	}

	private void Des()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void PlaySource()
	{
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0)
		{
			this.source.Play();
		}
	}

	private void StopSource()
	{
		if (this.effect != null)
		{
			UnityEngine.Object.Instantiate(this.effect, base.transform.position, UnityEngine.Quaternion.identity);
		}
		if (UnityEngine.PlayerPrefs.GetInt("Sound") == 0)
		{
			this.source.Stop();
		}
	}

	private void NuocSang()
	{
		// Starts the same fade as ShowToHidden.
		this.checkShowToHidden = true;
	}
}
