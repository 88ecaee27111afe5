using System;
using System.Globalization;
using UnityEngine;

// The player: starts in the Splash scene and reads one command a line until quit or the end of
// input, printing what the device shows or plays as it happens.
Scenes.Register();
Host.Start("Splash");
string line;
while (!Host.Quitting && (line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
	{
		continue;
	}
	try
	{
		switch (words[0])
		{
		case "wait":
			Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "click":
			Host.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
			break;
		case "key":
			Host.Key(Enum.Parse<KeyCode>(words[1], true));
			break;
		case "press":
			Host.Press(string.Join(" ", words, 1, words.Length - 1));
			break;
		case "pause":
			Host.Pause(true);
			break;
		case "resume":
			Host.Pause(false);
			break;
		case "show":
			Host.Show();
			break;
		case "quit":
			return;
		default:
			Console.WriteLine("commands: wait S, click X Y, key NAME, press NAME, pause, resume, show, quit");
			break;
		}
	}
	catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
	{
		Console.WriteLine("bad command: " + line);
	}
}
