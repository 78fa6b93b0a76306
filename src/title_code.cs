using UnityEngine;

/// <summary>
/// Title screen hook that starts the planets' intro fade.
/// </summary>
public class title_code : MonoBehaviour {
	intro_controller intro_control;
	// Use this for initialization
	void Start () {
		intro_control = GameObject.Find ("planets").GetComponent<intro_controller> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Not called from this class, so presumably an animation event.
	/// </summary>
	void startIntro(){
		intro_control.playFadeIn ();
	}
}
