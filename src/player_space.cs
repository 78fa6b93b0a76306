/*
 * Drives the jetpack player. While starting, dead and ending are all false, vertical input pushes
 * the rigidbody up or down, lights the opposite jet and sets the volume of the shared jetpack
 * loop. Trigger contacts kill the player, start the warp ending, or bounce it off a surface, and
 * playerHit gives callers a guarded way to kill it. Death and warp set the jetpack volume to 0,
 * since that loop keeps playing.
 */
using UnityEngine;

public class player_space : MonoBehaviour {
	public bool dead;
	public bool ending;
	private Animator anim;
	private ParticleSystem jettop;
	private ParticleSystem jetbottom;
	private game_controller_space game_control;
	public float speed = 170;
	public bool starting = true;
	// Use this for initialization
	void Start () {
		jettop = GameObject.Find ("jetup").GetComponent<ParticleSystem>();
		jettop.enableEmission = false;
		jetbottom = GameObject.Find ("jetdown").GetComponent<ParticleSystem>();
		jetbottom.enableEmission = false;
		anim = gameObject.GetComponent<Animator>();
		game_control = GameObject.Find ("game controller").GetComponent<game_controller_space> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(!starting && !dead && !ending){
			checkInput();
		}		
	}

	void checkInput(){
		// Input is ignored unless time runs at normal speed, and the loop is silenced meanwhile,
		// so pausing also stops the jet sound.
		if(Time.timeScale == 1){
			if(Input.GetAxis("Vertical") > 0){
				jettop.enableEmission = false;
				jetbottom.enableEmission = true;
				rigidbody2D.AddForce(Vector3.up * speed);
				// The loop follows vol_sfx, so muting effects in sound_controller also mutes the
				// jet.
				sound_controller.jetpack.volume = sound_controller.vol_sfx / 3;
			} else if(Input.GetAxis("Vertical") < 0){
				jettop.enableEmission = true;
				jetbottom.enableEmission = false;
				rigidbody2D.AddForce(Vector3.down * speed);
				sound_controller.jetpack.volume = sound_controller.vol_sfx / 3;
			} else {
				jettop.enableEmission = false;
				jetbottom.enableEmission = false;
				sound_controller.jetpack.volume = 0;
			}
		} else {
			sound_controller.jetpack.volume = 0;
		}
	}
	void OnTriggerEnter2D(Collider2D coll){
		
		if(coll.gameObject.tag == "deadbox") {
			jettop.enableEmission = false;
			jetbottom.enableEmission = false;
			anim.Play("dead");
			transform.position = new Vector3(transform.position.x,transform.position.y,-1);
			dead = true;
			game_control.died();
			game_control.jetHit();
			// Turning the collider off stops later trigger contacts from repeating this death.
			collider2D.enabled = false;	
			sound_controller.jetpack.volume = 0;
		} else if(coll.gameObject.tag == "warp" && !starting && !ending){
			sound_controller.playSound("warp");
			sound_controller.playSound("warpenter");
			warpAni();
			game_control.playerWarp();
			ending = true;
			sound_controller.jetpack.volume = 0;
		} else if(coll.gameObject.tag == "bounce"){
			float yvel = rigidbody2D.velocity.y;

			// Pushes the player back against its motion by a thirtieth of its vertical speed and
			// reverses that speed; falling at -6, it moves up 0.2 and leaves at +6.
			float yn = transform.position.y - yvel/30;

			float xn = transform.position.x;
			sound_controller.playSound("footstep");
			transform.position = new Vector2(xn, yn);
			rigidbody2D.velocity = new Vector2(0,-yvel);
		}
	}
	public void playerHit(){
		// This method checks dead itself, so repeated calls kill only once.
		if(!dead){
			sound_controller.playSound("die");
			jettop.enableEmission = false;
			jetbottom.enableEmission = false;
			anim.Play("dead");
			transform.position = new Vector3(transform.position.x,transform.position.y, -1);
			dead = true;
			game_control.died();
			game_control.jetHit();
			collider2D.enabled = false;	
			sound_controller.jetpack.volume = 0;
		}
	}
	void deadFinal(){
	}
	public void jetAni(){
		anim.Play("player_jetpack");
	}
	public void runAni(){
		anim.Play("player_jetpack");
	}
	public void spawnAni(){
		anim.Play("spawn");
	}
	public void deathAni(){
		anim.Play("dead");
	}
	public void warpAni(){
		anim.Play ("playerwarp");
		rigidbody2D.velocity = new Vector2(10,10);
		sound_controller.jetpack.volume = 0;
	}
	public void makeInvisible(){
		renderer.enabled = false;
		jettop.enableEmission = false;
		jetbottom.enableEmission = false;
	}
}
