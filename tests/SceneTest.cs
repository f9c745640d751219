using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene of Play, with its own save folder and no signed-in player.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly string dataHome = Path.Combine(Path.GetTempPath(), "hexboard-test-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
        Environment.SetEnvironmentVariable("LANGUAGE", null);
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Social.Active = null;
        PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
        Scenes.Register();
    }

    public void Dispose()
    {
        if (Directory.Exists(dataHome)) Directory.Delete(dataHome, true);
    }

    protected const string Bottom = "-1,0,0,0,-1", Empty = "0,0,0,0,0", Top = "-1,-1,0,-1,-1";

    /// <summary>Medium with only (2,3) empty, and no two equal cells side by side.</summary>
    protected static readonly string[] FullButOne = { "-1,16,32,16,-1", "32,64,128,32,64", "16,32,16,64,16", "64,16,0,16,32", "32,64,32,64,128", "16,32,16,32,16", "-1,-1,64,-1,-1" };

    protected static Game Game { get { return Game.control; } }

    /// <summary>The game scene, as scene 0 opens it, once its fade has run.</summary>
    protected static void OpenGame()
    {
        Host.LoadScene(1);
        Host.RunSeconds(0.5f);
    }

    protected static void Tap(GameObject target)
    {
        Assert.NotNull(target);
        Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
        Program.Tap(Mathf.RoundToInt(point.x), Mathf.RoundToInt(point.y));
    }

    protected static void Tap(string name) { Tap(GameObject.Find(name)); }

    /// <summary>A field of Game, private ones too, as the scene holds it.</summary>
    protected static T Field<T>(string name)
    {
        return (T)typeof(Game).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Game);
    }

    protected static int[,] Board { get { return Field<int[,]>("board"); } }
    protected static Square Cell(int x, int y) { return Field<Square[,]>("squares")[x, y]; }

    /// <summary>Writes the save as the game does, with the given board saved in the slot of its type.</summary>
    protected static void WriteSave(Save save)
    {
        string folder = Application.persistentDataPath + "/Save";
        Directory.CreateDirectory(folder);
        using (FileStream file = File.Create(folder + "/saveV7.scs"))
            new BinaryFormatter().Serialize(file, save);
    }

    /// <summary>A board from rows of comma-separated figures, row y = 0 first.</summary>
    protected static int[,] Rows(params string[] rows)
    {
        var board = new int[rows[0].Split(',').Length, rows.Length];
        for (int y = 0; y < rows.Length; y++)
        {
            string[] figures = rows[y].Split(',');
            for (int x = 0; x < figures.Length; x++) board[x, y] = int.Parse(figures[x]);
        }
        return board;
    }

    /// <summary>A saved medium board, resumed from the free menu.</summary>
    protected static void ResumeMedium(int score, params string[] rows)
    {
        var save = new Save();
        save.levels[1] = new SaveBoard(1, score, Rows(rows));
        WriteSave(save);
        OpenGame();
        ChooseFreeBoard("Medium");
    }

    protected static void TapCell(int x, int y) { Tap(Cell(x, y).gameObject); }

    /// <summary>Taps the cell, then the target, then lets the move and what it resolves play out.</summary>
    protected static void Move(int fromX, int fromY, int toX, int toY)
    {
        TapCell(fromX, fromY);
        TapCell(toX, toY);
        Host.RunSeconds(3f);
    }

    protected static int Count(System.Func<int, bool> which)
    {
        int count = 0;
        foreach (int figure in Board) if (which(figure)) count++;
        return count;
    }

    /// <summary>Turns the how-to's three pages, as a player does on the first launch.</summary>
    protected static void CloseHowTo()
    {
        for (int page = 0; page < 3; page++) Tap("how-to-next");
    }

    /// <summary>Opens the free menu and chooses the board of that index, once the menu's buttons take taps.</summary>
    protected static void ChooseFreeBoard(string button)
    {
        Tap("Free");
        Host.RunSeconds(0.5f);
        Tap(button);
        Host.RunSeconds(1f);
    }
}
