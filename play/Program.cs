// The start: a console host that plays the part of Unity's player. It registers the scenes and
// prefabs (Builders), opens Meniu and takes a player's commands from standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// The scenes must be registered before LoadScene can open one, so this call has to come
		// first.
		Builders.Register();
		Host.LoadScene("Meniu");
		Run(Console.In, Console.Out);
	}

	public static void Run(TextReader input, TextWriter output)
	{
		string line;
		// Reading stops only at end of input (ReadLine gives null), so a piped script plays every
		// line and then returns.
		while ((line = input.ReadLine()) != null)
		{
			string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines whose first word starts with # are skipped, so command files
			// can hold comments.
			if (a.Length == 0 || a[0].StartsWith("#"))
				continue;
			// A missing argument (IndexOutOfRangeException on a[1] and so on), a number that does
			// not parse, or an unknown word (the default case) prints the usage line and the loop
			// goes on; any other exception ends Run.
			try
			{
				Command(a, output);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				output.WriteLine("? " + line + "   (commands: frames N, click X Y, key NAME N, touch X Y N [DX DY], screen, objects, prefs, load NAME)");
			}
		}
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse as one and a half whatever the machine's locale is.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Command(string[] a, TextWriter output)
	{
		switch (a[0])
		{
			case "frames":
				Host.Frames(int.Parse(a[1]));
				break;
			case "click":
				// One frame is run after the click so that the scripts see it before the next
				// command.
				Host.Click(F(a[1]), F(a[2]));
				Host.Frame();
				break;
			case "key":
				// The key is pressed, held for N frames and then released; for example "key Space
				// 10" keeps Space down for ten frames.
				Host.SetKey(a[1], true);
				Host.Frames(int.Parse(a[2]));
				Host.SetKey(a[1], false);
				break;
			case "touch":
				// A delta is used only when both DX and DY are given; with five words the lone DX
				// is dropped and the touch stays still.
				Touching(F(a[1]), F(a[2]), int.Parse(a[3]), a.Length > 5 ? new Vector2(F(a[4]), F(a[5])) : Vector2.zero);
				break;
			case "screen":
				foreach (Drawn d in Host.Drawn)
					output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,-11} {1,7:0.#} {2,7:0.#} {3,7:0.#} {4,7:0.#}  \"{5}\"  {6}",
						d.Kind, d.Rect.x, d.Rect.y, d.Rect.width, d.Rect.height, d.Text, d.Texture));
				break;
			case "objects":
				foreach (GameObject go in Host.SceneObjects())
					output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}  [{1}]  ({2:0.##}, {3:0.##}, {4:0.##}){5}", PathOf(go.transform), go.tag,
						go.transform.position.x, go.transform.position.y, go.transform.position.z, go.active ? "" : "  inactive"));
				break;
			case "prefs":
				foreach (var pref in PlayerPrefs.All())
					output.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
				break;
			case "load":
				Host.LoadScene(a[1]);
				break;
			default:
				throw new FormatException();
		}
	}

	/// <summary>One touch held for n frames, moving by delta each frame.</summary>
	public static void Touching(float x, float y, int n, Vector2 delta)
	{
		for (int i = 0; i < n; i++)
		{
			// The first frame is always Began, then Moved if there is a delta, else Stationary.
			// For example, "touch 100 200 3 5 0" gives (100,200) Began, then (105,200) and
			// (110,200) Moved.
			TouchPhase phase = i == 0 ? TouchPhase.Began : (delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved);
			Host.SetTouches(new Touch { position = new Vector2(x + delta.x * i, y + delta.y * i), deltaPosition = i == 0 ? Vector2.zero : delta, deltaTime = 1f / 60f, phase = phase });
			Host.Frame();
		}
		// Called with no touches after the last frame; no Ended phase is sent. With n of zero or
		// less, only this runs.
		Host.SetTouches();
	}

	static string PathOf(Transform t)
	{
		// Walks up the parents, so a wheel under a car prints as "PoliceCAR/FrontLeftWheel".
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}
}
