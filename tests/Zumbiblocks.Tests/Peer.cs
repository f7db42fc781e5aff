/*
 * Starts another copy of the game as a child process through dotnet, sends it text commands on
 * standard input and gathers its standard output and error into one locked buffer. The static
 * constructor puts the shared hosts path into ZB_MASTERSERVER before any copy starts, so each
 * child inherits it, while each instance gets its own ZB_PREFS profile file. Shows polls that
 * buffer through Play.Until, so this process keeps stepping its own game while the child answers.
 * Dispose asks the child to quit and kills it after five seconds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Zumbiblocks.Tests
{
    // a second copy of the program on this machine, driven by typed commands
    public sealed class Peer : IDisposable
    {
        /// <summary>
        /// A random folder per test run; the static constructor below puts this path into the
        /// environment of this process and so of every peer.
        /// </summary>
        public static readonly string hosts = Path.Combine(Path.GetTempPath(), "zbtest", Path.GetRandomFileName(), "hosts.txt");
        // what a copy types to join the quick game ([99], port 50123) on this machine by IP
        public static readonly string[] join = { "click Play", "click Connect by IP", "clickat 700 350", "press Backspace", "press Backspace", "press Backspace", "press Backspace", "press Backspace", "type 50123", "click Join" };
        /// <summary>
        /// Each peer's own profile file, kept apart from the one this process uses.
        /// </summary>
        public readonly string prefs = Path.Combine(Path.GetTempPath(), "zbtest", Path.GetRandomFileName(), "prefs.txt");
        readonly Process process;
        readonly StringBuilder output = new StringBuilder();

        /// <summary>
        /// ProcessStartInfo starts from the current environment, so setting the variable here,
        /// before the first peer exists, reaches every child.
        /// </summary>
        static Peer() { Environment.SetEnvironmentVariable("ZB_MASTERSERVER", hosts); }

        public Peer(params string[] commands)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Zumbiblocks.Host.dll"));
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            start.Environment["ZB_PREFS"] = prefs;
            process = Process.Start(start);
            // These handlers run off the test thread, so every append and read locks the same
            // builder.
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            // Reading starts only after both handlers are attached, so no early line is lost.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            Say(commands);
        }

        public void Say(params string[] commands)
        {
            foreach (string c in commands) process.StandardInput.WriteLine(c);
            // Flushing makes the child get the commands at once instead of when the writer's
            // buffer fills.
            process.StandardInput.Flush();
        }

        public string Output { get { lock (output) return output.ToString(); } }

        // asks for the screen until it holds the text, while this process keeps playing its own frames
        public bool Shows(string text, float seconds)
        {
            bool asked = false;
            lock (output) output.Clear();
            return Play.Until(() =>
            {
                string o = Output;
                // A reply counts as complete only once "--" appears; until then the loop waits
                // rather than asking again, so a half-received screen without the text does not
                // trigger a second "show".
                if (asked && !o.Contains("--")) return false;
                if (o.Contains(text)) return true;
                // The text is absent from a complete reply: clear and ask again, so each check
                // sees only the newest reply.
                lock (output) output.Clear();
                Say("show");
                asked = true;
                return false;
            }, seconds);
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                Say("quit");
                // Waits 5000 ms for the child to leave by itself before killing it.
                if (!process.WaitForExit(5000)) process.Kill();
            }
        }
    }
}
