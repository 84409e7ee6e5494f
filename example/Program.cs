using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The start program: the host's part of the engine. It loads the "menu" scene and runs one frame for
// each line of standard input; a line names the keys held in that frame ("down", "return", "escape"…)
// and may hold "click X Y" (a mouse click at X, Y screen pixels from the top left) and "type TEXT"
// (typed into the text field). For each frame it prints what was drawn and what was logged.
public static class Program
{
	public static int Main(string[] args)
	{
		EngineHost.Reset(Environment.TickCount);
		Scenes.Register();
		EngineHost.LoadScene("menu");
		Print(0);
		int frame = 0;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			bool click = false;
			int clickAt = Array.IndexOf(words, "click");
			if (clickAt >= 0 && clickAt + 2 < words.Length)
			{
				click = true;
				EngineHost.MoveMouse(float.Parse(words[clickAt + 1], CultureInfo.InvariantCulture), float.Parse(words[clickAt + 2], CultureInfo.InvariantCulture));
				words = words.Take(clickAt).Concat(words.Skip(clickAt + 3)).ToArray();
			}
			int typeAt = Array.IndexOf(words, "type");
			if (typeAt >= 0 && typeAt + 1 < words.Length)
			{
				EngineHost.Type(words[typeAt + 1]);
				words = words.Take(typeAt).Concat(words.Skip(typeAt + 2)).ToArray();
			}
			EngineHost.Frame(click, words);
			Print(++frame);
		}
		return 0;
	}

	static void Print(int frame)
	{
		Console.WriteLine("frame " + frame);
		foreach (string drawn in EngineHost.Drawn)
		{
			Console.WriteLine("  drawn " + drawn);
		}
		foreach (string logged in EngineHost.Log)
		{
			Console.WriteLine("  log " + logged);
		}
	}
}
