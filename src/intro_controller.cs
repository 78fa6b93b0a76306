/*
 * Plays a cutscene chosen by the cutscene string and fades in at Start. The first Jump press
 * starts a fade-out that is handed this component, switches the music for the chosen level and
 * plays a sound; changeScene then loads the level tied to the cutscene. An unmatched cutscene
 * plays no animation and leaves level as "intro".
 */
using UnityEngine;

public class intro_controller : MonoBehaviour {

    public GameObject trans;
    private GameObject sound;
    /// <summary>
    /// Cleared on the first Jump press, so holding or repeating the button starts only one
    /// transition.
    /// </summary>
    bool ready = true;

    Animator anim;

    string level = "intro";

    public string cutscene = "intro";

	// Use this for initialization
	void Start () {

        anim = GetComponent<Animator>();
        if (cutscene == "intro")
        {
            anim.Play("planetsfade");
            level = "level1";
        }
        else if (cutscene == "planet1")
        {
            anim.Play("planet1");
            level = "level2";
        }
        else if (cutscene == "planet2")
        {
            anim.Play("planet2");
            level = "level3";
        }
        else if (cutscene == "planet3")
        {
            anim.Play("planet3");
            level = "level4";
        }
        else if (cutscene == "planet4")
        {
            anim.Play("planet4");
            level = "levelselect";
        }

        GameObject fade = (GameObject)Instantiate(trans, new Vector3(0, 0, 0), Quaternion.identity);
        transition_fade f = fade.GetComponent<transition_fade>();
        f.intro = true;

        // The opening cutscene fades at half the speed of the planet cutscenes (0.005 against
        // 0.01).
        if (cutscene == "intro")
        {
            f.fade_speed = 0.005f;
        }
        else
        {
            f.fade_speed = 0.01f;
        }

    }

    //called from animation
    void playIntro()
    {
        anim.Play("planetsintro");
    }

    public void playFadeIn()
    {
        anim.Play("planetsfade");
    }

	// Update is called once per frame
	void Update () {
        checkInput();
	}

    void checkInput()
    {
        if (Input.GetButton("Jump") && ready)
        {
            ready = false;
            transition();
            sound_controller.playSound("die2");
        }
    }

    public void changeScene()
    {
        Application.LoadLevel(level);
    }

    void fadeSound()
    {
        sound_controller.playSound("planetfade");
    }

    void growSound()
    {
        sound_controller.playSound("planetgrow");
    }

    void transition()
    {
        GameObject fade = (GameObject)Instantiate(trans, new Vector3(0, 0, 0), Quaternion.identity);
        transition_fade f = fade.GetComponent<transition_fade>();
        f.intro = false;
        f.intro_control = GetComponent<intro_controller>();

        if (cutscene == "intro")
        {
            f.fade_speed = 0.005f;
        }
        else
        {
            f.fade_speed = 0.01f;
        }

        // planet4 leads to the level select, which matches none of these checks, so the music is
        // left unchanged.
        if (level == "level2")
        {
            sound_controller.changeSong("desert", 0.5f);
        }
        if (level == "level3")
        {
            sound_controller.changeSong("ice", 0.5f);
        }
        if (level == "level4")
        {
            sound_controller.changeSong("calm", 0.5f);
        }
        if (level == "level1")
        {
            sound_controller.changeSong("ice", 0.5f);
        }
    }
}
