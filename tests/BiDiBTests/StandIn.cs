using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BiDiBTests
{
    /// <summary>
    /// Starts the bus stand-in (stubs/standin) on a pseudo-terminal, linked as PortName in the
    /// working folder, the way the README's start command does.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public readonly Process Proc;
        public readonly string PortName;

        public StandIn(string portName, string args = "")
        {
            PortName = portName;
            string link = Path.Combine(Environment.CurrentDirectory, portName);
            var psi = new ProcessStartInfo("python3", "\"" + Path.Combine(RepoRoot, "stubs/standin/bidib_standin.py") + "\" --link \"" + link + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            Proc = Process.Start(psi);
            string line = Proc.StandardOutput.ReadLine();
            Assert.StartsWith("READY", line);
        }

        public void Command(string cmd)
        {
            Proc.StandardInput.WriteLine(cmd);
            Proc.StandardInput.Flush();
        }

        /// <summary>A stdin command and the line it answers.</summary>
        public string Ask(string cmd)
        {
            Command(cmd);
            return Proc.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            if (!Proc.HasExited) Proc.Kill();
            Proc.WaitForExit(2000);
            // a link left behind would point a later test at another pseudo-terminal
            File.Delete(Path.Combine(Environment.CurrentDirectory, PortName));
        }

        public static string RepoRoot
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "BiDiB.sln"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                return dir;
            }
        }

        /// <summary>
        /// Runs the form's message loop until the condition holds or the time is up.
        /// </summary>
        public static bool PumpUntil(Func<bool> cond, int ms = 10000)
        {
            var sw = Stopwatch.StartNew();
            while (!cond())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }
    }
}
