// The start: does the engine's part. It builds the scene, runs 60 frames a second and reads
// commands, one a line: "wait S" runs S seconds, "down" / "up" press / release the screen, any other
// word clicks that button. After each command it prints the game state and every active Text and
// Image with its object's name.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

Scene.Build();
Engine.Frame();
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	if (words[0] == "wait")
		Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
	else if (words[0] == "down" || words[0] == "up")
	{
		Input.Press(words[0] == "down");
		Engine.Frame();
	}
	else
		UIHandler.Instance.OnButtonClick(words[0]);
	Show();
}

static void Show ()
{
	Console.WriteLine("== state: " + StaticVariables.mGameState);
	foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
		Console.WriteLine("   " + t.gameObject.name + ": " + t.text);
	foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image>())
		Console.WriteLine("   " + i.gameObject.name + ": [" + (i.sprite ? i.sprite.name : "") + "]" + (i.fillAmount < 1 ? " fill " + i.fillAmount.ToString("0.00") : ""));
}
