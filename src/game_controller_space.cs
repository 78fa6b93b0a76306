/*
 * Runs a space level. Start hides the player, jetpack and thread, opens a vertical transition at
 * the warp and shakes the camera. startSequence sets game_ready and calls endStart on both
 * warp_space objects. Update then eases the scroll of the "stuff" body down from double speed
 * while the player moves right to starting_x. After that the thread trails the player and tilts
 * with its vertical speed, and the jetpack follows the player. died and playerWarp spawn a fade
 * that is handed this component; playerDead reloads the level, and changeScene picks the song and
 * loads the next scene.
 */
using UnityEngine;

public class game_controller_space : MonoBehaviour {

    private bool pause_once = false;
    private bool paused = false;


    private GameObject stuff;
    public bool starting = true;
    public bool ending = false;
    public bool dead = false;
    public float scroll_speed = 0.2f;
    /// <summary>
    /// Amount by which scroll_speed drops each frame during the intro.
    /// </summary>
    private float scroll_acc = 0.05f;
    public float intro_speed = 0.4f;
    private float max_scroll_speed;

    private GameObject player;
    private player_space player_control;

    private bool game_ready = false;
    public string current_scene;
    public string next_scene;
    /// <summary>
    /// warp is where the player appears; warpend is where the thread is parked, and it is told to
    /// end() when the player warps.
    /// </summary>
    private GameObject warp;
    private GameObject thread;
    private GameObject warpend;
    private GameObject jetpack;
    private float pause_acc = 0.02f;

    public GameObject trans;
    public GameObject trans_fade;
    public float thread_start_scale = 0.5f;
    /// <summary>
    /// X position where the intro move stops and the player is snapped into place.
    /// </summary>
    public float starting_x = -5;


    private float camera_startx;
    private float camera_starty;
    private float camera_startz;
    private GameObject cam;



    // Use this for initialization
    void Start()
    {
        setLevel();

        cam = GameObject.Find("Main Camera");
        camera_startx = cam.transform.position.x;
        camera_starty = cam.transform.position.y;
        camera_startz = cam.transform.position.z;


        jetpack = GameObject.Find("jetpack");
        thread = GameObject.Find("thread");
        thread.transform.localScale = new Vector3(thread_start_scale * 2, thread_start_scale, thread.transform.localScale.z);
        stuff = GameObject.Find("stuff");
        // Computed from the speed before it is doubled, so scroll_speed 0.2 gives a step of 0.004
        // units per frame, and a 4-unit intro move takes 1000 frames.
        intro_speed = scroll_speed * 0.02f;


        max_scroll_speed = scroll_speed;
        // Scrolling starts at double speed and eases down to max_scroll_speed during the intro.
        scroll_speed = scroll_speed * 2;

        player = GameObject.Find("player");
        player_control = player.GetComponent<player_space>();
        warp = GameObject.Find("warp");
        warpend = GameObject.Find("warpend");

        player.renderer.enabled = false;
        jetpack.renderer.enabled = false;
        thread.renderer.enabled = false;

        // This transition sits at z = -2, unlike the fades, which are placed at z = -9.
        GameObject fade = (GameObject)Instantiate(trans, new Vector3(0, 0, -2), Quaternion.identity);
        transition_vertical f = fade.GetComponent<transition_vertical>();
        f.intro = true;
        f.x_pos = warp.transform.position.x;
        f.gamestate = "intro";

        startShake(0.2f, 0.005f, false);
    }

    private bool shake = false;
    private float shake_speed = 0.2f;
    private float shake_acc = 0.005f;
    private bool vertical_shake = false;


    // Update is called once per frame
    void Update()
    {
        checkMute();
        checkShake();
        // Gameplay steps run only after startSequence and stop once playerWarp sets ending.
        if (game_ready == true && ending == false)
        {
            checkStart();
            moveThread();
            checkScroll();
            moveJet();
        }
    }

    /// <summary>
    /// Flips the sign of the camera offset each frame and shrinks it by shake_acc. For the warp
    /// shake this gives 0.1, -0.095, 0.09 and so on, ending once the size is at most shake_acc.
    /// </summary>
    private void checkShake()
    {
        if (shake)
        {
            if (!vertical_shake)
            {
                cam.transform.position = new Vector3(camera_startx + shake_speed, camera_starty, camera_startz);
                if (shake_speed < 0)
                {
                    shake_speed += shake_acc;
                    shake_speed = -shake_speed;
                }
                else
                {
                    shake_speed -= shake_acc;
                    shake_speed = -shake_speed;
                }
            }
            else
            {
                cam.transform.position = new Vector3(camera_startx, camera_starty + shake_speed, camera_startz);
                if (shake_speed < 0)
                {
                    shake_speed += shake_acc;
                    shake_speed = -shake_speed;
                }
                else
                {
                    shake_speed -= shake_acc;
                    shake_speed = -shake_speed;
                }
            }
        }
        // Runs whether or not shake is set, so after a shake the camera is held at its start.
        if (Mathf.Abs(shake_speed) - shake_acc <= 0)
        {
            shake = false;
            cam.transform.position = new Vector3(camera_startx, camera_starty, camera_startz);
        }
    }

