/*
 * Tests for photo capture and saving, sliding panels, dialogs, popups, the end-game button, camera
 * panning, intro effects, decorations and objects that attach to tagged targets. Each test builds
 * its own scene through the GameTest helpers and sets public component fields. It then advances
 * simulated time with Play.Frames, triggers input with Click or Input.PressKey, and asserts on the
 * resulting objects. Button does not step time, so callers finish wiring fields before their first
 * Play.Frames; Dialog wires everything and steps a frame itself.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Photo capture and save, panels and dialogs, camera and scene life.
public class PanelTests : GameTest {
	/// <summary>
	/// Names the button after its state, places it on the row at y -4 and attaches a 0.5 second
	/// sound, so later tests can check source.isPlaying after a click.
	/// </summary>
	static ButtonController Button(ButtonController.State state, float x) {
		ButtonController b = Add<ButtonController>(state.ToString(), x, -4);
		b.curentState = state;
		b.source = Play.Sound(b.gameObject, 0.5f);
		return b;
	}

	[Fact]
	public void CaptureThenSaveLeavesAPngOfTheCameraView() {
		Directory.CreateDirectory("/mnt/sdcard");
		// Set a second back so the write-time filter below matches the PNG saved during this run.
		System.DateTime start = System.DateTime.UtcNow.AddSeconds(-1);
		ButtonController capture = Button(ButtonController.State.Capture, -4), save = Button(ButtonController.State.Save, 4);
		// The 64 by 48 size is what the sprite width and the PNG header checks below expect.
		capture.rt = new RenderTexture(64, 48, 24);
		ImageControl frame = Hidden("Frame").AddComponent<ImageControl>();
		capture.obOpen = frame.gameObject;
		frame.duplicate = Play.Obj("Photo", 0, 0);
		frame.duplicate.AddComponent<SpriteRenderer>();
		frame.shadow = Hidden("Shadow");
		save.obClose = Play.Obj("Tools", 0, 0);
		save.nextHelp = Button(ButtonController.State.Next, 6).gameObject;
		save.nextHelp.SetActive(false);
		Play.Frames(0.02f);
		Click(capture);
		Assert.True(capture.source.isPlaying && frame.shadow.activeSelf);
		Assert.Equal(64, frame.duplicate.GetComponent<SpriteRenderer>().sprite.texture.width);
		Click(save);
		Assert.False(save.obClose.activeSelf);
		Assert.True(save.nextHelp.activeSelf && save.nextHelp.GetComponent<ButtonController>().help);

		// Single throws if no file, or more than one file, in the folder was written since start.
		string file = Directory.GetFiles("/mnt/sdcard", "*.png").Single(f => File.GetLastWriteTimeUtc(f) >= start);
		byte[] png = File.ReadAllBytes(file);
		File.Delete(file);
		// The first four bytes of the standard PNG signature.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
		// In a PNG, the 8-byte signature is followed by the IHDR chunk's 4-byte length and 4-byte
		// type, so the width is the big-endian integer at bytes 16 to 19 and the height is at
		// bytes 20 to 23. A width of 64 reads as 0, 0, 0, 64.
		Assert.Equal(64, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
		Assert.Equal(48, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
	}

	[Fact]
	public void BackAndContinueSlideThePanelAndStopAtTheEdges() {
		GameObject panel = Play.Obj("Panel", 8, 0), close = Play.Obj("Close", 0, 0);
		ButtonController back = Button(ButtonController.State.Back, -4), next = Button(ButtonController.State.Continue, 4);
		back.obOpen = next.obOpen = panel;
		back.obClose = next.obClose = close;
		Play.Frames(0.02f);
		Click(back);
		Play.Frames(0.4f);
		Click(back);
		Play.Frames(0.42f);
		// Two back clicks from x 8 end at the 12 edge, and the back button then hides itself.
		Assert.Equal(12, panel.transform.position.x, 3);
		Assert.False(back.gameObject.activeSelf);
		// Switched off so that each "+" in the trace shows the continue click turning it back on.
		close.SetActive(false);
		string seen = "";
		for (int i = 0; i < 5; i++) {
			Click(next);
			Play.Frames(0.82f);
			seen += panel.transform.position.x + (close.activeSelf ? "+" : "") + " ";
		}
		// Each continue moves the panel 5 to the left, from 12 down to -8, and the last step is
		// clipped at the -12 edge. The expected string depends on the float formatting of whole
		// numbers.
		Assert.Equal("7+ 2+ -3+ -8+ -12+ ", seen);
		Assert.False(next.gameObject.activeSelf);
	}

	/// <summary>
	/// Builds an end or normal dialog with one visible menu for it to hide and a hidden dialog and
	/// two hidden menus for it to show.
	/// </summary>
	static OpenDialog Dialog(string name, float x, bool isEnd) {
		OpenDialog dialog = Add<OpenDialog>(name, x, 0);
		dialog.dialogOpen = Hidden(name + " dialog");
		dialog.close = new[] { Play.Obj(name + " menu", 0, 0) };
		dialog.isEnd = isEnd;
		dialog.menu1 = Hidden(name + " menu1");
		dialog.menu2 = Hidden(name + " menu2");
		Play.Frames(0.02f);
		return dialog;
	}

	[Fact]
	public void OpenDialogHidesTheMenuShowsItsDialogAndLocksForASecond() {
		OpenDialog dialog = Dialog("Settings", 0, false);
		Click(dialog);
		Assert.False(dialog.close[0].activeSelf);
		Assert.True(dialog.dialogOpen.activeSelf);
		dialog.dialogOpen.SetActive(false);
		// At 0.9 seconds the lock still holds, so this click leaves the dialog hidden. At about
		// 1.02 seconds the next click opens it again.
		Play.Frames(0.9f);
		Click(dialog);
		Assert.False(dialog.dialogOpen.activeSelf);
		Play.Frames(0.12f);
		Click(dialog);
		Assert.True(dialog.dialogOpen.activeSelf);
	}

	[Fact]
	public void EndDialogMenusShowOnlyWhenConnectedAndOnlyOnce() {
		// With no LoadAdsApp object in the scene, the dialog still opens and its Box collider is
		// disabled.
		OpenDialog alone = Dialog("Alone", 0, true);
		Click(alone);
		Assert.True(alone.dialogOpen.activeSelf && !Box(alone).enabled);

		// The connection check is found through an object named LoadAdsApp. While Connected is
		// false, the end dialog shows no menus and the banner stays on.
		TestConnect connect = Play.Obj("LoadAdsApp", 0, 0).AddComponent<TestConnect>();
		FullScreen full = UnityEngine.Camera.main.gameObject.AddComponent<FullScreen>();
		OpenDialog offline = Dialog("Offline", -4, true), online = Dialog("Online", 4, true);
		Click(offline);
		Assert.False(offline.menu1.activeSelf || offline.menu2.activeSelf);
		Assert.True(MyAdsManager.bannerShown && full.EnableBanner);

		connect.Connected = true;
		// Waits past the one-second lock. The offline dialog has already been used once, so it
		// shows menu1 no more, even with a connection.
		Play.Frames(1.02f);
		Click(offline);
		Assert.False(offline.menu1.activeSelf);
		Click(online);
		Assert.True(online.menu1.activeSelf && online.menu2.activeSelf && online.dialogOpen.activeSelf);
		Assert.False(MyAdsManager.bannerShown || full.EnableBanner);
		online.menu1.SetActive(false);
		// A second click on the online dialog leaves menu1 hidden, so the menus are shown only
		// once.
		Play.Frames(1.02f);
		Click(online);
		Assert.False(online.menu1.activeSelf);
	}

	[Fact]
	public void PopupShowsItsBackgroundShrinksAndHidesOrGoesHome() {
		// Timeline: the shade is still hidden at 1 s and shown by 1.5 s, when the scale is near
		// half. The popup hides by 2.06 s. The endgame popup loads Home between 2.06 s and 2.56 s
		// and turns the banner off.
		PopupController popup = Add<PopupController>("Tip", 0, 0), last = Add<PopupController>("End", 0, 0);
		popup.source = Play.Sound(popup.gameObject, 1);
		popup.nen = Hidden("Shade");
		last.source = Play.Sound(last.gameObject, 1.5f);
		last.endgame = true;
		Play.Frames(1);
		Assert.False(popup.nen.activeSelf);
		Play.Frames(0.5f);
		Assert.True(popup.nen.activeSelf);
		Assert.InRange(popup.transform.localScale.x, 0.4f, 0.6f);
		Play.Frames(0.56f);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Null(Application.loadedLevelName);
		Play.Frames(0.5f);
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.False(MyAdsManager.bannerShown);
	}

	[Fact]
	public void EndGameMovesTheCakeThenShowsTheNextButton() {
		ButtonController end = Button(ButtonController.State.EndGame, 0);
		end.obClose = Play.Obj("Gifts", 0, 0);
		end.obOpen = Hidden("Party");
		end.nextButton = Hidden("Next");
		// The cake is found by its Banh tag. Two seconds after the click it is expected at (-0.11,
		// -0.94), and the next button and camera light appear between 1.92 and 2.04 seconds.
		GameObject cake = Tagged("Cake", "Banh", 4, 4);
		end.obCam = Hidden("Camera light");
		Play.Frames(0.02f);
		Click(end);
		Assert.True(end.source.isPlaying && end.obOpen.activeSelf && !end.obClose.activeSelf);
		Assert.False(end.renderer.enabled || Box(end).enabled);
		Play.Frames(1.9f);
		Assert.False(end.nextButton.activeSelf);
		Play.Frames(0.12f);
		Assert.Equal(-0.11f, cake.transform.position.x, 3);
		Assert.Equal(-0.94f, cake.transform.position.y, 3);
		Assert.True(end.nextButton.activeSelf && end.obCam.activeSelf);
	}

	[Fact]
	public void CameraPansThereAndBackAndEscapeTogglesTheMenu() {
		CameraFollow follow = UnityEngine.Camera.main.gameObject.AddComponent<CameraFollow>();
		Transform cam = follow.transform;
		// With checkcam set, the camera takes the aspect ratio from scalesize. It pans to x 12 by
		// 1.5 s and x 24 by about 3 s, then returns to 0 at z -20 by about 5 s.
		follow.checkcam = true;
		follow.scalesize = 1.5f;
		follow.action = Hidden("Quit menu");
		Play.Frames(1.5f);
		Assert.Equal(1.5f, UnityEngine.Camera.main.aspect);
		Assert.Equal(12, cam.position.x, 0);
		Play.Frames(1.52f);
		Assert.Equal(24, cam.position.x, 3);
		Play.Frames(2);
		Assert.Equal(0, cam.position.x, 3);
		Assert.Equal(-20, cam.position.z);
		// Each Escape press toggles the action menu.
		Input.PressKey(KeyCode.Escape);
		Play.Frames(0.04f);
		Assert.True(follow.action.activeSelf);
		Input.PressKey(KeyCode.Escape);
		Play.Frames(0.02f);
		Assert.False(follow.action.activeSelf);
	}

	[Fact]
	public void EffectBeginMirrorsOrNudgesAndPlaysAgainWhenShownAgain() {
		GameObject panel = Play.Obj("Panel", 3, 3);
		EffectBegin drop = Play.Obj("Title", 3, 5).AddComponent<EffectBegin>(), swing = Play.Obj("Dialog", 5, 3).AddComponent<EffectBegin>();
		drop.transform.parent = swing.transform.parent = panel.transform;
		drop.delayTime = swing.delayTime = 0.5f;
		swing.dialog = true;
		EffectBegin door = Play.Obj("Door", 1, 0).AddComponent<EffectBegin>();
		door.transform.parent = panel.transform;
		// The door moves right by its kinematic value, from x 1 to 4, by 0.64 seconds.
		door.kinematic = 3;
		Play.Frames(0.64f);
		Assert.Equal(4, door.transform.position.x, 3);
		Play.Frames(0.9f);
		// The plain effect starts at local y 2 and passes -2 before returning. The dialog effect
		// does the same along x.
		Assert.Equal(-2, drop.transform.localPosition.y, 1);
		Assert.Equal(-2, swing.transform.localPosition.x, 1);
		Play.Frames(1);
		Assert.Equal(2, drop.transform.localPosition.y, 3);

		drop.transform.localPosition = new Vector3(0, 1, 0);
		// Disabling restores the starting local position, overriding the y of 1 set above, and
		// re-enabling replays the effect.
		drop.gameObject.SetActive(false);
		Assert.Equal(2, drop.transform.localPosition.y, 3);
		drop.gameObject.SetActive(true);
		Play.Frames(1.52f);
		Assert.Equal(-2, drop.transform.localPosition.y, 1);
	}

	[Fact]
	public void SparkleBobsAndFishSwimsAcrossAndTurns() {
		GameObject star = Play.Obj("Star", 0, 0), fish = Play.Obj("Fish", 5, 0);
		star.AddComponent<EffectSparke>().time = 0.5f;
		fish.AddComponent<Fish>().y = 2;
		// The star sits at y -0.07 at both 0.52 and 1.52 seconds.
		Play.Frames(0.52f);
		Assert.Equal(-0.07f, star.transform.position.y, 3);
		Play.Frames(1);
		Assert.Equal(-0.07f, star.transform.position.y, 3);
		Play.Frames(1.3f);
		// The fish has crossed past x -5 by 1.82 seconds without turning. By 7.12 seconds it faces
		// 180 degrees on its way back, within y ±2.
		Assert.True(fish.transform.position.x > -5);
		Assert.Equal(0, fish.transform.rotation.eulerAngles.y);
		Play.Frames(5.3f);
		Assert.Equal(180, fish.transform.rotation.eulerAngles.y);
		Assert.InRange(fish.transform.position.y, -2, 2);
		Assert.True(fish.transform.position.x < 5);
	}

	[Fact]
	public void SavedObjectFollowsItsTargetAndSortsItsLayers() {
		GameObject head = Tagged("Head", "Head", 2, 3);
		ObjectSave crown = Add<ObjectSave>("Crown", 0, 0);
		Renderer jewel = Play.Obj("Jewel", 0, 0).AddComponent<SpriteRenderer>();
		head.transform.localScale = new Vector3(2, 2, 1);
		jewel.transform.parent = crown.transform;
		crown.checkTag = "Head";
		crown.layer = 3;
		crown.order = 5;
		Play.Frames(0.02f);
		// Without setParent, the crown copies the head's x and scale. Its renderer takes order 5,
		// and the child jewel gets order 6 on sorting layer 3.
		Assert.Equal(2, crown.transform.position.x);
		Assert.Equal(2, crown.transform.localScale.x);
		Assert.Equal(5, crown.renderer.sortingOrder);
		Assert.Equal(6, jewel.sortingOrder);
		Assert.Equal(3, jewel.sortingLayerID);

		crown.setParent = true;
		head.transform.position = new Vector3(-1, 0, 0);
		Play.Frames(0.02f);
		// With setParent, the crown becomes a child of the head and follows it to x -1. Its local
		// scale drops to 1 under the head's scale of 2.
		Assert.Equal(head.transform, crown.transform.parent);
		Assert.Equal(-1, crown.transform.position.x);
		Assert.Equal(1, crown.transform.localScale.x);
	}
}
