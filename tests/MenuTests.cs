/*
 * Clicks menu buttons and advances frames, then checks PlayerPrefs, the listener volume and
 * Application.loadedLevelName to see what was saved, what sounds and which scene loads when.
 * GameTest clears the prefs before each test, so loadedLevelName starts null, and a Sound pref of
 * 1 is set wherever a test needs it. A Sound value of 1 goes with the off sprite, volume 0 and
 * silence, and 0 with sound playing.
 */
using UnityEngine;
using Xunit;

// Sound setting, Home, character pick, level select and level progress.
public class MenuTests : GameTest {
	[Fact]
	public void SoundButtonFlipsTheSettingAndEverySoundObeysIt() {
		// With Sound at 1 the controllers start showing off, with volume 0.
		PlayerPrefs.SetInt("Sound", 1);
		SoundController plain = Add<SoundController>("Sound", -5, 3);
		SoundController1 home = Add<SoundController1>("Sound1", -3, 3);
		plain.on = home.on = Play.Image("on");
		plain.off = home.off = Play.Image("off");
		PlaySoundUI ui = Add<PlaySoundUI>("Ui", 0, 0);
		PlaySoundController player = ui.gameObject.AddComponent<PlaySoundController>();
		player.source = ui.source = Play.Sound(ui.gameObject, 1);
		Play.Frames(0.02f);
		Assert.Equal("off", Shown(plain));
		Assert.Equal(0, AudioListener.volume);
		// While sound is off, a UI click and player.Play both stay silent.
		Click(ui);
		player.Play();
		Assert.False(ui.source.isPlaying);
		// Clicking plain turns sound on, so the next UI click plays, and Stop ends it.
		Click(plain);
		Assert.Equal("on", Shown(plain));
		Click(ui);
		Assert.True(ui.source.isPlaying);
		player.Stop();
		Assert.False(ui.source.isPlaying);
		// SoundController1 flips the setting back: off sprite, pref 1, volume 0. A second click
		// restores volume 1.
		Click(home);
		Assert.Equal("off", Shown(home));
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(0, AudioListener.volume);
		Click(home);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void SoundControllerPlaysWhenShownAfterEachClipAndAfterItsTime() {
		PlaySoundController loop = Add<PlaySoundController>("Voice", 0, 0), later = Add<PlaySoundController>("Later", 2, 0);
		loop.source = Play.Sound(loop.gameObject, 0.5f);
		// playOnActive starts the 0.5-long voice on the first frame and plays it again after it
		// ends. With isNowPlay and time 1, the other clip stays silent until about 1 has passed.
		loop.playOnActive = later.isNowPlay = true;
		later.source = Play.Sound(later.gameObject, 5);
		later.time = 1;
		Play.Frames(0.02f);
		Assert.True(loop.source.isPlaying);
		loop.source.Stop();
		Play.Frames(0.5f);
		Assert.True(loop.source.isPlaying);
		Assert.False(later.source.isPlaying);
		Play.Frames(0.5f);
		Assert.True(later.source.isPlaying);
	}

	[Fact]
	public void SoundListPlaysAboutOneTimeInThreeAndNeverWhenOff() {
		SoundList list = Add<SoundList>("Voices", 0, 0);
		AudioSource source = list.gameObject.AddComponent<AudioSource>();
		list.clips = new[] { new AudioClip { length = 1 } };
		Play.Frames(0.02f);
		int plays = 0;
		// 600 calls with Sound unset should play about one in three, near 200, and 130 to 270
		// leaves room for chance. Once Sound is 1, none of 100 calls plays.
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
		SoundBackground music = Add<SoundBackground>("Music", 0, 0);
		music.source = Play.Sound(music.gameObject, 60);
		// The music plays, pauses when Sound becomes 1, and still exists after LoadLevel, resuming
		// once Sound is 0 again.
		Play.Frames(0.04f);
		Assert.True(music.source.isPlaying);
		PlayerPrefs.SetInt("Sound", 1);
		Play.Frames(0.02f);
		Assert.False(music.source.isPlaying);
		Application.LoadLevel("Man1");
		PlayerPrefs.SetInt("Sound", 0);
		Play.Frames(0.02f);
		Assert.True(music.source.isPlaying);
	}

	/// <summary>
	/// Builds a ButtonController for the given state and level with a 0.5-long click sound.
	/// </summary>
	static ButtonController Button(ButtonController.State state, int level) {
		ButtonController b = Add<ButtonController>(state.ToString(), 0, -4);
		b.curentState = state;
		b.level = level;
		b.source = Play.Sound(b.gameObject, 0.5f);
		Play.Frames(0.02f);
		return b;
	}

	[Fact]
	public void StartPlaysItsClickThenLoadsChoseLevelWithTheCharacter() {
		ButtonController start = Button(ButtonController.State.StartGame, 2);
		// With sound on, loading waits for the click sound. Nothing has loaded at 0.4, and by 0.6
		// ChoseLevel has loaded with IndexChar set to the level, 2.
		Click(start);
		Assert.True(start.source.isPlaying);
		Play.Frames(0.4f);
		Assert.Null(Application.loadedLevelName);
		Play.Frames(0.2f);
		Assert.Equal("ChoseLevel", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("IndexChar"));
	}

	[Fact]
	public void StartLoadsAtOnceWithSoundOffAndHomeLoadsHome() {
		PlayerPrefs.SetInt("Sound", 1);
		// With Sound at 1 both loads happen within the click.
		Click(Button(ButtonController.State.Home, 0));
		Assert.Equal("Home", Application.loadedLevelName);
		Play.Camera();
		Click(Button(ButtonController.State.StartGame, 1));
		Assert.Equal("ChoseLevel", Application.loadedLevelName);
	}

	[Fact]
	public void PickingACharacterSwapsThePlacesThenLoadsMan1() {
		MoveDCH a = Add<MoveDCH>("Char0", -3, 0), b = Add<MoveDCH>("Char1", 0, 0), c = Add<MoveDCH>("Char2", 3, 0);
		// b's one and two are its neighbours. By 0.5 after the click b and c sit at -1.5 and 1.5
		// and a at 0. Man1 loads by 1.02, with IndexChar 1.
		b.index = 1;
		b.one = a.transform;
		b.two = c.transform;
		Play.Frames(0.02f);
		Click(b);
		Play.Frames(0.5f);
		Assert.Null(Application.loadedLevelName);
		Assert.Equal(-1.5f, b.transform.position.x, 3);
		Assert.Equal(1.5f, c.transform.position.x, 3);
		Assert.Equal(0, a.transform.position.x, 3);
		Play.Frames(0.52f);
		Assert.Equal("Man1", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("IndexChar"));
	}

	[Fact]
	public void PickingTheFirstCharacterLoadsAtOnce() {
		PlayerPrefs.SetInt("IndexChar", 2);
		MoveDCH a = Add<MoveDCH>("Char0", -3, 0);
		Play.Frames(0.02f);
		// Char0 loads Man1 within the click and overwrites the stored IndexChar of 2 with 0.
		Click(a);
		Assert.Equal("Man1", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("IndexChar"));
	}

	/// <summary>
	/// Each level button starts with its box off and a number with no sprite. Its added
	/// ButtonController gets level - 1.
	/// </summary>
	static LevelController LevelButton(int level) {
		LevelController button = Add<LevelController>("Level" + level, level * 2, 0);
		Box(button).enabled = false;
		button.level = level;
		button.number = Play.Obj("Number" + level, level * 2, -1);
		button.number.AddComponent<SpriteRenderer>();
		button.number.AddComponent<UseImageControl>().images = Play.Images("number", 2);
		button.gameObject.AddComponent<ButtonController>().level = level - 1;
		return button;
	}

	[Fact]
	public void LevelSelectOpensTheLevelsUpToTheSavedOne() {
		PlayerPrefs.SetInt("Level", 2);
		LevelController one = LevelButton(1), two = LevelButton(2), three = LevelButton(3);
		Play.Frames(0.02f);
		// A saved Level of 2 opens levels 1 and 2, and level 2's number shows number1. Level 3
		// keeps its box off and no sprite, and clicking level 2 saves Scene 2.
		Assert.True(Box(one).enabled && Box(two).enabled);
		Assert.Equal("number1", Shown(two.number.transform));
		Assert.False(Box(three).enabled);
		Assert.Null(three.number.GetComponent<SpriteRenderer>().sprite);
		Click(two);
		Assert.Equal(2, PlayerPrefs.GetInt("Scene"));
	}

	[Fact]
	public void ALockedLevelTakesNoClick() {
		LevelController one = LevelButton(1), two = LevelButton(2);
		Play.Frames(0.02f);
		Assert.True(Box(one).enabled);
		// With no saved Level only level 1 opens, so clicking level 2 loads nothing.
		Click(two);
		Assert.Null(Application.loadedLevelName);
	}

	[Fact]
	public void NextGoesThroughLoadingToTheNextSceneAndKeepsTheSavedObjects() {
		Add<ConfigChar>("Config", 0, 0);
		Add<ObjectSave>("Crown", 0, 0).checkTag = "Head";
		// Next from level 1 saves Level and Scene as 2 and loads Loading. The Next button is gone,
		// while the ConfigChar and ObjectSave objects remain.
		Click(Button(ButtonController.State.Next, 1));
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Equal(2, PlayerPrefs.GetInt("Scene"));
		Assert.Null(GameObject.Find("Next"));
		Assert.NotNull(GameObject.Find("Config"));
		Assert.NotNull(GameObject.Find("Crown"));

		Loading loading = Add<Loading>("Loading", 0, 0);
		// Loading hides the banner. ShowAd counts one ad, and NextScene loads Man2 with the banner
		// back.
		Assert.False(MyAdsManager.bannerShown);
		Send(loading, "ShowAd");
		Assert.Equal(1, MyAdsManager.GetNumAdsShow());
		Send(loading, "NextScene");
		Assert.Equal("Man2", Application.loadedLevelName);
		Assert.True(MyAdsManager.bannerShown);

		// Loading Home drops the saved crown but keeps the config.
		Application.LoadLevel("Home");
		Play.Frames(0.02f);
		Assert.Null(GameObject.Find("Crown"));
		Assert.NotNull(GameObject.Find("Config"));
	}

	[Fact]
	public void NextNeverLowersTheLevelAndSkipsLoadingAfterFourAds() {
		PlayerPrefs.SetInt("Level", 5);
		// Level stays at 5, above the 3 that level 2 would give, while Scene becomes 3.
		Click(Button(ButtonController.State.Next, 2));
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));
		Assert.Equal(3, PlayerPrefs.GetInt("Scene"));
		Assert.Equal("Loading", Application.loadedLevelName);
		// With four interstitials already shown, Next skips Loading and goes straight to Man3.
		MyAdsManager.interstitialsShown = 4;
		Play.Camera();
		Click(Button(ButtonController.State.Next, 2));
		Assert.Equal("Man3", Application.loadedLevelName);
	}

	[Fact]
	public void NextNonSceneGoesToManphuWhichPlaysItsClipThenGoesOn() {
		// NextNonScene from level 3 stores Manphu 3, sets Level and Scene to 4 and loads Manphu.
		Click(Button(ButtonController.State.NextNonScene, 3));
		Assert.Equal("Manphu", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("Manphu"));
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Assert.Equal(4, PlayerPrefs.GetInt("Scene"));

		DelayNextScene delay = Add<DelayNextScene>("Voice", 0, 0);
		delay.source = delay.gameObject.AddComponent<AudioSource>();
		delay.list = new[] { new AudioClip { name = "two", length = 3 }, new AudioClip { name = "three", length = 3 } };
		delay.timeDelay = 2;
		Play.Frames(0.02f);
		// With Manphu at 3 the clip named three is chosen and played, and Loading loads once
		// timeDelay 2 has passed.
		Assert.Equal("three", delay.source.clip.name);
		Assert.True(delay.source.isPlaying);
		Play.Frames(2);
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void DemoLoadsMan1OnlyAfterThreeSeconds() {
		Add<Demo>("Demo", 0, 0);
		// Nothing has loaded at 2.9, and Man1 has loaded by 3.1.
		Play.Frames(2.9f);
		Assert.Null(Application.loadedLevelName);
		Play.Frames(0.2f);
		Assert.Equal("Man1", Application.loadedLevelName);
	}

	[Fact]
	public void EndAnimationStartsAgainAtScene1() {
		PlayerPrefs.SetInt("Scene", 6);
		// EndAni changes the saved Scene from 6 to 1 and loads Loading.
		Send(Add<ImageControl>("End", 0, 0), "EndAni");
		Assert.Equal(1, PlayerPrefs.GetInt("Scene"));
		Assert.Equal("Loading", Application.loadedLevelName);
	}
}
