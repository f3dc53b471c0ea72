using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play {

	[Fact]
	public void theSplashLoadsTheMainMenu() {
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Null(find("splash"));
		Assert.Contains("Canvas/menu/pressStart: Press start", run("show"));
	}

	[Fact]
	public void startAfterTheGuardShowsTheTutorialThenAnyKeyLoadsTheLevel() {
		// Deleted so the test can see that starting writes the prefs file.
		File.Delete("PlayerPrefs.txt");
		// A Return 0.3 seconds in only cuts the title; the second press starts.
		string early = run("wait 0.3", "tap Return", "wait 0.2");
		Assert.Contains("play: Title WET", early);
		Assert.DoesNotContain("coinsss", early);
		string started = run("tap Return", "wait 0.3", "show");
		Assert.Contains("play: coinsss", started);
		Assert.True(File.Exists("PlayerPrefs.txt"));
		Assert.Contains("Canvas/menu/tutorialPanel/loading: Loading", started);
		Assert.DoesNotContain("pressStart", started);
		Assert.DoesNotContain("pressToContinue", started);
		// A key while loading must not leave the menu.
		run("tap Z", "wait 0.1");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		string ready = run("wait 3", "show", "wait 2");
		Assert.Contains("Canvas/menu/tutorialPanel/pressToContinue: Press any button", ready);
		// The tutorial keeps the background music from starting.
		Assert.DoesNotContain("play: music", ready);
		run("tap Z", "wait 0.1");
		Assert.Equal("levelBase", Application.loadedLevelName);
	}

	[Fact]
	public void theMusicStartsAfterTheTitleWhenStartIsNotPressed() {
		// Without start, music begins between 4.5 and 5 seconds in.
		Assert.DoesNotContain("play: music", run("wait 4.5"));
		Assert.Contains("play: music", run("wait 0.5"));
	}

	[Fact]
	public void oneGameManagerAndOneSpawnModifierOutliveSceneLoads() {
		gameManager gm = find("GameManager").GetComponent<gameManager>();
		spawnModifiers modifiers = find("SpawnModifier").GetComponent<spawnModifiers>();
		gm.setType("joystick");
		toLevel();
		// After the round trip, duplicates are gone, the first instances remain and the type set
		// earlier survives.
		Application.LoadLevel("mainMenu");
		run("wait 0.1");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Single(GameObject.FindGameObjectsWithTag("GameManager"));
		Assert.Single(GameObject.FindGameObjectsWithTag("SpawnModifier"));
		Assert.Equal("joystick", find("GameManager").GetComponent<gameManager>().getType());
		Assert.Same(modifiers, find("SpawnModifier").GetComponent<spawnModifiers>());
	}

	[Fact]
	public void theHiddenPanelTogglesAndItsSlidersTuneTheLevelsSpawner() {
		Assert.DoesNotContain("sliderHolder", run("show"));
		string shown = run("toggle", "slider MaxCool 100", "show");
		Assert.Contains("Canvas/Panel/sliderHolder/Text (1): Initial Cooldown = 100", shown);
		// The slider writes straight to PlayerPrefs under maxCool.
		Assert.Equal(100f, PlayerPrefs.GetFloat("maxCool"));
		Assert.DoesNotContain("sliderHolder", run("toggle", "show"));
		toLevel();
		run("wait 5");
		// A 100-second cooldown lets only one kid out in five seconds.
		Assert.Single(GameObject.FindGameObjectsWithTag("enemy"));
	}

	[Fact]
	public void savedTuningValuesAreRestoredWhenThePanelBindsAgain() {
		PlayerPrefs.SetFloat("spawnSpeed", 7f);
		PlayerPrefs.SetFloat("maxCool", 100f);
		PlayerPrefs.SetFloat("mult1", 0.1f);
		PlayerPrefs.SetFloat("mult2", 0.2f);
		PlayerPrefs.SetFloat("mult3", 0.3f);
		PlayerPrefs.SetFloat("mult4", 0.4f);
		// Reloading makes the panel bind again and read the saved values.
		Application.LoadLevel("mainMenu");
		string shown = run("wait 0.1", "toggle", "show");
		Assert.Contains("Canvas/Panel/sliderHolder/Text: ramp up speed = 7", shown);
		Assert.Contains("Canvas/Panel/sliderHolder/Text (1): Initial Cooldown = 100", shown);
		Assert.Contains("Canvas/Panel/sliderHolder/Text (2): Stage One Mult = 0.1", shown);
		Assert.Contains("Canvas/Panel/sliderHolder/Text (3): Stage Two Mult = 0.2", shown);
		Assert.Contains("Canvas/Panel/sliderHolder/Text (4): Stage Three Mult = 0.3", shown);
		Assert.Contains("Canvas/Panel/sliderHolder/Text (5): Stage Four Mult = 0.4", shown);
		Assert.Equal(7f, find("SpawnModifier").GetComponent<spawnModifiers>().getRampUpSpeed());
	}
}
