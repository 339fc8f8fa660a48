/*
 * Clicks the dress-up buttons, step buttons, hints and items, then reads which sprite index each
 * target shows, which objects are active and how transforms scale or move. Builders give each
 * target twelve sprites and each button four of its own, named by prefix and index, and then run a
 * frame so start-up sees the fields. A Changer's mess picks its behaviour and obChange is the
 * object it acts on. Depending on the mess, maxIndex is checked as a shown index, a wrap limit or
 * a signed step.
 */
using UnityEngine;
using Xunit;

// Dress-up buttons, hints and step buttons.
public class DressUpTests : GameTest {
	/// <summary>
	/// With twelve images, indexes 0 to 11 exist for each target.
	/// </summary>
	static UseImageControl Dress(string name, float x) {
		UseImageControl g = Play.Obj(name, x, 2).AddComponent<UseImageControl>();
		g.gameObject.AddComponent<SpriteRenderer>();
		g.images = Play.Images(name, 12);
		return g;
	}

	/// <summary>
	/// Collects the given parts' game objects into subs for the group buttons.
	/// </summary>
	static UseSubGameobject Group(string name, params Component[] subs) {
		UseSubGameobject g = Play.Obj(name, 0, 4).AddComponent<UseSubGameobject>();
		g.subs = System.Array.ConvertAll(subs, s => s.gameObject);
		return g;
	}

	/// <summary>
	/// Buttons sit at y = -3, each with a UseImageControl whose shown index the multi tests read.
	/// </summary>
	static ButtonChangeImage Changer(string mess, Component target, int maxIndex, float x) {
		ButtonChangeImage b = Add<ButtonChangeImage>(mess, x, -3);
		b.mess = mess;
		b.obChange = target.gameObject;
		b.maxIndex = maxIndex;
		b.gameObject.AddComponent<UseImageControl>().images = Play.Images("button", 4);
		Play.Frames(0.02f);
		return b;
	}

	[Fact]
	public void DressUpButtonsChangeTheImageTheColourAndWhatShows() {
		UseImageControl dress = Dress("dress", 0), hat = Dress("hat", 3);
		ButtonChangeImage set = Changer("SetImage", dress, 2, -6);
		set.effect = Play.Obj("Spark", 0, 9);
		// SetImage shows index 2, its maxIndex, and spawns the spark.
		Click(set);
		Assert.Equal("dress2", Shown(dress));
		Assert.NotNull(GameObject.Find("Spark(Clone)"));

		ButtonChangeImage change = Changer("ChangeImage", dress, 3, -4);
		string seen = "";
		// The shown index starts at 1 even though the dress showed 2, then wraps at maxIndex 3: 1,
		// 2, 0, 1.
		for (int i = 0; i < 4; i++) {
			Click(change);
			seen += Shown(dress) + " ";
		}
		Assert.Equal("dress1 dress2 dress0 dress1 ", seen);

		// Active toggles the hat's active state on each click.
		hat.gameObject.SetActive(false);
		ButtonChangeImage active = Changer("Active", hat, 0, -2);
		Click(active);
		Assert.True(hat.gameObject.activeSelf);
		Click(active);
		Assert.False(hat.gameObject.activeSelf);

		// After ChangeColor the dress's green channel is 0, and so is the blue of
		// ConfigChar.mautoc.
		ButtonChangeImage colour = Changer("ChangeColor", dress, 0, 0);
		colour.cl = new Color(1, 0, 0, 1);
		Click(colour);
		Assert.Equal(0, dress.GetComponent<SpriteRenderer>().color.g);
		Assert.Equal(0, ConfigChar.mautoc.b);

		// SetSprite activates the hidden hat and shows index 5.
		Click(Changer("SetSprite", hat, 5, 2));
		Assert.True(hat.gameObject.activeSelf);
		Assert.Equal("hat5", Shown(hat));
	}

