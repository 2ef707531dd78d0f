using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the player as a user does, a fresh process a run, commands separated by "; ".
static class Player
{
    public static string Run(string commands, string prefsFile = null)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "player.dll"));
        if (prefsFile != null) start.ArgumentList.Add(prefsFile);
        using var player = Process.Start(start);
        player.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
        player.StandardInput.Close();
        string output = player.StandardOutput.ReadToEnd();
        player.WaitForExit();
        return output;
    }

    // What each show printed, in order.
    public static string[] Shows(string output)
    {
        return output.Split("scene ").Skip(1).ToArray();
    }

    // The object's line in a show, or null when it is not shown.
    public static string Line(string show, string name)
    {
        return show.Split('\n').FirstOrDefault(l => l.StartsWith(name + " ("));
    }

    // A PlayerPrefs file holding these string records.
    public static string Prefs(params string[] keysAndValues)
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, keysAndValues.Chunk(2).Select(p => p[0] + "\tstring\t" + p[1]));
        return file;
    }

    public static void Shown(string show, params string[] names)
    {
        foreach (string name in names) Assert.True(Line(show, name) != null, name + " is not shown");
    }

    public static void Hidden(string show, params string[] names)
    {
        foreach (string name in names) Assert.True(Line(show, name) == null, name + " is shown");
    }
}
