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

    /// <summary>A tap on the IMGUI screen at screen coordinates (top-left origin), handled in one frame run here.</summary>
    public static void Click(float x, float y)
    {
        GUI.click = new Vector2(x, y);
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        Input.touches = new[] { new Touch { position = new Vector2(x, Screen.height - y) } };
        Input.mouseDown = true;
        try { Engine.Frame(); }
        finally
        {
            Input.touches = new Touch[0];
            Input.mouseDown = false;
        }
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
