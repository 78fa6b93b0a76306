/*
 * Runs a warp portal. Its thread object is hidden at start and shown later, start switches the
 * Animator and tells the game controller to begin its sequence, and end plays the close animation.
 */
using UnityEngine;

public class warp : MonoBehaviour {
	game_controller game_control;
	// Use this for initialization
	GameObject thread;
	float thread_delay = 500;
	void Start () {
		game_control = GameObject.Find ("game controller").GetComponent<game_controller>();
		thread = GameObject.Find ("warpthread");
		thread.renderer.enabled = false;
		sound_controller.playSound("warpenter");
	}
	
	// Update is called once per frame
	void Update () {
		if(!thread.renderer.enabled && Time.timeScale == 1){
			// Counts only while time runs at normal speed, so the thread appears after 500
			// unpaused frames.
			thread_delay--;
			if(thread_delay < 0){
				thread.renderer.enabled = true;
			}
		}
	}
	void start(){
		Animator ani = GetComponent<Animator>();
		ani.Play("warpidle");
		game_control.startSequence();
		sound_controller.playSound("warp");
	}
	
	public void end(){
		Animator ani = GetComponent<Animator>();
		ani.Play ("warpclose");
	}
	
	void done(){
	}
}
