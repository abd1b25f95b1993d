/*
 * Drives the scene from standard input as a script of clicks and prints the visible state as a
 * diff. Main loads the scene, runs it, and prints every shown entry of State. For each later line
 * it calls Deliver and prints only the entries that are new or changed since the previous
 * snapshot. Entries that vanish, such as the texts of an object just hidden, are not printed,
 * though the object's own entry turns to hidden.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the menu scene, prints what is shown, then delivers each line of
/// standard input as a click and prints what changed.
/// </summary>
public static class Program
{
	public static void Main()
	{
		// Keeps float parsing of input and the "0.00" output formats on a dot separator whatever
		// the machine's culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.Load(MenuScene.Build);
		Host.Run(0.2f);
		var shown = State();
		foreach (var kv in shown)
			if (kv.Value != "hidden")
				Console.WriteLine("  " + kv.Key + " " + kv.Value);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			try
			{
				Deliver(words);
			}
			catch (Exception e)
			{
				// SendMessage calls through reflection, which wraps a thrown exception, so the
				// inner message is the useful one.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
			var now = State();
			foreach (var kv in now)
				if (!shown.TryGetValue(kv.Key, out var old) || old != kv.Value)
					Console.WriteLine("  " + kv.Key + " " + kv.Value);
			shown = now;
		}
	}

	/// <summary>
	/// "wait SECONDS", "slider VALUE" or "OBJECT METHOD [ARGUMENT]", then the frames that follow.
	/// </summary>
	static void Deliver(string[] words)
	{
		float seconds = 0.2f;
		if (words[0] == "wait")
			seconds = float.Parse(words[1]);
		else if (words[0] == "slider")
		{
			// Setting the value alone calls nothing, so the message follows to let the settings
			// script read it.
			Target("Setting/Sensitivity").GetComponent<Slider>().value = float.Parse(words[1]);
			Target("Setting").SendMessage("Set_Sensitivity");
		}
		else
		{
			object argument = null;
			if (words.Length > 2)
				argument = int.TryParse(words[2], out int number) ? number : words[2];
			Target(words[0]).SendMessage(words[1], argument);
		}
		Host.Run(seconds);
	}

	static GameObject Target(string name)
	{
		return GameObject.Find(name) ?? throw new Exception(name + " is not shown");
	}

	/// <summary>
	/// An object is shown when it and each parent in its name are active.
	/// </summary>
	static bool Shown(GameObject go)
	{
		// Checks the full name, then each prefix before a slash: "Store/Dialog/Heading" tests
		// itself, then "Store/Dialog", then "Store". LastIndexOf returns -1 once the first part is
		// reached, which ends the loop.
		for (int i = go.name.Length; i > 0; i = go.name.LastIndexOf('/', i - 1))
		{
			var part = go.name.Substring(0, i);
			if (Host.Objects.Exists(o => o.name == part && !o.activeSelf))
				return false;
		}
		return true;
	}

	static Dictionary<string, string> State()
	{
		var state = new Dictionary<string, string>();
		foreach (var go in Host.Objects)
		{
			bool shown = Shown(go);
			state[go.name] = shown ? "shown" : "hidden";
			if (!shown)
				continue;
			var text = go.GetComponent<Text>();
			if (text != null)
				state[go.name + " text"] = "\"" + text.text + "\"" + (text.enabled ? "" : " (off)");
			var image = go.GetComponent<Image>();
			if (image != null)
				state[go.name + " image"] = (image.sprite == null ? "blank" : image.sprite.name) + " fill " + image.fillAmount.ToString("0.00");
			var button = go.GetComponent<Button>();
			if (button != null)
				state[go.name + " interactable"] = button.interactable.ToString();
			var slider = go.GetComponent<Slider>();
			if (slider != null)
				state[go.name + " value"] = slider.value.ToString("0.00");
		}
		foreach (var kv in Host.Prefs)
			state["PlayerPrefs " + kv.Key] = kv.Value.ToString();
		return state;
	}
}
