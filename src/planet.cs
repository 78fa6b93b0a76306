using UnityEngine;

/// <summary>
/// Shares its rotate_speed with the game controller's intro speed at 80%.
/// </summary>
public class planet : MonoBehaviour {

    private game_controller game_control;
    public float rotate_speed = 0.2f;

	// Use this for initialization
	void Start () {
        game_control = GameObject.Find("game controller").GetComponent<game_controller>();
        // Both Start methods set intro_speed, so whichever runs last wins.
        game_control.intro_speed = rotate_speed * 0.8f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
