/*
 * Drag-and-drop item that follows the pointer while held and snaps back to savePos on release.
 * Touching an object tagged checkTag sets the animator's state to 1, ends the drag and plays the
 * sound. SetDefault sets the state back to 0 and resumes dragging. Des removes the item.
 */
using UnityEngine;

public class DrapAni : MonoBehaviour {
	public string checkTag;
	public GameObject effect;
	public GameObject obNext;
	private bool checkDrap = false;
	private Vector3 savePos;
	private float checkTime;
	private Animator ani;
	public AudioSource source;
	public Collider2D col1;
	public Collider2D col2;
	// Use this for initialization
	void Start () {
		savePos = transform.position;
		ani = GetComponent<Animator>();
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
	}
	void OnMouseExit(){
		transform.localScale = new Vector3(1f,1f,1f);
	}
	void OnMouseDown(){
		// col1 and col2 swap while the item is held, so a different collider is active during the
		// drag.
		checkDrap = true;
		col1.enabled = false;
		col2.enabled = true;
	}
	void OnMouseUp(){
		col2.enabled = false;
		col1.enabled = true;
		// A trigger hit has already ended the drag, so the item stays where it landed instead of
		// returning to savePos.
		if(!checkDrap){
			return;
		}
		checkDrap = false;
		transform.position = savePos;
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == checkTag){
			ani.SetInteger("state",1);
			checkDrap = false;
			if(PlayerPrefs.GetInt("Sound")==0){
				source.Play();
			}
		}
	}
	void SetDefault(){
		ani.SetInteger("state",0);
		checkDrap = true;
	}
	void Des(){
		Destroy(gameObject);
	}
	public void SavePosition(){
		savePos = transform.position;
	}

	void PlaySource(){
		if(PlayerPrefs.GetInt("Sound")==0 && source != null){
			source.Play();
		}
	}
}
