using UnityEngine;
using Xunit;

// Drag and drop, and how the targets react.
public class DragTests : GameTest {
	static DrapController Brush(string mess, int index, GameObject target) {
		GameObject g = Play.Button("Brush", -4, -2);
		DrapController drag = g.AddComponent<DrapController>();
		drag.box1 = g.GetComponent<BoxCollider2D>();
		drag.box2 = g.AddComponent<BoxCollider2D>();
		drag.box2.enabled = false;
		drag.checkTag = target.tag;
		drag.mess = mess;
		drag.index = index;
		drag.effect = Play.Obj("Spark", 0, 9);
		drag.source = Play.Sound(g, 0.5f);
		drag.obHelp = Play.Obj("Hand", -4, -1);
		drag.obHelpTarget = Play.Obj("Arrow", 3, 3);
		drag.obHelpTarget.SetActive(false);
		drag.obNext = Play.Obj("Next hint", 5, 5);
		drag.obNext.SetActive(false);
		g.AddComponent<Animator>();
		return drag;
	}

	static GameObject Face() {
		GameObject face = Tagged("Face", "Face", 3, 2);
		face.AddComponent<UseImageControl>().images = Play.Images("face", 4);
		return face;
	}

	[Fact]
	public void DraggingTheBrushFollowsThePointerAndTouchesTheFace() {
		GameObject face = Face();
		DrapController brush = Brush("ShowTrigger", 2, face);
		Play.Frames(0.02f);
		Input.Press(Play.Screen(brush.gameObject));
		Assert.True(!brush.box1.enabled && brush.box2.enabled);
		Assert.False(brush.obHelp.activeSelf);
		Assert.True(brush.obHelpTarget.activeSelf);
		Input.Move(UnityEngine.Camera.main.WorldToScreenPoint(new Vector3(0, -3, 0)));
		Play.Frames(0.04f);
		Assert.Equal(0, brush.transform.position.x, 3);
		Assert.Equal(-3, brush.transform.position.y, 3);
		Input.Move(Play.Screen(face));
		Play.Frames(0.04f);
		Assert.Equal(1, DrapController.coutTrigger);
		Assert.True(brush.source.isPlaying);
		Assert.Equal(face.transform.position.x, GameObject.Find("Spark(Clone)").transform.position.x);
		Assert.False(brush.obHelpTarget.activeSelf);
		Input.Release(Play.Screen(face));
		Assert.Equal(-4, brush.transform.position.x, 3);
		Assert.True(brush.box1.enabled && !brush.box2.enabled);
	}

