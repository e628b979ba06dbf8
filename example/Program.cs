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
			else if (words[0] == "swipe" && words.Length == 5 && Numbers(words, out float[] n))
				Swipe(n[1], n[2], n[3], n[4]);
			else if (words[0] == "wait" && words.Length == 2 && Numbers(words, out n))
				Engine.Run(n[1]);
			else
				Console.WriteLine("commands: click NAME | swipe X1 Y1 X2 Y2 | wait SECONDS | quit");
			PrintScreen();
		}
		PlayerPrefs.Save();
	}

	// The command's words after the first as numbers; false if one is not a number.
	static bool Numbers(string[] words, out float[] numbers)
	{
		numbers = new float[words.Length];
		for (int i = 1; i < words.Length; i++)
			if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
				return false;
		return true;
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

	// The names of a character's shown item objects, in the order of its equipment lists.
	static List<string> Worn(Equipment equipment)
	{
		List<string> worn = new List<string>();
		foreach (List<Equipment.EquipmentObject> list in Scenes.ItemLists(equipment))
			foreach (Equipment.EquipmentObject part in list)
				if (part.itemObject.activeSelf)
					worn.Add(part.itemObject.name);
		return worn;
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
			if (go.GetComponent<Equipment>() != null)
				Console.WriteLine("  " + go.name + " wears: " + string.Join(", ", Worn(go.GetComponent<Equipment>())));
		}
		Console.WriteLine("  buttons: " + string.Join(", ", buttons));
	}
}
