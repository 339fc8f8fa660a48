using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Photo capture and save, panels and dialogs, camera and scene life.
public class PanelTests : GameTest {
	ButtonController Button(string name, ButtonController.State state, float x) {
		GameObject g = Play.Button(name, x, -4);
		ButtonController b = g.AddComponent<ButtonController>();
		b.curentState = state;
		b.source = Play.Sound(g, 0.5f);
		return b;
	}

	[Fact]
	public void CaptureThenSaveLeavesAPngOfTheCameraView() {
		Directory.CreateDirectory("/mnt/sdcard");
		System.DateTime start = System.DateTime.UtcNow.AddSeconds(-1);
		ButtonController capture = Button("Capture", ButtonController.State.Capture, -4);
		capture.rt = new RenderTexture(64, 48, 24);
		capture.obOpen = Play.Obj("Frame", 0, 0);
		capture.obOpen.SetActive(false);
		ImageControl frame = capture.obOpen.AddComponent<ImageControl>();
		frame.duplicate = Play.Obj("Photo", 0, 0);
		frame.duplicate.AddComponent<SpriteRenderer>();
		frame.shadow = Play.Obj("Shadow", 0, 0);
		frame.shadow.SetActive(false);
		ButtonController save = Button("Save", ButtonController.State.Save, 4);
		save.obClose = Play.Obj("Tools", 0, 0);
		save.nextHelp = Button("Next", ButtonController.State.Next, 6).gameObject;
		save.nextHelp.SetActive(false);
		Play.Frames(0.02f);
		Play.Click(capture.gameObject);
		Assert.True(capture.source.isPlaying);
		Assert.True(frame.shadow.activeSelf);
		Assert.Equal(64, frame.duplicate.GetComponent<SpriteRenderer>().sprite.texture.width);
		Play.Click(save.gameObject);
		Assert.False(save.obClose.activeSelf);
		Assert.True(save.nextHelp.activeSelf && save.nextHelp.GetComponent<ButtonController>().help);

		string file = Directory.GetFiles("/mnt/sdcard", "*.png").Where(f => File.GetLastWriteTimeUtc(f) >= start).Single();
		byte[] png = File.ReadAllBytes(file);
		File.Delete(file);
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
		Assert.Equal(64, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
		Assert.Equal(48, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
	}

	[Fact]
	public void BackAndContinueSlideThePanelAndStopAtTheEdges() {
		GameObject panel = Play.Obj("Panel", 8, 0), close = Play.Obj("Close", 0, 0);
		ButtonController back = Button("Back", ButtonController.State.Back, -4), next = Button("Continue", ButtonController.State.Continue, 4);
		back.obOpen = next.obOpen = panel;
		back.obClose = next.obClose = close;
		Play.Frames(0.02f);
		Play.Click(back.gameObject);
		Play.Frames(0.4f);
		Play.Click(back.gameObject);
		Play.Frames(0.42f);
		Assert.Equal(12, panel.transform.position.x, 3);
		Assert.False(back.gameObject.activeSelf);
		close.SetActive(false);
		string seen = "";
		for (int i = 0; i < 5; i++) {
			Play.Click(next.gameObject);
			Play.Frames(0.82f);
			seen += panel.transform.position.x + (close.activeSelf ? "+" : "") + " ";
		}
		Assert.Equal("7+ 2+ -3+ -8+ -12+ ", seen);
		Assert.False(next.gameObject.activeSelf);
	}

	OpenDialog Dialog(string name, float x, bool isEnd) {
		GameObject g = Play.Button(name, x, 0);
		OpenDialog dialog = g.AddComponent<OpenDialog>();
		dialog.dialogOpen = Play.Obj(name + " dialog", 0, 0);
		dialog.dialogOpen.SetActive(false);
		dialog.close = new[] { Play.Obj(name + " menu", 0, 0) };
		dialog.isEnd = isEnd;
		dialog.menu1 = Play.Obj(name + " menu1", 0, 0);
		dialog.menu2 = Play.Obj(name + " menu2", 0, 0);
		dialog.menu1.SetActive(false);
		dialog.menu2.SetActive(false);
		return dialog;
	}

	[Fact]
	public void OpenDialogHidesTheMenuShowsItsDialogAndLocksForASecond() {
		OpenDialog dialog = Dialog("Settings", 0, false);
		Play.Frames(0.02f);
		Play.Click(dialog.gameObject);
		Assert.False(dialog.close[0].activeSelf);
		Assert.True(dialog.dialogOpen.activeSelf);
		dialog.dialogOpen.SetActive(false);
		Play.Frames(0.9f);
		Play.Click(dialog.gameObject);
		Assert.False(dialog.dialogOpen.activeSelf);
		Play.Frames(0.12f);
		Play.Click(dialog.gameObject);
		Assert.True(dialog.dialogOpen.activeSelf);
	}

	[Fact]
	public void EndDialogMenusShowOnlyWhenConnectedAndOnlyOnce() {
		TestConnect connect = Play.Obj("LoadAdsApp", 0, 0).AddComponent<TestConnect>();
		FullScreen full = UnityEngine.Camera.main.gameObject.AddComponent<FullScreen>();
		OpenDialog offline = Dialog("Offline", -4, true), online = Dialog("Online", 4, true);
		Play.Frames(0.02f);
		Play.Click(offline.gameObject);
		Assert.False(offline.menu1.activeSelf || offline.menu2.activeSelf);
		Assert.True(MyAdsManager.bannerShown && full.EnableBanner);

		connect.Connected = true;
		Play.Frames(1.02f);
		Play.Click(offline.gameObject);
		Assert.False(offline.menu1.activeSelf);
		Play.Click(online.gameObject);
		Assert.True(online.menu1.activeSelf && online.menu2.activeSelf && online.dialogOpen.activeSelf);
		Assert.False(MyAdsManager.bannerShown || full.EnableBanner);
		online.menu1.SetActive(false);
		Play.Frames(1.02f);
		Play.Click(online.gameObject);
		Assert.False(online.menu1.activeSelf);
	}

	[Fact]
	public void PopupShowsItsBackgroundShrinksAndHidesOrGoesHome() {
		GameObject tip = Play.Obj("Tip", 0, 0), end = Play.Obj("End", 0, 0);
		PopupController popup = tip.AddComponent<PopupController>(), last = end.AddComponent<PopupController>();
		popup.source = Play.Sound(tip, 1);
		popup.nen = Play.Obj("Shade", 0, 0);
		popup.nen.SetActive(false);
		last.source = Play.Sound(end, 1.5f);
		last.endgame = true;
		Play.Frames(1);
		Assert.False(popup.nen.activeSelf);
		Play.Frames(0.5f);
		Assert.True(popup.nen.activeSelf);
		Assert.InRange(tip.transform.localScale.x, 0.4f, 0.6f);
		Play.Frames(0.56f);
		Assert.False(tip.activeSelf);
		Assert.Null(Application.loadedLevelName);
		Play.Frames(0.5f);
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.False(MyAdsManager.bannerShown);
	}

	[Fact]
	public void EndGameMovesTheCakeThenShowsTheNextButton() {
		ButtonController end = Button("EndGame", ButtonController.State.EndGame, 0);
		end.obClose = Play.Obj("Gifts", 0, 0);
		end.obOpen = Play.Obj("Party", 0, 0);
		end.nextButton = Play.Obj("Next", 5, -4);
		end.obOpen.SetActive(false);
		end.nextButton.SetActive(false);
		GameObject cake = Tagged("Cake", "Banh", 4, 4);
		Tagged("Camera light", "Cam", 0, 9);
		Play.Frames(0.02f);
		Play.Click(end.gameObject);
		Assert.True(end.source.isPlaying && end.obOpen.activeSelf && !end.obClose.activeSelf);
		Assert.False(end.renderer.enabled || Box(end.gameObject).enabled);
		Play.Frames(1.9f);
		Assert.False(end.nextButton.activeSelf);
		Play.Frames(0.12f);
		Assert.Equal(-0.11f, cake.transform.position.x, 3);
		Assert.Equal(-0.94f, cake.transform.position.y, 3);
		Assert.True(end.nextButton.activeSelf);
	}

	[Fact]
	public void CameraPansThereAndBackAndEscapeTogglesTheMenu() {
		Camera cam = UnityEngine.Camera.main;
		CameraFollow follow = cam.gameObject.AddComponent<CameraFollow>();
		follow.checkcam = true;
		follow.scalesize = 1.5f;
		follow.action = Play.Obj("Quit menu", 0, 0);
		follow.action.SetActive(false);
		Play.Frames(1.5f);
		Assert.Equal(1.5f, cam.aspect);
		Assert.Equal(12, cam.transform.position.x, 0);
		Play.Frames(1.52f);
		Assert.Equal(24, cam.transform.position.x, 3);
		Play.Frames(2);
		Assert.Equal(0, cam.transform.position.x, 3);
		Assert.Equal(-20, cam.transform.position.z);
		Input.PressKey(KeyCode.Escape);
		Play.Frames(0.02f);
		Assert.True(follow.action.activeSelf);
		Play.Frames(0.02f);
		Assert.True(follow.action.activeSelf);
		Input.PressKey(KeyCode.Escape);
		Play.Frames(0.02f);
		Assert.False(follow.action.activeSelf);
	}

	[Fact]
	public void EffectBeginMirrorsOrNudgesAndPlaysAgainWhenShownAgain() {
		GameObject panel = Play.Obj("Panel", 3, 3), title = Play.Obj("Title", 3, 5), door = Play.Obj("Door", 1, 0), dialog = Play.Obj("Dialog", 5, 3);
		title.transform.parent = dialog.transform.parent = panel.transform;
		EffectBegin drop = title.AddComponent<EffectBegin>();
		drop.delayTime = 0.5f;
		door.AddComponent<EffectBegin>().kinematic = 3;
		EffectBegin swing = dialog.AddComponent<EffectBegin>();
		swing.dialog = true;
		swing.delayTime = 0.5f;
		Play.Frames(0.64f);
		Assert.Equal(4, door.transform.position.x, 3);
		Play.Frames(0.9f);
		Assert.Equal(-2, title.transform.localPosition.y, 1);
		Assert.Equal(-2, dialog.transform.localPosition.x, 1);
		Play.Frames(1);
		Assert.Equal(2, title.transform.localPosition.y, 3);

		title.transform.localPosition = new Vector3(0, 1, 0);
		title.SetActive(false);
		Assert.Equal(2, title.transform.localPosition.y, 3);
		title.SetActive(true);
		Play.Frames(1.52f);
		Assert.Equal(-2, title.transform.localPosition.y, 1);
	}

	[Fact]
	public void SparkleBobsAndFishSwimsAcrossAndTurns() {
		GameObject star = Play.Obj("Star", 0, 0), fish = Play.Obj("Fish", 5, 0);
		star.AddComponent<EffectSparke>().time = 0.5f;
		fish.AddComponent<Fish>().y = 2;
		Play.Frames(0.52f);
		Assert.Equal(-0.07f, star.transform.position.y, 3);
		Play.Frames(1);
		Assert.Equal(-0.07f, star.transform.position.y, 3);
		Play.Frames(1.3f);
		Assert.True(fish.transform.position.x > -5);
		Assert.Equal(0, fish.transform.rotation.eulerAngles.y);
		Play.Frames(5.3f);
		Assert.Equal(180, fish.transform.rotation.eulerAngles.y);
		Assert.InRange(fish.transform.position.y, -2, 2);
		Assert.True(fish.transform.position.x < 5);
	}

	[Fact]
	public void SavedObjectFollowsItsTargetAndSortsItsLayers() {
		GameObject head = Tagged("Head", "Head", 2, 3), crown = Play.Obj("Crown", 0, 0), jewel = Play.Obj("Jewel", 0, 0);
		head.transform.localScale = new Vector3(2, 2, 1);
		crown.AddComponent<SpriteRenderer>();
		jewel.AddComponent<SpriteRenderer>();
		jewel.transform.parent = crown.transform;
		ObjectSave save = crown.AddComponent<ObjectSave>();
		save.checkTag = "Head";
		save.layer = 3;
		save.order = 5;
		Play.Frames(0.02f);
		Assert.Equal(2, crown.transform.position.x);
		Assert.Equal(2, crown.transform.localScale.x);
		Assert.Equal(5, crown.renderer.sortingOrder);
		Assert.Equal(6, jewel.renderer.sortingOrder);
		Assert.Equal(3, jewel.renderer.sortingLayerID);

		save.setParent = true;
		head.transform.position = new Vector3(-1, 0, 0);
		Play.Frames(0.02f);
		Assert.Equal(head.transform, crown.transform.parent);
		Assert.Equal(-1, crown.transform.position.x);
		Assert.Equal(1, crown.transform.localScale.x);
	}
}
