/*
 * Runs the level select. It fades in, marks the game complete in sound_controller, and lets the
 * player step left and right across seven slots with the thread following underneath. Jump locks
 * the choice and spawns a fade that is handed this component. changeScene then maps the slot to a
 * scene and a song and loads it.
 */
using UnityEngine;

public class menu_controller : MonoBehaviour {

    public GameObject trans;
    float[] player_pos;
    GameObject player;
    Animator anim;
    bool selected = false;
    bool button_down = false;

    GameObject thread;

    /// <summary>
    /// 1-based slot from 1 to 7; slot n is stored at index n - 1 of player_pos.
    /// </summary>
    int current_level = 1;

	// Use this for initialization
	void Start () {

        GameObject fade = (GameObject)Instantiate(trans, new Vector3(0, 0, 0), Quaternion.identity);
        transition_fade f = fade.GetComponent<transition_fade>();
        f.intro = true;
        f.fade_speed = 0.01f;

        // With game_done set here, later warps in ground levels send the player back to the level
        // select.
        sound_controller.game_done = true;

        thread = GameObject.Find("thread");

        // Slots sit 3 units apart starting at x = -9: -9, -6, -3, 0, 3, 6, 9.
        player_pos = new float[7];
        float x = -9;
        float DIS = 3;
        for (int i = 0; i < player_pos.Length; i++)
        {
            player_pos[i] = x;
            x += DIS;
        }

        player = GameObject.Find("player");
        anim = player.GetComponent<Animator>();
        setPlayer(1);
		
	}
	
	// Update is called once per frame
	void Update () {
        if (!selected)
        {
            setThread();

            //change level
            if (Input.GetAxis("Horizontal") > 0 && button_down == false)
            {
                sound_controller.playSound("footstep");
                button_down = true;
                if (current_level < 7)
                {
                    current_level++;
                    setPlayer(current_level);
                }
            }
            if (Input.GetAxis("Horizontal") < 0 && button_down == false)
            {
                sound_controller.playSound("footstep");
                button_down = true;
                if (current_level > 1)
                {
                    current_level--;
                    setPlayer(current_level);
                }
            }
            if (Input.GetAxis("Horizontal") == 0)
            {
                button_down = false;
            }
            // Setting selected stops all further input, so Jump starts only one fade.
            if (Input.GetButton("Jump"))
            {
                sound_controller.playSound("die2");
                selected = true;
                levelSelect();
            }
        }
	}

    private void setPlayer(int lev)
    {
        player.transform.position = new Vector3(player_pos[lev-1], player.transform.position.y, player.transform.position.z);
        // Odd slots are ground levels and show the run animation; even slots are space levels and
        // show the jetpack, matching changeScene.
        if (lev == 1 || lev == 3 || lev == 5 || lev == 7)
        {
            anim.Play("run");
        }
        else
        {
            anim.Play("jetpack");
        }
    }

    private void setThread()
    {
        // The thread sits 0.4 below the player and keeps its own z.
        thread.transform.position = new Vector3(player.transform.position.x, player.transform.position.y - 0.4f, thread.transform.position.z);
    }

    private void levelSelect()
    {
        GameObject fade = (GameObject)Instantiate(trans, new Vector3(0, 0, 0), Quaternion.identity);
        transition_fade f = fade.GetComponent<transition_fade>();
        f.intro = false;
        f.fade_speed = 0.01f;
        f.menu_control = GetComponent<menu_controller>();
    }

    public void changeScene()
    {
        // level starts as level1; each slot then picks a scene and song, for example slot 7 gives
        // level4 with the calm song.
        string level = "level1";
        if (current_level == 1)
        {
            level = "level1";
            sound_controller.changeSong("ice", 0.05f);
        }
        if (current_level == 2)
        {
            level = "space1";
            sound_controller.changeSong("space", 0.05f);
        }
        if (current_level == 3)
        {
            level = "level2";
            sound_controller.changeSong("desert", 0.05f);
        }
        if (current_level == 4)
        {
            level = "space2";
            sound_controller.changeSong("space", 0.05f);
        }
        if (current_level == 5)
        {
            level = "level3";
            sound_controller.changeSong("ice", 0.05f);
        }
        if (current_level == 6)
        {
            level = "space3";
            sound_controller.changeSong("space", 0.05f);
        }
        if (current_level == 7)
        {
            level = "level4";
            sound_controller.changeSong("calm", 0.05f);
        }

        Application.LoadLevel(level);
    }
}
