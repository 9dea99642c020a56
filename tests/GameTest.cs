using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays through the start as a new player: no saved values, the app store unpaid, and the
/// log read from the console.
/// </summary>
public abstract class GameTest
{
    private readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        AppStore.Pays = false;
        Time.timeScale = 1;
        System.Console.SetOut(output);
    }

    protected string Log => output.ToString();
    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
    }

    protected static void OpenMenu(string lastBonusDate)
    {
        PlayerPrefs.SetString("DailyBonusDate", lastBonusDate);
        Host.Load("MenuNew");
    }

    // Today's bonus already given, so the menu shows.
    protected static void OpenMenu() => OpenMenu(System.DateTime.Today.ToString("yyyy-MM-dd"));

    // From the menu into the first race, past its loading overlay.
    protected static LevelComplete Race()
    {
        OpenMenu();
        Run("OnPlayClick", "wait 1.1");
        return LevelComplete.obj;
    }
}
