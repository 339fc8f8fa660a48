using UnityEngine;

public class DelayNextScene : MonoBehaviour {
	public float timeDelay;
	public AudioClip[] list;
	public AudioSource source;
	// Use this for initialization
	void Start () {
		int a = PlayerPrefs.GetInt("Manphu",0);
		// The clip index is Manphu minus 2, so stored values must start at 2; the default 0 gives
		// index -2 and throws.
		source.clip = list[a-2];
		source.Play();
		Invoke("NextScene",timeDelay);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void NextScene(){
		if(MyAdsManager.GetNumAdsShow()>=4){
			Application.LoadLevel("Man"+PlayerPrefs.GetInt("Scene",1));
		}else	
			Application.LoadLevel("Loading");
	}
}
