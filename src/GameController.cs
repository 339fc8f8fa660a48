/// <summary>
/// Holds one static flag, checkBox, which every instance shares; the per-frame hooks do nothing.
/// </summary>
public class GameController : UnityEngine.MonoBehaviour
{

	public static bool checkBox;

	protected void Start()
	{
	}

	protected void Update()
	{
	}
}
