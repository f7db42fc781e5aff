// The start of Zumbiblocks on the stand-in engine (not part of the game): runs the frames in real time (0.02 s a frame)
// while a reader thread takes typed commands, applied between frames, and prints what the screen shows.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// Length of a frame in seconds. It paces both Engine.Frame and the sleep below, and wait
        /// turns seconds into frames with it: 1 second is 1 / 0.02 = 50 frames.
        /// </summary>
        const float step = 0.02f;
        static ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        /// <summary>
        /// Actions that run one per frame, just before Engine.Frame, so a click or a drag is spread
        /// over several frames.
        /// </summary>
        static Queue<Action> steps = new Queue<Action>();
        static int waitframes;
        static bool quit;

        public static void Main(string[] args)
        {
            Game.Setup();
            Engine.Frame(step);
            Console.WriteLine("Zumbiblocks. Commands: show, world, click TEXT, clickat X Y, drag X1 Y1 X2 Y2, type TEXT, press KEY, hold KEY, release KEY, look DX DY, wheel N, wait SECONDS, quit");
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Enqueue(line);
                // When standard input ends, a quit is queued so the loop stops instead of idling.
                lines.Enqueue("quit");
            });
            // A background thread does not keep the process alive, so the program ends when Main
            // returns even while ReadLine is still blocked.
            reader.IsBackground = true;
            reader.Start();
            Stopwatch clock = Stopwatch.StartNew();
            long frame = 0;
            while (!quit && !Engine.quit)
            {
                // Each frame takes a pending wait first, then a queued step, and only then new
                // commands.
                if (waitframes > 0) waitframes--;
                else if (steps.Count > 0) steps.Dequeue()();
                else
                {
                    string line;
                    // Commands run one after another within a single frame until one takes the
                    // coming frame, sets a wait or queues steps. So show, world, hold and release
                    // share a frame with the command that follows them.
                    while (!quit && waitframes == 0 && steps.Count == 0 && lines.TryDequeue(out line))
                    {
                        // A missing word (an index past the end) or a number that does not parse
                        // prints a message, and reading goes on with the next line.
                        try { if (Command(line.Trim())) break; }
                        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) { Console.WriteLine("bad arguments: " + line); }
                    }
                    // The first step a command queued runs in this same frame, so a click's
                    // GUI.Click comes before this frame's Engine.Frame.
                    if (steps.Count > 0) steps.Dequeue()();
                }
                Engine.Frame(step);
                frame++;
                // This is how many milliseconds the loop is ahead of real time. After frame 50 the
                // target is 1000 ms, so with 980 ms elapsed it sleeps 20. When it is behind it
                // does not sleep, and frames run back to back until it catches up.
                int ahead = (int)(frame * step * 1000 - clock.ElapsedMilliseconds);
                if (ahead > 0) Thread.Sleep(ahead);
            }
        }

        // true when the command takes the coming frame
        static bool Command(string line)
        {
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return false;
            // The text after the command word keeps its inner spaces, so "click  Start game" looks
            // for "Start game".
            string rest = line.Substring(w[0].Length).Trim();
            switch (w[0].ToLowerInvariant())
            {
                case "show": Show(); return false;
                case "world": World(); return false;
                case "quit": quit = true; return true;
                case "click":
                    GUI.Drawn? b = Find(rest);
                    if (b == null) { Console.WriteLine("no button " + rest); return false; }
                    // The click lands on the button's centre: a rect at x 10 with width 100 gives
                    // x 60.
                    Rect r = b.Value.rect;
                    Click(r.x + r.width / 2, r.y + r.height / 2);
                    return true;
                case "clickat":
                    Click(F(w[1]), F(w[2]));
                    return true;
                case "drag":
                    float x1 = F(w[1]), y1 = F(w[2]), x2 = F(w[3]), y2 = F(w[4]);
                    // GUI rects count y from the top while mousePosition counts from the bottom,
                    // so y is flipped: on a screen 600 high, y 100 becomes 500.
                    steps.Enqueue(() => { Input.SetMouse(x1, Screen.height - y1); Input.Hold(KeyCode.Mouse0); });
                    steps.Enqueue(() => Input.SetMouse(x2, Screen.height - y2));
                    steps.Enqueue(() => Input.Release(KeyCode.Mouse0));
                    // This empty step leaves one frame after the release before the next command
                    // is read.
                    steps.Enqueue(() => { });
                    return true;
                // The text goes to GUI text fields and also to Input.inputString, which the
                // in-game chat reads.
                case "type": GUI.Type(rest); Input.Type(rest); return true;
                case "press": Input.Press(Input.Key(rest)); return true;
                case "hold": Input.Hold(Input.Key(rest)); return false;
                case "release": Input.Release(Input.Key(rest)); return false;
                case "look": float dx = F(w[1]), dy = F(w[2]); Input.Move("Mouse X", dx); Input.Move("Mouse Y", dy); return true;
                case "wheel": Input.Move("MouseWheel", F(w[1])); return true;
                // Seconds become whole frames by truncation, and the loop counts them down before
                // anything else runs.
                case "wait": waitframes = (int)(F(w[1]) / step); return true;
                default: Console.WriteLine("unknown command " + w[0]); return false;
            }
        }

        // the mouse goes down, up (the button fires) and the next frame draws what the click did
        static void Click(float x, float y)
        {
            steps.Enqueue(() => GUI.Click(x, y));
            steps.Enqueue(() => { });
            steps.Enqueue(() => { });
        }

        /// <summary>
        /// The invariant culture makes "1.5" parse the same under any system locale.
        /// </summary>
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>
        /// An exact match of the trimmed label, ignoring case, wins over a partial one, so "Play"
        /// picks a "Play" button before "Play again". Only elements of kind Button count, and null
        /// means nothing matched.
        /// </summary>
        public static GUI.Drawn? Find(string text)
        {
            foreach (GUI.Drawn d in GUI.last)
                if (d.kind == "Button" && string.Equals(d.text.Trim(), text, StringComparison.OrdinalIgnoreCase)) return d;
            foreach (GUI.Drawn d in GUI.last)
                if (d.kind == "Button" && d.text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0) return d;
            return null;
        }

        static void Show()
        {
            foreach (GUI.Drawn d in GUI.last)
            {
                Color c = d.color;
                // The first test that fits wins. Pure white prints nothing, and (1,0,0) is called
                // red before the yellow test can see it. Equal channels are gray, and any other
                // colour prints its values.
                string cor = c.r == 1 && c.g == 1 && c.b == 1 ? "" : c.r == 1 && c.g == 0 ? " (red)" : c.r == 1 && c.b < 0.1f ? " (yellow)" : c.r == c.g && c.g == c.b ? " (gray)" : " " + c;
                if (c.a < 1) cor += " (alpha " + c.a.ToString("0.##") + ")";
                Console.WriteLine(d.kind.PadRight(9) + " (" + d.rect.x + "," + d.rect.y + " " + d.rect.width + "x" + d.rect.height + ") " + d.text + cor);
            }
            Console.WriteLine("--");
        }

        static void World()
        {
            // Only root objects are listed, and the tag is left out when it is "Untagged".
            foreach (GameObject go in GameObject.FindObjectsOfType(typeof(GameObject)))
                if (go.transform.parent == null)
                    Console.WriteLine(go.name + (go.tag == "Untagged" ? "" : " [" + go.tag + "]") + " " + go.transform.position);
            Console.WriteLine("--");
        }
    }
}
