/*
 * Animates two scene objects named tran1 and tran2 by their x scale, with this object placed at
 * x_pos and z -9. With intro set, both start at scale 25 and grow reduces them to 0, after which
 * the object destroys itself. Otherwise shrink widens them to 25 and then calls changeScene, which
 * notifies the matching controller for gamestate intro, dead or dead space.
 */
using UnityEngine;

public class transition_vertical : MonoBehaviour {
	//assign this in editor 
	//make it left or right of screen
	//nessacary for the space game

	//or assign it to nuthin and it start in the middle
	
	public float x_pos;
	float xscale = .2f;
	float scale_acc = .3f;
	float max_scale = 25;
	float yscale = 9;
	
	public bool intro = true;
	public string gamestate = "intro";
	private GameObject tran1;
	private GameObject tran2;

	// Use this for initialization
	void Start () {
		if(gamestate == "ending"){
			scale_acc = .2f;
		} else if(gamestate == "intro"){
			scale_acc = .01f;
		}
		transform.position = new Vector3(x_pos, 0, -9);
		tran1 = GameObject.Find ("tran1");
		tran2 = GameObject.Find ("tran2");
		if(intro){
			tran1.transform.localScale = new Vector3(max_scale, yscale, 1);
			tran2.transform.localScale = new Vector3(max_scale, yscale, 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!intro){
			shrink ();
		} else {
			grow();
		}
	}
	void shrink(){
		// Both objects take tran1's width plus the step, so they stay the same size.
		float cur = tran1.transform.localScale.x;
		if(cur < max_scale){
			tran1.transform.localScale = new Vector3(cur + xscale, tran1.transform.localScale.y, tran1.transform.localScale.z);
			tran2.transform.localScale = new Vector3(cur + xscale, tran2.transform.localScale.y, tran2.transform.localScale.z);
		} else {
			changeScene();
		}
		// The step grows by scale_acc each frame, so the motion speeds up; from scale 0 with the
		// default 0.3, the steps run 0.2, 0.5, 0.8 and pass 25 after 13 frames.
		xscale += scale_acc;
	}
	void grow(){
		float cur = tran1.transform.localScale.x;
		if(cur > 0){
			tran1.transform.localScale = new Vector3(cur - xscale, tran1.transform.localScale.y, tran1.transform.localScale.z);
			tran2.transform.localScale = new Vector3(cur - xscale, tran2.transform.localScale.y, tran2.transform.localScale.z);
		} else {
			Destroy(this.gameObject);
		}
		xscale += scale_acc;
	}
	void changeScene(){
		if(gamestate == "intro"){
			intro_controller intro_control = GameObject.Find ("levels").GetComponent<intro_controller> ();
			intro_control.changeScene();
		} else if(gamestate == "ending"){
			
		} else if(gamestate == "dead"){
			game_controller game_control = GameObject.Find("game controller").GetComponent<game_controller>();
			game_control.playerDead();
		} else if(gamestate == "dead space"){
			game_controller_space game_control = GameObject.Find("game controller").GetComponent<game_controller_space>();
			game_control.playerDead();
		}
	}

}
