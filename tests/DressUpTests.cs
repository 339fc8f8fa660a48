using UnityEngine;
using Xunit;

// Dress-up buttons, hints and step buttons.
public class DressUpTests : GameTest {
	static GameObject Dress(string name, float x) {
		GameObject g = Play.Obj(name, x, 2);
		g.AddComponent<SpriteRenderer>();
		g.AddComponent<UseImageControl>().images = Play.Images(name, 12);
		return g;
	}

	static GameObject Group(string name, params GameObject[] subs) {
		GameObject g = Play.Obj(name, 0, 4);
		g.AddComponent<UseSubGameobject>().subs = subs;
		return g;
	}

	static GameObject Changer(string mess, GameObject target, int maxIndex, float x) {
		GameObject g = Play.Button(mess, x, -3);
		ButtonChangeImage b = g.AddComponent<ButtonChangeImage>();
		b.mess = mess;
		b.obChange = target;
		b.maxIndex = maxIndex;
		Play.Frames(0.02f);
		return g;
	}

	static string Shown(GameObject g) {
		return g.GetComponent<SpriteRenderer>().sprite.name;
	}

	static int Id(GameObject g) {
		return g.GetComponent<UseImageControl>().id;
	}

	[Fact]
	public void DressUpButtonsChangeTheImageTheColourAndWhatShows() {
		GameObject dress = Dress("dress", 0), hat = Dress("hat", 3);
		GameObject set = Changer("SetImage", dress, 2, -6);
		set.GetComponent<ButtonChangeImage>().effect = Play.Obj("Spark", 0, 9);
		Play.Click(set);
		Assert.Equal("dress2", Shown(dress));
		Assert.NotNull(GameObject.Find("Spark(Clone)"));

		GameObject change = Changer("ChangeImage", dress, 3, -4);
		string seen = "";
		for (int i = 0; i < 4; i++) {
			Play.Click(change);
			seen += Shown(dress) + " ";
		}
		Assert.Equal("dress1 dress2 dress0 dress1 ", seen);

		hat.SetActive(false);
		GameObject active = Changer("Active", hat, 0, -2);
		Play.Click(active);
		Assert.True(hat.activeSelf);
		Play.Click(active);
		Assert.False(hat.activeSelf);

		GameObject colour = Changer("ChangeColor", dress, 0, 0);
		colour.GetComponent<ButtonChangeImage>().cl = new Color(1, 0, 0, 1);
		Play.Click(colour);
		Assert.Equal(0, dress.GetComponent<SpriteRenderer>().color.g);
		Assert.Equal(0, ConfigChar.mautoc.b);
		Assert.False(Box(colour).enabled);

		Changer("SetSprite", hat, 5, 2);
		Play.Click(GameObject.Find("SetSprite"));
		Assert.True(hat.activeSelf);
		Assert.Equal("hat5", Shown(hat));
	}

	[Fact]
	public void GroupButtonsDressEveryPartAndMultiButtonsPickTheirBlock() {
		GameObject left = Dress("left", -2), right = Dress("right", 2), group = Group("shoes", left, right);
		Play.Click(Changer("ChangeImageAll", group, 3, -6));
		Assert.Equal("left1", Shown(left));
		Assert.Equal("right1", Shown(right));
		Play.Click(Changer("SetSpriteSub", group, 4, -4));
		Assert.Equal("right4", Shown(right));

		Play.Click(Changer("ChangeCa", group, 2, -2));
		Assert.False(left.activeSelf);
		Assert.True(right.activeSelf);

		GameObject dress = Dress("dress", 5);
		GameObject multi = Changer("SetSpriteMulti", dress, 1, 0);
		multi.GetComponent<ButtonChangeImage>().multiIndex = 3;
		multi.AddComponent<UseImageControl>().images = Play.Images("button", 3);
		multi.GetComponent<UseImageControl>().Show(2);
		Play.Click(multi);
		Assert.Equal("dress7", Shown(dress));
		left.SetActive(true);
		GameObject multiSub = Changer("SetSpriteMultiSub", group, 1, 2);
		multiSub.GetComponent<ButtonChangeImage>().multiIndex = 3;
		multiSub.AddComponent<UseImageControl>().images = Play.Images("button", 3);
		multiSub.GetComponent<UseImageControl>().Show(1);
		Play.Click(multiSub);
		Assert.Equal("left4", Shown(left));
		Assert.Equal("right4", Shown(right));
	}

