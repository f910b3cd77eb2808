/*
 * Runs CenterControl.exe under mono against stub libraries and a temporary mono registry, with
 * copies of /bin/sleep standing in for center processes. Checks that CLOSE kills them, that window
 * commands reach each one, and that multi-server or terminal-server setups stop it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class CenterControlTests
{
	static string Root = Path.GetFullPath(AppContext.BaseDirectory + "../../../../");
	static string Exe = Root + "src/bin/Debug/net48/CenterControl.exe";
	static string Log = Path.ChangeExtension(Exe, ".log");
	static string Dir = Directory.CreateTempSubdirectory().FullName + "/";
	static string[] Centers = { "SyvetixCenter", "PTOClient" };

	/// <summary>
	/// Deletes the log so the assertions see only this run; the default registry name points at a
	/// subdirectory the tests never create.
	/// </summary>
	static string Run(string arg, string registry = "none")
	{
		File.Delete(Log);
		var info = new ProcessStartInfo("mono", Exe + " " + arg) { RedirectStandardOutput = true };
		info.Environment["LD_LIBRARY_PATH"] = Root + "stubs";
		info.Environment["MONO_REGISTRY_PATH"] = Dir + registry;
		using var p = Process.Start(info);
		string output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return output;
	}

	/// <summary>
	/// Copies /bin/sleep under each name so the processes bear those names, and kills them even if
	/// the test fails.
	/// </summary>
	static void With(string[] names, Action<Process[]> test)
	{
		var ps = names.Select(name =>
		{
			File.Copy("/bin/sleep", Dir + name, true);
			return Process.Start(Dir + name, "60");
		}).ToArray();
		try
		{
			test(ps);
		}
		finally
		{
			foreach (var p in ps)
			{
				p.Kill();
				p.WaitForExit();
			}
		}
	}

	[Fact]
	public void CloseKillsEachCenter()
	{
		With(Centers, ps =>
		{
			Run("CLOSE");
			Assert.All(ps, p => Assert.True(p.WaitForExit(5000)));
		});
	}

	[Fact]
	public void WindowCommandsReachEachCenter()
	{
		With(Centers, ps =>
		{
			// An empty argument should act like SHOW; two matches mean one ShowWindow call per
			// center.
			foreach (var (arg, state) in new[] { ("SHOW", 1), ("MINIMIZE", 2), ("RESTORE", 9), ("", 1) })
			{
				Assert.Equal(2, Regex.Matches(Run(arg), $"^ShowWindow \\S+ {state}$", RegexOptions.Multiline).Count);
			}
			Assert.All(ps, p => Assert.False(p.HasExited));
		});
	}

	[Fact]
	public void OnlyExactlyTrueMultiServerStops()
	{
		With(Centers, ps =>
		{
			string key = Dir + "registry/LocalMachine/software/syvetix/";
			Directory.CreateDirectory(key);
			// True runs first because it must leave the processes alive for lowercase true to
			// kill.
			foreach (var value in new[] { "True", "true" })
			{
				File.WriteAllText(key + "values.xml", $"<values><value name=\"MultiServer\" type=\"string\">{value}</value></values>");
				Run("CLOSE", "registry");
				// Only the exact value True is logged as multi-server.
				Assert.Equal(value == "True", File.Exists(Log) && File.ReadAllText(Log).Contains("multi-server setting"));
				Assert.All(ps, p => Assert.Equal(value == "true", p.WaitForExit(1000)));
			}
		});
	}

	[Fact]
	public void TerminalServerStops()
	{
		With(new[] { "SyvetixCenter", "termsrv" }, ps =>
		{
			Run("CLOSE");
			Assert.Contains("Terminal Service found", File.ReadAllText(Log));
			// A running termsrv stops CLOSE before SyvetixCenter is killed.
			Assert.False(ps[0].WaitForExit(1000));
		});
	}
}
