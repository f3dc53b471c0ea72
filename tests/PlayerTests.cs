using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayerTests : Play {

	[Fact]
	public void theCountdownHoldsPlayForTwoPointNineSecondsWithZeroedCounters() {
		// Start, wait, then Z loads the level; the countdown begins at once.
		string intro = run("wait 0.6", "tap Return", "wait 3", "tap Z", "wait 0.2");
		Assert.Contains("play: 321gotosleep", intro);
		Assert.Equal("321gotosleep", state(find("UIHolder/frontUI").transform));
		string shown = run("press RightArrow", "wait 2.5", "show");
		// The countdown holds her at -1 despite the right arrow.
		Assert.Equal(-1f, nanny.transform.position.x);
		Assert.Contains("UIHolder/score: 000000", shown);
		Assert.Contains("UIHolder/kids: 00000", shown);
		run("wait 0.5");
		Assert.True(nanny.transform.position.x > -1f);
	}

	[Fact]
	public void theNannyWalksWithinHerLimitsFacingHerWayAndHerStressDrainsWhenFree() {
		toLevel();
		Transform sprites = nanny.transform.FindChild("SpriteHolder");
		nanny.hitBySpit();
		run("press RightArrow", "wait 0.4");
		// A scale of 1 faces right and -1 faces left.
		Assert.InRange(nanny.transform.position.x, 0f, 0.3f);
		Assert.Equal(1f, sprites.localScale.x);
		// One spit adds 0.1 stress; when free it drains below 0.01 within 1.2 seconds.
		Assert.Equal(0.1f, fill("p1UI/stress"), 3);
		run("release RightArrow", "wait 1.2");
		Assert.True(fill("p1UI/stress") < 0.01f);
		run("press LeftArrow", "wait 5");
		// Her left limit is x -14, on the floor at y -2.26.
		Assert.Equal(-14f, nanny.transform.position.x);
		Assert.Equal(-2.26f, nanny.transform.position.y);
		Assert.Equal(-1f, sprites.localScale.x);
	}

	[Fact]
	public void threeQuickSwingsKnockOutAClingingKid() {
		toLevel("toggle", "slider MaxCool 100");
		Assert.True(until(() => kidsOnTop() == 1, 6));
		string twoHits = run("tap Z", "wait 0.4", "tap Z", "wait 0.4");
		// Two swings 0.4 seconds apart hit without knocking out; the third scores 10 and one kid.
		Assert.Equal(2, Regex.Matches(twoHits, "play: hit").Count);
		Assert.Equal(1, kidsOnTop());
		string third = run("tap Z", "wait 0.3", "show");
		Assert.Contains("play: kids fly", third);
		Assert.Contains("UIHolder/score: 000010", third);
		Assert.Contains("UIHolder/kids: 00001", third);
		Assert.Equal(0, kidsOnTop());
		Assert.Equal(0.35f, fill("p1UI/special"), 3);
	}

	[Fact]
	public void aFullChargeKnocksOutWithOneHeavySwing() {
		toLevel("toggle", "slider MaxCool 100");
		Assert.True(until(() => kidsOnTop() == 1, 6));
		AudioSource loop = find("Main Camera/SoundManager/SFXLoop/sound (0)").GetComponent<AudioSource>();
		// The charge loop plays while Z is held and stops on release.
		string charge = run("press Z", "wait 1");
		Assert.Contains("play: Charging 1", charge);
		Assert.Contains("play: Charged 3", charge);
		Assert.True(loop.isPlaying);
		string swing = run("release Z", "wait 0.4", "show");
		Assert.Contains("play: charged hit", swing);
		Assert.False(loop.isPlaying);
		Assert.Contains("UIHolder/score: 000010", swing);
	}

	[Fact]
	public void aTapIsAQuickSwingAndAHoldPastTheDelayACharge() {
		toLevel();
		// A 0.1-second tap is a quick swing; a 0.3-second hold is past the charge delay.
		run("press Z", "wait 0.1", "release Z", "wait 0.1");
		Assert.Equal("simpleAttack", state(nanny));
		run("wait 0.5", "press Z", "wait 0.3");
		Assert.Equal("charge", state(nanny));
	}

	[Fact]
	public void aChargeHeldShortOfTwoThirdsOfTheHeavySwingIsAPlainHit() {
		toLevel("toggle", "slider MaxCool 100");
		Assert.True(until(() => kidsOnTop() == 1, 6));
		// A release at 0.45 seconds gives a heavy swing short of two thirds, so it lands as a
		// plain hit and the kid stays.
		string swing = run("press Z", "wait 0.45", "release Z", "wait 0.4");
		Assert.Contains("play: Charging 1", swing);
		Assert.Equal("heavyAttack", state(nanny));
		Assert.DoesNotContain("play: charged hit", swing);
		Assert.Contains("play: hit", swing);
		Assert.Equal(1, kidsOnTop());
	}

	[Fact]
	public void theSpecialSpendsOneOfMoreThanOneFullBar() {
		toLevel();
		// Up to 40 swings to pass one full bar of 100.
		for (int i = 0; i < 40 && nanny.getSpecial() <= 100f; i++) {
			run("tap Z", "wait 0.4");
		}
		float special = nanny.getSpecial();
		Assert.True(special > 100f);
		Assert.Equal("z full", find("UIHolder/p1UI/Z1").GetComponent<UnityEngine.UI.Image>().sprite.name);
		string spent = run("tap X");
		Assert.Contains("play: NannySleepyTime", spent);
		Assert.Equal("specialAttack", state(nanny));
		// The special spends exactly 100.
		Assert.Equal(special - 100f, nanny.getSpecial());
	}

	[Fact]
	public void theSpecialNeedsMoreThanOneBarAndTheMeterCapsAtThree() {
		toLevel();
		field(nanny, "specialCounter", 100f);
		// Exactly 100 is not more than one bar.
		Assert.DoesNotContain("NannySleepyTime", run("tap X", "wait 0.1"));
		field(nanny, "specialCounter", 400f);
		run("wait 0.1");
		// 400 is clamped to the cap of 300, which fills the meter.
		Assert.Equal(300f, nanny.getSpecial());
		Assert.Equal(1f, fill("p1UI/special"));
		Assert.All(new[] { "Z1", "Z2", "Z3" }, z => Assert.Equal("z full", find("UIHolder/p1UI/" + z).GetComponent<UnityEngine.UI.Image>().sprite.name));
	}
}
