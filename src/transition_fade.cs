/*
 * Fades a full-screen white sprite. With intro set, it goes from opaque to clear and destroys its
 * object. Otherwise it goes from clear to opaque and then calls the first non-null controller
 * reference once, asking for a scene change or, when gamestate is dead, for death handling.
 */
using UnityEngine;

public class transition_fade : MonoBehaviour {
	public intro_controller intro_control;
	public game_controller game_control;
	public game_controller_space game_control_space;
	public menu_controller menu_control;
	bool done;
	SpriteRenderer trans_render;
	public bool intro = true;
	public float fade_speed = .01f;
	float acc;
	public string gamestate = "intro";
	// Use this for initialization
	void Start () {
		if(gamestate == "dead"){
			// Only the dead fade speeds up: fade_speed gains 0.001 a frame, so the steps run 0.01,
			// 0.011, 0.012 and so on; otherwise each of about 100 frames adds 0.01.
			acc = .001f;
		}
		trans_render = GetComponent<SpriteRenderer>();
		if(intro){
			trans_render.color = new Color(1, 1, 1, 1);
		} else {
			trans_render.color = new Color(1, 1, 1, 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!done){
			if(intro){
				fadeOut ();

			} else {
				fadeIn ();
			}
			fade_speed += acc;
		}
	}
	void fadeIn(){
		if(trans_render.color.a < 1){
			float a = trans_render.color.a + fade_speed;
			trans_render.color = new Color(1, 1, 1, a);
		} else {
			done = true;
			if(intro_control != null){
				intro_control.changeScene();
			} else if(menu_control != null){
				menu_control.changeScene();
			} else if(game_control != null){
				if(gamestate != "dead"){
					game_control.changeScene();
				} else {
					game_control.playerDead();
				}
			} else if(game_control_space != null){
				if(gamestate != "dead"){
					game_control_space.changeScene();
				} else {
					game_control_space.playerDead();
				}
			}
		}
	}
	void fadeOut(){
		if(trans_render.color.a > 0){
			float a = trans_render.color.a - fade_speed;
			trans_render.color = new Color(1, 1, 1, a);
		} else {
			done = true;
			Destroy(this.gameObject);
		}
	}
}
