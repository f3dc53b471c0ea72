using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class PileUpTests : Play {

	/// <summary>Kids come every half second until five cling.</summary>
	private void pileUp() {
		// A kid every half second fills the five clinging places.
		toLevel("toggle", "slider MaxCool 0.5");
		Assert.True(until(() => state(nanny) == "pileup", 15));
	}

	private string mash(string key, int presses) {
		string printed = string.Empty;
		for (int i = 0; i < presses; i++) {
			printed += run("tap " + key);
		}
		return printed;
	}

	[Fact]
	public void fiveClingingKidsPinTheNannyUntilElevenQuickPressesBreakFree() {
		pileUp();
		Assert.Equal(5, kidsOnTop());
		float x = nanny.transform.position.x;
		// Ten presses of any key don't break free and don't move her; the eleventh does.
		Assert.DoesNotContain("break free", mash("RightArrow", 10));
		Assert.Equal(x, nanny.transform.position.x);
		string freed = mash("Z", 1);
		Assert.Contains("play: KidsYay", freed);
		Assert.Contains("play: break free", freed);
		Assert.Equal("release", state(nanny));
		run("wait 0.5");
		Assert.Equal(0, kidsOnTop());
	}

	[Fact]
	public void pressesMoreThanAThirdOfASecondApartStartTheCountAgain() {
		pileUp();
		field(nanny, "stressLevel", 0f);
		mash("Z", 10);
		// A gap of 0.4 seconds is over a third of a second, so the count restarts.
		Assert.DoesNotContain("break free", run("wait 0.4") + mash("Z", 1));
		Assert.True(kidsOnTop() > 4);
		Assert.Contains("break free", mash("Z", 10));
	}

	[Fact]
	public void moreThanThreeKnockOutsAtOnceSlowTimeSendKidsFlyingAndPopABlam() {
		pileUp();
		mash("Z", 11);
		AudioMixer mixer = (AudioMixer)field(nanny, "am");
		float pitch = 1f;
		// The combo stops time and lowers the mixer pitch, then adds 30 special once time resumes.
		Assert.True(until(() => Time.timeScale == 0f && mixer.GetFloat("Pitch", out pitch) && pitch < 1f, 1));
		float special = nanny.getSpecial();
		string combo = printed(() => until(() => Time.timeScale == 1f, 1));
		Assert.Contains("play: NannyChargeHit", combo);
		Assert.Equal(special + 30f, nanny.getSpecial());
		Assert.NotNull(find("blam Player").GetComponent<SpriteRenderer>().sprite);
		Transform kids = find("kidsOnPlay").transform;
		Assert.True(until(() => Enumerable.Range(0, kids.childCount).Any(i => kids.GetChild(i).position.y > 5f), 1));
	}
}
