/*
 * Plays a level to its end and checks what follows: a second player joining, the fade to the final
 * screen, posting a team name to a score table, reading the board back, and going back to the
 * menu. The tests step the game with command strings given to run, whose "show" command returns
 * lines of object paths and their values. They then read the resulting state through find, field,
 * state and the GameJolt Scores API.
 */
using System.Linq;
using GameJolt.API;
using GameJolt.API.Objects;
using UnityEngine;
using Xunit;

public class EndTests : Play {

	/// <summary>
	/// Looked up on every use, because the PlayerTwo object exists only after a second player has
	/// joined.
	/// </summary>
	private static playerModel mannyModel { get { return find("PlayerTwo").GetComponent<playerModel>(); } }

	/// <summary>
	/// Waits up to 40 for the first player to die, then 2.5 more; after that same wait, the final
	/// screen's CanvasGroup alpha is 1 in whowhenTheLastPlayerIsDownTheScreenFadesToGameOver.
	/// </summary>
	private void gameOver() {
		toLevel();
		Assert.True(until(() => nanny.isDead(), 40));
		run("wait 2.5");
	}

	private static Score[] table(int id) {
		// Stays null unless the callback passed to Scores.Get has run by the time Get returns.
		Score[] scores = null;
		Scores.Get(s => scores = s, id, 100, false);
		return scores;
	}

	[Fact]
	public void playerTwoJoinsWithStartSwapsTheUiSpeedsSpawningUpAndStaysNearTheCamera() {
		toLevel();
		kidSpawner spawner = find("kidSpawner").GetComponent<kidSpawner>();
		float before = (float)field(spawner, "maxCooldown");
		string joined = run("tap Tab", "show");
		Assert.NotNull(find("PlayerTwo"));
		Assert.DoesNotContain("joinText", joined);
		Assert.NotNull(find("UIHolder/p2UI"));
		// Joining scales the spawner's maxCooldown by 0.8, so 2.0 becomes 1.6; the comparison uses
		// 4 decimal places.
		Assert.Equal(before * 0.8f, (float)field(spawner, "maxCooldown"), 4);
		run("press D", "wait 2");
		// After D is held for 2, the second player sits one unit to the right of the camera,
		// checked to 2 decimal places.
		Assert.Equal(Camera.main.transform.position.x + 1f, mannyModel.transform.position.x, 2);
	}

	[Fact]
	public void whenTheLastPlayerIsDownTheScreenFadesToGameOver() {
		toLevel();
		string died = printed(() => Assert.True(until(() => nanny.isDead(), 40)));
		Assert.Contains("play: nanny dies", died);
		Assert.Contains("play: game over", died);
		Assert.Equal("die", state(nanny));
		Assert.Equal("Untagged", nanny.tag);
		Assert.Null(find("Player/playerMainCollider"));
		run("wait 2.5");
		Assert.Equal(1f, find("UIHolder/finalScreen").GetComponent<CanvasGroup>().alpha);
		Assert.Equal("frontOfUI", nanny.transform.FindChild("SpriteHolder/body").GetComponent<SpriteRenderer>().sortingLayerName);
		Assert.True(until(() => state(nanny) == "twitch", 8));
		run("tap Tab");
		// Once the game is over, Tab no longer adds a second player.
		Assert.Null(find("PlayerTwo"));
	}

	[Fact]
	public void withTwoPlayersTheGameGoesOnUntilBothAreDownAndPostsToTheTwoPlayerTable() {
		toLevel();
		run("tap Tab");
		Assert.True(until(() => nanny.isDead() || mannyModel.isDead(), 60));
		// While either player is still up, the final screen does not exist yet.
		Assert.Null(find("UIHolder/finalScreen"));
		Assert.True(until(() => nanny.isDead() && mannyModel.isDead(), 60));
		run("wait 2.5", "type Two Shifts", "wait 0.1");
		Assert.Contains(table(129120), s => s.PlayerName == "Two Shifts");
	}

	[Fact]
	public void aTeamNamePostsAndTheTopTenShowsOurRowThenAKeyReturnsToTheMenu() {
		gameOver();
		string board = run("type Night Shift", "wait 0.1", "show");
		Assert.Contains("Score Add Successful.", board);
		Assert.Contains(table(129119), s => s.PlayerName == "Night Shift");
		string row = board.Split('\n').First(line => line.Contains("/name: Night Shift"));
		// The name is padded with dots to 45 characters: "Night Shift " is 12, so 33 dots follow.
		// Then comes a space and the row's color, yellow, printed by Color.ToString as RGBA(1.000,
		// 0.922, 0.016, 1.000).
		Assert.Equal("Night Shift " + new string('.', 45 - "Night Shift ".Length) + " " + Color.yellow, row.Substring(row.IndexOf(": ") + 2).TrimEnd());
		Assert.Equal(1f, find("UIHolder/finalScreen/highscores").GetComponent<CanvasGroup>().alpha);
		// The first Z reloads levelBase; only a second Z, after a 1.5 wait, leads to mainMenu.
		run("tap Z", "wait 0.1");
		Assert.Equal("levelBase", Application.loadedLevelName);
		run("wait 1.5", "tap Z", "wait 0.1");
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void anEntryBelowTheTopTenIsWrittenAsYourScoreInTheLastRow() {
		// Ten scores from 1000 to 1009 are posted ahead of this run. The run then falls below
		// them: row 9 holds Day Shift 1, and row 10 shows the run as "Your score."
		for (int i = 0; i < 10; i++) {
			Scores.Add(1000 + i, string.Empty, "Day Shift " + i, 129119, string.Empty, ok => { });
		}
		gameOver();
		string board = run("type Late Shift", "wait 0.1", "show");
		Assert.Contains("scoreHolder/10/position: Your score. " + Color.yellow, board);
		Assert.Contains("scoreHolder/10/name: Late Shift ....", board);
		Assert.Contains("scoreHolder/9/name: Day Shift 1 ....", board);
	}

	[Fact]
	public void anEmptyTeamNameWithNobodySignedInPostsNothingAndHighlightsNoRow() {
		gameOver();
		int posted = table(129119).Length;
		// "type" with no text submits an empty team name; no "RGBA" in the board means no row is
		// colored.
		string board = run("type", "wait 0.1", "show");
		Assert.Contains("Score Add Failed.", board);
		Assert.Equal(posted, table(129119).Length);
		Assert.Equal(1f, find("UIHolder/finalScreen/highscores").GetComponent<CanvasGroup>().alpha);
		Assert.DoesNotContain("RGBA", board);
	}

	[Fact]
	public void aScoreTamperedPastTheShadowCeilingMarksTheRun() {
		Manager.Instance.CurrentUser = new User { Name = "Sly Shift" };
		toLevel();
		// The score counter is set straight to 5000. The run is then posted under the signed-in
		// user's name with that value, the hack text shows, and the high scores stay hidden.
		field(Camera.main.GetComponent<levelManager>(), "scoreCounter", 5000);
		Assert.True(until(() => nanny.isDead(), 40));
		string end = run("wait 3", "show");
		Assert.Contains("UIHolder/finalScreen/hackText:", end);
		Assert.DoesNotContain("teamInput", end);
		Assert.Equal(0f, find("UIHolder/finalScreen/highscores").GetComponent<CanvasGroup>().alpha);
		Assert.Contains(table(87689), s => s.PlayerName == "Sly Shift" && s.Value == 5000);
	}
}