	[Fact]
	public void AButtonShownAgainTakesItsImageFromItsTarget() {
		GameObject dress = Dress("dress", 0);
		dress.GetComponent<UseImageControl>().Show(7);
		GameObject button = Changer("SetSpriteMulti", dress, 0, -4);
		button.SetActive(false);
		ButtonChangeImage b = button.GetComponent<ButtonChangeImage>();
		b.checkMulti = true;
		b.multiIndex = 3;
		button.AddComponent<UseImageControl>().images = Play.Images("button", 4);
		button.SetActive(true);
		Play.Frames(0.02f);
		Assert.Equal(2, Id(button));
		button.SetActive(false);
		dress.GetComponent<UseImageControl>().Show(4);
		button.SetActive(true);
		Play.Frames(0.02f);
		Assert.Equal(1, Id(button));

		GameObject part = Dress("part", 3);
		part.GetComponent<UseImageControl>().Show(6);
		button.SetActive(false);
		b.obMulti = Group("parts", part);
		b.multilOb = 2;
		button.SetActive(true);
		Play.Frames(0.02f);
		Assert.Equal(3, Id(button));
	}

	[Fact]
	public void ASecondClickWithinTheLockDoesNothing() {
		GameObject dress = Dress("dress", 0);
		GameObject set = Changer("SetImage", dress, 2, -6);
		Play.Click(set);
		dress.GetComponent<UseImageControl>().Show(0);
		Play.Frames(0.5f);
		Play.Click(set);
		Assert.Equal("dress0", Shown(dress));
		Play.Frames(0.52f);
		Play.Click(set);
		Assert.Equal("dress2", Shown(dress));
	}

	[Fact]
	public void HairStepsStayWithinTheirGroupAndRange() {
		GameObject hair = Dress("hair", 0);
		hair.GetComponent<UseImageControl>().Show(4);
		GameObject up = Changer("ChangeKieuToc", hair, 1, -6), down = Changer("ChangeKieuToc", hair, -1, -4);
		Play.Click(up);
		Assert.Equal(5, Id(hair));
		Play.Click(up);
		Assert.Equal(5, Id(hair));
		hair.GetComponent<UseImageControl>().Show(0);
		Play.Click(down);
		Assert.Equal(0, Id(hair));

		GameObject curlUp = Changer("ChangeTocXoan", hair, 1, -2), curlDown = Changer("ChangeTocXoan", hair, -1, 0);
		Play.Click(curlDown);
		Assert.Equal(0, Id(hair));
		hair.GetComponent<UseImageControl>().Show(7);
		Play.Click(curlUp);
		Play.Click(curlUp);
		Assert.Equal(8, Id(hair));
	}

	ButtonController Step(string name, ButtonController.State state, float x) {
		GameObject g = Play.Button(name, x, -3);
		ButtonController b = g.AddComponent<ButtonController>();
		b.curentState = state;
		b.obClose = Play.Obj(name + " close", 0, 0);
		b.obOpen = Play.Obj(name + " open", 0, 0);
		b.obOpen.SetActive(false);
		b.nextButton = b.nextHelp = Play.Button(name + " next", x, 3);
		b.nextButton.AddComponent<ButtonController>();
		return b;
	}

