// The start: does Unity's part for the game. It opens the main menu, runs the frames, takes one command a line
// (click NAME, swipe X1 Y1 X2 Y2, wait SECONDS, quit) and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Engine.Reset(7);
		Engine.UsePrefsFile("playerprefs.txt");
		Scenes.Register();
		Engine.LoadScene("MainMenu");
		Engine.Frame();
		PrintScreen();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "click" && words.Length > 1)
				Click(line.Trim().Substring(6).Trim());
			else if (words[0] == "swipe" && words.Length == 5)
				Swipe(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
			else if (words[0] == "wait" && words.Length == 2)
				Engine.Run(Number(words[1]));
			else
				Console.WriteLine("commands: click NAME | swipe X1 Y1 X2 Y2 | wait SECONDS | quit");
			PrintScreen();
		}
		PlayerPrefs.Save();
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static List<GameObject> Shown()
	{
		List<GameObject> shown = new List<GameObject>();
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			shown.Add((GameObject)o);
		return shown;
	}

	public static bool Click(string name)
	{
		foreach (GameObject go in Shown())
			if (go.name == name && go.GetComponent<Button>() != null)
			{
				go.GetComponent<Button>().onClick();
				Engine.Frame();
				return true;
			}
		Console.WriteLine("no button '" + name + "' can be pressed here");
		return false;
	}

	// Holds the left button down at the first point, moves to the second over four frames, lets go.
	public static void Swipe(float x1, float y1, float x2, float y2)
	{
		Engine.mouseHeld = true;
		for (int i = 0; i <= 4; i++)
		{
			Engine.mousePosition = new Vector3(x1 + (x2 - x1) * i / 4, y1 + (y2 - y1) * i / 4, 0);
			Engine.Frame();
		}
		Engine.mouseHeld = false;
		Engine.Frame();
	}

	static void PrintScreen()
	{
		Console.WriteLine("== " + Engine.sceneName + " ==");
		List<string> buttons = new List<string>();
		foreach (GameObject go in Shown())
		{
			if (go.GetComponent<Text>() != null)
				Console.WriteLine("  " + go.name + ": " + go.GetComponent<Text>().text);
			if (go.GetComponent<Animator>() != null)
				Console.WriteLine("  " + go.name + " is in state " + go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).name);
			if (go.GetComponent<Button>() != null)
				buttons.Add(go.name);
		}
		Console.WriteLine("  buttons: " + string.Join(", ", buttons));
	}
}
