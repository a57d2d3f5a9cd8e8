// The engine's part for playing the game here: it builds the scenes (Scenes.cs) on the engine stand-in, starts at
// build list 0 "home" or at the scene named as its argument, and turns the commands typed on standard input, one a
// line, into frames, clicks, keys and touches (one or more x y pairs in one frame).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main(string[] args) {
		Start(args.Length > 0 ? args[0] : "home");
		for (string line; !Player.quit && (line = Console.ReadLine()) != null;) {
			try { Do(line); } catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
	}

	public static void Start(string scene) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Player.Reset();
		Player.Load(scene);
		Player.Frame();
	}

	/// <summary>load, wait, click, key, touch, press, show or quit, with its arguments.</summary>
	public static void Do(string line) {
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] xy = w.Skip(1).Select(v => float.TryParse(v, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
		switch (w.FirstOrDefault()) {
			case "load": Player.Load(w[1]); break;
			case "wait": Player.Wait(xy[0]); break;
			case "click": Player.Click(xy[0], xy[1]); break;
			case "touch": Player.Touch(xy); break;
			case "key": Player.Key(Enum.Parse<KeyCode>(w[1])); break;
			case "press": Press(w[1], w[2], w.Length > 3 ? w[3] : null); break;
			case "show": Show(); break;
			case "quit": Player.quit = true; break;
		}
	}

	/// <summary>A UI button: it calls a public method of the object's scripts, then the frame runs.</summary>
	static void Press(string name, string method, string arg) {
		foreach (var script in GameObject.Find(name).GetComponents<MonoBehaviour>()) {
			var m = script.GetType().GetMethod(method);
			m?.Invoke(script, arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
		}
		Player.Frame();
	}

	/// <summary>The top-level objects, then the texts and the visible sprites within the camera's depth.</summary>
	static void Show() {
		Console.WriteLine("objects: " + string.Join(", ", Player.roots.Select(g => g.name + (g.activeSelf ? " on" : " off"))));
		foreach (var g in Player.Active()) {
			string text = g.GetComponent<Text>()?.text ?? g.GetComponent<TextMesh>()?.text;
			if (!string.IsNullOrEmpty(text)) Console.WriteLine("text " + Player.PathOf(g) + ": " + text.Replace("\n", " | "));
			var sprite = g.GetComponent<SpriteRenderer>();
			if (sprite && sprite.enabled && g.transform.position.z <= 10) Console.WriteLine("sprite " + Player.PathOf(g) + " " + sprite.sprite?.name + " " + g.transform.position);
		}
	}
}