	[Fact]
	public void GroupButtonsDressEveryPartAndMultiButtonsPickTheirBlock() {
		UseImageControl left = Dress("left", -2), right = Dress("right", 2), dress = Dress("dress", 5);
		UseSubGameobject group = Group("shoes", left, right);
		// ChangeImageAll moves each part in subs to index 1.
		Click(Changer("ChangeImageAll", group, 3, -6));
		Assert.Equal("left1", Shown(left));
		Assert.Equal("right1", Shown(right));
		Click(Changer("SetSpriteSub", group, 4, -4));
		Assert.Equal("right4", Shown(right));
		// ChangeCa with 2 deactivates the left part and keeps the right one active.
		Click(Changer("ChangeCa", group, 2, -2));
		Assert.False(left.gameObject.activeSelf);
		Assert.True(right.gameObject.activeSelf);

		ButtonChangeImage multi = Changer("SetSpriteMulti", dress, 1, 0), multiSub = Changer("SetSpriteMultiSub", group, 1, 2);
		// The expected values fit own shown index × multiIndex + maxIndex: 2 × 3 + 1 = 7 for the
		// dress, and 1 × 3 + 1 = 4 for the group's right part.
		multi.multiIndex = multiSub.multiIndex = 3;
		multi.GetComponent<UseImageControl>().Show(2);
		multiSub.GetComponent<UseImageControl>().Show(1);
		Click(multi);
		Click(multiSub);
		Assert.Equal("dress7", Shown(dress));
		Assert.Equal("right4", Shown(right));
	}

	[Fact]
	public void AButtonShownAgainTakesItsImageFromItsTarget() {
		UseImageControl dress = Dress("dress", 0), part = Dress("part", 3);
		// With checkMulti the button's own index is read back from its target by integer division.
		// Dress 7 with multiIndex 3 gives 2 and dress 4 gives 1. With obMulti and multilOb 2, part
		// 6 gives 3.
		dress.Show(7);
		part.Show(6);
		ButtonChangeImage b = Changer("SetSpriteMulti", dress, 0, -4);
		UseImageControl own = b.GetComponent<UseImageControl>();
		b.checkMulti = true;
		b.multiIndex = 3;
		Play.Frames(0.02f);
		Assert.Equal(2, own.id);
		// The read happens when the object is shown again, so each change is bracketed by
		// SetActive false and true and a frame.
		b.gameObject.SetActive(false);
		dress.Show(4);
		b.gameObject.SetActive(true);
		Play.Frames(0.02f);
		Assert.Equal(1, own.id);

		b.gameObject.SetActive(false);
		b.obMulti = Group("parts", part).gameObject;
		b.multilOb = 2;
		b.gameObject.SetActive(true);
		Play.Frames(0.02f);
		Assert.Equal(3, own.id);
	}

	[Fact]
	public void ASecondClickWithinTheLockDoesNothing() {
		UseImageControl dress = Dress("dress", 0);
		ButtonChangeImage set = Changer("SetImage", dress, 2, -6);
		Click(set);
		// Resetting to 0 shows whether the next click acts: 0.5 after the first click it does not,
		// and 1.02 after it does.
		dress.Show(0);
		Play.Frames(0.5f);
		Click(set);
		Assert.Equal("dress0", Shown(dress));
		Play.Frames(0.52f);
		Click(set);
		Assert.Equal("dress2", Shown(dress));
	}

	[Fact]
	public void HairStepsStayWithinTheirGroupAndRange() {
		UseImageControl hair = Dress("hair", 0);
		ButtonChangeImage up = Changer("ChangeKieuToc", hair, 1, -6), down = Changer("ChangeKieuToc", hair, -1, -4);
		ButtonChangeImage curlUp = Changer("ChangeTocXoan", hair, 1, -2), curlDown = Changer("ChangeTocXoan", hair, -1, 0);
		// ChangeKieuToc steps by maxIndex and two steps up from 4 stop at 5. From 0, one step down
		// of each kind leaves 0. ChangeTocXoan from 7 stops at 8 after two steps up.
		hair.Show(4);
		Click(up);
		Click(up);
		Assert.Equal(5, hair.id);
		hair.Show(0);
		Click(down);
		Click(curlDown);
		Assert.Equal(0, hair.id);
		hair.Show(7);
		Click(curlUp);
		Click(curlUp);
		Assert.Equal(8, hair.id);
	}