    public void startShake(float strength, float ac, bool vert)
    {
        shake = true;
        shake_speed = strength;
        shake_acc = ac;
        vertical_shake = vert;
    }


    private void checkMute()
    {
        if (starting == false && ending == false)
        {
            if (Input.GetKeyDown("m"))
            {
                sound_controller.muteMusic();
            }

            if (Input.GetKeyDown("n"))
            {
                sound_controller.muteSfx();
            }
        }
    }

    /// <summary>
    /// Keeps the jetpack 0.36 units behind the player at z = 1. After death or warp the jetpack is
    /// no longer moved here.
    /// </summary>
    private void moveJet()
    {
        if (!dead && !ending)
        {
            float px = player.transform.position.x;
            float py = player.transform.position.y;
            jetpack.transform.position = new Vector3(px - 0.36f, py, 1);
        }
    }


    /// <summary>
    /// Calls endStart on both warp_space objects, puts the player on the warp, plays its spawn
    /// animation, and shows the player, thread and jetpack.
    /// </summary>
    public void startSequence()
    {
        game_ready = true;

        warp_space warpend_s = GameObject.Find("warpend").GetComponent<warp_space>();
        warpend_s.endStart();

        warp_space warp_s = GameObject.Find("warp").GetComponent<warp_space>();
        warp_s.endStart();

        float warppos_x = warp.transform.position.x;
        float warppos_y = warp.transform.position.y;
        player.transform.position = new Vector3(warppos_x, warppos_y);
        player_control.spawnAni();
        thread.renderer.enabled = true;
        player.renderer.enabled = true;
        jetpack.renderer.enabled = true;
    }

    private void setThread()
    {
        thread.transform.localScale = new Vector3(thread.transform.localScale.x * 1.5f, thread.transform.localScale.y, thread.transform.localScale.z);
    }

    private void moveThread()
    {
        if (starting == true)
        {
            thread.transform.position = player.transform.position;
            // z is forced to 2 after copying the player's position, which keeps the thread at a
            // fixed depth.
            thread.transform.position = new Vector3(thread.transform.position.x, thread.transform.position.y, 2);


            float player_pos = player.transform.position.x;
            float warp_pos = warp.transform.position.x;

            float dis = Mathf.Abs(player_pos - warp_pos);

            float thread_scale = thread.transform.localScale.x;
            float thread_size = thread.renderer.bounds.size.x;

            // The thread spans the player-to-warp gap: scale × gap / world width, so 0.5 × 3 / 1
            // gives 1.5. A zero result is skipped so the next frame's division never sees a zero
            // width.
            float current_scale = thread_scale * dis / thread_size;
            if (current_scale != 0)
            {
                thread.transform.localScale = new Vector3(current_scale, thread.transform.localScale.y, thread.transform.localScale.z);
            }
        }
        else if (dead == false)
        {
            thread.transform.position = player.transform.position;
            thread.transform.position = new Vector3(thread.transform.position.x, thread.transform.position.y, 2);
            float thread_scale = thread.transform.localScale.x;
            // After the intro the thread lengthens by 0.001 per frame up to an x scale of 2,
            // thinning by only 0.00001.
            if (thread_scale < 2)
            {
                thread.transform.localScale = new Vector3(thread_scale + 0.001f, thread.transform.localScale.y - 0.00001f, thread.transform.localScale.z);
            }
        }
        else
        {
            // After death the thread slides 2 units left per frame.
            thread.transform.position = new Vector3(thread.transform.position.x - 2, thread.transform.position.y, 2);
        }

    }

    /// <summary>
    /// Re-applies the set scroll speed each frame after the intro. Thread tilting runs only from
    /// here, so it starts after the intro and stops at ending.
    /// </summary>
    private void checkScroll()
    {
        if (starting == false && ending == false)
        {
            // Scrolling moves the stuff body left rather than moving the player.
            stuff.rigidbody2D.velocity = new Vector2 (-scroll_speed, 0);
            rotateThread();
        }
    }

