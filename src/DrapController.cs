/*
 * Draggable tool that follows the pointer while held and returns to savePos on release, showing
 * obHelpTarget as a hint meanwhile. Touching an object tagged checkTag sends mess to this object,
 * naming a handler such as ShowTrigger or FadeTrigger. Those handlers count hits in the static
 * coutTrigger. When the count is reached, the target's image is set or the help hint moves to
 * obNext. MoveToSave tweens the tool back and then calls NextHelp.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;
public class DrapController : MonoBehaviour {
	/// <summary>
	/// Static, so the hit count is shared by all instances and persists across scene loads until a
	/// handler reaches its target and clears it.
	/// </summary>
	public static int coutTrigger;
	public GameObject obHelp;
	private bool checkTringger;
	public string mess;
	private GameObject obTringger;
	public string checkTag;
	private bool checkDrap = false;
	private Vector3 savePos;
	public GameObject obHelpTarget;
	public GameObject effect;
	public GameObject obNext;
	public bool noScale;
	public GameObject obTT;
	public AudioSource source;
	public int index;
	public BoxCollider2D box1;
	public BoxCollider2D box2;
	// Use this for initialization
	void Start () {
		savePos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(checkDrap){
			Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mouse.z = transform.position.z;
			transform.position = mouse;
		}
	}

	void OnMouseEnter(){
		if(!noScale)
			transform.localScale = new Vector3(1.2f,1.2f,1f);
	}
	void OnMouseExit(){
		transform.localScale = new Vector3(1f,1f,1f);
	}
	void OnMouseDown(){
		checkDrap = true;
		// box2 replaces box1 as the active collider while the tool is dragged.
		box1.enabled = false;
		box2.enabled = true;
		if(obHelp!= null){
			obHelp.SetActive(false);
		}
		obHelpTarget.SetActive(true);
	}
	void OnMouseUp(){
		checkDrap = false;
		transform.position= savePos;
		obHelpTarget.SetActive(false);
		// A step that FadeTrigger finished during the drag keeps both colliders off.
		if(box2.enabled){
			box1.enabled = true;
			box2.enabled = false;
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == checkTag){
			checkTringger = true;
			obTringger = other.gameObject;
			gameObject.SendMessage(mess,SendMessageOptions.DontRequireReceiver);
		}
	}
	void ShowTrigger(){
		obHelpTarget.SetActive(false);
		// Uses obTringger from the latest OnTriggerEnter2D, so these handlers depend on a hit
		// having been recorded first.
		Instantiate(effect,obTringger.transform.position,Quaternion.identity);
		coutTrigger++;
		source.Play();
		// Completes on the third hit: the tool drops back, the target shows image index, and box1
		// becomes active again.
		if(coutTrigger == 3){
			coutTrigger = 0;
			checkDrap = false;
			transform.position = savePos;
			obTringger.GetComponent<UseImageControl>().Show(index);
			box1.enabled = true;
			box2.enabled = false;
		}
	}
	void FadeTrigger(){
		obHelpTarget.SetActive(false);
		Instantiate(effect,obTringger.transform.position,Quaternion.identity);
		coutTrigger++;
		// Here index is the required hit count, not an image index. With index 4, the fourth hit
		// calls NextHelp, resets the count and leaves both colliders off.
		if(coutTrigger == index){
			NextHelp();
			
			coutTrigger = 0;
			checkDrap = false;
			transform.position = savePos;
			box1.enabled = false;
			box2.enabled = false;
		}
	}
	void Des(){
		Destroy(gameObject);
	}
	public void IsHelp(){
		obHelp.SetActive(true);
		collider2D.enabled = true;
	}
	public void NextHelp(){
		if(obNext!=null){
			if(obNext.activeSelf){
				obNext.SendMessage("IsHelp",SendMessageOptions.DontRequireReceiver);
			}else{
				obNext.SetActive(true);
			}
		}
		if(effect!=null){
			Instantiate(effect,transform.position,Quaternion.identity);
		}
	}
	public void SavePosition(){
		savePos = transform.position;
	}

	void MoveToSave(){
		GetComponent<Animator>().SetInteger("state",0);
		TweenParms pa = new TweenParms().Prop("position",savePos).Ease(EaseType.Linear);
		// NextHelp runs only after the one-second slide back finishes; MoveToSave2 performs the
		// same slide without that callback.
		HOTween.To(transform,1f,pa)
			.ApplyCallback(CallbackType.OnComplete,new TweenDelegate.TweenCallback(NextHelp));
	}
	void MoveToSave2(){
		GetComponent<Animator>().SetInteger("state",0);
		TweenParms pa = new TweenParms().Prop("position",savePos).Ease(EaseType.Linear);
		HOTween.To(transform,1f,pa);
	}
	
	void MoveToSaveTT(){
		// Makes obTT slide back to its own saved position without triggering its NextHelp.
		obTT.SendMessage("MoveToSave2",SendMessageOptions.DontRequireReceiver);
	}
	void PlaySource(){
		if(PlayerPrefs.GetInt("Sound")==0 && source != null){
			source.Play();
		}
	}
}
