/*
 * Scene button that, on a completed click, sends the name of curentState to this object as a
 * message, so the enum value selects which same-named method runs. The handlers load scenes and
 * store progress in PlayerPrefs, swap the obClose and obOpen panels, and pulse a help hint. Others
 * slide obOpen with HOTween, or take a screen capture that Save later writes to storage. Sounds
 * play only when the stored Sound preference is 0. Buttons pass the help pulse along by sending
 * IsHelp to nextButton or nextHelp.
 */
using UnityEngine;

using System;
using System.IO;
using Holoville.HOTween;
using Holoville.HOTween.Core;
public class ButtonController : MonoBehaviour {
	/// <summary>
	/// Each value's name must match a method below exactly, because OnMouseUpAsButton dispatches on
	/// ToString().
	/// </summary>
	public enum State{
		Next,
		Home,
		NextState,
		BackState,
		MoreGame,
		StartGame,
		EndGame,
		Capture,
		UseNextImage,
		Close,
		Save,
		ShowOb,
		UseOb,
		Back,
		Continue,
		NextNonScene
	}

	public State curentState;
	public int level;
	public GameObject obClose;
	public GameObject obOpen;
	private int checkTurn = 0;
	public GameObject nextButton;
	public GameObject obCam;
	public AudioSource source;
	public bool help = false;
	public GameObject effect;
	private int scaleDir=1;
	private int dem = 0;
	/// <summary>
	/// Static, so the last captured PNG is shared by every ButtonController; one button can capture
	/// and another can save.
	/// </summary>
	private static byte[] bytes;
	public RenderTexture rt;
	public GameObject nextHelp;
	public bool noScale;
	// Use this for initialization
	void Start () 	{
		scaleDir = 1;
		dem = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(help){
			Vector3 sc = transform.localScale;
			// Pulses x and y between 1 and about 1.15 at a third of a unit per second, so one
			// half-cycle takes about 0.45 seconds.
			if(sc.y >=1.15f){
				scaleDir = -1;
			}
			if(sc.y <= 1){
				scaleDir = 1;
			}
			sc.y += scaleDir*Time.deltaTime/3;
			sc.x += scaleDir*Time.deltaTime/3;
			transform.localScale = sc;
		}
	}

	void OnMouseEnter(){
		if(noScale)return;
		// Hover enlarges the button to 1.2. OnMouseExit resets the scale to 1 even when noScale is
		// set.
		transform.localScale = new Vector3(1.2f,1.2f,1f);
	}
	void OnMouseExit(){
		transform.localScale = new Vector3(1f,1f,1f);
	}
	void OnMouseUpAsButton(){
		gameObject.SendMessage(curentState.ToString(),SendMessageOptions.DontRequireReceiver);
	}

	void Home(){
		Application.LoadLevel("Home");
	}
	void Next(){
		if(PlayerPrefs.GetInt("Sound")==0 && source!=null){
			source.Play();
		}

		// Only raises the unlocked level, so replaying an earlier level never lowers it. Scene is
		// always set to the level after this one.
		if(PlayerPrefs.GetInt("Level",1)<level+1){
			PlayerPrefs.SetInt("Level",level+1);

		}
		PlayerPrefs.SetInt("Scene",level+1);
		// Loads the next Man scene directly (Scene 3 loads "Man3") once the ad counter reaches 4;
		// below that, it goes through the Loading scene.
		if(MyAdsManager.GetNumAdsShow()>=4){
			Application.LoadLevel("Man"+PlayerPrefs.GetInt("Scene",1));
		}else	
			Application.LoadLevel("Loading");
	}

	void NextState(){
		if(PlayerPrefs.GetInt("Sound")==0 && source!=null){
			source.Play();
		}
		
		obClose.SetActive(false);
		obOpen.SetActive(true);
		nextButton.SetActive(true);
		gameObject.SetActive(false);
	}
	void BackState(){
		if(PlayerPrefs.GetInt("Sound")==0 && source!=null){
			source.Play();
		}
		
		obClose.SetActive(false);
		obOpen.SetActive(true);
		nextButton.SetActive(true);
		gameObject.SetActive(false);
	}
	void MoreGame(){
		MyAdsManager.ShowMoreGame();
	}
	void StartGame(){
		if(PlayerPrefs.GetInt("Sound")==0 && source!=null){
			source.Play();
			// Delays the scene change by the clip length so the load does not cut off the click
			// sound.
			Invoke("LetGo",source.clip.length);
		}else{
			LetGo();
		}
	}
	void LetGo(){
		Application.LoadLevel("ChoseLevel");
		PlayerPrefs.SetInt("IndexChar",level);
	}

