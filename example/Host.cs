using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the host's part of the game: composes scenes and prefabs, runs frames and turns typed commands into taps.
/// </summary>
public static class Host
{
    /// <summary>Starts a fresh game in the named scene: empty scene, registered prefabs, the scene composed and awake.</summary>
    public static void Start(string scene)
    {
        Engine.Reset();
        Engine.composeScene = Scenes.Compose;
        Engine.composing = true;
        Prefabs.Register();
        Engine.composing = false;
        Engine.LoadScene(scene);
        // The event clock starts itself on first use; a fresh game's first use is here, as Reset removed the old runner.
        _ = GameSpace.Tick.instance;
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
    }

    /// <summary>A tap on an NGUI button wired to that handler: one touch is down while the message is sent. The argument is
    /// the active object of that name, else the word itself.</summary>
    public static void Send(string objectName, string method, string argument = null)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null)
        {
            Debug.Log("send: no active object " + objectName);
            return;
        }
        if (target.collider != null && !target.collider.enabled)
        {
            Debug.Log("send: " + objectName + "'s collider is disabled, the tap reaches nothing");
            return;
        }
        object value = argument == null ? null : (object)GameObject.Find(argument) ?? argument;
        Input.touches = new[] { new Touch() };
        try { target.SendMessage(method, value, SendMessageOptions.RequireReceiver); }
        finally { Input.touches = new Touch[0]; }
    }

    /// <summary>A tap on the IMGUI screen at screen coordinates (top-left origin): pressed in one frame (the IMGUI click),
    /// released in the next.</summary>
    public static void Click(float x, float y)
    {
        GUI.click = new Vector2(x, y);
        Press(x, y);
        Release(x, y);
    }

    /// <summary>A touch drag in screen coordinates (top-left origin): pressed at the start, moved to the end over five
    /// frames, released there; no IMGUI click.</summary>
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        const int steps = 5;
        Press(x1, y1);
        Vector2 step = new Vector2((x2 - x1) / steps, (y1 - y2) / steps);
        for (int i = 1; i <= steps; i++) Touch(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps, TouchPhase.Moved, step);
        Release(x2, y2);
    }

    static void Press(float x, float y)
    {
        Input.mouseDown = true;
        Touch(x, y, TouchPhase.Began, new Vector2());
        Input.mouseDown = false;
    }

    static void Release(float x, float y)
    {
        Input.mouseUp = true;
        Touch(x, y, TouchPhase.Ended, new Vector2());
        Input.mouseUp = false;
        Input.touches = new Touch[0];
    }

    /// <summary>One frame with the mouse and the one touch at (x, y), delta in Unity's screen coordinates.</summary>
    static void Touch(float x, float y, TouchPhase phase, Vector2 delta)
    {
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, Screen.height - y), deltaPosition = delta } };
        Engine.Frame();
    }

    /// <summary>What the last OnGUI drew and the active NGUI labels.</summary>
    public static List<string> ScreenLines()
    {
        var lines = new List<string>(GUI.drawn);
        foreach (UILabel label in Resources.FindObjectsOfTypeAll(typeof(UILabel)))
            if (label.gameObject.activeInHierarchy && label.enabled) lines.Add("UILabel " + label.name + " \"" + label.text + "\"");
        return lines;
    }

    /// <summary>Runs one typed command; false for an unknown one.</summary>
    public static bool Run(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            case "send" when w.Length >= 3:
                Send(w[1], w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null);
                Engine.Frame();
                return true;
            case "click" when w.Length == 3:
                Click(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
                return true;
            case "drag" when w.Length == 5:
                float[] p = Array.ConvertAll(w[1..], v => float.Parse(v, CultureInfo.InvariantCulture));
                Drag(p[0], p[1], p[2], p[3]);
                return true;
            case "frames" when w.Length == 2:
                Frames(int.Parse(w[1]));
                return true;
            case "screen":
                foreach (string s in ScreenLines()) Console.WriteLine("  " + s);
                return true;
        }
        return false;
    }
}