	[Fact]
	public void StepButtonsOpenTheNextStepAndPointTheWay() {
		ButtonController next = Step("NextState", ButtonController.State.NextState, -6);
		ButtonController show = Step("ShowOb", ButtonController.State.ShowOb, -3);
		ButtonController close = Step("Close", ButtonController.State.Close, 0);
		ButtonController use = Step("UseOb", ButtonController.State.UseOb, 3);
		next.nextButton.SetActive(false);
		Play.Frames(0.02f);
		foreach (ButtonController b in new[] { next, show, close, use }) Play.Click(b.gameObject);
		Play.Frames(0.3f);
		Assert.True(!next.obClose.activeSelf && next.obOpen.activeSelf && next.nextButton.activeSelf && !next.gameObject.activeSelf);
		Assert.True(!show.obClose.activeSelf && show.obOpen.activeSelf && !show.gameObject.activeSelf);
		Assert.True(show.nextButton.transform.localScale.x > 1.05f);
		Assert.True(!close.obClose.activeSelf && close.obOpen.activeSelf && close.gameObject.activeSelf);
		Assert.True(close.nextHelp.transform.localScale.x > 1.05f);
		Assert.True(use.obOpen.activeSelf && use.obClose.activeSelf);
	}

	[Fact]
	public void HintPulsesUntilUsedAndButtonsGrowUnderThePointer() {
		ButtonController hint = Step("UseNextImage", ButtonController.State.UseNextImage, -3);
		hint.obOpen = Dress("picture", 3);
		hint.level = 2;
		hint.effect = Play.Obj("Spark", 0, 9);
		hint.source = Play.Sound(hint.gameObject, 0.3f);
		Play.Frames(0.02f);
		hint.SendMessage("IsHelp", SendMessageOptions.DontRequireReceiver);
		Assert.True(hint.source.isPlaying);
		float top = 0;
		for (int i = 0; i < 100; i++) {
			Play.Frames(0.02f);
			top = System.Math.Max(top, hint.transform.localScale.x);
		}
		Assert.InRange(top, 1.14f, 1.17f);
		Assert.InRange(hint.transform.localScale.x, 0.99f, 1.17f);

		Play.Click(hint.gameObject);
		Vector3 scale = hint.transform.localScale;
		Play.Frames(0.3f);
		Assert.Equal(scale.x, hint.transform.localScale.x);
		Assert.Equal("picture0", Shown(hint.obOpen));
		Assert.NotNull(GameObject.Find("Spark(Clone)"));
		Play.Click(hint.gameObject);
		Play.Click(hint.gameObject);
		Assert.Equal("picture0", Shown(hint.obOpen));

		GameObject plain = Play.Button("Plain", 0, -3);
		plain.AddComponent<ButtonController>().noScale = true;
		Play.Frames(0.02f);
		Input.Move(Play.Screen(hint.gameObject));
		Assert.Equal(1.2f, hint.transform.localScale.x);
		Input.Move(Play.Screen(plain));
		Assert.Equal(1f, hint.transform.localScale.x);
		Assert.Equal(1f, plain.transform.localScale.x);
	}

	[Fact]
	public void DressupButtonCreatesItsItemThenPointsToTheNext() {
		GameObject button = Play.Button("Dressup", -4, -3), other = Play.Button("Other", -2, -3);
		Group("Buttons", button, other);
		button.transform.parent = GameObject.Find("Buttons").transform;
		ButtonDressup dressup = button.AddComponent<ButtonDressup>();
		dressup.preItem = Play.Obj("Item", 0, 9);
		dressup.obHelp = Play.Obj("Hand", -4, -2);
		dressup.obNext = Play.Obj("Next hint", 4, 0);
		dressup.obNext.SetActive(false);
		dressup.level = 2;
		Play.Frames(0.02f);
		Play.Click(button);
		Assert.False(Box(button).enabled);
		Assert.False(dressup.obHelp.activeSelf);
		Assert.NotNull(GameObject.Find("Item(Clone)"));
		Play.Frames(1.9f);
		Assert.False(dressup.obNext.activeSelf);
		Play.Frames(0.2f);
		Assert.True(dressup.obNext.activeSelf);

		Box(other).enabled = false;
		button.SendMessage("Enable", SendMessageOptions.DontRequireReceiver);
		Assert.True(Box(button).enabled && Box(other).enabled);
		button.SendMessage("IsHelp", SendMessageOptions.DontRequireReceiver);
		Assert.True(dressup.obHelp.activeSelf);
		dressup.preItem.SetActive(false);
		dressup.curentState = ButtonDressup.State.Show;
		Play.Click(button);
		Assert.True(dressup.preItem.activeSelf);
		Assert.False(dressup.obHelp.activeSelf);
	}