	[Fact]
	public void ShowTriggerActsOnTheThirdTouchAndFadeTriggerOnTheIndexth() {
		GameObject face = Face();
		DrapController brush = Brush("ShowTrigger", 2, face);
		Play.Frames(0.02f);
		Play.Drag(brush.gameObject, face);
		Play.Drag(brush.gameObject, face);
		Assert.Null(face.GetComponent<SpriteRenderer>().sprite);
		Play.Drag(brush.gameObject, face);
		Assert.Equal("face2", face.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(0, DrapController.coutTrigger);
		Object.Destroy(brush.gameObject);

		DrapController sponge = Brush("FadeTrigger", 2, face);
		Play.Frames(0.02f);
		Play.Drag(sponge.gameObject, face);
		Assert.False(sponge.obNext.activeSelf);
		Play.Drag(sponge.gameObject, face);
		Assert.True(sponge.obNext.activeSelf);
		Assert.False(sponge.box1.enabled || sponge.box2.enabled);
		Assert.Equal(-4, sponge.transform.position.x, 3);
		Assert.Equal(0, DrapController.coutTrigger);
	}

	[Fact]
	public void MoveToSaveGoesHomeThenShowsTheNextHint() {
		GameObject face = Face();
		DrapController brush = Brush("ShowTrigger", 2, face);
		GameObject twin = Play.Button("Twin", 0, -4);
		twin.AddComponent<DrapController>().obTT = brush.gameObject;
		Play.Frames(0.02f);
		brush.transform.position = new Vector3(4, -2, 0);
		brush.GetComponent<Animator>().SetInteger("state", 1);
		brush.SendMessage("MoveToSave", SendMessageOptions.DontRequireReceiver);
		Play.Frames(0.5f);
		Assert.Equal(0, brush.transform.position.x, 1);
		Assert.Equal(0, brush.GetComponent<Animator>().GetInteger("state"));
		Assert.False(brush.obNext.activeSelf);
		Play.Frames(0.52f);
		Assert.Equal(-4, brush.transform.position.x, 3);
		Assert.True(brush.obNext.activeSelf);

		brush.obNext.SetActive(false);
		brush.transform.position = new Vector3(4, -2, 0);
		twin.SendMessage("MoveToSaveTT", SendMessageOptions.DontRequireReceiver);
		Play.Frames(1.1f);
		Assert.Equal(-4, brush.transform.position.x, 3);
		Assert.False(brush.obNext.activeSelf);
	}

	[Fact]
	public void DrapAniStaysOnItsTargetUntilSetDefault() {
		GameObject face = Face(), g = Play.Button("Cream", -4, -2);
		DrapAni cream = g.AddComponent<DrapAni>();
		cream.checkTag = "Face";
		cream.col1 = g.GetComponent<BoxCollider2D>();
		cream.col2 = g.AddComponent<BoxCollider2D>();
		cream.col2.enabled = false;
		cream.source = Play.Sound(g, 1);
		Animator animator = g.AddComponent<Animator>();
		Play.Frames(0.02f);
		Play.Drag(g, face);
		Assert.Equal(1, animator.GetInteger("state"));
		Assert.True(cream.source.isPlaying);
		Assert.Equal(3, g.transform.position.x, 3);

		g.SendMessage("SetDefault", SendMessageOptions.DontRequireReceiver);
		Assert.Equal(0, animator.GetInteger("state"));
		Vector3 away = UnityEngine.Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0));
		Input.Move(away);
		Play.Frames(0.04f);
		Assert.Equal(0, g.transform.position.x, 3);
		Input.Press(away);
		Input.Release(away);
		Assert.Equal(-4, g.transform.position.x, 3);
	}

	ImageControl Target(string mess, float x, float y) {
		GameObject g = Play.Button(mess, x, y);
		ImageControl target = g.AddComponent<ImageControl>();
		target.mess = mess;
		target.checktag = "Hand";
		target.source = Play.Sound(g, 1);
		target.effect = Play.Obj("Spark", 0, 9);
		g.AddComponent<Animator>();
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
		ImageControl hideNow = Target("HiddenNow", 6, 0), showNow = Target("ShowNow", -6, 3);
		ImageControl play = Target("PlaySource", -4, 3), stop = Target("StopSource", -2, 3);
		foreach (ImageControl c in new[] { show1, show3 }) c.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		show2.renderer.enabled = showNow.renderer.enabled = false;
		stop.source.Play();
		Play.Frames(0.02f);
		foreach (ImageControl c in new[] { hidden, hidden3, hidden4, show1, show3, show2, hideNow, showNow, play, stop }) Touch(hand, c.gameObject);
		Assert.Equal(0.5f, Alpha(hidden), 3);
		Assert.True(hidden.source.isPlaying);
		Assert.Equal(0.9f, Alpha(hidden4), 3);
		Assert.Equal(0.5f, Alpha(show1), 3);
		Assert.Equal(0.33f, Alpha(show3), 3);
		Assert.True(show2.renderer.enabled && showNow.renderer.enabled);
		Assert.False(hideNow.renderer.enabled);
		Assert.NotNull(GameObject.Find("Spark(Clone)"));
		Assert.True(play.source.isPlaying);
		Assert.False(stop.source.isPlaying);
		Touch(hand, hidden3.gameObject);
		Assert.False(hidden3.gameObject.activeSelf);
		for (int i = 0; i < 9; i++) Touch(hand, hidden4.gameObject);
		Assert.False(hidden4.gameObject.activeSelf);
	}

	[Fact]
	public void TargetsMoveTurnAndAnimateWhenTheItemTouches() {
		GameObject hand = Tagged("Hand", "Hand", 0, -4);
		hand.AddComponent<ItemControll>().index = 1;
		ImageControl pin = Target("Dinh", -6, 0), shoe = Target("GotGiay", -4, 0), run = Target("RunAni", -2, 0);
		ImageControl anim = Target("RunAnim", 0, 0), back = Target("SetAniDefault", 2, 0), fall = Target("RungLong", 4, 0);
		ImageControl sub = Target("ShowSub", 6, 0), hideSub = Target("HiddenSub", -6, 3);
		fall.gameObject.AddComponent<Rigidbody2D>();
		foreach (ImageControl c in new[] { sub, hideSub }) {
			GameObject child = Play.Obj(c.gameObject.name + " glow", c.transform.position.x, 3);
			child.AddComponent<ParticleSystem>();
			child.AddComponent<Renderer>();
			child.transform.parent = c.transform;
			child.SetActive(c == hideSub);
		}
		sub.mater = new[] { new Material { name = "pink" }, new Material { name = "gold" } };
		back.GetComponent<Animator>().SetInteger("state", 1);
		Play.Frames(0.02f);
		foreach (ImageControl c in new[] { pin, shoe, run, anim, back, fall, sub, hideSub }) Touch(hand, c.gameObject);
		Assert.Equal(hand.transform, pin.transform.parent);
		Assert.Equal(3, shoe.transform.rotation.eulerAngles.z, 3);
		Assert.False(Box(run.gameObject).enabled);
		Assert.Equal(1, run.GetComponent<Animator>().GetInteger("state"));
		Assert.Equal(1, anim.GetComponent<Animator>().GetInteger("state"));
		Assert.Equal(0, back.GetComponent<Animator>().GetInteger("state"));
		Assert.True(sub.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal("gold", sub.transform.GetChild(0).gameObject.renderer.material.name);
		Assert.False(hideSub.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(0.5f, fall.rigidbody2D.gravityScale);
		Assert.False(Box(fall.gameObject).enabled);
		Assert.NotNull(GameObject.Find("RungLong"));
		Play.Frames(1);
		Assert.Null(GameObject.Find("RungLong"));
	}

	[Fact]
	public void Hidden2HidesAfterFiveTouchesAndOtherTagsChangeNothing() {
		GameObject hand = Tagged("Hand", "Hand", 0, -4), foot = Tagged("Foot", "Foot", 2, -4);
		ImageControl target = Target("Hidden2", 0, 0);
		Play.Frames(0.02f);
		Touch(foot, target.gameObject);
		Assert.Equal(1f, Alpha(target));
		Assert.False(target.source.isPlaying);
		for (int i = 0; i < 4; i++) Touch(hand, target.gameObject);
		Assert.True(target.gameObject.activeSelf);
		Touch(hand, target.gameObject);
		Assert.False(target.gameObject.activeSelf);
	}

	[Fact]
	public void ShowToHiddenFadesInAndOutThenShowsTheDuplicate() {
		GameObject hand = Tagged("Hand", "Hand", 0, -4);
		ImageControl water = Target("ShowToHidden", 0, 0);
		water.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		water.duplicate = Play.Obj("Clean", 0, 0);
		water.duplicate.SetActive(false);
		Play.Frames(0.02f);
		Touch(hand, water.gameObject);
		Play.Frames(1);
		Assert.InRange(Alpha(water), 0.4f, 0.6f);
		Play.Frames(1.1f);
		Assert.InRange(Alpha(water), 0.9f, 1f);
		Assert.False(water.duplicate.activeSelf);
		Play.Frames(2.2f);
		Assert.True(water.duplicate.activeSelf);
	}

	[Fact]
	public void IdleCharBlinksThreeTimesAndASpaTouchKeepsTheEyesShut() {
		GameObject face = Play.Button("Princess", 0, 0), eyes = Play.Obj("Eyelids", 0, 0), mask = Tagged("Mask", "Mask", 0, -4);
		IdleChar idle = face.AddComponent<IdleChar>();
		idle.mi = eyes;
		idle.delayTime = 2;
		idle.checkSpa = true;
		idle.listTag = new[] { "Cream", "Mask" };
		string shut = "";
		for (int i = 0; i < 160; i++) {
			Play.Frames(0.02f);
			shut += eyes.activeSelf ? "x" : ".";
		}
		Assert.Equal(3, shut.Split(new[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries).Length);
		Assert.StartsWith(new string('.', 100), shut);

		Play.Frames(1);
		Touch(mask, face);
		Play.Frames(4.9f);
		Assert.True(eyes.activeSelf);
		Play.Frames(0.2f);
		Assert.False(eyes.activeSelf);
		Play.Frames(2);
		Assert.True(eyes.activeSelf);
	}

	[Fact]
	public void LearnMovesTheMouthWhileTheClipLasts() {
		GameObject mouth = Play.Obj("Mouth", 0, 0);
		mouth.AddComponent<SpriteRenderer>().sprite = Play.Image("shut");
		Learn learn = mouth.AddComponent<Learn>();
		learn.mim = Play.Image("shut");
		learn.mo = Play.Image("open");
		learn.source = Play.Sound(mouth, 1);
		string seen = "";
		for (int i = 0; i < 6; i++) {
			Play.Frames(i == 0 ? 0.16f : 0.3f);
			seen += mouth.GetComponent<SpriteRenderer>().sprite.name + " ";
		}
		Assert.Equal("shut open shut open open open ", seen);
	}
}
