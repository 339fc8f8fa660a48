// The start: does the engine's part and no more. It builds each scene's objects in code as the
// scene would hold them, steps frames, moves the pointer and prints what the game's scripts did.
using System;
using System.IO;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Name of the level whose objects Build last made; Wait compares it with
	/// Application.loadedLevelName so each loaded level is built once.
	/// </summary>
	static string built;
	/// <summary>
	/// Objects Main clicks, drags and reads; each is set only by Build for its own level, so it
	/// stays null until Wait has built that level.
	/// </summary>
	static GameObject soundButton, startButton, pickButton, dressButton, dress, brush, face, nextButton, loading, captureButton, saveButton;

	public static void Main() {
		Application.LoadLevel("Home");
		// The Home objects exist only after Wait sees the new level name, so reading soundButton
		// before this would throw.
		Wait(0.1f);
		Console.WriteLine("Home: sound button shows " + soundButton.GetComponent<SpriteRenderer>().sprite.name
			+ ", music playing " + GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
		for (int i = 0; i < 2; i++) {
			Play.Click(soundButton);
			Wait(0.1f);
			Console.WriteLine("Sound button clicked: " + soundButton.GetComponent<SpriteRenderer>().sprite.name
				+ ", Sound = " + PlayerPrefs.GetInt("Sound") + ", listener volume " + AudioListener.volume
				+ ", music playing " + GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
		}

		Play.Click(startButton);
		// No frame is stepped between the click and this line, so it shows the state straight
		// after the click handlers ran.
		Console.WriteLine("Start clicked: click sound playing " + startButton.GetComponent<AudioSource>().isPlaying + ", level " + Application.loadedLevelName);
		// 0.6 seconds is 30 frames; any level loaded meanwhile is built inside this Wait.
		Wait(0.6f);
		Console.WriteLine("Level " + Application.loadedLevelName + ", IndexChar = " + PlayerPrefs.GetInt("IndexChar"));

		Play.Click(pickButton);
		Wait(0.5f);
		Console.WriteLine("Character 1 picked, half way at " + pickButton.transform.position);
		Wait(0.6f);
		Console.WriteLine("Level " + Application.loadedLevelName + ", IndexChar = " + PlayerPrefs.GetInt("IndexChar"));

		Play.Click(dressButton);
		Wait(0.1f);
		Console.WriteLine("Dress button clicked: the dress shows " + dress.GetComponent<SpriteRenderer>().sprite.name);
		// Play.Drag steps time through Play.Frames, which never calls Build, so a level loaded
		// during the drag is built only by a later Wait.
		Play.Drag(brush, face);
		Console.WriteLine("Brush dragged onto the face: next button shown " + nextButton.activeSelf);

		Play.Click(nextButton);
		Console.WriteLine("Next clicked: level " + Application.loadedLevelName + ", Level = " + PlayerPrefs.GetInt("Level")
			+ ", Scene = " + PlayerPrefs.GetInt("Scene") + ", banner shown " + MyAdsManager.bannerShown);
		Wait(0.1f);
		// Calls ShowAd and then NextScene on the Loading object by name; a name no behaviour has
		// does nothing.
		loading.SendMessage("ShowAd", SendMessageOptions.DontRequireReceiver);
		Console.WriteLine("Loading animation shows an ad: interstitials shown " + MyAdsManager.GetNumAdsShow());
		loading.SendMessage("NextScene", SendMessageOptions.DontRequireReceiver);
		Wait(0.1f);
		Console.WriteLine("Level " + Application.loadedLevelName + ", banner shown " + MyAdsManager.bannerShown);

		Directory.CreateDirectory("/mnt/sdcard");
		Play.Click(captureButton);
		Play.Click(saveButton);
		// Only PNGs written in the last two seconds are printed, so files left from earlier runs
		// are skipped.
		foreach (string file in Directory.GetFiles("/mnt/sdcard", "*.png"))
			if (File.GetLastWriteTime(file) > DateTime.Now.AddSeconds(-2))
				Console.WriteLine("Photo taken and saved: " + file + ", " + new FileInfo(file).Length + " bytes");
	}

	// Steps frames, building the next scene as soon as a level is loaded.
	static void Wait(float seconds) {
		// Frames are 0.02 seconds and the count is rounded, so 0.1 gives 5 and 0.6 gives 30;
		// checking before each step gives a newly loaded level its objects before its next frame
		// runs.
		for (int i = 0; i < (int)Math.Round(seconds / 0.02f); i++) {
			if (Application.loadedLevelName != built) Build(built = Application.loadedLevelName);
			Time.Step(0.02f);
		}
		// A level loaded in the last frame is built here, before Main reads the fields.
		if (Application.loadedLevelName != built) Build(built = Application.loadedLevelName);
	}

	static void Build(string level) {
		// Every level gets a camera, as Play.Screen and the pointer hit test map through
		// Camera.main and need one.
		Play.Camera();
		if (level == "Home") {
			GameObject music = Play.Obj("Music", 0, 0);
			AudioSource source = Play.Sound(music, 60);
			source.loop = true;
			music.AddComponent<SoundBackground>().source = source;

			soundButton = Play.Button("Sound", -6, 3);
			SoundController1 sound = soundButton.AddComponent<SoundController1>();
			sound.on = Play.Image("sound on");
			sound.off = Play.Image("sound off");

			startButton = Play.Button("Start", 0, -2);
			ButtonController start = startButton.AddComponent<ButtonController>();
			start.curentState = ButtonController.State.StartGame;
			start.source = Play.Sound(startButton, 0.5f);
		} else if (level == "ChoseLevel") {
			GameObject[] chars = { Play.Button("Char0", -3, 0), Play.Button("Char1", 0, 0), Play.Button("Char2", 3, 0) };
			for (int i = 0; i < 3; i++) {
				MoveDCH move = chars[i].AddComponent<MoveDCH>();
				move.index = i;
				// The three characters form a ring: one is the previous and two the next, so for i
				// = 0 one is Char2 and two is Char1.
				move.one = chars[(i + 2) % 3].transform;
				move.two = chars[(i + 1) % 3].transform;
			}
			pickButton = chars[1];
		} else if (level == "Man1") {
			dress = Play.Obj("Dress", 0, 0);
			dress.AddComponent<SpriteRenderer>();
			dress.AddComponent<UseImageControl>().images = Play.Images("dress", 3);
			// Showing image 0 here gives the dress a sprite before the button is clicked; maxIndex
			// 3 matches the three images.
			dress.GetComponent<UseImageControl>().Show(0);
			dressButton = Play.Button("Dress button", -6, -3);
			ButtonChangeImage change = dressButton.AddComponent<ButtonChangeImage>();
			change.obChange = dress;
			change.mess = "ChangeImage";
			change.maxIndex = 3;

			GameObject sparkle = Play.Obj("Sparkle", 0, 10);
			face = Play.Button("Face", 3, 2);
			face.tag = "Face";
			nextButton = Play.Button("Next", 6, -3);
			nextButton.SetActive(false);
			ButtonController next = nextButton.AddComponent<ButtonController>();
			next.curentState = ButtonController.State.Next;
			next.level = 1;
			next.source = Play.Sound(nextButton, 0.5f);

			brush = Play.Button("Brush", -4, -2);
			DrapController drag = brush.AddComponent<DrapController>();
			// The brush has two box colliders: box1 is the one Play.Button added, which
			// GetComponent returns first, and box2 is a second that starts disabled.
			drag.box1 = brush.GetComponent<BoxCollider2D>();
			drag.box2 = brush.AddComponent<BoxCollider2D>();
			drag.box2.enabled = false;
			drag.checkTag = "Face";
			drag.mess = "FadeTrigger";
			drag.index = 1;
			drag.effect = sparkle;
			drag.obNext = nextButton;
			drag.obHelpTarget = Play.Obj("Arrow", 3, 3);
			drag.obHelpTarget.SetActive(false);
		} else if (level == "Loading") {
			loading = Play.Obj("Loading", 0, 0);
			loading.AddComponent<Loading>();
			// Runs inside Wait as soon as the load is seen, before any frame of the new level.
			Console.WriteLine("Loading: banner shown " + MyAdsManager.bannerShown);
		} else if (level == "Man2") {
			captureButton = Play.Button("Capture", -6, -3);
			ButtonController capture = captureButton.AddComponent<ButtonController>();
			capture.curentState = ButtonController.State.Capture;
			capture.rt = new RenderTexture(400, 240, 24);
			capture.source = Play.Sound(captureButton, 0.5f);
			capture.obOpen = Play.Obj("Photo frame", 0, 0);
			ImageControl frame = capture.obOpen.AddComponent<ImageControl>();
			frame.duplicate = Play.Obj("Photo", 0, 0);
			frame.duplicate.AddComponent<SpriteRenderer>();
			frame.shadow = Play.Obj("Photo shadow", 0, 0);
			saveButton = Play.Button("Save", 6, -3);
			ButtonController save = saveButton.AddComponent<ButtonController>();
			save.curentState = ButtonController.State.Save;
			save.obClose = Play.Obj("Tools", 0, 0);
		}
	}
}
