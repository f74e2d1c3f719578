using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: `dotnet run --project example [-- --data DIR] [--platform Android|IPhonePlayer|WindowsPlayer] [--scene MonetizationTest]
/// [--device WIDTHxHEIGHT@DPI]`,
/// then typed commands on standard input, one a line (see README).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".towerdefense");
        RuntimePlatform platform = RuntimePlatform.Android;
        string scene = null;
        int screenWidth = 1024;
        int screenHeight = 768;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data")
            {
                dataPath = args[i + 1];
            }
            else if (args[i] == "--scene")
            {
                // Only the payment plug-in's debug scene: a mission loads through the game's own
                // Main.LoadLevel, which checks that its planet is bought.
                if (args[i + 1] != "MonetizationTest")
                {
                    Console.Error.WriteLine("--scene: only MonetizationTest can be started; missions are chosen in the game");
                    return 1;
                }
                scene = args[i + 1];
            }
            else if (args[i] == "--platform")
            {
                platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
            }
            else if (args[i] == "--device")
            {
                // The display Main.Initialize measures at the first start (e.g. 960x640@326: an
                // iPhone-sized screen), and the screen the game draws on.
                string[] parts = args[i + 1].Split('x', '@');
                screenWidth = int.Parse(parts[0], CultureInfo.InvariantCulture);
                screenHeight = int.Parse(parts[1], CultureInfo.InvariantCulture);
                android.util.Device.WidthPixels = screenWidth;
                android.util.Device.HeightPixels = screenHeight;
                android.util.Device.XDpi = float.Parse(parts[2], CultureInfo.InvariantCulture);
                android.util.Device.YDpi = android.util.Device.XDpi;
            }
        }

        GameHost.Start(dataPath, platform, scene, screenWidth, screenHeight);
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
