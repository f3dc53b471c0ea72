using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SoundAndCameraTests : Play {

	private static AudioSource source(string path) {
		return find(path).GetComponent<AudioSource>();
	}

	[Fact]
	public void startCutsTheTitleAndEachPlayersChargeLoopStopsOnItsOwn() {
		run("wait 0.6");
		AudioSource title = source("SoundManager/SFX/sound (0)");
		Assert.Equal("Title WET", title.clip.name);
		Assert.True(title.isPlaying);
		run("tap Return");
		// Return stops the title sound at once.
		Assert.False(title.isPlaying);
		// Tab joins player two. Z and F charge each player, so each has its own loop.
		run("wait 3", "tap Z", "wait 3.1", "tap Tab", "press Z", "press F", "wait 0.5");
		AudioSource nannyLoop = source("Main Camera/SoundManager/SFXLoop/sound (0)");
		AudioSource mannyLoop = source("Main Camera/SoundManager/SFXLoop/sound (1)");
		Assert.True(nannyLoop.isPlaying && mannyLoop.isPlaying);
		run("release Z", "wait 0.1");
		Assert.False(nannyLoop.isPlaying);
		Assert.True(mannyLoop.isPlaying);
	}

	[Fact]
	public void aLimitedGroupPlaysOncePerWindowAndAnUnknownNameKeepsItsSource() {
		run("wait 0.5");
		soundManager sm = find("SoundManager").GetComponent<soundManager>();
		string flights = printed(() => {
			sm.PlaySFX("kidsFly");
			sm.PlaySFX("kidsFly");
		});
		// The second kidsFly in the same window is suppressed.
		Assert.Single(Regex.Matches(flights, "play: kids fly"));
		sm.PlaySFX("no such sound");
		sm.PlaySFX("coinsss");
		// The unknown name leaves source 1 holding its clip, and coinsss takes source 2.
		Assert.Equal("kids fly", source("SoundManager/SFX/sound (1)").clip.name);
		Assert.Equal("coinsss", source("SoundManager/SFX/sound (2)").clip.name);
	}

	[Fact]
	public void eachBackgroundTrackPlaysOnceBeforeAnyRepeats() {
		run("wait 0.1");
		soundManager sm = find("SoundManager").GetComponent<soundManager>();
		string tracks = printed(() => {
			for (int i = 0; i < 3; i++) {
				sm.playRandomBGM();
			}
		});
		// Three calls must give three different tracks.
		Assert.Equal(3, Regex.Matches(tracks, "play: (music \\d)").Select(m => m.Groups[1].Value).Distinct().Count());
	}

	[Fact]
	public void theCameraEasesTowardTheNannyWithinItsLimits() {
		toLevel();
		run("press RightArrow", "wait 1");
		float cameraX = Camera.main.transform.position.x;
		Assert.InRange(cameraX, 0f, nanny.transform.position.x - 0.5f);
		run("wait 6");
		Assert.Equal(14f, nanny.transform.position.x);
		// The camera stops at 8 while the nanny reaches her right limit of 14.
		Assert.Equal(8f, Camera.main.transform.position.x);
	}
}
