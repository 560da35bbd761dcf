// The start: registers the menu and game scenes, loads the menu, and plays it from commands read
// on standard input, one a line, until its end.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	const string Usage = "commands: frames N | axis NAME VALUE | button NAME 0|1 | mouse X Y | click X Y | gamepad [NAME] | platform NAME | touch X Y PHASE | screen";

	public static void Main()
	{
		// Scenes must be registered before the first Step, because the pending load indexes the
		// scene list by position and LoadLevel(0) only records the index.
		Scenes.Register();
		Application.LoadLevel(0);
		// The first frame loads the menu, the second starts and draws it.
		Engine.Step(2);
		Console.WriteLine(Usage);
		string line;
		// ReadLine gives null at the end of standard input, which ends the loop and the program.
		while ((line = Console.ReadLine()) != null)
		{
			// Removing empty entries lets words be separated by several spaces, and a blank line
			// gives no words and is skipped.
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			// A missing word throws IndexOutOfRangeException, a word that is not a number throws
			// FormatException, and an unknown platform or phase name throws ArgumentException, so
			// "frames" alone prints "bad command". Any other exception is not caught and ends the
			// program.
			try
			{
				if (!Run(w)) Console.WriteLine("unknown command: " + line.Trim() + " (" + Usage + ")");
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("bad command: " + line.Trim() + " (" + Usage + ")");
			}
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same whatever the machine's locale.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static bool Run(string[] w)
	{
		switch (w[0])
		{
			case "frames": Engine.Step(int.Parse(w[1], CultureInfo.InvariantCulture)); return true;
			case "axis": Input.SetAxis(w[1], Number(w[2])); return true;
			// Only the exact word "1" holds the button, so "button X true" releases it.
			case "button": Input.SetButton(w[1], w[2] == "1"); return true;
			// The mouse position counts pixels from the bottom left, while click on the next line
			// counts from the top left, as the GUI does.
			case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); return true;
			case "click": Input.Click(new Vector2(Number(w[1]), Number(w[2]))); return true;
			// "gamepad" with no names sets an empty list, which clears the gamepads.
			case "gamepad": Input.SetJoystickNames(w.Skip(1).ToArray()); return true;
			case "platform": Application.platform = Enum.Parse<RuntimePlatform>(w[1]); return true;
			// The touch lasts only for the next frame, because Input.EndFrame clears touches at
			// the end of each step.
			case "touch": Input.AddTouch(new Vector2(Number(w[1]), Number(w[2])), Enum.Parse<TouchPhase>(w[3])); return true;
			case "screen": PrintScreen(); return true;
			default: return false;
		}
	}

	static string Two(float value) { return value.ToString("0.00", CultureInfo.InvariantCulture); }

	// What the last frame drew, the background colour, and each active object.
	static void PrintScreen()
	{
		Console.WriteLine("-- time " + Two(Time.time) + " s, time scale " + Two(Time.timeScale));
		// GUI.drawn holds only the last stepped frame's drawing, so "screen" shows nothing new
		// until frames are run.
		foreach (Drawn d in GUI.drawn) Console.WriteLine(d);
		if (Camera.main != null) Console.WriteLine("background " + Camera.main.backgroundColor);
		// Engine.Objects skips destroyed and inactive objects, and prefabs are not in its list, so
		// templates are never printed.
		foreach (GameObject o in Engine.Objects)
		{
			string line = o.name + " [" + o.tag + "] at " + o.transform.position;
			if (o.GetComponent<LineRenderer>() is LineRenderer aim)
				line += " aim " + aim.GetPosition(0) + " to " + aim.GetPosition(1) + " colours " + aim.startColor + " to " + aim.endColor;
			if (o.GetComponent<ParticleSystem>() is ParticleSystem stars)
				line += " particles colour " + stars.startColor + ", lifetime " + Two(stars.startLifetime) + ", size " + Two(stars.startSize);
			Console.WriteLine(line);
		}
	}
}
