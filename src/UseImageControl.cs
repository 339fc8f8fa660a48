using UnityEngine;

public class UseImageControl : MonoBehaviour {
	public Sprite[] images;
	public int id;

	// Shows image index and keeps the index, which the buttons read back as id.
	public void Show(int index){
		id = index;
		GetComponent<SpriteRenderer>().sprite = images[index];
	}
}
