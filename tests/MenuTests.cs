using UnityEngine;
using Xunit;

// Sound setting, Home, character pick, level select and level progress.
public class MenuTests : GameTest {
	[Fact]
	public void SoundButtonFlipsTheSettingAndEverySoundObeysIt() {
		PlayerPrefs.SetInt("Sound", 1);
		GameObject plain = Play.Button("Sound", -5, 3), home = Play.Button("Sound1", -3, 3), ui = Play.Button("Ui", 0, 0);
		SoundController sound = plain.AddComponent<SoundController>();
		sound.on = Play.Image("on");
		sound.off = Play.Image("off");
		SoundController1 sound1 = home.AddComponent<SoundController1>();
		sound1.on = sound.on;
		sound1.off = sound.off;
		AudioSource click = Play.Sound(ui, 1);
		ui.AddComponent<PlaySoundUI>().source = click;
		PlaySoundController player = ui.AddComponent<PlaySoundController>();
		player.source = click;
		Play.Frames(0.02f);
		Assert.Equal("off", plain.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(0, AudioListener.volume);
		Play.Click(ui);
		player.Play();
		Assert.False(click.isPlaying);

		Play.Click(plain);
		Assert.Equal("on", plain.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Play.Click(ui);
		Assert.True(click.isPlaying);
		player.Stop();
		Assert.False(click.isPlaying);

		Play.Click(home);
		Assert.Equal("off", home.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(0, AudioListener.volume);
		Play.Click(home);
		Assert.Equal("on", home.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void SoundControllerPlaysWhenShownAfterEachClipAndAfterItsTime() {
		GameObject g = Play.Obj("Voice", 0, 0);
		PlaySoundController loop = g.AddComponent<PlaySoundController>();
		loop.source = Play.Sound(g, 0.5f);
		loop.playOnActive = true;
		Play.Frames(0.02f);
		Assert.True(loop.source.isPlaying);
		Play.Frames(0.5f);
		Assert.True(loop.source.isPlaying);
		loop.source.Stop();
		Play.Frames(0.5f);
		Assert.True(loop.source.isPlaying);

		GameObject h = Play.Obj("Later", 0, 0);
		PlaySoundController later = h.AddComponent<PlaySoundController>();
		later.source = Play.Sound(h, 5);
		later.isNowPlay = true;
		later.time = 1;
		Play.Frames(0.9f);
		Assert.False(later.source.isPlaying);
		Play.Frames(0.2f);
		Assert.True(later.source.isPlaying);
	}

	[Fact]
	public void SoundListPlaysAboutOneTimeInThreeAndNeverWhenOff() {
		GameObject g = Play.Obj("Voices", 0, 0);
		AudioSource source = g.AddComponent<AudioSource>();
		SoundList list = g.AddComponent<SoundList>();
		list.clips = new[] { new AudioClip { length = 1 }, new AudioClip { length = 2 } };
		Play.Frames(0.02f);
		int plays = 0;
		for (int i = 0; i < 600; i++) {
			list.PlayRandom();
			if (source.isPlaying) plays++;
			source.Stop();
		}
		Assert.InRange(plays, 130, 270);
		PlayerPrefs.SetInt("Sound", 1);
		for (int i = 0; i < 100; i++) list.PlayRandom();
		Assert.False(source.isPlaying);
	}

	[Fact]
	public void BackgroundMusicPausesAndResumesWithTheSettingAndOutlivesLoads() {
		GameObject music = Play.Obj("Music", 0, 0);
		AudioSource source = Play.Sound(music, 60);
		music.AddComponent<SoundBackground>().source = source;
		Play.Frames(0.04f);
		Assert.True(source.isPlaying);
		PlayerPrefs.SetInt("Sound", 1);
		Play.Frames(0.02f);
		Assert.False(source.isPlaying);
		Application.LoadLevel("Man1");
		PlayerPrefs.SetInt("Sound", 0);
		Play.Frames(0.02f);
		Assert.True(source.isPlaying);
	}

	[Fact]
	public void StartPlaysItsClickThenLoadsChoseLevelWithTheCharacter() {
		GameObject start = Play.Button("Start", 0, 0);
		ButtonController button = start.AddComponent<ButtonController>();
		button.curentState = ButtonController.State.StartGame;
		button.level = 2;
		button.source = Play.Sound(start, 0.5f);
		Play.Frames(0.02f);
		Play.Click(start);
		Assert.True(button.source.isPlaying);
		Play.Frames(0.4f);
		Assert.Null(Application.loadedLevelName);
		Play.Frames(0.2f);
		Assert.Equal("ChoseLevel", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("IndexChar"));
	}

	[Fact]
	public void HomeButtonsLoadAtOnceWithSoundOffAndMoreGamesAsksTheAds() {
		PlayerPrefs.SetInt("Sound", 1);
		GameObject start = Play.Button("Start", 0, 0), home = Play.Button("Home", 2, 0), more = Play.Button("More", -2, 0);
		start.AddComponent<ButtonController>().curentState = ButtonController.State.StartGame;
		home.AddComponent<ButtonController>().curentState = ButtonController.State.Home;
		more.AddComponent<ButtonController>().curentState = ButtonController.State.MoreGame;
		Play.Frames(0.02f);
		System.IO.TextWriter console = System.Console.Out;
		var output = new System.IO.StringWriter();
		System.Console.SetOut(output);
		Play.Click(more);
		System.Console.SetOut(console);
		Assert.Contains("more games", output.ToString());
		Play.Click(home);
		Assert.Equal("Home", Application.loadedLevelName);
		Play.Camera();
		Play.Button("Start", 0, 0).AddComponent<ButtonController>().curentState = ButtonController.State.StartGame;
		Play.Frames(0.02f);
		Play.Click(GameObject.Find("Start"));
		Assert.Equal("ChoseLevel", Application.loadedLevelName);
	}

	[Fact]
	public void PickingACharacterSwapsThePlacesThenLoadsMan1() {
		GameObject a = Play.Button("Char0", -3, 0), b = Play.Button("Char1", 0, 0), c = Play.Button("Char2", 3, 0);
		MoveDCH first = a.AddComponent<MoveDCH>(), picked = b.AddComponent<MoveDCH>();
		picked.index = 1;
		picked.one = a.transform;
		picked.two = c.transform;
		Play.Frames(0.02f);
		Play.Click(b);
		Play.Frames(0.5f);
		Assert.Null(Application.loadedLevelName);
		Assert.Equal(-1.5f, b.transform.position.x, 3);
		Assert.Equal(1.5f, c.transform.position.x, 3);
		Assert.Equal(0, a.transform.position.x, 3);
		Play.Frames(0.52f);
		Assert.Equal(-3, b.transform.position.x, 3);
		Assert.Equal("Man1", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("IndexChar"));
	}

	[Fact]
	public void PickingTheFirstCharacterLoadsAtOnce() {
		GameObject a = Play.Button("Char0", -3, 0);
		a.AddComponent<MoveDCH>();
		PlayerPrefs.SetInt("IndexChar", 2);
		Play.Frames(0.02f);
		Play.Click(a);
		Assert.Equal("Man1", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("IndexChar"));
	}

	GameObject LevelButton(int level) {
		GameObject button = Play.Button("Level" + level, level * 2, 0);
		Box(button).enabled = false;
		LevelController lock_ = button.AddComponent<LevelController>();
		lock_.level = level;
		lock_.number = Play.Obj("Number" + level, level * 2, -1);
		lock_.number.AddComponent<SpriteRenderer>();
		lock_.number.AddComponent<UseImageControl>().images = Play.Images("number", 2);
		ButtonController next = button.AddComponent<ButtonController>();
		next.level = level - 1;
		return button;
	}

	[Fact]
	public void LevelSelectOpensTheLevelsUpToTheSavedOne() {
		PlayerPrefs.SetInt("Level", 2);
		GameObject one = LevelButton(1), two = LevelButton(2), three = LevelButton(3);
		Play.Frames(0.02f);
		Assert.True(Box(one).enabled && Box(two).enabled);
		Assert.Equal("number1", GameObject.Find("Number2").GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(Box(three).enabled);
		Assert.Null(GameObject.Find("Number3").GetComponent<SpriteRenderer>().sprite);
		Play.Click(two);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("Scene"));
	}

	[Fact]
	public void ALockedLevelTakesNoClick() {
		GameObject one = LevelButton(1), two = LevelButton(2);
		Play.Frames(0.02f);
		Assert.True(Box(one).enabled);
		Play.Click(two);
		Assert.Null(Application.loadedLevelName);
	}

	[Fact]
	public void NextGoesThroughLoadingToTheNextSceneAndKeepsTheSavedObjects() {
		Play.Obj("Config", 0, 0).AddComponent<ConfigChar>();
		Play.Obj("Music", 0, 0).AddComponent<SoundBackground>().source = Play.Sound(GameObject.Find("Music"), 60);
		Play.Obj("Crown", 0, 0).AddComponent<ObjectSave>().checkTag = "Head";
		GameObject next = Play.Button("Next", 0, 0);
		ButtonController button = next.AddComponent<ButtonController>();
		button.level = 1;
		button.source = Play.Sound(next, 0.5f);
		Play.Frames(0.02f);
		Play.Click(next);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Equal(2, PlayerPrefs.GetInt("Scene"));
		Assert.Null(GameObject.Find("Next"));
		Assert.NotNull(GameObject.Find("Config"));
		Assert.NotNull(GameObject.Find("Music"));
		Assert.NotNull(GameObject.Find("Crown"));

		GameObject loading = Play.Obj("Loading", 0, 0);
		loading.AddComponent<Loading>();
		Assert.False(MyAdsManager.bannerShown);
		loading.SendMessage("ShowAd", SendMessageOptions.DontRequireReceiver);
		Assert.Equal(1, MyAdsManager.GetNumAdsShow());
		loading.SendMessage("NextScene", SendMessageOptions.DontRequireReceiver);
		Assert.Equal("Man2", Application.loadedLevelName);
		Assert.True(MyAdsManager.bannerShown);

		Application.LoadLevel("Home");
		Play.Frames(0.02f);
		Assert.Null(GameObject.Find("Crown"));
		Assert.NotNull(GameObject.Find("Config"));
	}

	[Fact]
	public void NextNeverLowersTheLevelAndSkipsLoadingAfterFourAds() {
		PlayerPrefs.SetInt("Level", 5);
		GameObject next = Play.Button("Next", 0, 0);
		next.AddComponent<ButtonController>().level = 2;
		Play.Frames(0.02f);
		Play.Click(next);
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));
		Assert.Equal(3, PlayerPrefs.GetInt("Scene"));
		Assert.Equal("Loading", Application.loadedLevelName);

		MyAdsManager.interstitialsShown = 4;
		Play.Camera();
		next = Play.Button("Next", 0, 0);
		next.AddComponent<ButtonController>().level = 2;
		Play.Frames(0.02f);
		Play.Click(next);
		Assert.Equal("Man3", Application.loadedLevelName);
	}

	[Fact]
	public void NextNonSceneGoesToManphuWhichPlaysItsClipThenGoesOn() {
		GameObject next = Play.Button("Next", 0, 0);
		ButtonController button = next.AddComponent<ButtonController>();
		button.curentState = ButtonController.State.NextNonScene;
		button.level = 3;
		Play.Frames(0.02f);
		Play.Click(next);
		Assert.Equal("Manphu", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("Manphu"));
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Assert.Equal(4, PlayerPrefs.GetInt("Scene"));

		GameObject voice = Play.Obj("Voice", 0, 0);
		DelayNextScene delay = voice.AddComponent<DelayNextScene>();
		delay.source = voice.AddComponent<AudioSource>();
		delay.list = new[] { new AudioClip { name = "two", length = 3 }, new AudioClip { name = "three", length = 3 } };
		delay.timeDelay = 2;
		Play.Frames(0.02f);
		Assert.Equal("three", delay.source.clip.name);
		Assert.True(delay.source.isPlaying);
		Play.Frames(2);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void DemoLoadsMan1OnlyAfterThreeSeconds() {
		Play.Obj("Demo", 0, 0).AddComponent<Demo>();
		Play.Frames(2.9f);
		Assert.Null(Application.loadedLevelName);
		Play.Frames(0.2f);
		Assert.Equal("Man1", Application.loadedLevelName);
	}

	[Fact]
	public void EndAnimationStartsAgainAtScene1() {
		PlayerPrefs.SetInt("Scene", 6);
		GameObject end = Play.Obj("End", 0, 0);
		end.AddComponent<ImageControl>();
		end.SendMessage("EndAni", SendMessageOptions.DontRequireReceiver);
		Assert.Equal(1, PlayerPrefs.GetInt("Scene"));
		Assert.Equal("Loading", Application.loadedLevelName);
	}
}
