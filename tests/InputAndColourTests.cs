using System.Linq;
using UnityEngine;
using Xunit;

public class InputAndColourTests : Play {

	[Fact]
	public void aPressIsDownForOneFrameHeldAfterAndUpOnRelease() {
		generalInput input = find("Canvas/menu").GetComponent<generalInput>();
		// A key is down only on the frame it changes. After release it is up for one frame, then
		// there is no input at all.
		Engine.setKey(KeyCode.Z, true);
		Engine.runFrame();
		Assert.True(input.GetInput() && input.getFireDown() && input.getFire() && input.getAnyButtonDown());
		Engine.runFrame();
		Assert.True(input.GetInput() && input.getFire());
		Assert.False(input.getFireDown() || input.getAnyButtonDown());
		Engine.setKey(KeyCode.Z, false);
		Engine.runFrame();
		Assert.True(input.GetInput() && input.getFireUp());
		Assert.False(input.getFire());
		Engine.runFrame();
		Assert.False(input.GetInput());
	}

	[Fact]
	public void leftAndRightTogetherCancel() {
		generalInput input = find("Canvas/menu").GetComponent<generalInput>();
		Engine.setKey(KeyCode.RightArrow, true);
		Engine.runFrame();
		input.GetInput();
		Assert.Equal(1f, input.getHorizontalInput());
		Engine.setKey(KeyCode.LeftArrow, true);
		Engine.runFrame();
		input.GetInput();
		// Both arrows held give zero, not the latest key.
		Assert.Equal(0f, input.getHorizontalInput());
	}

	[Fact]
	public void aKidsSwapTextureHoldsOneRowOfItsPalette() {
		toLevel();
		run("wait 0.2");
		Transform kid = find("kidsOnPlay").transform.GetChild(0);
		Texture2D palette = (Texture2D)field(kid.GetComponent<ColorSwapper>(), "palette");
		Texture2D swap = kid.FindChild("SpriteHolder/body").GetComponent<SpriteRenderer>().material.GetTexture("_SwapTex");
		// Finds palette rows whose every pixel matches the swap texture's single row. Exactly one
		// must match, and never row 0.
		int[] rows = Enumerable.Range(0, palette.height).Where(row => Enumerable.Range(0, palette.width).All(x => swap.GetPixel(x, 0) == palette.GetPixel(x, row))).ToArray();
		Assert.Single(rows);
		Assert.InRange(rows[0], 1, 4);
		// The shadow shares the body's swap texture, not a copy.
		Assert.Same(swap, kid.FindChild("shadow").GetComponent<SpriteRenderer>().material.GetTexture("_SwapTex"));
	}
}
