using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using AllBenchEUI;
using Torvomex.Library;
using Xunit;

namespace AllBench.Tests.Program
{
    /// <summary>
    /// The program's window, as Program.Main builds it, linked to the board stand-in on a free
    /// port. One for the whole run, as the program has one: it keeps its state in statics. The
    /// style sheets are removed from the style sheet folder first, so the start must copy them
    /// there again.
    /// </summary>
    public sealed class BenchFixture : IDisposable
    {
        public readonly MainForm Form;
        public readonly MainTest Page;
        readonly int m_Port = FreePort();
        Process m_Board;

        public BenchFixture()
        {
            foreach (string xsl in Directory.GetFiles(ProgEnviron.StylesheetPath, "*.xsl"))
            {
                File.Delete(xsl);
            }
            StartBoard();
            try
            {
                Machineinfo.IPAddress = "127.0.0.1";
                Machineinfo.NetPort = m_Port;
                Form = new MainForm();
                Form.Show();
                Page = (MainTest)Form.Controls.Find("MainTest", true).Single();
                Assert.True(Bench.WaitFor(() => COMs.linkOpen, 20), "no link to the board stand-in");
            }
            catch
            {
                Dispose();                                  // no fixture: nothing else ends the stand-in
                throw;
            }
        }

        /// <summary>
        /// Starts the board stand-in on the fixture's port.
        /// </summary>
        public void StartBoard()
        {
            string standIn = StandInPath();
            m_Board = Process.Start(new ProcessStartInfo("mono", "\"" + standIn + "\" --port " + m_Port)
                { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true });
            m_Board.StandardOutput.ReadLine();              // listening
        }

        /// <summary>
        /// Stops the board stand-in, as a board that is switched off or unplugged.
        /// </summary>
        public void StopBoard()
        {
            if (!m_Board.HasExited)
                m_Board.Kill();
            m_Board.WaitForExit();
            m_Board.Dispose();
        }

        public void Dispose()
        {
            try
            {
                if (Form != null)
                {
                    Form.Close();
                    Form.Dispose();
                }
            }
            finally
            {
                StopBoard();
            }
        }

        static string StandInPath()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                string p = Path.Combine(d.FullName, "stubs/BoardStandIn/bin/Debug/net48/BoardStandIn.exe");
                if (File.Exists(p))
                    return p;
            }
            throw new FileNotFoundException("BoardStandIn.exe");
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }

    [CollectionDefinition("Bench")]
    public class BenchCollection : ICollectionFixture<BenchFixture>
    {
    }

    static class Bench
    {
        /// <summary>
        /// Runs the window's messages (its timers and the clock loop) until done, or the time is up.
        /// </summary>
        public static bool WaitFor(Func<bool> done, double seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!done())
            {
                if (clock.Elapsed.TotalSeconds > seconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
