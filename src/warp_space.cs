/*
 * Plays the space warp's animations. start shows the intro, begins the game controller's sequence
 * and plays the warp sound, endStart moves to idle, and end plays the close.
 */
using UnityEngine;

public class warp_space : MonoBehaviour {
	game_controller_space game_control;
	// Use this for initialization
	void Start () {
		game_control = GameObject.Find ("game controller").GetComponent<game_controller_space>();
		sound_controller.playSound("warpenter");
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void start(){
		Animator ani = GetComponent<Animator>();
		ani.Play("warpintro");
		game_control.startSequence();
		sound_controller.playSound("warp");
	}
	public void endStart(){
		Animator ani = GetComponent<Animator>();
		ani.Play ("warpidle");
	}
	public void end(){
		Animator ani = GetComponent<Animator>();
		ani.Play ("warpclose");
	}
	
	void done(){
	}
}
