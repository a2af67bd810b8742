using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;

/// <summary>
/// Starts the game through the host as a player would, but in this process: the host, the game and
/// the engine loaded afresh in a context of their own, with an empty saved-data file, so that a
/// test's own call reaches the running game between commands. The saved data is written to
/// PlayerPrefs.path, where Kit.Restarted reads it back.
/// </summary>
class GameRun : AssemblyLoadContext
{
	public GameRun() : base(true)
	{
		Kit.Fresh();
		Type("UnityEngine", "UnityEngine.PlayerPrefs").GetField("path").SetValue(null, PlayerPrefs.path);
		TextReader input = Console.In;
		TextWriter output = Console.Out;
		Console.SetIn(new StringReader(""));
		Console.SetOut(TextWriter.Null);
		try { Type("Host", "Program").GetMethod("Main").Invoke(null, new object[] { new string[0] }); }
		finally { Console.SetIn(input); Console.SetOut(output); }
	}

	protected override Assembly Load(AssemblyName name)
	{
		if (name.Name != "Host" && name.Name != "Game" && name.Name != "UnityEngine") return null;
		return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
	}

	Type Type(string assembly, string name) { return LoadFromAssemblyName(new AssemblyName(assembly)).GetType(name); }

	/// <summary>Host commands; what they print, each after "> command".</summary>
	public string Run(params string[] commands)
	{
		string said = "";
		foreach (string c in commands) said += "> " + c + "\n" + Type("Host", "Program").GetMethod("Run").Invoke(null, new object[] { c }) + "\n";
		return said;
	}

	/// <summary>A callback of the phone to the running game's BillingManager, which only the phone makes.</summary>
	public void PhoneCalls(string method, params object[] args)
	{
		object billing = Type("Game", "BillingManager").GetField("instance").GetValue(null);
		billing.GetType().GetMethod(method).Invoke(billing, args);
	}
}
