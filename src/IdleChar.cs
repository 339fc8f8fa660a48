/// <summary>
/// Runs a blink loop by showing and hiding the mi object. Start hides mi, and Invoke then chains
/// Nham, Mo1 and Mo so mi flashes in bursts. With checkSpa on, a trigger from any tag in listTag
/// calls NhamMat. NhamMat keeps mi shown for 5 s, then Binhthuong restarts the loop. checkTrigger
/// blocks new triggers until then.
/// </summary>
public class IdleChar : UnityEngine.MonoBehaviour
{

	public UnityEngine.GameObject mi;

	public float delayTime;

	private int dem;

	public bool checkSpa;

	public string[] listTag;

	private bool checkTrigger;

	protected void Start()
	{
		this.Mo(this.delayTime);
	}

	protected void Update()
	{
	}

	private void OnTriggerEnter2D(UnityEngine.Collider2D other)
	{
		if (!this.checkSpa)
		{
			return;
		}
		if (this.checkTrigger)
		{
			return;
		}
		for (int i = 0; i < this.listTag.Length; i++)
		{
			if (other.gameObject.tag == this.listTag[i])
			{
				this.NhamMat();
				break;
			}
		}
	}

	private void Nham()
	{
		this.dem++;
		this.mi.SetActive(true);
		// Three quick 0.2s blinks; the fourth call opens the eyes at once and waits delayTime
		// before the next set.
		if (this.dem == 4)
		{
			this.dem = 0;
			this.Mo(this.delayTime);
		}
		else if (this.dem < 4)
		{
			base.Invoke("Mo1", 0.2f);
		}
	}

	private void Mo(float time)
	{
		this.mi.SetActive(false);
		base.Invoke("Nham", time);
	}

	private void Mo1()
	{
		this.mi.SetActive(false);
		base.Invoke("Nham", 0.2f);
	}

	public void NhamMat()
	{
		this.checkTrigger = true;
		// Setting dem to 4 halts the running loop. A pending Mo1 may still hide mi once, but the
		// next Nham raises dem to 5, which matches neither branch, so nothing more is scheduled.
		this.dem = 4;
		this.mi.SetActive(true);
		base.Invoke("Binhthuong", 5f);
	}

	public void Binhthuong()
	{
		this.checkTrigger = false;
		this.dem = 0;
		this.mi.SetActive(false);
		this.Mo(this.delayTime);
	}
}
