// The start: does the engine host's part. It starts the ad and song server's stand-in, builds the
// levels, opens level 0, then runs frames of 1/30 s and reads typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
	const string Help = "commands: wait SECONDS | tap X Y | press NAME | release NAME | tilt X | send NAME MESSAGE | show | quit";

	public static int Main(string[] args)
	{
		// The invariant culture makes float.Parse accept 0.5 with a dot and makes printed numbers
		// use one, whatever the machine's settings.
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		string data = "userdata";
		for (int i = 0; i < args.Length; i++)
		{
			// Options are read before the levels are built. An unknown option, or one missing its
			// value, prints the usage line and returns 2.
			if (args[i] == "--free") Levels.Free = true;
			else if (args[i] == "--screen" && i + 1 < args.Length)
			{
				// For example, 960x640 splits on the x into 960 and 640.
				string[] size = args[++i].Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
			}
			else if (args[i] == "--seed" && i + 1 < args.Length) UnityEngine.Random.seed = int.Parse(args[++i]);
			else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else { Console.WriteLine("options: --screen WxH (480x320, 960x640, 1024x768) --free --seed N --data DIR"); return 2; }
		}
		Application.dataPath = Path.GetFullPath(Path.Combine(data, "Game.app", "Data"));
		using AdServer server = new AdServer(Path.Combine(AppContext.BaseDirectory, "adserver"));
		// The using declaration stops the server's listener when Main returns. The server answers
		// from the adserver folder beside the program.
		server.UseAsProxy();
		Console.WriteLine("screen " + Screen.width + "x" + Screen.height + (Levels.Free ? ", free build" : "") + "; " + Help);
		Levels.Register();
		Host.LoadLevel(0);
		string line;
		// Blank lines are skipped without being echoed, and quit with any surrounding spaces ends
		// the loop.
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			// A bad number or a missing argument prints the help line. Any other exception ends
			// the program.
			try { Command(words); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine(Help); }
		}
		return 0;
	}

	static void Command(string[] words)
	{
		// Each command that acts also advances one frame of 1/30 s, so its effect has run before
		// the next line is read. Tilt only sets the value.
		const float frame = 1f / 30;
		switch (words[0])
		{
			case "wait": Host.Run(float.Parse(words[1]), frame); break;
			case "tap": Host.Tap(float.Parse(words[1]), float.Parse(words[2])); Host.Step(frame); break;
			case "press":
			case "release":
				// GameObject.Find returns only active objects, and a name containing a space can't
				// be given as one word.
				GameObject target = GameObject.Find(words[1]);
				if (target) { Host.Press(target, words[0] == "press"); Host.Step(frame); }
				else Console.WriteLine("no active object " + words[1]);
				break;
			// The tilt stays until it is changed. The car moves x times steerSpeed times deltaTime
			// sideways each frame, so tilt 0.5 with 30 and 1/30 s gives 0.5 units.
			case "tilt": Input.acceleration = new Vector3(float.Parse(words[1]), 0, 0); break;
			case "send":
				GameObject receiver = GameObject.Find(words[1]);
				// For example, send CarSelector PlayLevel calls LevelSelectObject.PlayLevel, which
				// fades into level 1.
				if (receiver) { receiver.SendMessage(words[2]); Host.Step(frame); }
				else Console.WriteLine("no active object " + words[1]);
				break;
			case "show": Show(); break;
			default: Console.WriteLine(Help); break;
		}
	}

	/// <summary>The GUI drawn in the last frame, the texts, and the objects that are drawn.</summary>
	static void Show()
	{
		Console.WriteLine("screen at " + Time.time.ToString("0.00") + " s, level " + Application.loadedLevel + ", time scale " + Time.timeScale + ", sleep timeout " + Screen.sleepTimeout);
		foreach (string drawn in Host.Drawn) Console.WriteLine("  GUI " + drawn);
		foreach (GameObject g in Host.Objects)
		{
			TextMesh text = g.GetComponent<TextMesh>();
			if (text) Console.WriteLine("  text " + g.name + ": \"" + text.text + "\"");
			MeshFilter digits = g.GetComponent<MeshFilter>();
			// A NumberRoller with a mesh prints its digits instead of an object line, while a
			// TextMesh object can print both a text line and an object line.
			if (g.GetComponent<NumberRoller>() && digits && digits.mesh.uv != null)
				Console.WriteLine("  roller " + g.name + ": " + RollerDigits(digits.mesh));
			else if (g.renderer && g.renderer.enabled)
			{
				Material material = g.renderer.sharedMaterial;
				Console.WriteLine("  object " + g.name + " at " + g.transform.position + " scale " + g.transform.localScale + " facing " + g.transform.forward
					+ (material ? " alpha " + material.color.a.ToString("0.00") : "") + Texture(material ? material.mainTexture : null));
			}
			GUITexture gui = g.guiTexture;
			if (gui) Console.WriteLine("  gui texture " + g.name + " inset " + gui.pixelInset + " alpha " + gui.color.a.ToString("0.00") + Texture(gui.texture));
		}
	}

	/// <summary>The digits that a NumberRoller's texture coordinates show.</summary>
	public static string RollerDigits(Mesh mesh)
	{
		// Each digit is a quad of four texture coordinates, and the third one's y gives the digit.
		// For example, 0.7 gives round((1 − 0.7) × 10) = 3, and six digits take 24 coordinates.
		return string.Concat(Enumerable.Range(0, mesh.uv.Length / 4).Select(i => (int)Math.Round((1 - mesh.uv[i * 4 + 2].y) * 10)));
	}

	/// <summary>
	/// A null texture adds nothing to the line.
	/// </summary>
	static string Texture(Texture t) { return t ? " texture " + t.name + " " + t.width + "x" + t.height : ""; }
}
