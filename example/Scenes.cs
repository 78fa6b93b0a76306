/*
 * Lays out each scene as plain objects, named as the scripts and the host look them up, with the
 * components they use. Build picks a layout by the scene's name and returns false for names it
 * does not know. Program.Open calls Sound once per run, before the first Build, so the hub and the
 * song and effect sources come first in the scene, and the sources are kept across level loads.
 * Every layout places objects through Make, which puts each new object into the engine's scene at
 * once. FadePrefab and WipePrefab take their objects back out, so they serve only as templates.
 * NextScene both decides which level names Build accepts and tells each level controller where to
 * go next.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What each scene holds, as the editor would have laid it out: the objects that the scripts look
/// up, by the names they use, with the components they get. Art stays blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program.Status looks up each of these by name and calls GetComponent on it, so each one must
    /// exist. Sound creates them, and their order here is the order in which playing songs are
    /// printed.
    /// </summary>
    public static readonly string[] Music = { "space", "dub song", "menu song", "calm run song", "desert", "ice", "credits" };
    /// <summary>
    /// These sources are made and kept exactly like the songs, but the status line does not report
    /// them.
    /// </summary>
    static readonly string[] Effects = { "warpsound", "warpexit", "warpenter", "diesound", "deathsound", "jump", "footstep", "jetpackloop", "planetgrow", "planetfade", "asteroihit" };

    /// <summary>
    /// Maps a scene name to the cutscene value given to intro_controller. For example, "intro2"
    /// builds a cutscene with "planet2".
    /// </summary>
    static readonly Dictionary<string, string> Cutscenes = new Dictionary<string, string> {
        { "intro", "intro" }, { "intro1", "planet1" }, { "intro2", "planet2" }, { "intro3", "planet3" }, { "intro4", "planet4" } };

    /// <summary>
    /// For example, level1 leads to space1 and then to intro1. level4 goes straight to intro4, and
    /// since there is no "space4" key, Build refuses that name.
    /// </summary>
    static readonly Dictionary<string, string> NextScene = new Dictionary<string, string> {
        { "level1", "space1" }, { "space1", "intro1" }, { "level2", "space2" }, { "space2", "intro2" },
        { "level3", "space3" }, { "space3", "intro3" }, { "level4", "intro4" } };

    /// <summary>The sound hub and its sources, kept across level loads; made first, so its Start runs first.</summary>
    public static void Sound()
    {
        GameObject hub = new GameObject("sound");
        hub.AddComponent<sound_controller>();
        hub.AddComponent<dont_destroy>();
        foreach (string[] sources in new[] { Music, Effects })
            foreach (string source in sources)
            {
                GameObject obj = Make(source);
                obj.AddComponent<AudioSource>();
                Object.DontDestroyOnLoad(obj);
            }
    }

    /// <summary>Builds a scene by name; false when there is no such scene.</summary>
    public static bool Build(string scene)
    {
        // Cutscenes are checked first, then the exact name "levelselect". The prefix tests also
        // need a NextScene key, so "level5" or "space4" returns false, even though they start with
        // a known prefix.
        if (Cutscenes.ContainsKey(scene)) Cutscene(Cutscenes[scene]);
        else if (scene == "levelselect") LevelSelect();
        else if (scene.StartsWith("level") && NextScene.ContainsKey(scene)) PlanetLevel(scene);
        else if (scene.StartsWith("space") && NextScene.ContainsKey(scene)) SpaceLevel(scene);
        else return false;
        return true;
    }

    static void Cutscene(string cutscene)
    {
        GameObject planets = Make("planets");
        intro_controller control = planets.AddComponent<intro_controller>();
        control.cutscene = cutscene;
        control.trans = FadePrefab();
        planets.AddComponent<Animator>();
        Make("title").AddComponent<title_code>();
    }

    static void LevelSelect()
    {
        // The player has only an Animator and no Rigidbody2D, so the physics step never moves it;
        // only scripts change its position.
        Make("menu").AddComponent<menu_controller>().trans = FadePrefab();
        Make("player", 0, 1).AddComponent<Animator>();
        Make("thread");
    }

    static void PlanetLevel(string scene)
    {
        game_controller control = Make("game controller").AddComponent<game_controller>();
        control.trans = WipePrefab();
        control.trans_fade = FadePrefab();
        control.current_scene = scene;
        control.next_scene = NextScene[scene];
        Make("Main Camera", 0, 0, -10);
        Make("thread").AddComponent<Renderer>();
        // Scale 20×10 centred at (0, -5) gives a collider box from x -10 to 10 and y -10 to 0, so
        // the planet's top is at y 0.
        GameObject planet = Make("planet", 0, -5);
        planet.transform.localScale = new Vector3(20, 10, 1);
        planet.layer = LayerMask.NameToLayer("planet");
        planet.AddComponent<planet>();
        planet.AddComponent<Collider2D>();
        // The player's unit box reaches from y 0 to 1, so it stands exactly on the planet's top.
        // On the first fall, Step finds the planet's top (0) neither above the old bottom plus
        // 0.001 nor below the new bottom, and moves the player back up to 0.
        GameObject player = Player<player_ground>(-6, 0.5f);
        // In the stub's physics, mass only scales AddForce; gravity in Step uses gravityScale
        // alone.
        player.rigidbody2D.mass = 50;
        player.rigidbody2D.gravityScale = 6;
        Make("dirt").AddComponent<ParticleSystem>();
        GameObject warp = Make("warp", -6, 0.5f);
        warp.AddComponent<warp>();
        warp.AddComponent<Animator>();
        Trigger(warp, "warp");
        Make("warpthread").AddComponent<Renderer>();
        Make("tran1");
        Make("tran2");
        // The deadbox is a trigger well below the planet. Trigger colliders are skipped when Step
        // checks for landings, so a body falls through it.
        Trigger(Make("deadbox", 0, -12), "deadbox");
    }

    static void SpaceLevel(string scene)
    {
        game_controller_space control = Make("game controller").AddComponent<game_controller_space>();
        control.trans = WipePrefab();
        control.trans_fade = FadePrefab();
        control.current_scene = scene;
        control.next_scene = NextScene[scene];
        Make("Main Camera", 0, 0, -10);
        Floating(Make("stuff"));
        // Floating reuses the body that Player already added, so this mass of 10 goes on the
        // player's only Rigidbody2D.
        Floating(Player<player_space>(-6, 0)).mass = 10;
        GameObject jetpack = Make("jetpack");
        jetpack.AddComponent<Renderer>();
        Floating(jetpack);
        Make("jetup").AddComponent<ParticleSystem>();
        Make("jetdown").AddComponent<ParticleSystem>();
        Make("thread").AddComponent<Renderer>();
        foreach (string gate in new[] { "warp", "warpend" })
        {
            GameObject warp = Make(gate, gate == "warp" ? -6 : 15, 0);
            warp.AddComponent<warp_space>();
            warp.AddComponent<Animator>();
        }
        // Only the exit gate gets a trigger tagged "warp". The entry gate at x -6 has no collider.
        Trigger(GameObject.Find("warpend"), "warp");
        Make("tran1");
        Make("tran2");
        Trigger(Make("deadbox", -12, 0), "deadbox");
        Trigger(Make("bounce", 0, 7), "bounce");
        GameObject asteroid = Make("asteroid", 12, 3);
        asteroid.transform.localScale = new Vector3(2, 2, 1);
        asteroid.AddComponent<asteroid>().rot_speed = 20;
        Rigidbody2D body = Floating(asteroid);
        asteroid.AddComponent<Collider2D>();
        // The part has no body of its own, so the physics step does not move it, and it stays at
        // (12, 3) while the asteroid drifts. Its collider reports the asteroid's body as
        // attachedRigidbody.
        GameObject part = Make("asteroidpart", 12, 3);
        part.AddComponent<child_collision>();
        part.AddComponent<Collider2D>().attachedRigidbody = body;
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    static GameObject Player<T>(float x, float y) where T : MonoBehaviour, new()
    {
        GameObject player = Make("player", x, y);
        player.AddComponent<T>();
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<Renderer>();
        return player;
    }

    static Rigidbody2D Floating(GameObject obj)
    {
        // The ?? reuses an existing body, so Player's objects never end up with two Rigidbody2D
        // components.
        Rigidbody2D body = obj.rigidbody2D ?? obj.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        return body;
    }

    static void Trigger(GameObject obj, string tag)
    {
        obj.tag = tag;
        obj.AddComponent<Collider2D>().isTrigger = true;
    }

    /// <summary>
    /// Each call makes a separate template that sits outside the scene, so its transition_fade gets
    /// no Start or Update until Instantiate copies it.
    /// </summary>
    static GameObject FadePrefab()
    {
        GameObject fade = Engine.Prefab(new GameObject("fade"));
        fade.AddComponent<SpriteRenderer>();
        fade.AddComponent<transition_fade>();
        return fade;
    }

    static GameObject WipePrefab()
    {
        GameObject wipe = Engine.Prefab(new GameObject("wipe"));
        wipe.AddComponent<transition_vertical>();
        return wipe;
    }
}
