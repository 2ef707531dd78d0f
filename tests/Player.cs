using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the player as a user does, a fresh process a run, and gives back what it printed.
static class Player
{
    public static string Run(string commands, string prefsFile = null)
    {
        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "player.dll"));
        if (prefsFile != null) start.ArgumentList.Add(prefsFile);
        using var player = Process.Start(start);
        player.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
        player.StandardInput.Close();
        string output = player.StandardOutput.ReadToEnd();
        player.WaitForExit();
        return output;
    }
}
