/*
 * Drives the drag scripts and the targets they touch through simulated pointer presses, moves and
 * releases. Play.Frames advances time between steps, and the checks read back positions,
 * colliders, sprites, alpha, animator states and sounds. Builder helpers give each script the
 * fields a scene would set, then run one short frame so start-up code sees them.
 * DrapController.coutTrigger is static and shared by every test, and GameTest resets it to 0
 * beforehand, so the first touch reads as 1.
 */
using UnityEngine;
using Xunit;

// Drag and drop, and how the targets react.
public class DragTests : GameTest {
	/// <summary>
	/// Builds a DrapController at (-4, -2), the home position the tests expect it to return to.
	/// box2 starts disabled because pressing swaps which collider is on. The closing frame lets
	/// start-up run after every field is set.
	/// </summary>
	static DrapController Brush(string mess, int index) {
		DrapController drag = Add<DrapController>("Brush", -4, -2);
		drag.box1 = drag.GetComponent<BoxCollider2D>();
		drag.box2 = drag.gameObject.AddComponent<BoxCollider2D>();
		drag.box2.enabled = false;
		drag.checkTag = "Face";
		drag.mess = mess;
		drag.index = index;
		drag.effect = Play.Obj("Spark", 0, 9);
		drag.source = Play.Sound(drag.gameObject, 0.5f);
		drag.obHelp = Play.Obj("Hand", -4, -1);
		drag.obHelpTarget = Hidden("Arrow");
		drag.obNext = Hidden("Next hint");
		drag.gameObject.AddComponent<Animator>();
		Play.Frames(0.02f);
		return drag;
	}

	/// <summary>
	/// Play.Images gives sprites named by prefix and index, so index 2 reads as face2. The face has
	/// no sprite until a trigger shows one.
	/// </summary>
	static UseImageControl Face() {
		UseImageControl face = Tagged("Face", "Face", 3, 2).AddComponent<UseImageControl>();
		face.images = Play.Images("face", 4);
		return face;
	}

	/// <summary>
	/// Turns a world point into the screen point the pointer input takes, using the main camera
	/// that GameTest creates.
	/// </summary>
	static Vector3 At(float x, float y) {
		return UnityEngine.Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
	}

	[Fact]
	public void DraggingTheBrushFollowsThePointerAndTouchesTheFace() {
		UseImageControl face = Face();
		DrapController brush = Brush("ShowTrigger", 2);
		// Pressing the brush is expected to swap its colliders, hide the hand hint and show the
		// arrow marking the target.
		Input.Press(Play.Screen(brush.gameObject));
		Assert.True(!brush.box1.enabled && brush.box2.enabled && !brush.obHelp.activeSelf && brush.obHelpTarget.activeSelf);
		Input.Move(At(0, -3));
		Play.Frames(0.04f);
		// The brush follows the pointer down to y = -3, compared to three places.
		Assert.Equal(-3, brush.transform.position.y, 3);
		Input.Move(Play.Screen(face.gameObject));
		Play.Frames(0.04f);
		// One touch of the Face tag counts once on the shared static counter, which started at 0.
		Assert.Equal(1, DrapController.coutTrigger);
		Assert.True(brush.source.isPlaying && !brush.obHelpTarget.activeSelf);
		// The spark copy is expected at the face's x of 3, not where the prefab was placed at x 0.
		Assert.Equal(3, GameObject.Find("Spark(Clone)").transform.position.x);
		Input.Release(Play.Screen(face.gameObject));
		// On release the brush is back at its home x of -4, with the first collider on again.
		Assert.Equal(-4, brush.transform.position.x, 3);
		Assert.True(brush.box1.enabled && !brush.box2.enabled);
	}

