using System;
using System.Diagnostics;
using System.IO;

/// <summary>Starts the host as a player would, with its own saved-data file, and feeds it commands.</summary>
class HostRun : IDisposable
{
	public readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	public string Run(params string[] commands)
	{
		ProcessStartInfo p = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"));
		p.RedirectStandardInput = p.RedirectStandardOutput = true;
		p.Environment["PLAYERPREFS_FILE"] = prefs;
		using (Process proc = Process.Start(p))
		{
			proc.StandardInput.Write(string.Join("\n", commands) + "\n");
			proc.StandardInput.Close();
			string output = proc.StandardOutput.ReadToEnd();
			proc.WaitForExit();
			return output;
		}
	}

	/// <summary>A value saved before the game starts, as an earlier play left it.</summary>
	public void Save(string key, object value) { File.AppendAllText(prefs, key + "\t" + value + "\n"); }

	/// <summary>A saved value, as the game wrote it.</summary>
	public string Saved(string key)
	{
		foreach (string line in File.ReadAllLines(prefs))
			if (line.StartsWith(key + "\t")) return line.Substring(key.Length + 1);
		return null;
	}

	public void Dispose() { File.Delete(prefs); }
}
