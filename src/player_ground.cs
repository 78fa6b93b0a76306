/*
 * Drives the on-foot player. Each frame, while starting, dead and ending are all false, it reads
 * the jump button, jumps, probes for ground, zeroes horizontal velocity and checks for a fall
 * death. Triggers end the run by death or warp, and the animation methods switch the Animator
 * state and the dirt emission together.
 */
using UnityEngine;

public class player_ground : MonoBehaviour {
	private bool grounded;
	private RaycastHit2D rayhit;
	private bool jump_is_down;
	private bool jump_b;
	public bool dead;
	public bool ending;
	private ParticleSystem parts;
	private game_controller game_control;
	private Animator anim;
	public float run_ani_speed = 1;
	public float jump_force = 1000;
	public float dead_height = -.7f;
	public bool starting = true;
	/// <summary>
	/// Frames the player still counts as grounded after the ray stops hitting, so a jump pressed
	/// just after leaving an edge still works.
	/// </summary>
	public float ghostjump_max = 30;
	private float ghostjump_time = 30;
	// Use this for initialization
	void Start () {
		parts = GameObject.Find("dirt").GetComponent<ParticleSystem>();
		parts.enableEmission = false;
		ghostjump_time = ghostjump_max;
		anim = gameObject.GetComponent<Animator>();
		game_control = GameObject.Find ("game controller").GetComponent<game_controller> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(!starting && !dead && !ending){
			checkJumpButton();
			checkJump ();
			checkRay ();
			checkXPos();
			checkYPos();
		}
	}
	void checkRay(){
		// Only the planet layer within 1.26 units below counts. With the default of 30, the ray
		// must miss for 30 frames in a row before the player becomes airborne.
		rayhit = Physics2D.Raycast (transform.position, Vector2.down, 1.26f, 1 << LayerMask.NameToLayer ("planet"));
		if (rayhit) {
			ghostjump_time = ghostjump_max;
			grounded = true;
			runAni();
		} else {
			ghostjump_time--;
			if(ghostjump_time <= 0){
				grounded = false;
				jumpAni();
			}
		}
	}
	void checkJumpButton(){
		if(Input.GetButton("Jump") && Time.timeScale != 0) {
			jump_is_down = true;
		}else{
			// jump_b is cleared only while the button is up, so holding it gives one jump even if
			// the ray regrounds the player.
			jump_b = false;
			jump_is_down = false;
		}
	}

	void checkJump(){ //makes the character jump
		if (grounded && jump_is_down && !jump_b) {
			jump_b = true;
			sound_controller.playSound("jump");
			grounded = false;
			jumpAni();
			transform.Translate(Vector3.up * .2f); //offset the character so he wont bounce around, looks a little weird
			rigidbody2D.velocity = new Vector2(0,18f);
		} else if(jump_is_down && Time.timeScale == 1) {
			if(rigidbody2D.velocity.y > 0){
				rigidbody2D.AddForce (new Vector2(0,200));
			}
		}
	}

	void checkXPos(){
		// Horizontal velocity is forced to 0 every frame, which keeps the player in place on x.
		float y = rigidbody2D.velocity.y;
		rigidbody2D.velocity = new Vector2(0, y);
	}
	void checkYPos(){
		if (transform.position.y < dead_height && !dead) {
			game_control.died();
			sound_controller.playSound("die");      
			anim.Play("dead");  
			dead = true;
		}
	}
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag == "deadbox") {
			anim.Play ("dead");
			if(!dead){
				game_control.died();
				sound_controller.playSound("die");
				transform.position = new Vector3(transform.position.x,transform.position.y,-1);
				dead = true;
				collider2D.enabled = false;	
			}
		} else if(coll.gameObject.tag == "warp" && !starting && !ending){
			sound_controller.playSound("warp");
			sound_controller.playSound("warpenter");
			warpAni();
			game_control.playerWarp();
			ending = true;
		}
	}
	void footStep(){
		sound_controller.playSound("footstep");
	}
	void deadFinal(){
	}
	public void spawnAni(){
		anim.Play("spawn");
	}
	public void runAni(){
		parts.enableEmission = true;
		anim.Play("player_running");
	}
	public void jumpAni(){
		parts.enableEmission = false;
		anim.Play ("jumping");
	}
	public void deathAni(){
		parts.enableEmission = false;
		anim.Play ("dead");
		if(!dead){
			sound_controller.playSound("die");
		}
	}
	public void warpAni(){
		parts.enableEmission = false;
		anim.Play ("playerwarp");
		rigidbody2D.velocity = new Vector2(10,10);
	}
	public void makeInvisible(){
		parts.enableEmission = false;
		renderer.enabled = false;
	}
}
