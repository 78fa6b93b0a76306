using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The engine's host part: opens a scene, then reads one command a line, runs the frames and
/// sends the animation events and contacts that the engine would, and prints a status line.
/// Usage: dotnet run --project example -- SCENE &lt; INPUT
/// </summary>
public static class Program
{
    public static string scene;

    public static void Main(string[] args)
    {
        Open(args.Length > 0 ? args[0] : "intro");
        string line;
        while ((line = System.Console.ReadLine()) != null) Command(line);
    }

    /// <summary>A new run: the sound hub first, then the scene.</summary>
    public static void Open(string name)
    {
        Engine.Reset();
        Scenes.Sound();
        Load(name);
    }

    static void Load(string name)
    {
        scene = name;
        if (!Scenes.Build(name)) System.Console.WriteLine("no scene " + name);
    }

    /// <summary>
    /// "N [HELD...]" runs N frames holding those buttons, keys and NAME=VALUE axes;
    /// "send OBJECT METHOD" is an animation event; "trigger OBJECT OTHER" and
    /// "collide OBJECT OTHER" are the engine's contacts of OTHER with OBJECT.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        int frames;
        if (int.TryParse(words[0], out frames))
        {
            List<string> held = new List<string>();
            Dictionary<string, float> axes = new Dictionary<string, float>();
            for (int i = 1; i < words.Length; i++)
            {
                string[] axis = words[i].Split('=');
                if (axis.Length == 2) axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
                else held.Add(words[i]);
            }
            Input.Hold(held, axes);
            for (int i = 0; i < frames; i++)
            {
                string level = Engine.Frame();
                if (level != null) Load(level);
            }
        }
        else if (words.Length == 3 && (words[0] == "send" || words[0] == "trigger" || words[0] == "collide"))
        {
            GameObject target = GameObject.Find(words[1]);
            GameObject other = GameObject.Find(words[2]);
            if (target == null || (other == null && words[0] != "send"))
            {
                System.Console.WriteLine("no object " + (target == null ? words[1] : words[2]));
                return;
            }
            if (words[0] == "send") target.SendMessage(words[2]);
            else if (words[0] == "trigger") target.SendMessage("OnTriggerEnter2D", other.collider2D);
            else target.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
        }
        else
        {
            System.Console.WriteLine("unknown command: " + line);
            return;
        }
        System.Console.WriteLine(Status());
    }

    static string Status()
    {
        string status = "frame " + Time.frameCount + " " + scene;
        GameObject player = GameObject.Find("player");
        if (player != null)
            status += " player (" + Number(player.transform.position.x) + ", " + Number(player.transform.position.y) + ") " + player.GetComponent<Animator>().state;
        status += " timeScale " + Number(Time.timeScale) + " music";
        foreach (string song in Scenes.Music)
        {
            AudioSource source = GameObject.Find(song).GetComponent<AudioSource>();
            if (source.isPlaying) status += " " + song + " " + Number(source.volume);
        }
        return status;
    }

    static string Number(float value)
    {
        return value.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
