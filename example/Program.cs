using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. It registers the scenes, reaches the main menu through the
/// splash and runs frames fed by the commands on standard input, one a line.
/// </summary>
public static class Host {

	public static void Main() {
		start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			run(line);
		}
	}

	/// <summary>Registers mainMenu (0) and levelBase (1), and loads the menu as the splash's animation does at its end.</summary>
	public static void start() {
		Engine.addScene("mainMenu", Scenes.mainMenu);
		Engine.addScene("levelBase", Scenes.levelBase);
		new GameObject("splash").AddComponent<loadingImages>().loadStart();
		Engine.runFrame();
	}

	/// <summary>wait S, press KEY, release KEY, tap KEY, type TEXT, slider NAME VALUE, toggle, show.</summary>
	public static void run(string line) {
		string command = line.Trim().Split(' ')[0];
		string rest = line.Trim().Substring(command.Length).Trim();
		try {
			switch (command) {
			case "":
				break;
			case "wait":
				for (int i = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 30f); i > 0; i--) {
					Engine.runFrame();
				}
				break;
			case "press":
			case "release":
				Engine.setKey(Enum.Parse<KeyCode>(rest), command == "press");
				break;
			case "tap":
				run("press " + rest);
				Engine.runFrame();
				run("release " + rest);
				Engine.runFrame();
				break;
			case "type":
				InputField field = UnityEngine.Object.FindObjectsOfType<InputField>().First();
				field.text = rest;
				field.onEndEdit.Invoke(rest);
				break;
			case "slider":
				string name = "Slider " + rest.Substring(0, rest.LastIndexOf(' '));
				float value = float.Parse(rest.Substring(rest.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture);
				UnityEngine.Object.FindObjectsOfType<Slider>().First(s => s.name == name).value = value;
				break;
			case "toggle":
				UnityEngine.Object.FindObjectsOfType<Button>().First().onClick.Invoke();
				break;
			case "show":
				foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => !hidden(t.transform))) {
					Console.WriteLine(path(t.transform) + ": " + t.text + (t.color == Color.white ? string.Empty : " " + t.color));
				}
				break;
			default:
				throw new FormatException();
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidOperationException) {
			Console.WriteLine("can't read: " + line);
		}
	}

	/// <summary>Under a CanvasGroup at alpha 0 nothing shows.</summary>
	private static bool hidden(Transform t) {
		return t != null && ((t.GetComponent<CanvasGroup>() != null && t.GetComponent<CanvasGroup>().alpha == 0f) || hidden(t.parent));
	}

	private static string path(Transform t) {
		return t.parent == null ? t.name : path(t.parent) + "/" + t.name;
	}
}
