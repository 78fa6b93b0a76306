using UnityEngine;
using Xunit;

// The stand-in's scene and the sound hub are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives a scene as the example does: its own scene building and commands.</summary>
static class Play
{
    /// <summary>
    /// A fresh run of the scene, then the commands. The hub keeps game_done and a crossfade
    /// across runs, being static, so both are cleared first.
    /// </summary>
    public static void Open(string scene, params string[] commands)
    {
        sound_controller.game_done = false;
        sound_controller.startSong(null);
        Program.Open(scene);
        Run(commands);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    /// <summary>Through a level's opening: the wipe, the warp's start event, the way in.</summary>
    public static void Opened(string scene)
    {
        Open(scene, "10", "send warp start", "300");
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string Anim(string name)
    {
        return Get<Animator>(name).state;
    }

    public static Vector3 Pos(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    public static bool Playing(string source)
    {
        return Get<AudioSource>(source).isPlaying;
    }
}
