// Starts the levels as the start does, each test in a fresh user data folder, with the ad server's stand-in.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static readonly string Files = Path.Combine(AppContext.BaseDirectory, "adserver");
	public static readonly AdServer Server = new AdServer(Files);
	public static string Data;

	public static void Start(int level, bool free = false, int width = 480, int height = 320, bool newData = true)
	{
		Host.Reset();
		GameCenterBinding.Reset();
		Host.Out = TextWriter.Null;
		Screen.width = width;
		Screen.height = height;
		UnityEngine.Random.seed = 1;
		Input.acceleration = Vector3.zero;
		Levels.Free = free;
		Application.platform = RuntimePlatform.IPhonePlayer;
		if (newData) Data = Directory.CreateTempSubdirectory().FullName;
		Application.dataPath = Path.Combine(Data, "Game.app", "Data");
		Server.Folder = Files;
		Server.UseAsProxy();
		Levels.Register();
		Host.LoadLevel(level);
	}

	/// <summary>Serves a changed copy of the server's files.</summary>
	public static void ServeFrom(Action<string> change)
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		foreach (string file in Directory.GetFiles(Files)) File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
		change(folder);
		Server.Folder = folder;
		Server.UseAsProxy();
	}

	/// <summary>Points the proxy setting at a closed port.</summary>
	public static void ServerDown()
	{
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		int port = ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		System.Net.Http.HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
	}

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static bool Said(string text) { return Host.Printed.Any(line => line.Contains(text)); }
	public static int Count(string name) { return Host.Objects.Count(g => g.name == name); }
	public static bool Drew(string text) { return Host.Drawn.Any(line => line.Contains(text)); }
	public static float Z(string name) { return GameObject.Find(name).transform.position.z; }

	/// <summary>Whether the object is shown in some of the next eight tenths of a second and hidden in others.</summary>
	public static bool Blinks(string name)
	{
		int shown = 0;
		for (int i = 0; i < 8; i++) { Host.Run(0.1f); shown += GameObject.Find(name) ? 1 : 0; }
		return shown > 1 && shown < 7;
	}

	/// <summary>Taps the centre of the GUI button drawn with this text in the last frame.</summary>
	public static void TapButton(string text)
	{
		string line = Host.Drawn.First(l => l.StartsWith("Button \"" + text + "\""));
		float[] r = line.Substring(line.IndexOf(" at (") + 5).Split(new[] { ", ", " x ", ")" }, StringSplitOptions.RemoveEmptyEntries).Take(4).Select(float.Parse).ToArray();
		Host.Tap(r[0] + r[2] / 2, r[1] + r[3] / 2);
		Host.Step(1f / 30);
	}

	/// <summary>Drives into a traffic car put just ahead of the player.</summary>
	public static GameObject Crash()
	{
		GameObject car = (GameObject)UnityEngine.Object.Instantiate(Get<GameController>(". GameController").environmentStyle.trafficCars[0]);
		car.transform.position = GameObject.Find("PlayerCar").transform.position + new Vector3(0, 0, 3);
		Host.Run(0.2f);
		return car;
	}
}
