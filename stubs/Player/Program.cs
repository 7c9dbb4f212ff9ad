// The stand-in player: does the engine's part for the game's scripts on the engine stand-in. It runs the
// [RuntimeInitializeOnLoadMethod] statics, loads the scene, runs frames of 1/30 s and reads one command a
// line from standard input until its end or `quit`.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		Host.Boot(Assembly.Load("Game"));
		Host.LoadScene(args.Length > 0 ? args[0] : "mainMenu");
		Host.Frame();
		Console.WriteLine("scene " + Host.Scene + " started; commands: show, wait S, frames N, tap PATH, hold PATH S, click X Y, press X Y, release X Y, drag X1 Y1 X2 Y2, dragto PATH PATH, pinch X1 Y1 X2 Y2 DX1 DY1 DX2 DY2, key NAME, type PATH TEXT, slide PATH VALUE, quit");
		string line;
		// Frames run only when a command asks for them, so no time passes between lines, unlike a
		// Unity player, which keeps running frames.
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			if (words[0] == "quit")
				break;
			Console.WriteLine("> " + line.Trim());
			try
			{
				Run(words, line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		return 0;
	}

	static void Run(string[] words, string line)
	{
		Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
		switch (words[0])
		{
			case "show": Console.Write(Host.Show()); break;
			case "wait": Host.Run(number(1)); break;
			case "frames": for (int i = (int)number(1); i > 0; i--) Host.Frame(); break;
			case "tap": Host.Tap(Find(words[1])); break;
			case "hold": Host.Hold(Find(words[1]), number(2)); break;
			case "click": Host.Click(number(1), number(2)); break;
			case "press": Host.Press(number(1), number(2)); break;
			case "release": Host.Release(number(1), number(2)); break;
			case "drag": Host.Drag(number(1), number(2), number(3), number(4)); break;
			case "dragto": Host.DragTo(Find(words[1]), Find(words[2])); break;
			case "pinch":
				Host.Pinch(new Vector2(number(1), number(2)), new Vector2(number(3), number(4)), new Vector2(number(5), number(6)), new Vector2(number(7), number(8)));
				break;
			case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
			case "type": Host.TypeText(Find(words[1]), string.Join(" ", words.Skip(2))); break;
			case "slide": Host.Slide(Find(words[1]), number(2)); break;
			default: Console.WriteLine("error: unknown command " + words[0]); break;
		}
	}

	static GameObject Find(string path)
	{
		var go = Host.Find(path);
		if (go == null)
			throw new Exception("no active object at " + path);
		return go;
	}
}