	[Fact]
	public void ShowTriggerActsOnTheThirdTouchAndFadeTriggerOnTheIndexth() {
		UseImageControl face = Face();
		DrapController brush = Brush("ShowTrigger", 2);
		// Each Play.Drag is a full press, move and release. For ShowTrigger the first two leave
		// the face without a sprite.
		Play.Drag(brush.gameObject, face.gameObject);
		Play.Drag(brush.gameObject, face.gameObject);
		Assert.Null(face.GetComponent<SpriteRenderer>().sprite);
		Play.Drag(brush.gameObject, face.gameObject);
		// On the third touch the face shows index 2, the index passed to Brush, and the counter is
		// back at 0.
		Assert.Equal("face2", Shown(face));
		Assert.Equal(0, DrapController.coutTrigger);
		Object.Destroy(brush.gameObject);

		// A FadeTrigger with index 2 shows the next hint only on its second touch. It then turns
		// off both colliders and leaves the sponge at home.
		DrapController sponge = Brush("FadeTrigger", 2);
		Play.Drag(sponge.gameObject, face.gameObject);
		Assert.False(sponge.obNext.activeSelf);
		Play.Drag(sponge.gameObject, face.gameObject);
		Assert.True(sponge.obNext.activeSelf);
		Assert.False(sponge.box1.enabled || sponge.box2.enabled);
		Assert.Equal(-4, sponge.transform.position.x, 3);
	}

	[Fact]
	public void MoveToSaveGoesHomeThenShowsTheNextHint() {
		DrapController brush = Brush("ShowTrigger", 2), twin = Add<DrapController>("Twin", 0, -4);
		twin.obTT = brush.gameObject;
		// Starting from x = 4 with animator state 1, MoveToSave is checked at two points. After
		// 0.5 the brush is halfway at x = 0 with state 0 and the hint still hidden. After 0.52
		// more it is home at -4 and the hint shows.
		brush.transform.position = new Vector3(4, -2, 0);
		brush.GetComponent<Animator>().SetInteger("state", 1);
		Send(brush, "MoveToSave");
		Play.Frames(0.5f);
		Assert.Equal(0, brush.transform.position.x, 1);
		Assert.Equal(0, brush.GetComponent<Animator>().GetInteger("state"));
		Assert.False(brush.obNext.activeSelf);
		Play.Frames(0.52f);
		Assert.Equal(-4, brush.transform.position.x, 3);
		Assert.True(brush.obNext.activeSelf);

		// The hint and position are reset, then MoveToSaveTT goes to the twin, whose obTT is the
		// brush. The brush still goes home, but the hint stays hidden.
		brush.obNext.SetActive(false);
		brush.transform.position = new Vector3(4, -2, 0);
		Send(twin, "MoveToSaveTT");
		Play.Frames(1.1f);
		Assert.Equal(-4, brush.transform.position.x, 3);
		Assert.False(brush.obNext.activeSelf);
	}

	[Fact]
	public void DrapAniStaysOnItsTargetUntilSetDefault() {
		UseImageControl face = Face();
		DrapAni cream = Add<DrapAni>("Cream", -4, -2);
		cream.checkTag = "Face";
		// col2 starts disabled, like box2 in Brush.
		cream.col1 = Box(cream);
		cream.col2 = cream.gameObject.AddComponent<BoxCollider2D>();
		cream.col2.enabled = false;
		cream.source = Play.Sound(cream.gameObject, 1);
		Animator animator = cream.gameObject.AddComponent<Animator>();
		Play.Frames(0.02f);
		// One drag onto the face sets state 1 and plays the sound. The cream then stays at the
		// face's x of 3 instead of going home.
		Play.Drag(cream.gameObject, face.gameObject);
		Assert.Equal(1, animator.GetInteger("state"));
		Assert.True(cream.source.isPlaying);
		Assert.Equal(3, cream.transform.position.x, 3);

		// After SetDefault the state is 0 and the cream follows the pointer to x = 0 without any
		// press. A click there sends it home to -4.
		Send(cream, "SetDefault");
		Assert.Equal(0, animator.GetInteger("state"));
		Input.Move(At(0, 0));
		Play.Frames(0.04f);
		Assert.Equal(0, cream.transform.position.x, 3);
		Input.Press(At(0, 0));
		Input.Release(At(0, 0));
		Assert.Equal(-4, cream.transform.position.x, 3);
	}

	/// <summary>
	/// Each target's object name and mess are the same string, and checktag makes it react to
	/// Hand-tagged objects.
	/// </summary>
	static ImageControl Target(string mess, float x, float y) {
		ImageControl target = Add<ImageControl>(mess, x, y);
		target.mess = mess;
		target.checktag = "Hand";
		target.source = Play.Sound(target.gameObject, 1);
		target.effect = Play.Obj("Spark", 0, 9);
		target.gameObject.AddComponent<Animator>();
		return target;
	}

	static float Alpha(Component c) {
		return c.GetComponent<SpriteRenderer>().color.a;
	}

