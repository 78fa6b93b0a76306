/*
 * Runs a ground level from start to finish. Start hides the player and thread, opens a vertical
 * transition at the warp and shakes the camera. startSequence sets game_ready, and Update then
 * walks the player from the warp to x = 0 while the planet's spin ramps up. After that it spins
 * the planet, stretches the thread behind the player and tilts the thread with the player's
 * vertical speed. Pause and mute work only between intro and ending. died and playerWarp spawn a
 * fade that is handed this component, and playerDead and changeScene load scenes.
 */
using UnityEngine;

public class game_controller : MonoBehaviour {

    /// <summary>
    /// Set on the frame the pause button goes down and cleared on the next frame it is not, so one
    /// press toggles paused once.
    /// </summary>
    private bool pause_once = false;
    private bool paused = false;


    private bool mute_once = false;
    private bool mute_once_sfx = false;

    private GameObject planet;
    public bool starting = true;
    public bool ending = false;
    public bool dead = false;
    public float rotate_speed = 0.2f;
    private float rotate_acc = 0.02f;
    public float intro_speed = 0.4f;
    /// <summary>
    /// Full planet spin per frame, copied from rotate_speed in Start before rotate_speed is zeroed
    /// for the ramp-up.
    /// </summary>
    private float max_rot_speed;

    private GameObject player;
    private player_ground player_control;

    /// <summary>
    /// Stays false until startSequence runs; until then Update skips the intro, thread and spin
    /// steps.
    /// </summary>
    private bool game_ready = false;
    public string current_scene;
    public string next_scene;
    private GameObject warp;
    private GameObject thread;
    private float pause_acc = 0.02f;

    public GameObject trans;
    public GameObject trans_fade;
    public float thread_start_scale = 0.5f;

    /// <summary>
    /// Camera rest position recorded in Start; every shake offset is added to it, and the camera is
    /// put back there when a shake ends.
    /// </summary>
    private float camera_startx;
    private float camera_starty;
    private float camera_startz;
    private GameObject cam;



