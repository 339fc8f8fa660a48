/*
 * Sets the main camera's aspect from scalesize on start. When checkcam is set, it pans the camera
 * to x 24 over three seconds and then back to x 0 over two. Escape toggles the active state of the
 * action object.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;
public class CameraFollow : MonoBehaviour {
	public GameObject action;
	private bool checkPlay;
	public bool showbanner;
	public bool checkcam = false;
	/// <summary>
	/// Width divided by height; the default is roughly 5:3.
	/// </summary>
	public float scalesize = 1.6666666f;
	// Use this for initialization
	void Start () {
		Camera.main.aspect = scalesize;
		if(checkcam){
			TweenParms tp = new TweenParms().Prop("position",new Vector3(24,0,-20)).Ease(EaseType.Linear);
			HOTween.To(transform,3f,tp).ApplyCallback(CallbackType.OnComplete,new TweenDelegate.TweenCallback(MoveDown));
		}

	}

	void MoveDown(){
		TweenParms tp = new TweenParms().Prop("position",new Vector3(0,0,-20)).Ease(EaseType.Linear);
		HOTween.To(transform,2f,tp);
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape) && action!= null) { 
			if(action.activeSelf){
				action.SetActive(false);
			}else{
				action.SetActive(true);
			}
		} 
	}
}
