extern alias server;
using System;
using System.Collections.Generic;
using System.Reflection;
using Firebase.RemoteConfig;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scene afresh, with its own persistent data folder, and reads what the
/// game prints. Tests that need the replacement server get it on a free loopback port.
/// </summary>
public abstract class GameTest : IDisposable
{
	static string serverUrl;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected readonly string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_DATA", data);
		Environment.SetEnvironmentVariable("UNITY_SERVER", null);
		Environment.SetEnvironmentVariable("REMOTE_CONFIG", null);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Engine.Reset();
	}

	/// <summary>
	/// Builds the scene as the example does, sends OnLevelWasLoaded and runs frames until the remote config is in.
	/// </summary>
	protected void Start()
	{
		Engine.Reset();
		InitRemoteConfig.m_DataFetched = false;
		// A new process: the remote-config values it activated before are only on disk (in the data folder).
		typeof(FirebaseRemoteConfig).GetField("active", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Dictionary<string, string>());
		typeof(FirebaseRemoteConfig).GetField("fetched", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Scene.Build();
		Engine.LevelLoaded(0);
		Engine.Frame();
		// The remote-config fetch ends on a worker thread, as on a device; its values activate in the next frame.
		SpinWait.SpinUntil(() => InitRemoteConfig.m_DataFetched, 5000);
		Engine.Frame();
	}

	protected void Run(params string[] commands)
	{
		foreach (string c in commands)
		{
			Commands.Run(c);
		}
	}

	protected static GameObject Find(string path) => Commands.Find(path);

	protected static string Text(string path) => Find(path).GetComponent<Text>().text;

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + " got " + actual);
	}

	/// <summary>
	/// The answer to the question the parent gate shows.
	/// </summary>
	protected static string GateAnswer()
	{
		KidLock2 g = Scene.kidLock2;
		return g.m_Answers[Array.IndexOf(g.m_Questions, Text("UI/ParentGate/KidLock2/Panel/QuestionText"))];
	}

	/// <summary>
	/// Answers the parent gate with its digit buttons.
	/// </summary>
	protected void AnswerGate()
	{
		foreach (char d in GateAnswer())
		{
			Run("click UI/ParentGate/KidLock2/Panel/" + d);
		}
	}

	/// <summary>
	/// The answer to the question the kid lock shows.
	/// </summary>
	protected static string LockAnswer()
	{
		KidLock k = Scene.kidLock;
		return k.correctAnswers[Array.IndexOf(k.questions, k.question.text)].ToString();
	}

	/// <summary>
	/// What the game printed so far; Clear forgets it.
	/// </summary>
	protected string Output => output.ToString();

	protected void Clear() => output.GetStringBuilder().Clear();

	/// <summary>
	/// Points UNITY_SERVER at the replacement server, started once in this process.
	/// </summary>
	protected static void UseServer()
	{
		if (serverUrl == null)
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			new Thread(() => server::Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
			serverUrl = "http://127.0.0.1:" + port;
			Thread.Sleep(200);
		}
		Environment.SetEnvironmentVariable("UNITY_SERVER", serverUrl);
	}

	protected static void UseRemoteConfig()
	{
		Environment.SetEnvironmentVariable("REMOTE_CONFIG", Path.Combine(AppContext.BaseDirectory, "remoteconfig.json"));
	}
}
