/*
 * Applies one change across all objects in subs: the same image index on each, only one left
 * active, or each one's collider turned back on.
 */
using UnityEngine;

public class UseSubGameobject : MonoBehaviour {
	public GameObject[] subs;

	public void ShowDressAll(int index){
		for(int i = 0; i < subs.Length; i++){
			subs[i].GetComponent<UseImageControl>().Show(index);
		}
	}

	// Only subs[index] stays shown.
	public void ChangeCa(int index){
		for(int i = 0; i < subs.Length; i++){
			subs[i].SetActive(i == index);
		}
	}

	public void EnableBoxAll(){
		for(int i = 0; i < subs.Length; i++){
			subs[i].GetComponent<Collider2D>().enabled = true;
		}
	}
}
