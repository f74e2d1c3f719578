using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: `dotnet run --project example [-- --data DIR] [--platform Android|IPhonePlayer|WindowsPlayer] [--scene NAME]`,
/// then typed commands on standard input, one a line (see README).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".towerdefense");
        RuntimePlatform platform = RuntimePlatform.Android;
        string scene = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data")
            {
                dataPath = args[i + 1];
            }
            else if (args[i] == "--scene")
            {
                scene = args[i + 1];
            }
            else if (args[i] == "--platform")
            {
                platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
            }
        }

        GameHost.Start(dataPath, platform, scene);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!GameHost.Run(line, Console.Out))
            {
                break;
            }
        }
        return 0;
    }
}
