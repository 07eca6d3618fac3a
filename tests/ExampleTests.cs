/*
 * Starts the example program as a separate dotnet process and feeds it commands on standard input.
 * The output is split at each prompt, so the tests can check what was shown at start and after
 * each command. Each test instance gets its own new temporary folder as the working directory. The
 * preferences file is written there, so a second Run in the same test sees what the first one
 * saved. Other tests never share those settings.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Runs the example program as a user does, in a new folder of its own, and reads what it shows.
/// </summary>
public class ExampleTests
{
    private readonly string _folder = Directory.CreateTempSubdirectory("bandmate").FullName;

    /// <summary>
    /// What the program showed at start and after each command, in order.
    /// </summary>
    private string[] Run(params string[] commands)
    {
        // Uses the host named in DOTNET_HOST_PATH when it is set, and otherwise dotnet found on
        // the path. It runs Example.dll from the test output folder.
        var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            WorkingDirectory = _folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using (var process = Process.Start(start))
        {
            // All commands are written at once, each ending in a newline. Closing the input then
            // gives the program end of input, which it must end on; Run() with no commands depends
            // on this.
            process.StandardInput.Write(string.Concat(commands.Select(c => c + "\n")));
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            // Splitting on the prompt gives the start screen at index 0 and the output of command
            // i at index i. For example, three commands give four elements.
            return output.Split("> ");
        }
    }

    private static string[] Screens(string shown)
    {
        return shown.Split('\n').Where(l => l.StartsWith("screen ")).ToArray();
    }

    private static int Cents(string shown)
    {
        // Takes the text between the first pair of quotes on the Cents line. An empty value there
        // would make int.Parse throw.
        return int.Parse(shown.Split('\n').Single(l => l.Contains("Cents text")).Split('\'')[1]);
    }

    [Fact]
    public void FirstStartAsksForTheInstrumentAndASecondStartRemembersIt()
    {
        // The splash shows Flute before any choice. After Trumpet is chosen and the first-time
        // screen closes, only the tuner remains.
        var first = Run("tap SplashClose", "tap Trumpet", "tap FirstTimeClose");
        Assert.Equal(new[] { "screen SplashScreen", "screen InstrumentSelectionScreen", "screen BandmateTunerScreen", "screen BandmateTunerFirstTimeScreen" }, Screens(first[0]));
        Assert.Contains("InstrumentName text 'Flute'", first[0]);
        Assert.Equal(new[] { "screen BandmateTunerScreen" }, Screens(first[3]));
        Assert.Contains("InstrumentName text 'Trumpet'", first[3]);

        var second = Run();
        Assert.Equal(new[] { "screen BandmateTunerScreen" }, Screens(second[0]));
        Assert.Contains("InstrumentName text 'Trumpet'", second[0]);
    }

    [Fact]
    public void PlayedNotesShowOnTheTuner()
    {
        // Each file is one second of tone, written into the working folder so that play can name
        // it without a path.
        Sound.WriteWave(Path.Combine(_folder, "a4.wav"), 440);
        Sound.WriteWave(Path.Combine(_folder, "bb4.wav"), 466.16);
        Sound.WriteWave(Path.Combine(_folder, "eb3.wav"), 155.56);
        var shown = Run("tap SplashClose", "tap FirstTimeClose", "tap Trumpet", "play a4.wav",
            "tap Instruments", "tap Flute", "play bb4.wav", "tap Enharmonic", "play bb4.wav",
            "tap Instruments", "tap Trumpet", "play eb3.wav");
        // Index 4 is the output after "play a4.wav". The trumpet shows concert A4 as written B
        // natural.
        Assert.Contains("NoteName image NoteNames/b-n", shown[4]);
        Assert.Contains("Staff image Notation/t-b-n-4", shown[4]);
        Assert.InRange(Cents(shown[4]), -2, 2);
        Assert.Contains("NoteName image NoteNames/bb-f", shown[7]);
        Assert.Contains("NoteName image NoteNames/empty", shown[8]);
        Assert.Contains("Cents text ''", shown[8]);
        Assert.Contains("NoteName image NoteNames/bb-s", shown[9]);
        Assert.Contains("NoteName image NoteNames/empty", shown[12]);
        Assert.Contains("Cents text ''", shown[12]);
    }

    [Fact]
    public void ThirdNukeWipesTheSettingsAndQuits()
    {
        var shown = Run("tap SplashClose", "tap Trumpet", "tap FirstTimeClose", "tap Nuke", "tap Nuke", "tap Nuke");
        // Apart from the echoed command, the first two Nukes leave the screen just as it was after
        // FirstTimeClose.
        Assert.Equal(shown[3].Replace("tap FirstTimeClose", ""), shown[4].Replace("tap Nuke", ""));
        Assert.Equal(shown[3].Replace("tap FirstTimeClose", ""), shown[5].Replace("tap Nuke", ""));
        Assert.EndsWith("The app quit.\n", shown[6]);

        // The settings wiped by the third Nuke make the next start a first start again.
        var next = Run();
        Assert.Contains("screen SplashScreen", next[0]);
        Assert.Contains("InstrumentName text 'Flute'", next[0]);
    }

    [Fact]
    public void HelpStopsListeningAndClosingItOrTheBackKeyQuits()
    {
        Sound.WriteWave(Path.Combine(_folder, "a4.wav"), 440);
        var shown = Run("tap SplashClose", "tap Trumpet", "tap FirstTimeClose", "tap Help", "play a4.wav", "tap HelpClose");
        Assert.Contains("screen HelpScreen", shown[4]);
        Assert.Contains("NoteName image NoteNames/empty", shown[5]);
        Assert.EndsWith("The app quit.\n", shown[6]);

        // A lone back key at start also quits. Index 1 is what followed that command.
        Assert.EndsWith("The app quit.\n", Run("back")[1]);
    }

    [Fact]
    public void LevelMenuSlidesToAnItemAndDispatchesAClickOnTheCurrentOne()
    {
        // A click on a menu item that is not current only moves the menu to it. Only a click on
        // the current item reports "menu clicked" with its index and name.
        var shown = Run("click Item2", "click Item2", "drag Item2", "click Next", "click Back", "touch Item1", "touch Item1");
        Assert.Contains("menu item Item1", shown[0]);
        Assert.Contains("menu item Item2", shown[1]);
        Assert.DoesNotContain("menu clicked", shown[1]);
        Assert.Contains("menu clicked 1 Item2", shown[2]);
        Assert.DoesNotContain("menu clicked", shown[3]);
        Assert.Contains("menu item Item3", shown[4]);
        Assert.Contains("menu item Item2", shown[5]);
        Assert.Contains("menu item Item1", shown[6]);
        Assert.DoesNotContain("menu clicked", shown[6]);
        Assert.Contains("menu clicked 0 Item1", shown[7]);
    }
}
