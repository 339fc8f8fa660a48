using UnityEngine;
using System.Collections;

public class Demo : MonoBehaviour {
	private AsyncOperation load;
	// Use this for initialization
	void Start () {
		StartCoroutine("demo1");
		// The load starts at once but the scene switches only when the coroutine sets the flag
		// after 3 s.
		load = Application.LoadLevelAsync("Man1");
		load.allowSceneActivation=false;

	}
	
	// Update is called once per frame
	void Update () {
		print(load.progress);
	}

	IEnumerator demo1() {
		yield return new WaitForSeconds(3);
		load.allowSceneActivation=true;
	}
}
