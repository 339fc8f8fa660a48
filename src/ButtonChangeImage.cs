/*
 * Clickable control that, on a completed click, sends the string in mess to every script on its
 * own object, so the scene picks which handler below runs. Most handlers drive a UseImageControl
 * or UseSubGameobject on obChange. They either show a fixed index taken from maxIndex or step a
 * private counter that wraps to zero at maxIndex. The set-style handlers switch the collider off
 * and EnableBox turns it back on one second later, so the button cannot be clicked again during
 * the effect. In multi mode, Update picks this button's own image from another object's id once
 * per enable, and OnDisable resets that latch.
 */
using UnityEngine;

public class ButtonChangeImage : MonoBehaviour {
	public GameObject obChange;
	public string mess;
	/// <summary>
	/// Shared by two paths: in multi mode it limits Update to one refresh per enable, and Active
	/// uses it as the current visibility of obChange.
	/// </summary>
	private bool checkActive = false;
	public int maxIndex;
	public int multiIndex;

	private int checkIndex = 0;

	public bool checkMulti = false;
	public GameObject obMulti;
	public int multilOb = 1;
	public GameObject effect;
	public Color cl;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs at most once until OnDisable clears checkActive. The shown index is the source id
		// integer-divided by a factor, so id 7 with multiIndex 3 shows image 2.
		if(checkMulti && !checkActive ){

			checkActive = true;
			if(obMulti == null){
				GetComponent<UseImageControl>().Show(obChange.GetComponent<UseImageControl>().id/multiIndex);
			}else{
				if(obMulti.GetComponent<UseImageControl>() != null){
					GetComponent<UseImageControl>().Show(obMulti.GetComponent<UseImageControl>().id/multilOb);
				}
				else{
					// When obMulti has no UseImageControl, the first entry of its UseSubGameobject
					// subs supplies the id instead.
					GetComponent<UseImageControl>().Show(obMulti.GetComponent<UseSubGameobject>().subs[0].GetComponent<UseImageControl>().id/multilOb);
				}
			}
		}
	}
	void OnMouseUp(){
	}

	void OnMouseDown(){
	}

	void OnDisable(){
		checkActive = false;
	}

	void OnMouseUpAsButton(){
		// DontRequireReceiver means a mess that names no method is ignored rather than raising an
		// error.
		SendMessage(mess,SendMessageOptions.DontRequireReceiver);
	
	}


	void SetImage(){
		if(effect!=null){
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		collider2D.enabled = false;

		obChange.GetComponent<UseImageControl>().Show(maxIndex);
		Invoke ("EnableBox",1);
	}

	void EnableBox(){
		collider2D.enabled = true;
	}

	void ChangeImage(){
		if(effect!=null){
			Instantiate(effect,obChange.transform.position,Quaternion.identity);
		}
		// Cycles through 0..maxIndex-1 and wraps. The counter starts at 0, so with maxIndex 3
		// successive clicks show 1, 2, 0, 1.
		checkIndex++;
		if(checkIndex == maxIndex){
			checkIndex = 0;
		}
		obChange.GetComponent<UseImageControl>().Show(checkIndex);
	}

	void ChangeImageAll(){
		if(effect!=null){
			Instantiate(effect,obChange.transform.position,Quaternion.identity);
		}
		checkIndex++;
		if(checkIndex == maxIndex){
			checkIndex = 0;
		}
		obChange.GetComponent<UseSubGameobject>().ShowDressAll(checkIndex);
	}

	void Active(){
		if(effect!=null){
			Instantiate(effect);
		}

		// Flips checkActive, so repeated calls alternate obChange between active and inactive,
		// starting with active.
		if(checkActive){
			checkActive = false;
		}else if(!checkActive){
			checkActive=true;
		}
		obChange.SetActive(checkActive);
	}

	void ChangeKieuToc(){
		int id = obChange.GetComponent<UseImageControl>().id;
		// Moves id by maxIndex only within the same block of three: id 4 with maxIndex 1 becomes
		// 5, but id 5 stays because 6/3 differs from 5/3. The non-negative check covers the low
		// end, where division truncates toward zero: id 1 with maxIndex -2 gives -1/3 == 0, which
		// matches 1/3.
		if(id/3 == (id+maxIndex)/3 && id+maxIndex >=0){
			id += maxIndex;
			obChange.GetComponent<UseImageControl>().Show(id);
		} 
	}

	void ChangeTocXoan(){
		int id = obChange.GetComponent<UseImageControl>().id;
		// Applies the offset only if the result stays within 0..8; otherwise the click changes
		// nothing.
		if(id + maxIndex<9 && id+maxIndex >=0){
			id += maxIndex;
			obChange.GetComponent<UseImageControl>().Show(id);
		} 
	}

	void ChangeCa(){
		if(effect!=null){
			Instantiate(effect,Vector3.zero,Quaternion.identity);
		}

		checkIndex++;
		if(checkIndex == maxIndex){
			checkIndex = 0;
		}
		obChange.GetComponent<UseSubGameobject>().ChangeCa(checkIndex);
	}

	void ChangeColor(){
		if(effect!=null){
			Instantiate(effect,obChange.transform.position,Quaternion.identity);
		}
		obChange.GetComponent<SpriteRenderer>().color = cl;
		collider2D.enabled = false;
		Invoke("EnableBox",1);
		// Also stored in the static ConfigChar.mautoc, so other scripts and later scenes can read
		// the chosen colour.
		ConfigChar.mautoc = cl;
	}
	void SetSprite(){
		if(effect!=null){
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		obChange.SetActive(true);
		obChange.GetComponent<UseImageControl>().Show(maxIndex);
		collider2D.enabled = false;
		Invoke ("EnableBox",1);
	}
	void SetSpriteSub(){
		if(effect!=null){
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		obChange.GetComponent<UseSubGameobject>().ShowDressAll(maxIndex);
		collider2D.enabled = false;
		Invoke ("EnableBox",1);
	}
	void SetSpriteMulti(){
		if(effect!=null){
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		obChange.SetActive(true);
		// Offsets into obChange's images by this button's own id. For example, maxIndex 2,
		// multiIndex 4 and an own id of 3 show index 14.
		int index = maxIndex + multiIndex*GetComponent<UseImageControl>().id;
		obChange.GetComponent<UseImageControl>().Show(index);
		collider2D.enabled = false;
		Invoke ("EnableBox",1);
	}
	void SetSpriteMultiSub(){
		if(effect!=null){
			Instantiate(effect,transform.position,Quaternion.identity);
		}
		obChange.SetActive(true);
		int index = maxIndex + multiIndex*GetComponent<UseImageControl>().id;
		obChange.GetComponent<UseSubGameobject>().ShowDressAll(index);
		collider2D.enabled = false;
		Invoke ("EnableBox",1);
	}
}
