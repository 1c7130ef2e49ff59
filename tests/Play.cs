// Test helper: starts the game as the example does, against an in-process server stand-in, with
// PlayerPrefs in a file of its own, and captures the log.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static readonly GameServer.Server Server;
    public static readonly string ServerUrl;
    static StringWriter log = new StringWriter();

    static Play()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "sudoku-tests-" + Guid.NewGuid() + ".json"));
        int port = FreePort();
        Server = new GameServer.Server(port);
        Server.Start();
        ServerUrl = "http://127.0.0.1:" + port + "/1";
    }

    public static int FreePort()
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        int port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        return port;
    }

    /// <summary>
    /// A first start: no saved progress, the scene loaded and its first frames run.
    /// </summary>
    public static void Fresh(string scene = "Menu")
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Restart(scene);
    }

    /// <summary>
    /// The app started again with its saved progress.
    /// </summary>
    public static void Restart(string scene = "Menu", string serverUrl = null)
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("SUDOKU_SERVER_URL", serverUrl ?? ServerUrl);
        BoardController.levelToOpen = -1;
        MenuController.fromGame = false;
        log = new StringWriter();
        Console.SetOut(log);
        Host.Start(scene);
        Engine.Wait(1);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    public static string Log { get { return log.ToString(); } }

    public static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    public static string Text(string path)
    {
        GameObject go = Host.Find(path);
        Assert.True(go != null, "no object at " + path);
        return go.GetComponent<Text>().text;
    }

    public static bool Active(string path)
    {
        GameObject go = Host.Find(path);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>
    /// Opens the Game scene at a level of a difficulty, as a tapped puzzle does.
    /// </summary>
    public static void OpenGame(Difficulty difficulty, int level)
    {
        BoardController.levelToOpen = level;
        BoardController.difficulty = difficulty;
        Do("load Game", "wait 1");
    }

    public static string CellPath(int row, int col)
    {
        return "Canvas/Table/Board/Holder/Group(Clone)[" + (row / 3 * 3 + col / 3) + "]/Cells/Cell(Clone)[" + (row % 3 * 3 + col % 3) + "]";
    }

    public static Cell Cell(int row, int col)
    {
        return BoardController.game.board[row, col];
    }

    /// <summary>
    /// The first cell still to be found, by row then column.
    /// </summary>
    public static Cell Hidden(int skip = 0)
    {
        foreach (Cell cell in BoardController.game.board)
        {
            if (cell.hidden && !cell.found && skip-- == 0) return cell;
        }
        return null;
    }

    public static void Enter(Cell cell, int number)
    {
        Do("tap " + CellPath(cell.X, cell.Y), "tap Canvas/Numbers/Number(Clone)[" + (number - 1) + "]");
    }

    public static int Wrong(Cell cell)
    {
        return cell.number % 9 + 1;
    }
}
