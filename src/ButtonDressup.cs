/*
 * Dress-up button that dispatches a click to the method named by curentState. CreatePre disables
 * the button, hides obHelp and spawns preItem. After level seconds it passes the help hint to
 * obNext, activating obNext first if it is inactive. IsHelp re-enables the button and shows its
 * help marker again.
 */
using UnityEngine;

public class ButtonDressup : MonoBehaviour {
	public enum State{
		Show,
		CreatePre,
		Multi
	}
	public State curentState = State.CreatePre;
	public GameObject preItem;
	public GameObject obHelp;
	private bool check = false;
	private int dem = 0;
	public int level;
	public GameObject obNext;
	public bool noScale;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseEnter(){
		if(!noScale)
			transform.localScale = new Vector3(1.2f,1.2f,1f);
	}
	void OnMouseExit(){
		transform.localScale = new Vector3(1f,1f,1f);
	}
	void OnMouseUpAsButton(){
		SendMessage(curentState.ToString(),SendMessageOptions.DontRequireReceiver);
	}

	void Enable(){
		transform.parent.GetComponent<UseSubGameobject>().EnableBoxAll();
	}

	void CreatePre(){
		collider2D.enabled = false;
		if(obHelp!=null){
			obHelp.SetActive(false);
		}
		Instantiate(preItem);
		// level is used here as a delay in seconds.
		Invoke("NextHelp",level);
	}
	void NextHelp(){
		if(obNext!=null){
			if(obNext.activeSelf){
				obNext.SendMessage("IsHelp",SendMessageOptions.DontRequireReceiver);
			}else{
				obNext.SetActive(true);
			}
		}
	}
	void Show(){
		preItem.SetActive(true);
		obHelp.SetActive(false);
		collider2D.enabled = false;

	}
	void Colldown(){
		check =false;
	}
	void IsHelp(){
		obHelp.SetActive(true);
		collider2D.enabled = true;
	}
}
