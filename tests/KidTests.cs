using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class KidTests : Play {

	[Fact]
	public void kidsComeFromTheSpawnPointsChaseTheNannyAndClingAddingStress() {
		toLevel();
		Transform kid = find("kidsOnPlay").transform.GetChild(0);
		// Spawn points sit at about 9.5 to 10 units either side of the centre.
		Assert.InRange(Mathf.Abs(kid.position.x), 9.5f, 10f);
		float far = Mathf.Abs(kid.position.x - nanny.transform.position.x);
		run("wait 1");
		Assert.True(Mathf.Abs(kid.position.x - nanny.transform.position.x) < far);
		// The kid clings once it is moved under attachedKids.
		Assert.True(until(() => kid.parent.name == "attachedKids", 4));
		float stress = fill("p1UI/stress");
		run("wait 1");
		Assert.True(fill("p1UI/stress") > stress);
	}

	[Fact]
	public void theSpawnIntervalShrinksByTheStageMultipliersInTurn() {
		run("toggle", "slider RampUp 0.5", "slider Mult1 0.5", "slider Mult2 0.9", "slider Mult3 0.6", "slider Mult4 0.1");
		run("wait 0.6", "tap Return", "wait 3", "tap Z");
		kidSpawner spawner = find("kidSpawner").GetComponent<kidSpawner>();
		List<float> seen = new List<float>();
		until(() => {
			float now = (float)field(spawner, "maxCooldown");
			// Records only changes, so each stage's value appears once.
			if (seen.Count == 0 || seen.Last() != now) {
				seen.Add(now);
			}
			return seen.Count == 8;
		}, 5);
		// 2 halves to 1, goes ×0.9 three times to 0.729, ×0.6 twice to 0.26244, then ×0.1 to
		// 0.026244. Rounding to six places drops float noise.
		Assert.Equal(new[] { 2f, 1f, 0.9f, 0.81f, 0.729f, 0.4374f, 0.26244f, 0.026244f }, seen.Select(v => (float)System.Math.Round(v, 6)));
	}

	[Fact]
	public void spawningStopsWhenThePoolIsEmpty() {
		toLevel("toggle", "slider MaxCool 0.05");
		run("wait 2");
		// At a 0.05 cooldown both pools empty within two seconds, leaving 14 kids in play.
		Assert.Equal(14, GameObject.FindGameObjectsWithTag("enemy").Length);
		Assert.Equal(0, find("kidPool/basicKids").transform.childCount + find("kidPool/spitterKids").transform.childCount);
	}

	[Fact]
	public void aKnockedOutKidSleepsInAVisibleBedThenGoesBackToItsPool() {
		toLevel("toggle", "slider MaxCool 100");
		Transform kid = find("kidsOnPlay").transform.GetChild(0);
		Transform shadow = kid.FindChild("shadow");
		Assert.True(until(() => kid.position.y > -1.8f, 5));
		// While the kid jumps, its shadow stays on the ground at -2.82 and is squashed.
		Assert.Equal(-2.82f, shadow.position.y, 3);
		Assert.True(shadow.localScale.y < 1f);
		Assert.True(until(() => kidsOnTop() == 1, 3));
		// A one-second hold is a full charge, which sends the kid flying.
		run("press Z", "wait 1", "release Z", "wait 0.3");
		Assert.Equal("flyingaway", state(kid));
		Assert.True(until(() => state(kid) == "sleep", 3));
		Assert.Contains(GameObject.FindGameObjectsWithTag("cama"), bed => bed.GetComponent<SpriteRenderer>().isVisible
			&& Mathf.Abs(bed.transform.position.x - kid.position.x) < 1.5f && Mathf.Abs(bed.transform.position.y - kid.position.y) < 0.75f);
		run("wait 1.1");
		Assert.Equal("blink", state(kid));
		run("wait 1");
		Assert.False(kid.gameObject.activeSelf);
		Assert.Equal("basicKids", kid.parent.name);
	}

	[Fact]
	public void aKidKnockedOutWhileEveryBedIsOffScreenStillFliesToABed() {
		toLevel("toggle", "slider MaxCool 100");
		foreach (GameObject bed in GameObject.FindGameObjectsWithTag("cama")) {
			// Every bed is moved 100 units right, off screen.
			bed.transform.position = bed.transform.position + new Vector3(100f, 0f, 0f);
		}
		Transform kid = find("kidsOnPlay").transform.GetChild(0);
		Assert.True(until(() => kidsOnTop() == 1, 8));
		run("press Z", "wait 1", "release Z", "wait 0.3");
		Assert.Equal("flyingaway", state(kid));
		Assert.True(until(() => state(kid) == "sleep", 3));
	}

	[Fact]
	public void aSpitterKeepsItsDistanceAndItsBallsAddStressUnlessSwattedAway() {
		// Seed 3 makes the first kid a spitter.
		Random.InitState(3);
		toLevel("toggle", "slider MaxCool 100");
		Transform spitter = find("kidsOnPlay").transform.GetChild(0);
		Assert.StartsWith("SpitterKid", spitter.name);
		Assert.True(until(() => find("SpitBall") != null, 6));
		Assert.True(until(() => find("SpitBall") == null, 2));
		Assert.Equal(0.1f, fill("p1UI/stress"), 2);
		Assert.True(until(() => Mathf.Abs(spitter.position.x - nanny.transform.position.x) <= 2f, 3));
		run("wait 0.5");
		// The spitter holds between 1.8 and 2 units away rather than clinging.
		Assert.InRange(Mathf.Abs(spitter.position.x - nanny.transform.position.x), 1.8f, 2f);
		Assert.True(until(() => find("SpitBall") != null, 4));
		run("tap Z", "wait 0.3");
		Assert.Null(find("SpitBall"));
		Assert.True(fill("p1UI/stress") < 0.1f);
		Assert.Contains("UIHolder/score: 000015", run("tap Z", "wait 0.4", "tap Z", "wait 0.4", "show"));
	}

	[Fact]
	public void aSpitBallLeavingTheScreenIsPutAway() {
		Random.InitState(3);
		toLevel("toggle", "slider MaxCool 100");
		GameObject ball = ((List<GameObject>)field(find("kidsOnPlay").transform.GetChild(0).GetComponent<MiudoSpitterModel>(), "spitBalls"))[0];
		// The ball starts 8.5 units right of the camera and moves right. It is still out after 0.1
		// seconds and put away by 0.4.
		ball.transform.position = new Vector3(Camera.main.transform.position.x + 8.5f, 0f, 0f);
		ball.SetActive(true);
		ball.SendMessage("setDirection", 1);
		run("wait 0.1");
		Assert.True(ball.activeSelf);
		run("wait 0.3");
		Assert.False(ball.activeSelf);
	}
}
