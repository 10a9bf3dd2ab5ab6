// The host: creates the object holding Main, runs the engine's frames in real time and does the player's part that
// prefab wiring does in Unity, one command per line of standard input:
//   click <path> <Component.Method> [args]   call a button's handler on the component of the object at path
//                                            (an argument "x,y" for a pointer-event parameter: a pointer at that screen point;
//                                            a path with spaces in double quotes; a step "Name#n" after the first: the
//                                            n-th active object of that name there, from 1)
//   type <path> <text>                       set an InputField's text
//   tap <x> <y>                              press and release the mouse at a world point of the main camera's view
//   drag <x1> <y1> <x2> <y2>                 press at the first world point, move to the second, release there
//   wait <frames>                            let frames pass before the next command
//   look                                     print the open windows and their visible texts
//   quit                                     quit the application (also at the end of input)
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    const float FrameTime = 1f / 30f;
    const long ObjectWait = 300;   // frames that a click or type waits for its object to appear
    static long s_frame, s_releaseAt = -1, s_giveUpAt;
    static Vector3 s_moveTo;   // where the pointer is in the frame before the release

    static int Main()
    {
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        // The boot scene's event system (Unity's default one): pointer handlers read the pointer through its input module.
        GameObject.DontDestroyOnLoad(new GameObject("EventSystem", typeof(UnityEngine.EventSystems.StandaloneInputModule)));
        new GameObject("Main").AddComponent<global::Main>();
        Stopwatch clock = Stopwatch.StartNew();
        long frame = 0, waitUntil = 0;
        string command = null;
        while (Application.isPlaying)
        {
            // A frame takes at least FrameTime; a late one isn't made up by running the next ones sooner, as in Unity.
            long start = clock.ElapsedMilliseconds;
            if (frame == s_releaseAt) Input.SetMouseButton(0, false);
            if (frame == s_releaseAt - 1) Input.mousePosition = s_moveTo;
            Application.RunFrame(FrameTime);
            s_frame = ++frame;
            if (frame >= waitUntil && (command != null || lines.TryTake(out command)))
            {
                if (s_giveUpAt == 0) s_giveUpAt = frame + ObjectWait;
                long wait = Run(command.Trim());
                if (wait >= 0)
                {
                    waitUntil = frame + wait;
                    command = null;
                    s_giveUpAt = 0;
                }
            }
            else if (frame >= waitUntil && lines.IsCompleted)
                Application.Quit();
            int sleep = (int)(start + FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (sleep > 0) Thread.Sleep(sleep);
        }
        return 0;
    }

    // Runs one command; returns the frames to wait before the next, or -1 to try it again next frame.
    static long Run(string command)
    {
        // Words are split at spaces; a path with spaces is written in double quotes.
        MatchCollection matches = Regex.Matches(command, "\"[^\"]*\"|\\S+");
        string[] words = new string[matches.Count];
        for (int i = 0; i < words.Length; i++) words[i] = matches[i].Value.Trim('"');
        if (words.Length == 0 || words[0].StartsWith("#")) return 0;
        // A window's objects are there some frames after it is asked for: a click or type waits for its object.
        if ((words[0] == "click" || words[0] == "type") && words.Length > 1 && FindObject(words[1]) == null && s_frame < s_giveUpAt)
            return -1;
        Console.WriteLine("> " + command);
        try
        {
            switch (words[0])
            {
                case "wait": return long.Parse(words[1]);
                case "quit": Application.Quit(); return 0;
                case "look": Look(); return 0;
                case "tap":
                case "drag":
                    Input.mousePosition = s_moveTo = ScreenPoint(words[1], words[2]);
                    if (words[0] == "drag") s_moveTo = ScreenPoint(words[3], words[4]);
                    Input.SetMouseButton(0, true);
                    s_releaseAt = s_frame + (words[0] == "drag" ? 2 : 1);
                    return s_releaseAt - s_frame + 2;
                case "type":
                    ((InputField)Find(words[1], "InputField")).text = words.Length > 2 ? command.Substring(matches[2].Index) : string.Empty;
                    return 1;
                case "click":
                    int dot = words[2].LastIndexOf('.');
                    Component target = Find(words[1], words[2].Substring(0, dot));
                    Call(target, words[2].Substring(dot + 1), words.Skip(3).ToArray());
                    return 1;
            }
            Console.WriteLine("unknown command (click, type, tap, drag, wait, look, quit)");
        }
        catch (Exception e)
        {
            Console.WriteLine("failed: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e));
        }
        return 0;
    }

    // World point (x, y) of the main camera's view on the screen.
    static Vector3 ScreenPoint(string x, string y)
    {
        Vector3 world = new Vector3(float.Parse(x, System.Globalization.CultureInfo.InvariantCulture), float.Parse(y, System.Globalization.CultureInfo.InvariantCulture), 0f);
        return Camera.main != null ? Camera.main.WorldToScreenPoint(world) : world;
    }

    // GameObject.Find, where a step "Name#n" after the first is the n-th active child of that name (a list's entries share one).
    static GameObject FindObject(string path)
    {
        int hash = path.IndexOf('#'), slash = hash < 0 ? -1 : path.LastIndexOf('/', hash);
        GameObject go = GameObject.Find(slash < 0 ? path : path.Substring(0, slash));
        if (slash < 0) return go;
        foreach (string step in path.Substring(slash + 1).Split('/'))
        {
            string[] name = step.Split('#');
            int n = name.Length > 1 ? int.Parse(name[1]) : 1;
            Transform found = null;
            if (go != null)
                foreach (Transform child in go.transform)
                    if (child.name == name[0] && child.gameObject.activeInHierarchy && --n == 0) { found = child; break; }
            go = found != null ? found.gameObject : null;
        }
        return go;
    }

    static Component Find(string path, string typeName)
    {
        GameObject go = FindObject(path);
        if (go == null) throw new ArgumentException("no active object at " + path);
        foreach (Component c in go.GetComponents(typeof(Component)))
            if (c != null && (c.GetType().Name == typeName || c.GetType().FullName == typeName)) return c;
        throw new ArgumentException(path + " has no " + typeName);
    }

    // Calls the public method with as many parameters as args given (an args text is converted to the parameter's type).
    static void Call(Component target, string name, string[] args)
    {
        foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
        {
            ParameterInfo[] ps = m.GetParameters();
            if (m.Name != name || ps.Length != args.Length) continue;
            object[] values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                Type t = ps[i].ParameterType;
                values[i] = t.IsEnum ? Enum.Parse(t, args[i])
                    : typeof(UnityEngine.EventSystems.BaseEventData).IsAssignableFrom(t) ? Pointer(args[i])
                    : Convert.ChangeType(args[i], t, System.Globalization.CultureInfo.InvariantCulture);
            }
            m.Invoke(target, values);
            return;
        }
        throw new MissingMethodException(target.GetType().Name + " has no public " + name + " taking " + args.Length + " argument(s)");
    }

    // A pointer event at screen point "x,y" (pixels from the bottom left), as the input module would pass it.
    static UnityEngine.EventSystems.PointerEventData Pointer(string xy)
    {
        string[] p = xy.Split(',');
        Input.mousePosition = new Vector3(float.Parse(p[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture), 0f);
        return new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
    }

    static void Look()
    {
        // The windows under UIRoot, and those that the role scene holds (as its Unity build scene does).
        List<WindowBase> windows = new List<WindowBase>();
        GameObject uiRoot = GameObject.Find("UIRoot");
        if (uiRoot != null) windows.AddRange(uiRoot.GetComponentsInChildren<WindowBase>());
        Scene roleScene = SceneManager.GetSceneByName("CreatRole");
        if (roleScene.isLoaded)
            foreach (GameObject root in roleScene.GetRootGameObjects()) windows.AddRange(root.GetComponentsInChildren<WindowBase>());
        foreach (WindowBase window in windows)
        {
            Console.WriteLine("[" + PathOf(window.transform) + "]");
            foreach (Text text in window.GetComponentsInChildren<Text>())
                if (text.enabled && !string.IsNullOrEmpty(text.text))
                    Console.WriteLine("  " + PathOf(text.transform) + ": " + text.text.Replace("\n", "\\n"));
        }
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