	[Fact]
	public void ItemTellsItsParentAndMovesUnderTheTaggedObject() {
		GameObject holder = Play.Obj("Holder", 0, 0), body = Tagged("Body", "Body", 5, 0);
		ItemControll parent = holder.AddComponent<ItemControll>();
		parent.nextHelp = Play.Obj("Next hint", 0, 3);
		parent.nextHelp.SetActive(false);
		GameObject item = Play.Button("Necklace", 1, 1);
		item.transform.parent = holder.transform;
		ItemControll necklace = item.AddComponent<ItemControll>();
		necklace.effect = Play.Obj("Spark", 0, 9);
		necklace.obHelp = Play.Obj("Hand", 1, 2);
		necklace.obHelp.SetActive(false);
		necklace.tagParent = "Body";
		Box(item).enabled = false;
		item.SendMessage("IsHelp", SendMessageOptions.DontRequireReceiver);
		Assert.True(Box(item).enabled && necklace.obHelp.activeSelf);
		item.SendMessage("Next", SendMessageOptions.DontRequireReceiver);
		Assert.True(parent.nextHelp.activeSelf);
		Assert.NotNull(GameObject.Find("Spark(Clone)"));
		Assert.Equal(body.transform, item.transform.parent);
		Assert.Equal(1, item.transform.position.x, 3);

		necklace.tagParent = "";
		item.transform.parent = holder.transform;
		item.SendMessage("Next", SendMessageOptions.DontRequireReceiver);
		Assert.Equal(holder.transform, item.transform.parent);
		item.SendMessage("Des", SendMessageOptions.DontRequireReceiver);
		Assert.Null(GameObject.Find("Necklace"));
	}

	[Fact]
	public void HelpPulsesOrSwingsAndClickEffectShrinksUnderThePointer() {
		GameObject pulse = Play.Obj("Pulse", 0, 0), swing = Play.Obj("Swing", 0, 0), up = Play.Obj("Up", 0, 0);
		pulse.AddComponent<HelpControl>();
		HelpControl s = swing.AddComponent<HelpControl>();
		s.drap = true;
		s.x = 2;
		HelpControl u = up.AddComponent<HelpControl>();
		u.drap = u.hoz = true;
		u.x = 1;
		Play.Frames(0.02f);
		Play.Frames(0.74f);
		Assert.Equal(2, swing.transform.position.x, 1);
		Assert.Equal(1, up.transform.position.y, 1);
		Assert.Equal(1, swing.transform.localScale.x);
		Play.Frames(0.75f);
		Assert.Equal(0, swing.transform.position.x, 1);
		Play.Frames(0.75f);
		Assert.InRange(swing.transform.position.x, 1.8f, 2);
		Assert.True(pulse.transform.localScale.x > 1);

		GameObject click = Play.Button("Click", -4, 0);
		click.AddComponent<EffectClick>().eff = Play.Obj("Spark", 0, 9);
		Play.Frames(0.02f);
		Input.Move(Play.Screen(click));
		Assert.Equal(0.8f, click.transform.localScale.x);
		Assert.NotNull(GameObject.Find("Spark(Clone)"));
		Input.Move(new Vector3(0, 0, 0));
		Assert.Equal(1f, click.transform.localScale.x);
	}
}