	[Fact]
	public void TargetsFadeHideAndShowWhenTheItemTouches() {
		GameObject hand = Tagged("Hand", "Hand", 0, -4);
		ImageControl hidden = Target("Hidden", -6, 0), hidden3 = Target("Hidden3", -4, 0), hidden4 = Target("Hidden4", -2, 0);
		ImageControl show1 = Target("Show1", 0, 0), show3 = Target("Show3", 2, 0), show2 = Target("Show2", 4, 0);
		ImageControl hideNow = Target("HiddenNow", 6, 0), play = Target("PlaySource", -4, 3), stop = Target("StopSource", -2, 3);
		// Show1 and Show3 start fully transparent and Show2 with its renderer off, so showing them
		// is visible in the checks.
		show1.GetComponent<SpriteRenderer>().color = show3.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		show2.renderer.enabled = false;
		stop.source.Play();
		Play.Frames(0.02f);
		// Each target gets one Touch from the hand: one frame on it, one frame away.
		foreach (ImageControl c in new[] { hidden, hidden3, hidden4, show1, show3, show2, hideNow, play, stop }) Touch(hand, c);
		// After one touch Hidden drops to 0.5 alpha and plays its sound, and Hidden4 drops to 0.9.
		// Show1 rises to 0.5 and Show3 to 0.33.
		Assert.Equal(0.5f, Alpha(hidden), 3);
		Assert.True(hidden.source.isPlaying);
		Assert.Equal(0.9f, Alpha(hidden4), 3);
		Assert.Equal(0.5f, Alpha(show1), 3);
		Assert.Equal(0.33f, Alpha(show3), 3);
		Assert.True(show2.renderer.enabled && !hideNow.renderer.enabled);
		Assert.NotNull(GameObject.Find("Spark(Clone)"));
		Assert.True(play.source.isPlaying && !stop.source.isPlaying);
		// Hidden3 goes inactive on its second touch.
		Touch(hand, hidden3);
		Assert.False(hidden3.gameObject.activeSelf);
		// Hidden4, at 0.9 after its first touch, is inactive after nine more, ten in all.
		for (int i = 0; i < 9; i++) Touch(hand, hidden4);
		Assert.False(hidden4.gameObject.activeSelf);
	}

	[Fact]
	public void TargetsMoveTurnAndAnimateWhenTheItemTouches() {
		GameObject hand = Tagged("Hand", "Hand", 0, -4);
		// The hand carries an ItemControll with index 1, and gold is mater[1], the material the
		// glow ends up with.
		hand.AddComponent<ItemControll>().index = 1;
		ImageControl pin = Target("Dinh", -6, 0), shoe = Target("GotGiay", -4, 0), run = Target("RunAni", -2, 0);
		ImageControl back = Target("SetAniDefault", 2, 0), fall = Target("RungLong", 4, 0), sub = Target("ShowSub", 6, 0);
		// RungLong needs a Rigidbody2D. The touch sets gravityScale to 0.5 and turns off its box,
		// and the object is gone between 0.9 and 1.0 later.
		fall.gameObject.AddComponent<Rigidbody2D>();
		GameObject glow = Hidden("Glow");
		glow.AddComponent<ParticleSystem>();
		glow.AddComponent<Renderer>();
		glow.transform.parent = sub.transform;
		sub.mater = new[] { new Material { name = "pink" }, new Material { name = "gold" } };
		back.GetComponent<Animator>().SetInteger("state", 1);
		Play.Frames(0.02f);
		foreach (ImageControl c in new[] { pin, shoe, run, back, fall, sub }) Touch(hand, c);
		// Dinh becomes a child of the hand and GotGiay turns to 3 degrees. RunAni loses its box
		// and enters state 1, and SetAniDefault drops back to state 0.
		Assert.Equal(hand.transform, pin.transform.parent);
		Assert.Equal(3, shoe.transform.rotation.eulerAngles.z, 3);
		Assert.False(Box(run).enabled);
		Assert.Equal(1, run.GetComponent<Animator>().GetInteger("state"));
		Assert.Equal(0, back.GetComponent<Animator>().GetInteger("state"));
		Assert.True(glow.activeSelf);
		Assert.Equal("gold", glow.renderer.material.name);
		Assert.Equal(0.5f, fall.rigidbody2D.gravityScale);
		Assert.False(Box(fall).enabled);
		Play.Frames(0.9f);
		Assert.NotNull(GameObject.Find("RungLong"));
		Play.Frames(0.1f);
		Assert.Null(GameObject.Find("RungLong"));
		// HiddenSub deactivates the glow child again.
		Send(sub, "HiddenSub");
		Assert.False(glow.activeSelf);
	}