	void EndGame(){
		if(PlayerPrefs.GetInt("Sound")==0){
			source.Play();
		}
		obClose.SetActive(false);
		obOpen.SetActive(true);
		renderer.enabled = false;
		collider2D.enabled = false;
		// Needs an object tagged Banh in the scene. That object eases to a fixed point over two
		// seconds, and PlayEffect runs when it arrives.
		GameObject b = GameObject.FindGameObjectWithTag("Banh");
		Vector3 pos = b.transform.position;
		pos.x = -0.11f;
		pos.y = -0.94f;
		TweenParms tp = new TweenParms().Prop("position",pos).Ease(EaseType.EaseInQuint);
		HOTween.To(b.transform,2f,tp).ApplyCallback(CallbackType.OnComplete,new TweenDelegate.TweenCallback(PlayEffect));
	}
	void PlayEffect(){
		nextButton.SetActive(true);
		obCam.SetActive(true);
	}
	void ShowEffect(){
		if(effect!=null){
			Instantiate(effect);	
		}
	}
	void UseNextImage(){
		help = false;
		ShowEffect();
		// Shows dem before advancing it; here level acts as the image count, so with level 3
		// successive calls show 0, 1, 2, 0.
		obOpen.GetComponent<UseImageControl>().Show(dem);
		dem++;
		if(dem>= level){
			dem = 0;
		}
	}
	// hinh sao
	void Capture(){
		// Renders the main camera once into rt and copies the result into a texture. The camera
		// target and the active render texture are cleared at the end so normal rendering resumes.
		Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		cam.targetTexture = rt;
		cam.Render();
		RenderTexture.active = rt;
		Texture2D screenShot = new Texture2D(rt.width, rt.height, TextureFormat.ARGB32, false);
		// ReadPixels reads from RenderTexture.active, which is why rt is made active just before
		// this call.
		screenShot.ReadPixels(new Rect(0, 0, screenShot.width,       screenShot.height), 0, 0);
		screenShot.Apply();
		if(PlayerPrefs.GetInt("Sound")==0){
			source.Play();
		}
	
		Sprite s = Sprite.Create(screenShot,new Rect(0,0,screenShot.width,screenShot.height),new Vector2(0.5f,0.5f));
		obOpen.SetActive(true);
		obOpen.GetComponent<ImageControl>().Show(s);
		// The PNG is kept statically for Save; saving before any capture writes no file.
		bytes = screenShot.EncodeToPNG();
		cam.targetTexture = null;
		RenderTexture.active = null;
	}

	void Save(){
		obClose.SetActive(false);
		if(nextHelp!= null){
			nextHelp.SetActive(true);
			nextHelp.SendMessage("IsHelp",SendMessageOptions.DontRequireReceiver);
		}
		if(obOpen!=null){
			obOpen.SetActive(true);
		}
		// The timestamp goes down to the second, so saves made in different seconds get distinct
		// file names.
		string filename = "/mnt/sdcard/Princess Jewelry Treasure_"+DateTime.Now.ToString("HHmmssMMddyyyy")+".png";
		if(bytes!=null){
			File.WriteAllBytes(filename,bytes);
		}
	}
	void Close(){
		obClose.SetActive(false);
		if(obOpen!=null){
			obOpen.SetActive(true);
		}
		if(nextHelp!= null){
			nextHelp.SetActive(true);
			nextHelp.SendMessage("IsHelp",SendMessageOptions.DontRequireReceiver);
		}
	}

	void IsHelp(){
		if(PlayerPrefs.GetInt("Sound")==0 && source!=null){
			source.Play();
		}
		help = true;
	}
	void NotHelp(){help = false;}
	void ShowOb(){
		if(obOpen!= null){
			obOpen.SetActive(true);
		}
		if(obClose!= null){
			obClose.SetActive(false);
		}
		gameObject.SetActive(false);
		// Hands the help pulse on to nextButton after this button hides itself.
		nextButton.SendMessage("IsHelp",SendMessageOptions.DontRequireReceiver);
	}
	void UseOb(){
		obOpen.SetActive(true);
	}
	void Back(){
		collider2D.enabled = false;
		Vector3 pos = obOpen.transform.position;
		// Slides obOpen 5 units right, clamped to -12..12. The collider stays off until EndMove,
		// so clicks during the 0.8 second slide are ignored.
		pos.x +=5;
		if(pos.x>=12){
			pos.x = 12;
		}
		if(pos.x<=-12){
			pos.x = -12;
		}
		TweenParms tp = new TweenParms().Prop("position",pos).Ease(EaseType.Linear);
		HOTween.To(obOpen.transform,0.8f,tp).ApplyCallback(CallbackType.OnComplete,new TweenDelegate.TweenCallback(EndMove));
	}
	void Continue(){
		collider2D.enabled = false;
		Vector3 pos = obOpen.transform.position;
		pos.x -=5;
		if(pos.x>=12){
			pos.x = 12;
		}
		if(pos.x<=-12){
			pos.x = -12;
		}
		TweenParms tp = new TweenParms().Prop("position",pos).Ease(EaseType.Linear);
		HOTween.To(obOpen.transform,0.8f,tp).ApplyCallback(CallbackType.OnComplete,new TweenDelegate.TweenCallback(EndMove));
	}
	void EndMove(){
		// Hides this button once obOpen passes the end in its direction: past -10 for Continue,
		// past 10 for Back. For example, Continue from -8 clamps to -12 and hides itself, while
		// from 2 it lands at -3 and stays.
		if(obOpen.transform.position.x < -10 && curentState == State.Continue){
			gameObject.SetActive(false);
		}
		if(obOpen.transform.position.x > 10 && curentState == State.Back){
			gameObject.SetActive(false);
		}
		// obClose is shown again whenever obOpen stops strictly between -11 and 11.
		if (obOpen.transform.position.x < 11) {		
			if (obOpen.transform.position.x > -11) {
				if(curentState == State.Continue || curentState == State.Back){
					obClose.SetActive(true);
				}
			}
		}

		collider2D.enabled = true;
	}
	void NextNonScene(){
		Application.LoadLevel("Manphu");
		// Records level under Manphu, then updates Level and Scene the same way Next does.
		PlayerPrefs.SetInt("Manphu",level);
		if(PlayerPrefs.GetInt("Level",1)<level+1){
			PlayerPrefs.SetInt("Level",level+1);
		}
		PlayerPrefs.SetInt("Scene",level+1);
	}
}
