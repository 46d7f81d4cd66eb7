// Runs the start program as a player does: a fresh process with its own prefs file, seed and
// typed commands; gives back what it printed and what the prefs file holds afterwards.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

public class Run
{
	public string output;
	public Dictionary<string, string> prefs = new Dictionary<string, string>();

	public Run(string level, string commands, string save = "", int seed = 1)
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, save);
		ProcessStartInfo start = new ProcessStartInfo("dotnet");
		foreach (string arg in new string[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), level, "--seed", "" + seed, "--prefs", file })
			start.ArgumentList.Add(arg);
		start.RedirectStandardInput = start.RedirectStandardOutput = true;
		using (Process p = Process.Start(start)) {
			p.StandardInput.Write(commands.Replace(";", "\n"));
			p.StandardInput.Close();
			output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
		}
		foreach (string line in File.ReadAllLines(file)) {
			int eq = line.IndexOf('=');
			prefs[line.Substring(0, eq)] = line.Substring(eq + 1);
		}
		File.Delete(file);
	}

	public string Pref(string key)
	{
		return prefs.ContainsKey(key) ? prefs[key] : null;
	}
}
