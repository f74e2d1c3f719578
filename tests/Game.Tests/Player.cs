using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// Plays the game from the start as a user does: runs the example program (the host) with typed
/// commands on a device data folder, and returns what it printed.
/// </summary>
public sealed class Player : IDisposable
{
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "td-tests", Guid.NewGuid().ToString("N"));

    /// <summary>The fixed hosts a start asks: Main's connection check and BunnyManager's promo server.</summary>
    private static readonly string[] FixedHosts = { "http://google.com", "http://www.promo-banners.example" };

    /// <summary>Where every start finds the fixed hosts (WWW_HOST_OVERRIDE): a closed port on this machine unless a test points them at its server.</summary>
    private string _fixedHostsAddress = "http://127.0.0.1:9";

    /// <summary>Commands that bring a new user from the start to the green planet's first mission.</summary>
    public static readonly string[] ToFirstMission = { "frames 40", "tap 112 60", "tap 512 384", "tap 912 60", "frames 30" };

    /// <summary>Two miniguns, each on the first free build place: enough to win the first mission with three stars.</summary>
    public static readonly string[] BuildTwoMiniguns = { "tap 55 580", "tap 160 280", "tap 55 580", "tap 160 280" };

    /// <summary>
    /// Runs the program once (a start of the app) with its options (e.g. "--platform WindowsPlayer")
    /// and the commands; the data folder stays for the next run.
    /// </summary>
    public string PlayWith(string options, params string[] commands)
    {
        var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "Example"), "--data \"" + DataPath + "\" " + options)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        start.Environment["WWW_HOST_OVERRIDE"] = string.Join(";", FixedHosts.Select(host => host + "=" + _fixedHostsAddress));
        using (Process process = Process.Start(start))
        {
            var output = process.StandardOutput.ReadToEndAsync();
            foreach (string command in commands.Concat(new[] { "quit" }))
            {
                process.StandardInput.WriteLine(command);
            }
            process.StandardInput.Close();
            if (!process.WaitForExit(120000))
            {
                process.Kill();
                throw new TimeoutException("the program did not end");
            }
            return output.Result;
        }
    }

    public void PointFixedHostsAt(string address)
    {
        _fixedHostsAddress = address;
    }

    public string Play(params string[] commands)
    {
        return PlayWith("", commands);
    }

    /// <summary>Commands and lists of commands, in order, as one list.</summary>
    public static string[] Steps(params object[] steps)
    {
        var all = new List<string>();
        foreach (object step in steps)
        {
            if (step is string[] many)
            {
                all.AddRange(many);
            }
            else
            {
                all.Add((string)step);
            }
        }
        return all.ToArray();
    }

    /// <summary>The lines of the last `screen` in an output, from its "scene" line on.</summary>
    public static string LastScreen(string output)
    {
        return output.Substring(output.LastIndexOf("\nscene ", StringComparison.Ordinal) + 1);
    }

    public void Dispose()
    {
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
    }
}
