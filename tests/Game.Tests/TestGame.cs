using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, with the game server's stand-in running in this process on the
// address of the shipped server list, and finds what the screens show.
public static class TestGame
{
    /// <summary>
    /// One server process serves every test of the run. serverAnswers is the answers folder it was
    /// started on, with null meaning the default one.
    /// </summary>
    static Process server;
    static string serverAnswers;

    // answers names the server's second answers folder (answers-new-account), or none: a server of this process
    // started on other answers is stopped and started again on these.
    public static void Start(string answers = null)
    {
        // A switch of answers, including between null and a folder, restarts the server.
        if (server != null && serverAnswers != answers)
        {
            server.Kill();
            server.WaitForExit();
            server = null;
            // Waits up to about 10 s for the old server to release the port, or the new one could
            // not bind it.
            for (int i = 0; i < 100 && Listening(); i++)
            {
                Thread.Sleep(100);
            }
        }
        // A server already listening but not started here is used as it is, whatever its answers.
        if (server == null && !Listening())
        {
            // The server runs in a process of its own, as it does beside the game.
            string arguments = Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + (answers == null ? "" : " " + answers);
            // started keeps this process for the exit handler even after server is replaced.
            Process started = server = Process.Start(new ProcessStartInfo("dotnet", arguments)
            {
                RedirectStandardOutput = true,
                UseShellExecute = false
            });
            serverAnswers = answers;
            // Output is redirected and drained so a full pipe cannot block the server's writes.
            server.OutputDataReceived += (sender, e) => { };
            server.BeginOutputReadLine();
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => started.Kill();
            // Waits up to about 10 s for the port. If it never opens, the failure shows later at
            // the login screen.
            for (int i = 0; i < 100 && !Listening(); i++)
            {
                Thread.Sleep(100);
            }
        }
        // The data folder is two levels above this source file's folder, whose path the compiler
        // fills in.
        EngineHost.DataPath = Path.Combine(SourceFolder(), "..", "..", "data");
        // Each test starts the game as a new process does: without the object pools of an earlier run.
        Breed.instance = null;
        NewPataDupView.pataAllData = null;
        NewPataDupView.MoveToIndex = true;
        GameHost.Start();
    }

    static string SourceFolder([CallerFilePath] string file = null)
    {
        return Path.GetDirectoryName(file);
    }

    static bool Listening()
    {
        try
        {
            // Any accepted connection on this port counts as the server. The connection is closed
            // at once.
            using (TcpClient client = new TcpClient("127.0.0.1", 18080))
            {
                return true;
            }
        }
        catch (SocketException)
        {
            return false;
        }
    }

    // Runs frames until the object at path is active, for at most the given seconds.
    public static GameObject WaitFor(string path, float seconds = 10)
    {
        for (float t = 0; t < seconds; t += 0.1f)
        {
            GameObject go = GameHost.Find(path);
            if (go != null)
                return go;
            GameHost.Wait(0.1f);
        }
        // Gives null if the object is still missing after the time.
        return GameHost.Find(path);
    }

    // Runs frames until the label at path shows text, for at most the given seconds; gives what it shows.
    public static string WaitForLabel(string path, string text, float seconds = 10)
    {
        // The last text is given even on a timeout, so the caller's Assert.Equal shows what was on
        // screen.
        for (float t = 0; t < seconds && Label(path) != text; t += 0.1f)
        {
            GameHost.Wait(0.1f);
        }
        return Label(path);
    }

    public static string Label(string path)
    {
        GameObject go = GameHost.Find(path);
        // The object at path is expected to carry a UILabel.
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    // Signs in from the login screen and waits for the naming screen of the new player.
    public static void ToNaming()
    {
        Start();
        Assert.NotNull(WaitFor("LoginStart/Btn/GameEnter"));
        GameHost.Click("LoginStart/Btn/GameEnter");
        Assert.NotNull(WaitFor("RegisterName/Btn/Login"));
    }

    // Takes a new player through naming and the first card to the main UI.
    public static void ToMainUI()
    {
        ToNaming();
        GameHost.Type("RegisterName/Name/Input", "小明");
        GameHost.Click("RegisterName/Btn/Login");
        Assert.NotNull(WaitFor("Select/Detial/Enter"));
        GameHost.Click("Select/Detial/Enter");
        Assert.NotNull(WaitFor("PlayerInfo/Toggle/Label/Nick"));
        GameHost.Wait(0.5f);
    }

    // Puts the bag's first two cards on the Embattle screen's team: a tap on a row, then a card of the bag.
    public static void TakeTheBag()
    {
        // Each tap on the row opens the bag selection again. Item0 and then Item1 are taken.
        for (int i = 0; i < 2; i++)
        {
            GameHost.Click("Embattle/Trigger_Row1");
            Assert.NotNull(WaitFor("BagSelect/ClipView/Panel/ItemRoot/Item" + i));
            GameHost.Wait(0.5f);
            GameHost.Click("BagSelect/ClipView/Panel/ItemRoot/Item" + i);
        }
    }

    // The Embattle screen's commit, to the Fight scene: its GameManager.
    public static GameManager Commit()
    {
        GameHost.Click("Embattle/Trigger_Commit");
        // Waits up to 100 frames of 0.1 s for the fight scene's manager.
        for (int i = 0; i < 100 && GameObject.Find("_GameManager") == null; i++)
        {
            GameHost.Wait(0.1f);
        }
        Assert.Equal(SceneControl.SCENE_FIGHT, Application.loadedLevelName);
        return GameObject.Find("_GameManager").GetComponent<GameManager>();
    }
}