    /// <summary>
    /// Intro phase: the scroll slows from double speed by scroll_acc per frame while the player
    /// moves right to starting_x.
    /// </summary>
    private void checkStart()
    {

        if (starting == true)
        {
            // From 0.4 with a step of 0.05 the speed reaches 0.2 in about 4 frames, and is clamped
            // to the maximum after that.
            if (scroll_speed > max_scroll_speed)
            {
                scroll_speed -= scroll_acc;
            }
            else
            {
                scroll_speed = max_scroll_speed;
            }
            stuff.rigidbody2D.velocity = new Vector2(-scroll_speed, 0);
            float player_pos = player.transform.position.x;
            // On reaching starting_x the player is snapped to it, both starting flags clear, the
            // thread widens by half and the jet animation plays.
            if (player_pos < starting_x)
            {
                player.transform.Translate(Vector3.right * intro_speed);
            }
            else
            {
                float pos = player.transform.position.y;
                player.transform.position = new Vector3(starting_x, pos);
                player_control.starting = false;
                starting = false;

                setThread();

                scroll_speed = max_scroll_speed;
                player_control.jetAni();

                float px = player.transform.position.x;
                float py = player.transform.position.y;
                // The jetpack keeps its current z here, while moveJet later sets z = 1.
                jetpack.transform.position = new Vector3(px - 0.36f, py, jetpack.transform.position.z);
            }
        }



        // In this controller pause is handled inside checkStart, and only once the intro is over,
        // the player is alive and the level has not ended.
        if (dead == false && starting == false && ending == false)
        {
            // pause_once clears on the first frame the button is not freshly pressed, so each
            // press toggles paused once.
            if (Input.GetButtonDown("pause") && pause_once == false)
            {
                pause_once = true;
                if (paused == false)
                {
                    paused = true;
                }
                else
                {
                    paused = false;
                }
            }
            else if (!Input.GetButtonDown("pause"))
            {
                pause_once = false;
            }

            if (paused)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }

    }

    /// <summary>
    /// Same easing as the ground thread, but toward the vertical speed alone, with no 5-degree
    /// offset.
    /// </summary>
    void rotateThread()
    {

        float speed = 2;

        float vel_y = player.rigidbody2D.velocity.y;


        Quaternion target = Quaternion.Euler(0, 0, vel_y);

        thread.transform.rotation = Quaternion.Slerp(thread.transform.rotation, target, Time.deltaTime * speed);

    }

    /// <summary>
    /// Restarts the level by reloading current_scene.
    /// </summary>
    public void playerDead()
    {
        Application.LoadLevel(current_scene);
    }

    /// <summary>
    /// Throws the jetpack left at 10 units per second with a random vertical speed in [-10, 10].
    /// Its spin is 50 times that speed, so a vertical speed of 4 gives 200 degrees per second.
    /// </summary>
    public void jetHit()
    {
        float vel_y = Random.Range(-10f, 10f);
        jetpack.rigidbody2D.velocity = new Vector2(-10, vel_y);
        jetpack.rigidbody2D.angularVelocity = vel_y * 50;
    }

    /// <summary>
    /// Shakes the camera vertically, throws off the jetpack, parks the thread at warpend and sets
    /// ending. It then stops the scroll, calls end() on warpend and spawns a fade tagged "ending"
    /// that is handed this component. Unlike the ground controller, the song is chosen later, in
    /// changeScene.
    /// </summary>
    public void playerWarp()
    {
        startShake(0.1f, 0.005f, true);
        jetHit();
        thread.transform.position = warpend.transform.position;
        thread.transform.position = new Vector3(thread.transform.position.x, thread.transform.position.y, 1);
        thread.transform.rotation = Quaternion.identity;
        ending = true;
        stuff.rigidbody2D.velocity = new Vector2 (0, 0);
        warp_space w = GameObject.Find("warpend").GetComponent<warp_space>();
        w.end();
        GameObject fade = (GameObject)Instantiate(trans_fade, new Vector3(0, 0, -9), Quaternion.identity);
        transition_fade f = fade.GetComponent<transition_fade>();
        f.intro = false;
        f.fade_speed = 0.015f;
        f.gamestate = "ending";
        f.game_control_space = GetComponent<game_controller_space>();
    }

    /// <summary>
    /// A fade speed of 0.001 is ten times slower than the ground controller's death fade and
    /// fifteen times slower than this file's warp fade.
    /// </summary>
    public void died()
    {
        startShake(0.2f, 0.005f, false);
        dead = true;
        GameObject fade = (GameObject)Instantiate(trans_fade, new Vector3(0, 0, -9), Quaternion.identity);
        transition_fade f = fade.GetComponent<transition_fade>();
        f.intro = false;
        f.fade_speed = 0.001f;
        f.gamestate = "dead";
        f.game_control_space = GetComponent<game_controller_space>();
    }
    void setLevel()
    {

    }

    /// <summary>
    /// Once the game is complete, the credits song plays and the level select replaces next_scene.
    /// Otherwise the song follows next_scene, and a name with no match leaves the music unchanged.
    /// </summary>
    public void changeScene()
    {
        if (sound_controller.game_done)
        {
            sound_controller.changeSong("credits", 0.1f);
            next_scene = "levelselect";
        }
        else
        {
            if (next_scene == "level3")
            {
                sound_controller.changeSong("ice", 0.1f);
            }

            if (next_scene == "level4")
            {
                sound_controller.changeSong("calm", 0.1f);
            }
            if (next_scene == "level2")
            {
                sound_controller.changeSong("desert", 0.1f);
            }

            if (next_scene == "space1" || next_scene == "space2" || next_scene == "space3")
            {
                sound_controller.changeSong("space", 0.005f);
            }
        }
        Application.LoadLevel(next_scene);
    }
}
