// The start: does the engine's part that Unity would do. It builds the scenes by name, loads
// MainMenuScene and runs frames from typed actions, one a line, printing the game's log:
//   wait S | press X Y | hold X Y | release | tap X Y | key Escape | click NAME | show NAME
// Screen points are pixels of a 1080 x 1920 screen, from the bottom left.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.LoadScene("MainMenuScene");
		Console.WriteLine("== scene MainMenuScene ==");
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Act(line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries));
		}
	}

	static void Act(string[] words)
	{
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "wait":
				int frames = (int)Math.Round(Number(rest.Split(' ')[0]) * (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60));
				for (int i = 0; i < Math.Max(frames, 1); i++) Frame();
				return;
			case "press":
			case "hold":
				Input.SetPointer(Point(rest), true);
				Frame();
				return;
			case "release":
				Input.SetPointer(Input.mousePosition, false);
				Frame();
				return;
			case "tap":
				Act(new[] { "press", rest });
				Act(new[] { "release" });
				return;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
				Frame();
				return;
			case "click":
				GameObject button = GameObject.Find(rest);
				if (button == null || button.GetComponent<Button>() == null) Console.WriteLine("no button " + rest);
				else button.GetComponent<Button>().onClick.Invoke();
				Frame();
				return;
			case "show":
				Show(rest);
				return;
			default:
				Console.WriteLine("unknown action " + words[0]);
				return;
		}
	}

	static void Frame()
	{
		string scene = Engine.ActiveScene;
		Engine.Frame();
		if (Engine.ActiveScene != scene) Console.WriteLine("== scene " + Engine.ActiveScene + " ==");
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static Vector2 Point(string s)
	{
		string[] xy = s.Split(' ');
		return new Vector2(Number(xy[0]), Number(xy[1]));
	}

	/// <summary>Active, position, angle, scale, and whatever text, animation state, sprite, colour or collider it holds.</summary>
	static void Show(string name)
	{
		GameObject go = Engine.SceneObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy)
			?? Engine.SceneObjects().FirstOrDefault(o => o.name == name);
		if (go == null)
		{
			Console.WriteLine(name + ": none");
			return;
		}
		string text = "";
		if (go.GetComponent<TextMesh>() != null) text += " text=\"" + go.GetComponent<TextMesh>().text.Replace("\n", "|") + "\"";
		if (go.GetComponent<Text>() != null) text += " text=\"" + go.GetComponent<Text>().text.Replace("\n", "|") + "\"";
		if (go.GetComponent<Animator>() != null) text += " state=" + go.GetComponent<Animator>().state;
		if (go.GetComponent<Image>() != null) text += " sprite=" + go.GetComponent<Image>().sprite;
		if (go.GetComponent<SpriteRenderer>() != null) text += " color=" + go.GetComponent<SpriteRenderer>().color + (go.GetComponent<SpriteRenderer>().enabled ? "" : " hidden");
		if (go.GetComponent<Collider2D>() != null) text += " collider=" + (go.GetComponent<Collider2D>().enabled ? "on" : "off");
		if (go.transform.parent != null) text += " parent=" + go.transform.parent.name;
		Console.WriteLine(name + ": active=" + go.activeInHierarchy + " position=" + go.transform.position + " angle=" + go.transform.localEulerAngles.z.ToString("F0", CultureInfo.InvariantCulture)
			+ " scale=" + go.transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture) + text);
	}
}