	// Use this for initialization
	void Start () {

        cam = GameObject.Find("Main Camera");
        camera_startx = cam.transform.position.x;
        camera_starty = cam.transform.position.y;
        camera_startz = cam.transform.position.z;

        setLevel();
        paused = false;
        thread = GameObject.Find("thread");
        // The thread starts twice as wide as tall; with 0.5 it is scaled to (1, 0.5).
        thread.transform.localScale = new Vector3(thread_start_scale*2, thread_start_scale, thread.transform.localScale.z);
        planet = GameObject.Find("planet");
        // The intro walk step is 80% of the full spin, so rotate_speed 0.2 gives 0.16 units per
        // frame; rotate_speed is then zeroed so checkStart can ramp it back up to max_rot_speed.
        intro_speed = rotate_speed * 0.8f;
        max_rot_speed = rotate_speed;
        rotate_speed = 0;
        player = GameObject.Find("player");
        player_control = player.GetComponent<player_ground>();
        warp = GameObject.Find("warp");
        // Player and thread stay hidden until startSequence shows them.
        player.renderer.enabled = false;
        thread.renderer.enabled = false;

        GameObject fade = (GameObject)Instantiate(trans, new Vector3(0, 0, -9), Quaternion.identity);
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
	void Update () {
        checkMute();
        checkPause();
        checkShake();
        // Gameplay steps run only after startSequence and stop for good once playerWarp sets
        // ending.
        if (game_ready == true && ending == false)
        {
            checkStart();
            moveThread();
            rotateThread();
            checkRotate();
        }
	}


    /// <summary>
    /// Flips the sign of the camera offset each frame and shrinks its size by shake_acc. With
    /// strength 0.2 and acc 0.005 the offsets run +0.2, -0.195, +0.19 and so on, ending after about
    /// 39 frames, when the size is at most shake_acc.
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
        // This check runs even when shake is false, so once a shake is spent the camera is held at
        // its recorded start every frame.
        if (Mathf.Abs(shake_speed)-shake_acc <= 0)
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
    /// Acts only outside intro, ending and death. A pause also freezes the planet, since
    /// checkRotate multiplies the spin by Time.timeScale.
    /// </summary>
    private void checkPause()
    {
        if (starting == false && ending == false && !dead)
        {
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

    void setLevel()
    {
        
    }

    /// <summary>
    /// Puts the player on the warp, plays its spawn animation and shows the player and thread; from
    /// the next frame Update runs the intro walk.
    /// </summary>
    public void startSequence()
    {
        game_ready = true;


        float warppos_x = warp.transform.position.x;
        float warppos_y = warp.transform.position.y;
        player.transform.position = new Vector3(warppos_x, warppos_y);
        player_control.spawnAni();
        thread.renderer.enabled = true;
        player.renderer.enabled = true;
    }

    private void setThread()
    {
        // Widens the thread by half once the intro walk ends, so an x scale of 2 becomes 3.
        thread.transform.localScale = new Vector3(thread.transform.localScale.x*1.5f, thread.transform.localScale.y, thread.transform.localScale.z);
    }

    private void moveThread()
    {
        if (starting == true)
        {
            thread.transform.position = player.transform.position;


            float player_pos = player.transform.position.x;
            float warp_pos = warp.transform.position.x;

            float dis = Mathf.Abs(player_pos - warp_pos);

            float thread_scale = thread.transform.localScale.x;
            float thread_size = thread.renderer.bounds.size.x;

            // Scale per world unit of width, times the gap, gives the scale at which the thread
            // spans player to warp. Scale 1, width 4 and gap 6 give 1.5, which is a width of 6.
            float current_scale = thread_scale * dis / thread_size;
            // A zero gap is skipped, because a zero scale would give zero width and a division by
            // zero on the next frame.
            if (current_scale != 0)
            {
                thread.transform.localScale = new Vector3(current_scale, thread.transform.localScale.y, thread.transform.localScale.z);
            }
        }
        else if (dead == false)
        {
            thread.transform.position = player.transform.position;
            float thread_scale = thread.transform.localScale.x;
            // After the intro the thread lengthens by 0.001 and thins by 0.0005 per frame until
            // its x scale reaches 3.
            if (thread_scale < 3)
            {
                thread.transform.localScale = new Vector3(thread_scale + 0.001f, thread.transform.localScale.y - 0.0005f, thread.transform.localScale.z);
            }
        }
        else
        {
            // Once dead, the thread stops following the player and slides 2 units left per frame
            // at z = 1.
            thread.transform.position = new Vector3(thread.transform.position.x - 2, thread.transform.position.y, 1);
        }

    }

    private void checkRotate()
    {
        if (starting == false && ending == false)
        {
            // The rotation is per frame, not per second; Time.timeScale makes it zero while
            // paused.
            planet.transform.Rotate(0, 0, rotate_speed * Time.timeScale);
        }
    }

    private void checkStart()
    {

        if (starting == true)
        {
            // The spin rises by rotate_acc (0.02) per frame from zero, so with a maximum of 0.2 it
            // is full after about 10 frames.
            if (rotate_speed < max_rot_speed)
            {
                rotate_speed += rotate_acc;
            }
            else
            {
                rotate_speed = max_rot_speed;
            }
            planet.transform.Rotate(0, 0, rotate_speed * Time.timeScale);
            float player_pos = player.transform.position.x;
            // The walk ends at x = 0. From x = -8 at 0.16 per frame it takes 50 frames, and the
            // player is then snapped to exactly 0 to undo any overshoot.
            if (player_pos < 0)
            {
                player.transform.Translate(Vector3.right * intro_speed);
            }
            else
            {
                float pos = player.transform.position.y;
                player.transform.position = new Vector3(0, pos);
                // Clearing both starting flags moves the player component and this controller into
                // normal play, which also enables pause and mute.
                player_control.starting = false;
                starting = false;

                setThread();

                rotate_speed = max_rot_speed;
                player_control.runAni();
            }
        }

    }

    /// <summary>
    /// Restarts the level by reloading current_scene.
    /// </summary>
    public void playerDead()
    {
        Application.LoadLevel(current_scene);
    }

    /// <summary>
    /// Eases the thread's angle toward the player's vertical speed plus 5, used as degrees. The
    /// Slerp fraction deltaTime × 2 closes about 3% of the gap per frame at 60 fps.
    /// </summary>
    void rotateThread()
    {

        float speed = 2;

        float vel_y = player.rigidbody2D.velocity.y;


        Quaternion target = Quaternion.Euler(0, 0, vel_y + 5);

        thread.transform.rotation = Quaternion.Slerp(thread.transform.rotation, target, Time.deltaTime * speed);

    }

    /// <summary>
    /// Sets dead, which blocks pausing and sends the thread sliding left, then spawns a fade at
    /// speed 0.01 tagged "dead" that is handed this component.
    /// </summary>
    public void died()
    {
        startShake(0.2f, 0.005f, false);
        dead = true;
        GameObject fade = (GameObject)Instantiate(trans_fade, new Vector3(0, 0, -9), Quaternion.identity);
        transition_fade f = fade.GetComponent<transition_fade>();
        f.intro = false;
        f.fade_speed = 0.01f;
        f.gamestate = "dead";
        f.game_control = GetComponent<game_controller>();
    }

    /// <summary>
    /// Ends the level. Setting ending stops Update's gameplay steps and the mute keys, the thread
    /// is parked at the warp, and a fade tagged "ending" is handed this component. The next song is
    /// chosen here from next_scene, before any scene load.
    /// </summary>
    public void playerWarp()
    {
        paused = false;
        startShake(0.1f, 0.005f, true);
        thread.transform.position = warp.transform.position;
        thread.transform.position = new Vector3(thread.transform.position.x, thread.transform.position.y, 1);
        thread.transform.rotation = Quaternion.Euler(0, 0, 10);
        ending = true;



        GameObject fade = (GameObject)Instantiate(trans_fade, new Vector3(0, 0, -9), Quaternion.identity);
        transition_fade f = fade.GetComponent<transition_fade>();
        f.intro = false;
        f.fade_speed = 0.015f;
        f.gamestate = "ending";
        f.game_control = GetComponent<game_controller>();
        warp w = GameObject.Find("warp").GetComponent<warp>();
        w.end();
        // Once the game is complete, every warp leads to the level select with the credits song,
        // overriding next_scene.
        if (sound_controller.game_done)
        {
            sound_controller.changeSong("credits", 0.005f);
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
        // Reaching intro4 marks the game complete, so later warps take the branch above.
        if (next_scene == "intro4")
        {
            sound_controller.game_done = true;
            sound_controller.changeSong("credits", 0.005f);
        }
    }

    /// <summary>
    /// Loads next_scene, which playerWarp may have replaced with the level select.
    /// </summary>
    public void changeScene()
    {
        Application.LoadLevel(next_scene);
    }
}
