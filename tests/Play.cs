// The harness of the job tests: plays the game as a player does, through the host (examples/Host) run as a
// subprocess with a script on its standard input, against the server stand-in (stubs/Server) started once per run.
//
//   [Collection("Game")]                                   // every test that starts the game: one at a time
//   public class MyJobTests
//   {
//       [Fact]
//       public void SomethingWorks()
//       {
//           Player player = new Player();                  // fresh UNITY_PERSISTENT_DATA_PATH and UNITY_DEVICE_ID
//           string output = player.Play(                   // the host's commands: click/type/wait/look/quit
//               "expect [UIRoot/WindowLogin(Clone)]",       // harness: hold the next lines until the output shows this
//               "click UIRoot/WindowLogin(Clone)/mFirstLoginCompomentRoot FirstLoginCompoment.OnClickGuestLogin",
//               "expect [WindowCreatRole]",
//               "type WindowCreatRole/mInput " + player.Name,
//               "click WindowCreatRole WindowCreatRole.EnterCreatClick",
//               "expect Map Enter.");
//           Assert.Contains("Map_1001", output);           // output = the host's stdout and stderr
//       }
//   }
//
// `expect <text>` waits (up to Player.ExpectTimeout) for <text> in the output after the previous expect's match, and
// fails the test with the output's tail when it doesn't come; a Play call is bounded by Player.Timeout.
// `expect [<window path>]` sends `look` every 0.3 s until that window is open: use it before clicking in a window (a
// log line such as "OpenWindow + WindowLogin" comes when the window is asked for, frames before it is there).
// A command that the host answers with "failed: ..." (no object at the path, no such component or method, or the
// handler threw) fails the test. Windows sit at UIRoot/<Window>(Clone), the role windows at WindowChoose and
// WindowCreatRole; the objects of a window's fields are named after the fields.
// A new role takes player.Name (typed as above): the random names are few, and a taken one fails with error 10024.
// Play may be called again on the same Player: its saved account and settings stay.
// The server listens on the ports the game's CFG_ServerUrl row names (web 8700, login 8701, game 8702); one that is
// already listening there is used as it is (and replaced by the run's own when it goes).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using Xunit.Sdk;

[CollectionDefinition("Game", DisableParallelization = true)]
public class GameCollection : ICollectionFixture<ServerStandIn>
{
}

public sealed class ServerStandIn : IDisposable
{
    static readonly int[] Ports = { 8700, 8701, 8702 };

    static Process s_process;
    static readonly StringBuilder s_output = new StringBuilder();

    public ServerStandIn()
    {
        Ensure();
    }

    // Starts the server unless one answers on its ports (again if one that did has gone since).
    internal static void Ensure()
    {
        lock (s_output)
        {
            if (Array.TrueForAll(Ports, Answers)) return;
            Stop();
            s_output.Clear();
            s_process = Player.Start(Path.Combine(AppContext.BaseDirectory, "Server.dll"), s_output, null);
            s_process.StandardInput.Close();
        }
        Stopwatch clock = Stopwatch.StartNew();
        while (!Array.TrueForAll(Ports, Answers))
        {
            if (s_process.HasExited || clock.Elapsed > TimeSpan.FromSeconds(30))
            {
                Stop();
                throw new InvalidOperationException("The server stand-in didn't start:\n" + Player.Text(s_output));
            }
            Thread.Sleep(100);
        }
    }

