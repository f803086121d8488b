// The start: a short console program doing Unity's part. It builds the scenes, runs frames of fixed game
// time, takes one command a line and prints what the GUI drew, the GUIText texts and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ArenaHost
{
    public class Host
    {
        public Scenes Scenes;

        public Host(string prefsFile)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Engine.Reset();
            Screen.width = 1280;
            Screen.height = 720;
            PlayerPrefs.UseFile(prefsFile);
            Scenes = new Scenes();
            // LoadScene only marks scene 0 as pending; this Step loads it at the end of the frame,
            // so the menu's Start runs in Do's first frame.
            SceneManager.sceneBuilder = Scenes.Build;
            SceneManager.LoadScene(0);
            Engine.Step();
        }

        public bool Stopped { get { return Application.quitting; } }

        // Runs one command, then a frame without input so that the report shows its result.
        public string Do(string line)
        {
            string[] p = line.Trim().Split(' ');
            // The argument is everything after the first space, so button texts with spaces stay
            // whole.
            string arg = line.Trim().Length > p[0].Length ? line.Trim().Substring(p[0].Length + 1) : string.Empty;
            string error = null;
            if (p[0] == "click") error = Click(arg);
            else if (p[0] == "key" || p[0] == "hold")
            {
                KeyCode key;
                if (!Enum.TryParse(p[1], true, out key)) error = "no key " + p[1];
                else
                {
                    // Frames clears input after each frame, so the key is down only in the first;
                    // 'hold W 1' gives 50 frames, one with W down and 49 with W held.
                    Input.keysDown.Add(key);
                    Frames(p[0] == "hold" ? float.Parse(p[2], CultureInfo.InvariantCulture) : 0, () => Input.keysHeld.Add(key));
                }
            }
            else if (p[0] == "drag") Drag(p);
            else if (p[0] == "wait") Frames(float.Parse(p[1], CultureInfo.InvariantCulture), null);
            else if (p[0] != "") error = "unknown command " + p[0];
            // A failed command runs no frame; otherwise this empty frame also carries the mouseUp
            // that Click and Drag leave set.
            if (error == null) Frames(0, null);
            return Report(error);
        }

        // At least one frame; the action sets the input of every frame after the first.
        void Frames(float seconds, Action each)
        {
            // 'wait 0.5' runs 25 frames; 'wait 0.01' rounds to 0 and is raised to 1.
            int n = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
            // Ends early once a script calls Application.Quit.
            for (int i = 0; i < n && !Stopped; i++)
            {
                // Later frames start from cleared input, so the action adds its input again each
                // time.
                if (i > 0 && each != null) each();
                Engine.Step();
                Input.Clear();
            }
        }

        string Click(string what)
        {
            Widget w = null;
            int number;
            // '#n' picks widget n as the last report numbered it, of any kind; plain text picks
            // the first button with exactly that text.
            if (what.StartsWith("#") && int.TryParse(what.Substring(1), out number) && number >= 1 && number <= GUI.drawn.Count)
                w = GUI.drawn[number - 1];
            else
                foreach (Widget d in GUI.drawn)
                    if (d.kind == "Button" && d.text == what) { w = d; break; }
            if (w == null) return "nothing to click: " + what;
            GUI.clickText = w.text;
            // For the second of three 'Up' buttons this gives 2, telling the next GUI pass which
            // of the equal buttons to press.
            GUI.clickOccurrence = GUI.drawn.FindAll(d => d.kind == w.kind && d.text == w.text && d.number <= w.number).Count;
            // GUI y runs down from the top and mouse y up from the bottom, so a center at y 100
            // becomes 620.
            Input.mousePosition = new Vector3(w.rect.center.x, Screen.height - w.rect.center.y, 0);
            Input.mouseDown = true;
            Frames(0, null);
            Input.mouseUp = true;
            return null;
        }

        void Drag(string[] p)
        {
            float[] v = new float[4];
            for (int i = 0; i < 4; i++) v[i] = float.Parse(p[i + 1], CultureInfo.InvariantCulture);
            const int steps = 10;
            // Eleven evenly spaced points in mouse coordinates, ends included: 'drag 100 50 300
            // 50' moves x by 20 a frame; the first frame presses and the rest hold.
            for (int i = 0; i <= steps; i++)
            {
                Input.mousePosition = new Vector3(v[0] + (v[2] - v[0]) * i / steps, v[1] + (v[3] - v[1]) * i / steps, 0);
                if (i == 0) Input.mouseDown = true; else Input.mouseHeld = true;
                Engine.Step();
                Input.Clear();
            }
            Input.mouseUp = true;
        }

        public string Report(string error)
        {
            StringBuilder s = new StringBuilder();
            if (error != null) s.AppendLine("! " + error);
            foreach (Widget w in GUI.drawn)
            {
                s.Append("#" + w.number + " " + w.kind + " \"" + w.text.Replace("\r\n", " / ") + "\"");
                if (w.kind == "Slider") s.Append(" " + w.value.ToString("F2"));
                if (!w.enabled) s.Append(" [disabled]");
                if (w.color == Color.red) s.Append(" [red]");
                s.AppendLine();
            }
            foreach (GameObject g in Engine.scene)
            {
                GUIText t = g.GetComponent<GUIText>();
                if (t && g.activeInHierarchy && !string.IsNullOrEmpty(t.text)) s.AppendLine("GUIText " + g.name + ": " + t.text);
            }
            foreach (string l in Engine.log) s.AppendLine("log: " + l);
            // Clearing the log makes each report show only the entries that are new since the last
            // one.
            Engine.log.Clear();
            return s.ToString();
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            Host host = new Host(args.Length > 0 ? args[0] : "arena-prefs.txt");
            // One frame runs first, so the opening output is the menu's first drawing.
            Console.Write(host.Do("wait 0"));
            string line;
            while (!host.Stopped && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine("> " + line);
                Console.Write(host.Do(line));
            }
        }
    }
}