	static ButtonController Step(ButtonController.State state, float x) {
		ButtonController b = Add<ButtonController>(state.ToString(), x, -3);
		b.curentState = state;
		b.obClose = Play.Obj("close", 0, 0);
		b.obOpen = Hidden("open");
		// nextButton and nextHelp are one object, which itself carries a ButtonController.
		b.nextButton = b.nextHelp = Play.Button("next", x, 3);
		b.nextButton.AddComponent<ButtonController>();
		return b;
	}

	[Fact]
	public void StepButtonsOpenTheNextStepAndPointTheWay() {
		ButtonController next = Step(ButtonController.State.NextState, -6), show = Step(ButtonController.State.ShowOb, -3);
		ButtonController close = Step(ButtonController.State.Close, 0), use = Step(ButtonController.State.UseOb, 3);
		// Only NextState's next button starts hidden, so the check can see it being activated.
		next.nextButton.SetActive(false);
		Play.Frames(0.02f);
		foreach (ButtonController b in new[] { next, show, close, use }) Click(b);
		// After 0.3 NextState has swapped close for open, shown its next button and hidden itself.
		// ShowOb does the same, and its next button grows past scale 1.05. Close grows nextHelp,
		// and UseOb ends with both obOpen and obClose active.
		Play.Frames(0.3f);
		Assert.True(!next.obClose.activeSelf && next.obOpen.activeSelf && next.nextButton.activeSelf && !next.gameObject.activeSelf);
		Assert.True(!show.obClose.activeSelf && show.obOpen.activeSelf && !show.gameObject.activeSelf);
		Assert.True(show.nextButton.transform.localScale.x > 1.05f);
		Assert.True(!close.obClose.activeSelf && close.obOpen.activeSelf && close.nextHelp.transform.localScale.x > 1.05f);
		Assert.True(use.obOpen.activeSelf && use.obClose.activeSelf);
	}

	[Fact]
	public void HintPulsesUntilUsedAndButtonsGrowUnderThePointer() {
		ButtonController hint = Step(ButtonController.State.UseNextImage, -3), plain = Add<ButtonController>("Plain", 0, -3);
		hint.obOpen = Dress("picture", 3).gameObject;
		hint.level = 2;
		hint.effect = Play.Obj("Spark", 0, 9);
		hint.source = Play.Sound(hint.gameObject, 0.3f);
		plain.noScale = true;
		Play.Frames(0.02f);
		// IsHelp plays the sound and starts a pulse whose peak scale over 100 frames of 0.02 lies
		// between 1.14 and 1.17.
		Send(hint, "IsHelp");
		Assert.True(hint.source.isPlaying);
		float top = 0;
		for (int i = 0; i < 100; i++) {
			Play.Frames(0.02f);
			top = System.Math.Max(top, hint.transform.localScale.x);
		}
		Assert.InRange(top, 1.14f, 1.17f);

		// The first click fixes the scale at 1.2, and it holds 0.3 later. The next two clicks show
		// picture 1, then 0.
		Click(hint);
		Assert.Equal(1.2f, hint.transform.localScale.x);
		Play.Frames(0.3f);
		Assert.Equal(1.2f, hint.transform.localScale.x);
		Assert.NotNull(GameObject.Find("Spark(Clone)"));
		Click(hint);
		Assert.Equal("picture1", Shown(hint.obOpen.transform));
		Click(hint);
		Assert.Equal("picture0", Shown(hint.obOpen.transform));
		// Clicking another button, even one with noScale, returns both to scale 1.
		Click(plain);
		Assert.Equal(1f, hint.transform.localScale.x);
		Assert.Equal(1f, plain.transform.localScale.x);
	}

