using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// Runs the built console host as a player would: a fresh process with its own data folder,
// the typed lines ('|' between them), and what it printed back.
static class Play
{
    public static string NewData() => Directory.CreateTempSubdirectory("ludo").FullName;

    public static string Portrait => Path.Combine(AppContext.BaseDirectory, "portrait.png");

    public static void Shows(string output, params string[] expected)
    {
        foreach (string text in expected) Assert.Contains(text, output);
    }

    public static string Host(string data, string lines, params string[] env)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        start.Environment.Remove("OFFLINE");
        start.Environment.Remove("GALLERY_IMAGE");
        start.Environment["PERSISTENT_DATA_PATH"] = data;
        start.Environment["IMAGES_URL"] = "file:///no-portraits/";
        foreach (string setting in env)
        {
            string[] pair = setting.Split('=', 2);
            start.Environment[pair[0]] = pair[1];
        }
        using Process host = Process.Start(start);
        host.StandardInput.Write(lines.Replace("|", "\n") + "\n");
        host.StandardInput.Close();
        var output = host.StandardOutput.ReadToEndAsync();
        // A game that hangs is stopped, so its test fails instead of waiting for ever.
        if (!host.WaitForExit(120000)) host.Kill();
        return output.Result;
    }
}