    static bool Answers(int port)
    {
        try
        {
            using (TcpClient client = new TcpClient())
                return client.ConnectAsync("127.0.0.1", port).Wait(200) && client.Connected;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public void Dispose()
    {
        Stop();
    }

    static void Stop()
    {
        if (s_process == null) return;
        try { s_process.Kill(true); } catch (InvalidOperationException) { }
        s_process.WaitForExit(5000);
        s_process.Dispose();
        s_process = null;
    }
}

public sealed class Player
{
    public static TimeSpan Timeout = TimeSpan.FromSeconds(120);
    public static TimeSpan ExpectTimeout = TimeSpan.FromSeconds(40);

    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    public readonly string DeviceId = "test-" + Guid.NewGuid().ToString("N");
    // A role name no other player of the run has (the random names are few: a taken one fails with error 10024).
    public readonly string Name = "Hero" + Guid.NewGuid().ToString("N").Substring(0, 8);

    StringBuilder _output = new StringBuilder();

    // The output of the Play that runs now, or ran last, so far.
    public string Output { get { return Text(_output); } }

    // Waits until the Play that runs on another thread shows this text, ends, or Timeout passes.
    public void WaitUntilShown(string text, System.Threading.Tasks.Task playing)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!playing.IsCompleted && clock.Elapsed < Timeout && !Output.Contains(text)) Thread.Sleep(50);
    }

    public Player()
    {
        Directory.CreateDirectory(DataPath);
    }

    // Runs Main in the host with these lines on its standard input until it quits; returns its output.
    public string Play(params string[] script)
    {
        ServerStandIn.Ensure();
        StringBuilder output = _output = new StringBuilder();
        Dictionary<string, string> env = new Dictionary<string, string>
        {
            { "UNITY_PERSISTENT_DATA_PATH", DataPath }, { "UNITY_DEVICE_ID", DeviceId }
        };
        using (Process host = Start(Path.Combine(AppContext.BaseDirectory, "Host.dll"), output, env))
        {
            Stopwatch clock = Stopwatch.StartNew();
            try
            {
                int from = 0;
                foreach (string scripted in script)
                {
                    string line = scripted.Replace("{name}", Name);
                    if (!line.StartsWith("expect "))
                    {
                        host.StandardInput.WriteLine(line);
                        continue;
                    }
                    string text = line.Substring("expect ".Length);
                    Stopwatch waited = Stopwatch.StartNew();
                    int at;
                    while ((at = Text(output).IndexOf(text, from, StringComparison.Ordinal)) < 0)
                    {
                        if (host.HasExited || waited.Elapsed > ExpectTimeout || clock.Elapsed > Timeout)
                            throw new XunitException("expected \"" + text + "\" in the game's output:\n" + Tail(output));
                        CheckCommands(output);
                        if (text.StartsWith("[")) host.StandardInput.WriteLine("look");
                        Thread.Sleep(text.StartsWith("[") ? 300 : 50);
                    }
                    from = at + text.Length;
                }
                host.StandardInput.Close();
                if (!host.WaitForExit((int)Math.Max(0, (Timeout - clock.Elapsed).TotalMilliseconds)))
                    throw new XunitException("the game didn't quit within " + Timeout + ":\n" + Tail(output));
                host.WaitForExit();
                CheckCommands(output);
            }
            catch (IOException e)
            {
                throw new XunitException("the game stopped taking commands (" + e.Message + "):\n" + Tail(output));
            }
            finally
            {
                if (!host.HasExited) host.Kill(true);
            }
        }
        return Text(output);
    }

    internal static Process Start(string dll, StringBuilder output, Dictionary<string, string> env)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            UseShellExecute = false, WorkingDirectory = AppContext.BaseDirectory
        };
        info.ArgumentList.Add(dll);
        if (env != null)
            foreach (KeyValuePair<string, string> pair in env) info.Environment[pair.Key] = pair.Value;
        Process process = new Process { StartInfo = info };
        DataReceivedEventHandler append = (sender, e) =>
        {
            if (e.Data != null) lock (output) output.AppendLine(e.Data);
        };
        process.OutputDataReceived += append;
        process.ErrorDataReceived += append;
        process.Start();
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        return process;
    }

    internal static string Text(StringBuilder output)
    {
        lock (output) return output.ToString();
    }

    // A command the host couldn't run (no such object, component or method) fails the test at once.
    static void CheckCommands(StringBuilder output)
    {
        if (Text(output).Contains("\nfailed: ")) throw new XunitException("the host couldn't run a command:\n" + Tail(output));
    }

    static string Tail(StringBuilder output)
    {
        string text = Text(output);
        return text.Length <= 6000 ? text : "...\n" + text.Substring(text.Length - 6000);
    }
}