	[Fact]
	public void DressupButtonCreatesItsItemThenPointsToTheNext() {
		ButtonDressup button = Add<ButtonDressup>("Dressup", -4, -3);
		Collider2D other = Box(Play.Button("Other", -2, -3).transform);
		// The button and another collider share a parent, so Enable can be seen turning the
		// sibling back on.
		button.transform.parent = Group("Buttons", button, other).transform;
		button.preItem = Play.Obj("Item", 0, 9);
		button.obHelp = Play.Obj("Hand", -4, -2);
		button.obNext = Hidden("Next hint");
		button.level = 2;
		Play.Frames(0.02f);
		// A click turns off the button's box and hand hint and creates a copy of preItem. obNext
		// shows between 1.9 and 2.1 later.
		Click(button);
		Assert.False(Box(button).enabled || button.obHelp.activeSelf);
		Assert.NotNull(GameObject.Find("Item(Clone)"));
		Play.Frames(1.9f);
		Assert.False(button.obNext.activeSelf);
		Play.Frames(0.2f);
		Assert.True(button.obNext.activeSelf);

		other.enabled = false;
		Send(button, "Enable");
		Assert.True(Box(button).enabled && other.enabled);
		Send(button, "IsHelp");
		Assert.True(button.obHelp.activeSelf);
		// In State.Show a click activates the existing preItem and hides the hand instead.
		button.preItem.SetActive(false);
		button.curentState = ButtonDressup.State.Show;
		Click(button);
		Assert.True(button.preItem.activeSelf && !button.obHelp.activeSelf);
	}

	[Fact]
	public void ItemTellsItsParentAndMovesUnderTheTaggedObject() {
		ItemControll holder = Play.Obj("Holder", 0, 0).AddComponent<ItemControll>(), item = Add<ItemControll>("Necklace", 1, 1);
		GameObject body = Tagged("Body", "Body", 5, 0);
		holder.nextHelp = Hidden("Next hint");
		item.transform.parent = holder.transform;
		item.effect = Play.Obj("Spark", 0, 9);
		item.obHelp = Hidden("Hand");
		item.tagParent = "Body";
		// IsHelp turns the box back on and shows the hand.
		Box(item).enabled = false;
		Send(item, "IsHelp");
		Assert.True(Box(item).enabled && item.obHelp.activeSelf);
		// Next shows the parent ItemControll's nextHelp and spawns the spark. It moves the item
		// under the Body-tagged object while the item keeps its world x of 1.
		Send(item, "Next");
		Assert.True(holder.nextHelp.activeSelf);
		Assert.NotNull(GameObject.Find("Spark(Clone)"));
		Assert.Equal(body.transform, item.transform.parent);
		Assert.Equal(1, item.transform.position.x, 3);

		item.tagParent = "";
		item.transform.parent = holder.transform;
		Send(item, "Next");
		Assert.Equal(holder.transform, item.transform.parent);
		// After Des the item can no longer be found by name.
		Send(item, "Des");
		Assert.Null(GameObject.Find("Necklace"));
	}

	[Fact]
	public void HelpPulsesOrSwingsAndClickEffectShrinksUnderThePointer() {
		HelpControl pulse = Add<HelpControl>("Pulse", 0, 0), swing = Add<HelpControl>("Swing", 0, 0), up = Add<HelpControl>("Up", 0, 0);
		// swing and up both set drap, and up also sets hoz. swing reaches its x of 2 by 0.76, is
		// back at 0 by 1.51, and is near 2 again by 2.26. up moves along y, reaching 1 by 0.76.
		// pulse grows in scale, while swing stays at 1.
		swing.drap = up.drap = up.hoz = true;
		swing.x = 2;
		up.x = 1;
		EffectClick click = Add<EffectClick>("Click", -4, 0);
		click.eff = Play.Obj("Spark", 0, 9);
		Play.Frames(0.76f);
		Assert.Equal(2, swing.transform.position.x, 1);
		Assert.Equal(1, up.transform.position.y, 1);
		Play.Frames(0.75f);
		Assert.Equal(0, swing.transform.position.x, 1);
		Play.Frames(0.75f);
		Assert.InRange(swing.transform.position.x, 1.8f, 2);
		Assert.True(pulse.transform.localScale.x > 1 && swing.transform.localScale.x == 1);

		// With the pointer over it, click shrinks to 0.8 and spawns the spark. Moving the pointer
		// away restores scale 1.
		Input.Move(Play.Screen(click.gameObject));
		Assert.Equal(0.8f, click.transform.localScale.x);
		Assert.NotNull(GameObject.Find("Spark(Clone)"));
		Input.Move(new Vector3(0, 0, 0));
		Assert.Equal(1f, click.transform.localScale.x);
	}
}