	[Fact]
	public void Hidden2HidesAfterFiveTouchesAndOtherTagsChangeNothing() {
		GameObject hand = Tagged("Hand", "Hand", 0, -4), foot = Tagged("Foot", "Foot", 2, -4);
		ImageControl target = Target("Hidden2", 0, 0);
		Play.Frames(0.02f);
		// A Foot-tagged touch changes neither alpha nor sound.
		Touch(foot, target);
		Assert.Equal(1f, Alpha(target));
		Assert.False(target.source.isPlaying);
		// Hidden2 stays active through four hand touches and goes inactive on the fifth.
		for (int i = 0; i < 4; i++) Touch(hand, target);
		Assert.True(target.gameObject.activeSelf);
		Touch(hand, target);
		Assert.False(target.gameObject.activeSelf);
	}

	[Fact]
	public void ShowToHiddenFadesInAndOutThenShowsTheDuplicate() {
		GameObject hand = Tagged("Hand", "Hand", 0, -4);
		ImageControl water = Target("ShowToHidden", 0, 0);
		// Starting transparent, the water is near full alpha after 2.1. Its duplicate shows only
		// after another 2.2.
		water.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		water.duplicate = Hidden("Clean");
		Play.Frames(0.02f);
		Touch(hand, water);
		Play.Frames(2.1f);
		Assert.InRange(Alpha(water), 0.9f, 1f);
		Assert.False(water.duplicate.activeSelf);
		Play.Frames(2.2f);
		Assert.True(water.duplicate.activeSelf);
	}

	[Fact]
	public void IdleCharBlinksThreeTimesAndASpaTouchKeepsTheEyesShut() {
		IdleChar idle = Add<IdleChar>("Princess", 0, 0);
		// Chained assignment: the watched eyes object is also idle.mi.
		GameObject eyes = idle.mi = Play.Obj("Eyelids", 0, 0), mask = Tagged("Mask", "Mask", 0, -4);
		// The loop samples 160 frames of 0.02, which is 3.2 in all. Each sample records x while
		// the eyes object is active and a dot while it is not.
		idle.delayTime = 2;
		idle.checkSpa = true;
		idle.listTag = new[] { "Cream", "Mask" };
		string shut = "";
		for (int i = 0; i < 160; i++) {
			Play.Frames(0.02f);
			shut += eyes.activeSelf ? "x" : ".";
		}
		// Splitting on dots and dropping empty pieces counts the runs of x, so exactly three
		// separate active stretches are expected. The first 100 samples, up to 2.0, must all be
		// dots.
		Assert.Equal(3, shut.Split(new[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries).Length);
		Assert.StartsWith(new string('.', 100), shut);

		Play.Frames(1);
		// After a Mask touch, Mask being in listTag, the eyes object is still active 4.9 later and
		// off by 5.1. It is active again two later.
		Touch(mask, idle);
		Play.Frames(4.9f);
		Assert.True(eyes.activeSelf);
		Play.Frames(0.2f);
		Assert.False(eyes.activeSelf);
		Play.Frames(2);
		Assert.True(eyes.activeSelf);
	}

	[Fact]
	public void LearnMovesTheMouthWhileTheClipLasts() {
		Learn learn = Add<Learn>("Mouth", 0, 0);
		// Chained assignment: mim and the renderer's starting sprite are the same shut image.
		learn.mim = learn.GetComponent<SpriteRenderer>().sprite = Play.Image("shut");
		learn.mo = Play.Image("open");
		learn.source = Play.Sound(learn.gameObject, 1);
		string seen = "";
		// Samples fall at 0.16, 0.46, 0.76, 1.06, 1.36 and 1.66. The clip is 1 long, so all three
		// samples after it ends read open.
		for (int i = 0; i < 6; i++) {
			Play.Frames(i == 0 ? 0.16f : 0.3f);
			seen += Shown(learn) + " ";
		}
		Assert.Equal("shut open shut open open open ", seen);
	}
}
