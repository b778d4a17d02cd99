using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as a new start of the program would, through the example's scene and
/// the stand-in's loop, with a PlayerPrefs file of its own and the console's output kept.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string _prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    readonly TextWriter _console = Console.Out;
    protected readonly StringWriter output = new StringWriter();
    protected GameScene scene;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", _prefs);
        CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
        Console.SetOut(output);
        scene = GameScene.Start();
    }

    protected Pet pet => scene.Get<Pet>();
    protected UIManager ui => scene.Get<UIManager>();
    protected LanguageManager panels => scene.Get<LanguageManager>();
    protected IndicatorManager indicators => scene.Get<IndicatorManager>();
    protected PetManager petManager => scene.Get<PetManager>();

    protected void Do(params string[] lines)
    {
        foreach (string line in lines)
            scene.Execute(line);
    }

    protected void Hatch() => Do("PetManager.RestartGame", "wait 5");

    // Closes the app, then starts it again, as though it had been away that long.
    protected void Restart(TimeSpan away = default)
    {
        if (Engine.running)
            Do("quit");
        if (away > TimeSpan.Zero)
            PlayerPrefs.SetString("timeLapseOff", DateTime.Now.Subtract(away).ToBinary().ToString());
        scene = GameScene.Start();
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        File.Delete(_prefs);
    }
}
