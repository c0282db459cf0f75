using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// Runs the example program in a child process, the typed script on its standard input,
// and returns all it printed; a script's exception fails the run. Each run gets its own prefs file unless one is given.
public static class Runner
{
	public static string NewPrefs()
	{
		return System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".prefs");
	}

	public static string Run(string script, string prefs = null, string dataPath = null)
	{
		var psi = new ProcessStartInfo("dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		psi.ArgumentList.Add(System.IO.Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		psi.ArgumentList.Add("--prefs");
		psi.ArgumentList.Add(prefs ?? NewPrefs());
		if (dataPath != null)
		{
			psi.ArgumentList.Add("--data");
			psi.ArgumentList.Add(dataPath);
		}
		using (var process = Process.Start(psi))
		{
			var error = process.StandardError.ReadToEndAsync();
			process.StandardInput.Write(script);
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			Assert.True(process.WaitForExit(300000), "the example did not end");
			Assert.True(process.ExitCode == 0 && !error.Result.Contains("[exception]"), "exit " + process.ExitCode + "\n" + output + error.Result);
			return output;
		}
	}
}
