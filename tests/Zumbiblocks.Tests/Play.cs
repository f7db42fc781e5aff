using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zumbiblocks.Tests
{
    // starts the game as the host program does, with its own profile file, and plays it frame by frame
    public static class Play
    {
        public static sc_gamecontrol Start(string prefs = null)
        {
            if (prefs == null)
            {
                // a fresh random profile per start keeps saved settings from leaking between tests
                prefs = Path.Combine(Path.GetTempPath(), "zbtest", Path.GetRandomFileName(), "prefs.txt");
            }
            PlayerPrefs.path = prefs;
            Game.Setup();
            Frames(2);
            return GameObject.Find("gamecontroler").GetComponent<sc_gamecontrol>();
        }

        public static void Frames(int n)
        {
            // every frame advances 0.02 s, so 50 frames are one second of play
            for (int i = 0; i < n; i++) Engine.Frame(0.02f);
        }

        public static void Click(string text)
        {
            GUI.Drawn? b = Program.Find(text);
            Assert.True(b.HasValue, "no button " + text);
            Rect r = b.Value.rect;
            // clicks the centre of the button's last drawn rect
            ClickAt(r.x + r.width / 2, r.y + r.height / 2);
        }

        // GUI coordinates, origin top left
        public static void ClickAt(float x, float y)
        {
            GUI.Click(x, y);
            Frames(3);
        }

        // as the host's drag: the mouse goes down at the first point, moves, and goes up at the second
        public static void Drag(float x1, float y1, float x2, float y2)
        {
            // Input's mouse has its origin bottom left, so GUI y is flipped against the screen
            // height
            Input.SetMouse(x1, Screen.height - y1);
            Input.Hold(KeyCode.Mouse0);
            Frames(1);
            Input.SetMouse(x2, Screen.height - y2);
            Frames(1);
            Input.Release(KeyCode.Mouse0);
            Frames(1);
        }

        // a quick game ([99]) as the host, with the match started by Return
        public static sc_gamecontrol Host(bool start)
        {
            sc_gamecontrol gc = Start();
            Click("Play");
            Click("Quick game");
            Frames(3);
            if (start)
            {
                // Return starts the match; without it the host stays on the waiting screen
                Input.Press(KeyCode.Return);
                Frames(2);
            }
            return gc;
        }

        // replaces the text of the n-th text field on the screen
        public static void Type(int n, string text)
        {
            GUI.Drawn field = GUI.last.FindAll(d => d.kind == "TextField")[n];
            ClickAt(field.rect.x + 5, field.rect.y + 5);
            // one Backspace per character the field showed when last drawn
            for (int i = 0; i < field.text.Length; i++)
            {
                Input.Press(KeyCode.Backspace);
                Frames(1);
            }
            GUI.Type(text);
            Frames(2);
        }

        // steps frames in real time, as a peer does, until the condition holds
        public static bool Until(System.Func<bool> condition, float seconds)
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            // the condition is tested before each frame, so one that already holds costs no frame
            while (!condition())
            {
                // the limit is wall time, and the sleep leaves peers time to run their own frames
                if (clock.Elapsed.TotalSeconds > seconds) return false;
                Engine.Frame(0.02f);
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }

        // the avatar the player slot spawned
        public static sc_player Avatar(sc_gamecontrol gc)
        {
            return gc.instedspawner.GetComponent<sc_spawner>().playerobj.GetComponent<sc_player>();
        }

        public static T Find<T>(string name) where T : Component
        {
            GameObject go = GameObject.Find(name);
            // null when no object of that name exists
            return go == null ? null : go.GetComponent<T>();
        }

        public static bool Shows(string text)
        {
            // only a whole-text match counts
            foreach (GUI.Drawn d in GUI.last)
                if (d.text == text) return true;
            return false;
        }
    }
}
